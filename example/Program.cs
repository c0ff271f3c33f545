using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Does the engine's part: builds the scene, runs the frames at a fixed delta, presses the buttons and
// delivers the contacts that physics would. Each line shows what the game's own code did.
class Program {

	static Scene scene = new Scene ();

	static void Main ()
	{
		// A fresh empty folder, so the file listing after sharing shows only what the share wrote.
		Application.persistentDataPath = Directory.CreateTempSubdirectory ().FullName;
		// Taken before sharing: the stub caches one object per class and field name, so later
		// calls through the same static field are recorded on this object.
		AndroidJavaObject activity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject> ("currentActivity");
		PlayerController player = scene.player;
		Run (0.1f, "menu");

		scene.manager.PlayGame ();
		Run (0.1f, "play");
		player.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = scene.ground });
		Run (0.1f, "ground contact");

		player.RightButtonDown ();
		Run (1f, "hold right");
		player.RightButtonUp ();
		player.LeftButtonDown ();
		Run (1f, "hold left");
		player.LeftButtonUp ();
		Run (8f, "presses spawn, move and slam");

		Hit ("Press", "hit by a press");
		Hit ("Saw", "hit by the saw");
		Run (2f, "blink ends");
		player.gameObject.SendMessage ("OnTriggerEnter2D", Find ("HealthBonus").GetComponent<Collider2D> ());
		Run (0.1f, "health bonus picked up");
		Hit ("Saw", "hit by the saw");
		Run (2f, "blink ends");
		Hit ("Press", "hit by a press");
		Run (1f, "dead");

		scene.share.ButtonShare ();
		Run (0.05f, "share");
		Console.WriteLine ("  PNG: " + string.Join (", ", Directory.GetFiles (Application.persistentDataPath).Select (f => f + " " + new FileInfo (f).Length + " bytes")));
		Console.WriteLine ("  startActivity: " + activity.calls.Last ()[1]);

		scene.manager.PlayGame ();
		Run (0.1f, "new game");
		Click (scene.sound, "sound off");
		Hit ("Saw", "hit with sound off");
		Click (scene.music, "music off");
		Click (scene.info, "info off");
		Click (scene.pause, "pause");
		Run (2f, "paused");
		Click (scene.pause, "resume");
		Run (2f, "playing");
	}

	static void Run (float seconds, string step)
	{
		// The frame count is seconds over 0.05, rounded so that a float quotient just under a
		// whole number still counts; 0.1 gives 2 frames and 8 gives 160.
		for (int i = 0; i < Math.Round (seconds / 0.05f); i++) {
			Engine.Frame (0.05f);
		}
		PlayerController player = scene.player;
		AudioSource audio = player.audio;
		Console.WriteLine ("{0,-30} x {1,6:F2} facing {2,-5} {3,-5} lives {4} text {5} sounds {6} last {7} vibrations {8} presses {9} saw x {10:F2} survived {11}s",
			step, player.transform.position.x, player.transform.localScale.x < 0 ? "left" : "right",
			player.GetComponent<Animator> ().triggers.LastOrDefault (), scene.manager.playerLifes, scene.manager.livesText.text,
			audio.played.Count, audio.played.Select (p => p.Key.name + "@" + p.Value).LastOrDefault (), Handheld.vibrations,
			Engine.objects.Count (o => o.tag == "Press" && o.activeSelf), scene.saw.transform.position.x, scene.manager.surviveTime);
	}

	static GameObject Find (string tag)
	{
		// First throws when nothing matches. Prefabs are inactive, so for presses and the bonus
		// this finds a spawned copy, not the prefab.
		return Engine.objects.First (o => o.tag == tag && o.activeSelf);
	}

	static void Hit (string tag, string step)
	{
		scene.player.gameObject.SendMessage ("OnTriggerEnter2D", Find (tag).GetComponent<Collider2D> ());
		Run (0.05f, step);
	}

	static void Click (ButtonClick button, string step)
	{
		button.OnClick ();
		GameManager manager = scene.manager;
		// The sprite name is read right after OnClick, before the frame runs.
		Run (0.05f, step + ": " + button.myButton.image.sprite.name);
		Console.WriteLine ("  sounds on {0}, music muted {1}, paused {2}", manager.isSoundsOn, manager.backgroundSound.mute, manager.gamePaused);
	}
}
