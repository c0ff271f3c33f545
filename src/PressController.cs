using UnityEngine;
using System.Collections;

/// <summary>
/// Moves a press left while it cycles down to bottomPos and up to topPos, and deactivates it once
/// it passes pressRemovePos.
/// </summary>
public class PressController : MonoBehaviour {

	public bool isMovingDown;

	public float bottomPos;
	public float topPos;
	public float pressRemovePos;

	private float pressUpSpeed;
	private float pressDownSpeed;

	public AudioClip pressGroundHit;

	public GameObject pressParticle;
	public GameObject _spawnedPressParticle;

	public float operateSpeed = 1f;
	public float moveSpeed = 1f;

	public float soundLevel = 1f;

	/// <summary>
	/// Operate speeds are rolled once here. A later AdjustDifficulty changes horizontal speed at
	/// once, but up and down speed only after RandomizePressOperateSpeed runs again.
	/// </summary>
	void Start () {
		RandomizePressOperateSpeed();
	}

	void Update () {
		PressMove ();
		PressOperate ();
		PressDestroy ();
	}


	public void PressOperate ()
	{
		if(isMovingDown)
		{
			transform.Translate(Vector3.down * pressDownSpeed * Time.deltaTime);

			if(transform.position.y <= bottomPos)
			{
				isMovingDown = false;
				// Impact sound and particle only occur for presses whose x is strictly between
				// -2.5 and 2.5.
				if(transform.position.x < 2.5)
				{
					if(transform.position.x > -2.5)
					{
						audio.PlayOneShot(pressGroundHit,soundLevel * 3);
						StartCoroutine(CreatePressParticle());
					}
				}
			}
		}

		else
		{
			transform.Translate(Vector3.up * pressUpSpeed * Time.deltaTime);

			if(transform.position.y >= topPos)
			{
				isMovingDown = true;
			}
		}
	}

	public IEnumerator CreatePressParticle()
	{
		// The particle appears 3 units below the press pivot and is destroyed 0.7 s later.
		_spawnedPressParticle = Instantiate(pressParticle,new Vector3(this.transform.position.x, this.transform.position.y - 3f),this.transform.rotation) as GameObject;
		yield return new WaitForSeconds(0.7f);
		Destroy(_spawnedPressParticle);
	}
	
	public void PressMove()
	{
		transform.Translate(-Vector3.right * moveSpeed * Time.deltaTime);
	}

	public void PressDestroy ()
	{
		if(transform.position.x <= pressRemovePos)
		{
			// Hidden at once, because destruction is deferred to the end of the frame.
			gameObject.SetActive(false);
			DestroyObject(gameObject);
		}
	}

	public void RandomizePressOperateSpeed ()
	{
		// The integer Range excludes its maximum, so up is 3 or 4 and down is 4, 5 or 6 times
		// operateSpeed. For example, operateSpeed = 1.5 gives a down speed of 6, 7.5 or 9.
		pressUpSpeed = operateSpeed * Random.Range(3,5);
		pressDownSpeed = operateSpeed * Random.Range(4,7);
	}

	public void AdjustDifficulty (float difOperateSpeed, float difMoveSpeed)
	{
		operateSpeed = difOperateSpeed;
		moveSpeed = difMoveSpeed;
	}


	
}
