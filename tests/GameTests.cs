using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's scene is static
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test builds the scene as the start does and runs it through the frame loop.
public class GameTests {

	Scene scene = new Scene ();

	PlayerController player { get { return scene.player; } }
	GameManager manager { get { return scene.manager; } }

	void Run (float seconds)
	{
		for (int i = 0; i < System.Math.Round (seconds / 0.05f); i++) {
			Engine.Frame (0.05f);
		}
	}

	/// <summary>
	/// One frame runs the scripts after PlayGame, then the ground contact is sent; without it the
	/// run buttons are ignored, as the second test checks.
	/// </summary>
	void Play ()
	{
		manager.PlayGame ();
		Run (0.05f);
		player.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = scene.ground });
	}

	GameObject Find (string tag)
	{
		// Unlike the start's Find, this gives null when nothing matches, so tests can assert that
		// a bonus is gone.
		return Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeSelf);
	}

	void Hit (string tag)
	{
		player.gameObject.SendMessage ("OnTriggerEnter2D", Find (tag).GetComponent<Collider2D> ());
		Run (0.05f);
	}

	/// <summary>
	/// From three lives, the first saw hit leaves 2, the second leaves 1 and starts the blink, the
	/// two seconds let the blink end, and the third hit leaves 0.
	/// </summary>
	void Die ()
	{
		Hit ("Saw");
		Hit ("Saw");
		Run (2f);
		Hit ("Saw");
	}

	string LastTrigger ()
	{
		return player.GetComponent<Animator> ().triggers.Last ();
	}

	[Fact]
	public void RunButtonsMoveAndTurnThePlayer ()
	{
		Play ();
		player.RightButtonDown ();
		Run (1f);
		// One second is 20 frames; ending near x 4 from 0 means about 4 units per second. The left
		// run brings the player back to 0, facing left.
		Assert.InRange (player.transform.position.x, 3.9f, 4.1f);
		Assert.Equal ("Run", LastTrigger ());
		player.RightButtonUp ();
		player.LeftButtonDown ();
		Run (1f);
		Assert.InRange (player.transform.position.x, -0.1f, 0.1f);
		Assert.Equal (-1f, player.transform.localScale.x);
		player.LeftButtonUp ();
		Run (0.05f);
		Assert.Equal ("Idle", LastTrigger ());
	}

	[Fact]
	public void RunIgnoredOnMenuBeforeGroundWhilePausedAndDead ()
	{
		Animator anim = player.GetComponent<Animator> ();
		player.RightButtonDown ();
		Run (0.5f);
		manager.PlayGame ();
		player.RightButtonDown ();
		Run (0.5f);
		Play ();
		player.RightButtonDown ();
		// Pausing with the button held sets the time scale to 0, so these frames pass no time.
		manager.PauseResumeGame ();
		Run (0.5f);
		player.RightButtonUp ();
		manager.PauseResumeGame ();
		Die ();
		player.RightButtonDown ();
		Run (0.5f);
		Assert.DoesNotContain ("Run", anim.triggers);
	}

	[Fact]
	public void HitsTakeLivesBlinkAtOneAndKillAtNone ()
	{
		int vibrations = Handheld.vibrations;
		Play ();
		// PlayGame sets the press timer to 3 seconds. Play's frame plus these 60 frames take it to
		// zero or below, so a press has spawned.
		Run (3f);
		Hit ("Press");
		Assert.Equal ("2", manager.livesText.text);
		Assert.Equal (player.hitSound, player.audio.played.Last ().Key);
		Assert.Equal (vibrations + 1, Handheld.vibrations);
		Assert.Null (Find ("HealthBonus"));

		Hit ("Saw");
		Assert.Equal (1, manager.playerLifes);
		Assert.NotNull (Find ("HealthBonus"));
		Assert.False (player.renderer.enabled);
		Hit ("Saw");
		Assert.Equal (1, manager.playerLifes);
		Run (2f);
		Assert.True (player.renderer.enabled);

		Hit ("Press");
		Assert.Equal (0, manager.playerLifes);
		Assert.False (player.playerAlive);
		Assert.False (manager.playing);
		Assert.True (manager.deathParticle);
		Assert.Null (Find ("HealthBonus"));
		Assert.Equal ("Die", LastTrigger ());
	}

	[Fact]
	public void HealthBonusGivesALifeAndGoes ()
	{
		Play ();
		Hit ("Saw");
		Hit ("Saw");
		Run (2f);
		Hit ("HealthBonus");
		Assert.Equal ("2", manager.livesText.text);
		Assert.Equal (player.healthPickup, player.audio.played.Last ().Key);
		Assert.Null (Find ("HealthBonus"));
	}

	[Fact]
	public void NewGameAfterDeathRespawnsThePlayer ()
	{
		Play ();
		Run (2f);
		Die ();
		manager.PlayGame ();
		Run (0.05f);
		Assert.Equal (0f, player.transform.position.x);
		Assert.Equal (6f, player.transform.position.y);
		Assert.True (player.playerAlive);
		Assert.False (player.playerGrounded);
		Assert.False (manager.deathParticle);
		Assert.Equal ("3", manager.livesText.text);
		Assert.Equal (0, manager.surviveTime);
	}

	[Fact]
	public void PressesComeFasterSlamNearTheMiddleAndGo ()
	{
		Play ();
		Run (3f);
		PressController first = Find ("Press").GetComponent<PressController> ();
		int slams = 0;
		// Loops until the first press is destroyed at the end of a frame. A frame in which its
		// sound source records a new clip counts as a slam.
		while (first) {
			float x = first.transform.position.x;
			int sounds = first.audio.played.Count;
			Run (0.05f);
			if (first.audio.played.Count > sounds) {
				slams++;
				Assert.InRange (x, -2.5f, 2.7f);
				Assert.True (first._spawnedPressParticle);
			}
		}
		Assert.True (slams > 0);
		Assert.InRange (manager.surviveTime, 12, 14);
		PressController last = Engine.objects.Last (o => o.tag == "Press").GetComponent<PressController> ();
		// Presses spawn with AdjustDifficulty arguments that grow with survive time, 1.06 and 2.15
		// for one spawned at 3 seconds, so a later press should have higher speeds.
		Assert.True (last.operateSpeed > first.operateSpeed && last.moveSpeed > first.moveSpeed);
	}

	[Fact]
	public void SawSweepsOnlyWhilePlaying ()
	{
		Run (1f);
		Assert.Equal (-8f, scene.saw.transform.position.x);
		Assert.True (scene.saw.transform.rotation.eulerAngles.z > 0f);
		Play ();
		Run (1.15f);
		Assert.InRange (scene.saw.transform.position.x, -2.1f, -1.9f);
		Run (1.2f);
		Assert.InRange (scene.saw.transform.position.x, -8.1f, -7.9f);
		Assert.Equal (scene.saw.transform.position.y - 0.5f, scene.saw._spawnedSparkle.transform.position.y);
	}

	[Fact]
	public void BackgroundCoversTheCameraView ()
	{
		Screen.width = 1920;
		Screen.height = 1080;
		Run (0.05f);
		// Main Camera has its own tag, so the first active untagged object is Background.
		Vector3 scale = Find ("Untagged").transform.localScale;
		Assert.Equal (1.0756f, scale.x, 3);
		Assert.Equal (1.1111f, scale.y, 3);
	}

	[Fact]
	public void TogglesSwitchSpriteAndSetting ()
	{
		int vibrations = Handheld.vibrations;
		Play ();
		// Past three seconds, so a press has spawned. The frame after the click lets the manager's
		// Update pass the zero sound level to it.
		Run (3.05f);
		scene.sound.OnClick ();
		Run (0.05f);
		Assert.Equal (scene.sound.mySpriteOff, scene.sound.myButton.image.sprite);
		Hit ("Saw");
		Assert.Equal (0f, player.audio.played.Last ().Value);
		Assert.Equal (0f, Find ("Press").GetComponent<PressController> ().soundLevel);
		Assert.Equal (vibrations, Handheld.vibrations);

		scene.music.OnClick ();
		Assert.True (manager.backgroundSound.mute);
		scene.music.OnClick ();
		Assert.False (manager.backgroundSound.mute);
		scene.info.OnClick ();
		Assert.Equal (scene.info.mySpriteOff, scene.info.myButton.image.sprite);

		scene.pause.OnClick ();
		float sawX = scene.saw.transform.position.x;
		// While the game is paused, two seconds move neither the saw nor the survive time; after
		// resuming, one second takes it from 3 to 4.
		Run (2f);
		Assert.Equal (sawX, scene.saw.transform.position.x);
		Assert.Equal (3, manager.surviveTime);
		scene.pause.OnClick ();
		Run (1f);
		Assert.Equal (4, manager.surviveTime);
	}

	[Fact]
	public void ShareSavesThePngAndSendsTheScore ()
	{
		// A fresh folder, so Single finds only the PNG that the share wrote.
		Application.persistentDataPath = Directory.CreateTempSubdirectory ().FullName;
		AndroidJavaObject activity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject> ("currentActivity");
		Play ();
		Run (5f);
		scene.share.ButtonShare ();
		Assert.False (scene.share.buttonShare.enabled);
		// The PNG and the intent are checked only after a further frame; until then the share
		// button is disabled.
		Run (0.05f);
		byte[] png = File.ReadAllBytes (Directory.GetFiles (Application.persistentDataPath).Single ());
		Assert.Equal (new byte[] { 0x89, (byte) 'P', (byte) 'N', (byte) 'G' }, png.Take (4));
		object[] start = activity.calls.Last ();
		Assert.Equal ("startActivity", start[0]);
		string intent = start[1].ToString ();
		Assert.Contains ("survived for 5 seconds", intent);
		Assert.Contains (manager.sharePath, intent);
		Assert.EndsWith ("setType(image/png)]", intent);
		Assert.True (scene.share.buttonShare.enabled && scene.share.shareText.enabled);
	}

	[Fact]
	public void GameFlowsFromMenuToGameOver ()
	{
		Run (2f);
		Assert.True (manager.onMenu);
		Assert.Equal (0, manager.surviveTime);
		Play ();
		Assert.False (manager.onMenu);
		Run (2f);
		Assert.Equal (2, manager.surviveTime);
		// This stops the timer, so surviveTime stays at 2 through the next two seconds.
		manager.KillPlayer ();
		Run (2f);
		Assert.False (manager.playing);
		Assert.Equal (2, manager.surviveTime);
	}
}
