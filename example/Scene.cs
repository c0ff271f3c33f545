/*
 * Builds the whole scene in one constructor call. It clears the engine first, then creates each
 * object, which registers itself with the engine, adds the components and wires the scripts to
 * each other and to their clips, sprites and prefabs. Helpers make the shapes that recur: tagged
 * objects with a sound source and collider, inactive prefabs, two-sprite toggle buttons, blank
 * sprites and named clips.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene as the editor would hold it: its objects, their components and the values set on
/// them. Prefabs are inactive objects.
/// </summary>
public class Scene {

	public GameManager manager;
	public PlayerController player;
	public SawController saw;
	public GameObject ground;
	public ButtonClick sound, music, info, pause;
	public ShareImageCanvas share;

	public Scene ()
	{
		// The engine's object and coroutine lists are static, so without this a second scene, such
		// as each test builds, would run alongside the first.
		Engine.Clear ();
		GameObject mainCamera = new GameObject ("Main Camera");
		// Camera.main in the stub finds the camera by this tag.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera> ().orthographicSize = 5f;

		GameObject background = new GameObject ("Background");
		background.AddComponent<SpriteRenderer> ().sprite = Blank ("Background", 20f, 10f);
		background.AddComponent<ScaleBackground> ();

		ground = new GameObject ("Ground");
		ground.tag = "Ground";

		manager = Make ("GameManager", "Untagged").AddComponent<GameManager> ();
		// The music plays from the manager's own sound source from Make, so the music toggle's
		// mute shows on this component.
		manager.backgroundSound = manager.audio;
		manager.sharePath = "https://play.google.com/store/apps/details?id=com.example.game";
		manager.pressSpawnPos = new Vector3 (10f, 4f);
		manager.healthBonusPos = new Vector3 (3f, -2f);
		// Inactive, so the frame loop runs nothing on it, while Instantiate still yields an active
		// copy.
		manager.deathParticlePrefab = Prefab (new GameObject ("DeathParticle"));

		player = Make ("Player", "Player").AddComponent<PlayerController> ();
		player.gameObject.AddComponent<Animator> ();
		player.gameObject.AddComponent<SpriteRenderer> ();
		player.gameObject.AddComponent<Rigidbody2D> ();
		player.manager = manager;
		// Made with Make so that a spawned bonus has the collider that the player's trigger
		// contact is sent with.
		player.healthbonus = Prefab (Make ("HealthBonus", "HealthBonus"));
		player.deadSound = Clip ("dead");
		player.hitSound = Clip ("hit");
		player.fallingSound = Clip ("falling");
		player.healthPickup = Clip ("healthPickup");
		manager.player = player;

		GameObject sawArm = new GameObject ("SawArm");
		sawArm.transform.position = new Vector3 (-8f, 0.55f, 0f);
		saw = Make ("Saw", "Saw").AddComponent<SawController> ();
		// Setting the parent leaves the local offset at zero, so the saw's position reads as the
		// arm's, (-8, 0.55).
		saw.transform.parent = sawArm.transform;
		saw.sawArm = sawArm;
		saw.sawSound = Clip ("saw");
		saw.sparkle = Prefab (new GameObject ("Sparkle"));
		saw.manager = manager;
		manager.saw = saw;

		// Added after the prefab is made inactive. Instantiate copies each component field by
		// field, so every spawned press gets these values.
		PressController press = Prefab (Make ("Press", "Press")).AddComponent<PressController> ();
		press.bottomPos = 1f;
		press.topPos = 4f;
		press.pressRemovePos = -10f;
		press.pressGroundHit = Clip ("pressGroundHit");
		press.pressParticle = Prefab (new GameObject ("PressParticle"));
		manager.press = press.gameObject;

		manager.livesText = new GameObject ("Lives").AddComponent<Text> ();
		sound = Toggle ("Sound");
		music = Toggle ("Music");
		info = Toggle ("Info");
		pause = Toggle ("Pause");

		share = new GameObject ("Share").AddComponent<ShareImageCanvas> ();
		share.buttonShare = share.gameObject.AddComponent<Image> ();
		share.shareText = share.gameObject.AddComponent<Text> ();
		share.manager = manager;
	}

	//Object with a sound source and a collider, as the player, saw, press and bonus have
	static GameObject Make (string name, string tag)
	{
		GameObject gameObject = new GameObject (name);
		gameObject.tag = tag;
		gameObject.AddComponent<AudioSource> ();
		gameObject.AddComponent<Collider2D> ();
		return gameObject;
	}

	static GameObject Prefab (GameObject prefab)
	{
		prefab.SetActive (false);
		return prefab;
	}

	ButtonClick Toggle (string buttonType)
	{
		ButtonClick button = new GameObject (buttonType).AddComponent<ButtonClick> ();
		button.buttonType = buttonType;
		button.isOn = true;
		button.myButton = button.gameObject.AddComponent<Button> ();
		button.myButton.image = button.gameObject.AddComponent<Image> ();
		button.mySpriteOn = Blank (buttonType + "On", 1f, 1f);
		button.mySpriteOff = Blank (buttonType + "Off", 1f, 1f);
		button.manager = manager;
		return button;
	}

	static Sprite Blank (string name, float width, float height)
	{
		return new Sprite { name = name, bounds = new Bounds { size = new Vector3 (width, height) } };
	}

	static AudioClip Clip (string name)
	{
		return new AudioClip { name = name };
	}
}
