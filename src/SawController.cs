/*
 * Spins a saw, keeps a sparkle effect under it and swings a saw arm back and forth while the saw
 * is active and the manager reports play. Start records the arm's position and spawns the sparkle
 * once, and Update then rotates, moves the arm and repositions the sparkle each frame.
 */
using UnityEngine;

public class SawController : MonoBehaviour {

	public bool isActive = false;

	private float sawRotateSpeed = 400f;
	public float sawComeSpeed = 5f;

	//Saw Arm Movements Direction Operators
	private bool isMovingRight = true;

	//Just for sawArm starts and ends.
	private Vector3 limitPos = new Vector3 (-2f, 0f, 0f);
	/// <summary>
	/// Set from the arm's position in Start, then used as the left turning point for the saw's own
	/// x.
	/// </summary>
	private Vector3 startPos;

	//Play saw sound.
	public AudioClip sawSound;

	//Display Sparkles
	public GameObject sparkle;
	public GameObject _spawnedSparkle;

	//SawArm
	public GameObject sawArm;

	//Manager
	public GameManager manager;
	public float soundLevel = 1f;

	void Start () {
		startPos = sawArm.transform.position;
		// Created once here and never re-created, so Update keeps moving this one instance.
		_spawnedSparkle = Instantiate(sparkle,this.transform.position, Quaternion.Euler(340f,90f,0f)) as GameObject;
	}

	void Update () {
		SawRotate ();
		SawOperate ();
		_spawnedSparkle.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y - 0.5f, this.transform.position.z); 
	}

	private void SawRotate ()
	{
		transform.Rotate (0f, 0f, sawRotateSpeed * Time.deltaTime , Space.Self);
	}

	public void ResetSawPosition ()
	{
		// Puts the arm at x = -8 and heading right, so the next swing starts from the far left.
		sawArm.transform.position = new Vector3 (-8f, 0.55f, 0f);
		isMovingRight = true;
	}

	private void SawOperate ()
	{
		if (isActive && manager.playing) {

			// PlayOneShot starts a new sound each frame while the arm is right of x = -4.
			if(sawArm.transform.position.x > -4)
			{
				audio.PlayOneShot (sawSound,soundLevel * 0.1f);
			}

			if (isMovingRight == true) {
				sawArm.transform.Translate (Vector3.right * sawComeSpeed * Time.deltaTime, Space.World);
				// Turn checks read this object's x, while the move is applied to sawArm in world
				// space.
				if (this.transform.position.x >= limitPos.x) {
					isMovingRight = false;
 				}
			} else {
				sawArm.transform.Translate (-Vector3.right * sawComeSpeed * Time.deltaTime, Space.World);
				if (this.transform.position.x <= startPos.x) {
					isMovingRight = true;
				}
			}

		}
	}


}
