using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the player from the on-screen buttons, plays the matching animation triggers, and handles
/// hits, pickups and respawn. Input is ignored unless the player is alive, grounded, not paused and
/// not on the menu.
/// </summary>
public class PlayerController : MonoBehaviour
{

	//Manager
	public GameManager manager;

	//Special Materials
	public GameObject healthbonus;

	//Controller Variables
	public bool leftMovement;
	public bool rightMovement;
	private int leftMovementSpeed = 4;
	private int rightMovementSpeed = 4;

	//Player Variables
	public bool playerAlive = true;
	private Vector2 playerSpawnPosition = new Vector3 (0f, 6f,0f);
	private Vector2 preCharacterPosition;
	public bool playerGrounded;

	//Audio
	public float soundLevel = 1f;
	public AudioClip deadSound;
	public AudioClip hitSound;
	public AudioClip fallingSound;
	public AudioClip healthPickup;

	//Operation Variables
	private bool isImmune;
	public IEnumerator blinkCo;

	//Animator
	Animator anim;

	void Start ()
	{
		anim = GetComponent<Animator>();
	}

	void Update ()
	{
		PlayerMove ();
	}

	/// <summary>
	/// Sets isImmune on every pass and clears it only when the loop ends, so hits are ignored while
	/// the blink runs. Visibility is always restored at the end.
	/// </summary>
	private IEnumerator DoBlinks(float duration, float blinkTime)
	{
		while(duration > 0f) 
		{
			isImmune = true;
			duration -= blinkTime;
			
			renderer.enabled = !renderer.enabled;
			yield return new WaitForSeconds(blinkTime);
		}
		renderer.enabled = true;
		isImmune = false;
	}

	public void StartBlinking ()
	{
		blinkCo = DoBlinks(0.5f,0.1f);
		StartCoroutine (blinkCo);
	}

	/// <summary>
	/// Only stops the coroutine and forces the sprite visible. isImmune is left as it was.
	/// </summary>
	public void StopBlinking ()
	{
		StopCoroutine (blinkCo);
		renderer.enabled = true;
	}

	public void PlayerMove ()
	{
		// Only x is kept, so the later equality checks compare horizontal position alone.
		preCharacterPosition = new Vector2 (this.transform.position.x, 0f);

		//If game is not paused and player grounded and not dead and not on menu
		if (!manager.gamePaused && playerGrounded && playerAlive && !manager.onMenu) {

			//Left Movement
			if (leftMovement) {
				// Both flags can be set at once. The two translations then cancel, the sprite ends
				// facing right, and "Run" still fires.
				this.transform.Translate (new Vector2 (-1 * leftMovementSpeed * Time.deltaTime, 0f));
				// A negative x scale mirrors the sprite to face left. This is undone by the
				// right-movement branch.
				this.transform.localScale = new Vector2(-1f,1f);
				anim.SetTrigger("Run");
			}
			//Right Movement
			if (rightMovement) {
				this.transform.Translate (new Vector2 (1 * rightMovementSpeed * Time.deltaTime, 0f));
				this.transform.localScale = new Vector2(1f,1f);
				anim.SetTrigger("Run");
			}

			//Standing, not moving 
			if (!rightMovement && !leftMovement) {
				anim.SetTrigger("Idle");
				//go to left a little bit, so we will not fall
				this.transform.Translate (-Vector3.right * 1 * Time.deltaTime);
			}
		
		}

		//Player dead and player is on the ground and not moving anymore
		if (!playerAlive && playerGrounded) {
			if (preCharacterPosition.x == this.transform.position.x) {
				anim.SetTrigger("Die");

				//go to left a little bit, so we will not fall again
				this.transform.Translate (-Vector3.right * 1 * Time.deltaTime);
			}
		}

		//Player alive and player not grounded
		if (playerAlive && !playerGrounded) {
			if(preCharacterPosition.x == this.transform.position.x)
			{
				anim.SetTrigger("Idle");
			}
		}


	}

	public void LeftButtonDown ()
	{
		leftMovement = true;
	}

	public void LeftButtonUp ()
	{
		leftMovement = false;
	}

	public void RightButtonDown ()
	{
		rightMovement = true;
	}

	public void RightButtonUp ()
	{
		rightMovement = false;
	}

	//Functions for Player
	void OnTriggerEnter2D (Collider2D col)
	{

		//If player is alive and not immune
		if (playerAlive && !isImmune) {
		
			//If player hits a Press or a Saw
			if (col.gameObject.tag == "Press" || col.gameObject.tag == "Saw") {

					//Decrease playerLifes by 1.
					manager.playerLifes -= 1;

					//Play hit sound.
					audio.PlayOneShot (hitSound, soundLevel * 1f);

				// The hit sound always plays. Vibration follows the sound setting only.
				if(manager.isSoundsOn)
				{
					//Vibrate a little
					Handheld.Vibrate ();
				}

					//Manage Canvas lifes
					manager.CanvasLivesLeft ();

					//Create HealthBonus.
					if (manager.playerLifes == 1) {
						// Blinking and its immunity start only on the hit that leaves exactly one
						// life. Hits at higher life counts get no immunity.
						manager.SpawnHealthBonus();		
						StartBlinking();
					// Kill player and reset variables to look more animated and to say 'Dead'
					} else if (manager.playerLifes == 0) {

							//Play die animation
							anim.SetTrigger ("Die");

							//Play die sound.
							audio.PlayOneShot (deadSound, soundLevel * 1f);

							//Instantiate Death Particle
							manager.CreateDeathParticle();

							//If there is healthBonus on screen, remove it.
							manager.RemoveHealthBonus ();

							//Stop Blinking
							StopBlinking();

							//Bump player to make it pretty.
							rigidbody2D.AddForce (new Vector2 (-30f, 100f));

							//playerAlive = false to player die.
							playerAlive = false;
							// Forced true so the dead-and-grounded branch of PlayerMove can run
							// without a new Ground contact.
							playerGrounded = true;
							manager.KillPlayer();
							manager.CanvasLivesLeft();
								
					}

			} else if(col.gameObject.tag == "HealthBonus")
			{
				//Play pickup sound
				audio.PlayOneShot(healthPickup,soundLevel * 1f);

				//Remove HealthBonus after collision.
				manager.RemoveHealthBonus();

				//Add to player lifes.
				manager.playerLifes += 1;

				//Update Canvas lifes
				manager.CanvasLivesLeft ();
			}
		}

	}

	/// <summary>
	/// Only "Ground" sets playerGrounded. This file clears it only in ResetPlayer.
	/// </summary>
	void OnCollisionEnter2D (Collision2D col2)
	{
		if (col2.gameObject.tag == "Ground") {
			playerGrounded = true;
		} 
	}

	public void ResetPlayer()
	{
		//Enable renderer first. To prevent cutting player early blinking
		renderer.enabled = true;	

		playerAlive = true;

		// Input stays ignored until the player lands on "Ground" again.
		playerGrounded = false;
		//Reposition the player.
		transform.position = playerSpawnPosition;

		//Play falling sound.
		audio.PlayOneShot (fallingSound,soundLevel * 1f);

		//Set the player's velocity to zero
		rigidbody2D.velocity = Vector2.zero;

		//If death particle, remove it.
		if (manager.deathParticle) {
			manager.RemoveDeathParticle();
		}

		// Clears held buttons so a press held through death does not move the respawned player.
		leftMovement = false;
		rightMovement = false;
	} 
}
