using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Starts and restarts the game, spawns the presses, counts the survive time, and keeps the lives,
/// pause and sound settings, health bonus and death particle that the other scripts use.
/// </summary>
public class GameManager : MonoBehaviour {

	//Scene
	public PlayerController player;
	public SawController saw;
	public Text livesText;

	//Prefabs and where they appear
	public GameObject press;
	public Vector3 pressSpawnPos;
	public float pressInterval = 3f;
	public Vector3 healthBonusPos;
	public GameObject deathParticlePrefab;

	//Spawned
	public GameObject deathParticle;
	private GameObject _spawnedHealthBonus;
	private List<PressController> presses = new List<PressController>();

	//Settings
	public bool isSoundsOn = true;
	public AudioSource backgroundSound;
	public string sharePath;

	//Game State
	public bool onMenu = true;
	public bool playing;
	public bool gamePaused;
	public int playerLifes = 3;
	public int surviveTime;
	private float surviveTimer;
	private float pressTimer;

	void Update () {
		if (playing && !gamePaused) {
			surviveTimer += Time.deltaTime;
			surviveTime = (int) surviveTimer;

			pressTimer -= Time.deltaTime;
			if (pressTimer <= 0f) {
				pressTimer = pressInterval;
				SpawnPress ();
			}
		}

		//Effects follow the Sound button
		float level = isSoundsOn ? 1f : 0f;
		player.soundLevel = level;
		saw.soundLevel = level;
		presses.RemoveAll (p => !p);
		foreach (PressController p in presses) {
			p.soundLevel = level;
		}
	}

	//Play button: starts a new game
	public void PlayGame ()
	{
		onMenu = false;
		playing = true;
		playerLifes = 3;
		CanvasLivesLeft ();
		surviveTimer = 0f;
		surviveTime = 0;
		pressTimer = pressInterval;
		player.ResetPlayer ();
		saw.ResetSawPosition ();
		saw.isActive = true;
	}

	private void SpawnPress ()
	{
		GameObject spawned = Instantiate (press, pressSpawnPos, Quaternion.identity) as GameObject;
		PressController pressController = spawned.GetComponent<PressController>();
		//The longer the player survives, the faster the presses
		pressController.AdjustDifficulty (1f + surviveTime * 0.02f, 2f + surviveTime * 0.05f);
		presses.Add (pressController);
	}

	public void PauseResumeGame ()
	{
		gamePaused = !gamePaused;
		Time.timeScale = gamePaused ? 0f : 1f;
	}

	public void CanvasLivesLeft ()
	{
		livesText.text = playerLifes.ToString ();
	}

	public void SpawnHealthBonus ()
	{
		_spawnedHealthBonus = Instantiate (player.healthbonus, healthBonusPos, Quaternion.identity) as GameObject;
	}

	public void RemoveHealthBonus ()
	{
		if (_spawnedHealthBonus) {
			Destroy (_spawnedHealthBonus);
		}
	}

	public void CreateDeathParticle ()
	{
		deathParticle = Instantiate (deathParticlePrefab, player.transform.position, Quaternion.identity) as GameObject;
	}

	public void RemoveDeathParticle ()
	{
		Destroy (deathParticle);
	}

	//Game over: the survive time stops
	public void KillPlayer ()
	{
		playing = false;
	}
}
