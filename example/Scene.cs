/*
 * Builds the game's scene on the stub engine and plays it frame by frame for Program. Build
 * creates every object the game's scripts read, activates Gamecontroller and then the player only
 * once their references are in place, and ends by running one frame. Each input method changes
 * Input, calls a button handler or sends the player a message, then advances at least one frame of
 * FrameTime, so Status reads the state after the game has reacted. The engine's static state
 * (scene list, Input, Time, PlayerPrefs) is shared by all of it and is reset when Build calls
 * Engine.NewScene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Unity's part: builds the scene from the game's classes, as a Unity scene would (fields are set
// before an object is set active), with blank placeholders for art, and runs its frames.
public class Scene
{
	/// <summary>
	/// One frame is 1/60 s, about 0.0167 s; Run turns seconds into a whole number of such frames.
	/// </summary>
	public const float FrameTime = 1f / 60;
	public PlayerController player;
	public Gamecontroller game;
	/// <summary>
	/// Keyed by the button objects' names; Press, Hold and Release index it without a check, so
	/// callers must pass a known name, as Program does.
	/// </summary>
	public readonly Dictionary<string, AceButton> buttons = new Dictionary<string, AceButton> ();

	public static Scene Build (bool tilt)
	{
		// This must come first: it disables the old scene's objects, so their static event
		// handlers are removed, and it clears PlayerPrefs, which would otherwise wipe the
		// ControlIndex set next.
		Engine.NewScene ();
		if (tilt)
			PlayerPrefs.SetInt ("ControlIndex", 1);
		var scene = new Scene ();

		var camera = Placeholder<Camera> ("Main Camera", true);
		// The stub's Camera.main looks for an active object with this tag and an enabled Camera.
		camera.gameObject.tag = "MainCamera";
		camera.transform.position = new Vector3 (0, 3, -6);

		// Created inactive, so its Awake and OnEnable, which subscribe to button and coin events,
		// run only at SetActive (true) below, once all fields are set.
		var game = scene.game = Placeholder<Gamecontroller> ("Gamecontroller", false);
		game.distanceFillBar = Placeholder<Image> ("distance bar", true);
		game.timerBar = Placeholder<Image> ("timer bar", true);
		game.scoreText = Placeholder<Text> ("score", true);
		game.coinText = Placeholder<Text> ("coins", true);
		// Starts in the same "Coins: n" form that Gamecontroller writes when coins are added.
		game.coinText.text = "Coins: 0";
		// These start inactive; Status shows " +100" and " | game over" only while comboIncText or
		// gameOverPanel is active.
		game.comboIncText = Placeholder<Text> ("combo text", false).gameObject;
		game.gameOverPanel = Placeholder<Image> ("game over panel", false).gameObject;
		game.playerTrigger = Placeholder<Collider> ("player trigger", false).gameObject;
		game.powerupSpriteDisbale = new Sprite { name = "powerup off" };
		game.powerupSpriteColor = new Sprite { name = "powerup on" };
		game.powerupImages = new[] { 1, 2, 3 }.Select (i => Placeholder<Image> ("powerup " + i, true)).ToArray ();
		// The camera's object is already active, so these two components wake as soon as they are
		// added.
		game.playerCameraAnimator = camera.gameObject.AddComponent<Animator> ();
		game.playerCamera = camera.gameObject.AddComponent<PlayerCamera> ();
		game.gameObject.SetActive (true);

		// The AudioSource is added before SoundManager so that SoundManager's Awake, which runs at
		// once on this active object, finds it; the clips can be set afterwards because Awake only
		// caches the source.
		var sound = Placeholder<AudioSource> ("SoundManager", true).gameObject.AddComponent<SoundManager> ();
		sound.checkpointClip = new AudioClip { name = "checkpoint" };
		sound.hitClip = new AudioClip { name = "hit" };
		// These names must match the strings raised through playSingleshotsounds; an unmatched
		// name finds no clip.
		sound.clips = new[] { new AudioClip { name = "Jump" }, new AudioClip { name = "Coin" } };

		// An inactive template tagged CheckPoint; FindGameObjectsWithTag skips inactive objects,
		// so Touch ("checkpoint") only sees active copies, and Last throws if there are none.
		var checkPoint = Placeholder<BoxCollider> ("CheckPoint", false).gameObject;
		checkPoint.tag = "CheckPoint";

		var player = scene.player = Placeholder<PlayerController> ("Player", false);
		var body = player.gameObject;
		body.transform.position = new Vector3 (0, 0.7f, 0);
		var controller = body.AddComponent<CharacterController> ();
		// Chained assignment: both the controller and the player's standing height are 2, which
		// Status compares against to report ducking.
		controller.height = player.StandingHeight = 2;
		controller.center = player.StandingPosition = new Vector3 (0, 1, 0);
		player.DownHeight = 1;
		player.DownPosistion = new Vector3 (0, 0.5f, 0);
		player.downAnim = 0.8f;
		player.HorizontalSpeed = 4;
		body.AddComponent<Rigidbody> ();
		var flicker = body.AddComponent<FlickerRenderer> ();
		flicker.mesh = body.AddComponent<Renderer> ();
		// Disabled, so the engine skips its Update and the mesh stays as it is; Status reports "
		// flickering" only while it is enabled.
		flicker.enabled = false;
		player.playerAnimator = body.AddComponent<Animator> ();
		var board = Placeholder<Rigidbody> ("skateboard", true).gameObject;
		board.AddComponent<BoxCollider> ();
		// The stub Transform only records parent and children; the board's position does not
		// follow the body.
		board.transform.parent = body.transform;
		player.skateBoardTransform = board.transform;
		player.checkPointPrefab = checkPoint;
		player.obstacleHitParticle = Placeholder<ParticleSystem> ("hit particle", true);
		player.comboParticle = Placeholder<ParticleSystem> ("combo particle", true);
		player.powerupParticle = Placeholder<ParticleSystem> ("powerup particle", true);
		player.thunderParticle = Placeholder<ParticleSystem> ("thunder particle", true);
		player.MagnetPower = Placeholder<Renderer> ("magnet", false).gameObject;
		player.MagnetParticle = Placeholder<ParticleSystem> ("magnet particle", false).gameObject;
		// Activated last, so Awake and then OnEnable run for each of the player's components in
		// the order they were added, with every field already set.
		body.SetActive (true);

		foreach (string name in new[] { "play", "pause", "respawn", "Button_Up", "Button_Down", "Button_Right", "Button_Left" })
			scene.buttons[name] = Placeholder<AceButton> (name, true);
		// The first frame runs Start, as the scene's loading does.
		scene.Run (FrameTime);
		return scene;
	}

	/// <summary>
	/// The active flag is set before the component is added, so on an inactive object Awake and
	/// OnEnable wait until SetActive (true).
	/// </summary>
	static T Placeholder<T> (string name, bool active) where T : Component, new ()
	{
		var gameObject = new GameObject (name);
		gameObject.SetActive (active);
		return gameObject.AddComponent<T> ();
	}

	public void Run (float seconds)
	{
		// The frame count is rounded: Run (1) gives 60 frames, Run (0.01) rounds 0.6 up to 1, and
		// Run (0.005) rounds 0.3 down to none.
		for (int i = 0; i < Mathf.RoundToInt (seconds / FrameTime); i++)
			Engine.Frame (FrameTime);
	}

	public void Hold (string button)
	{
		// AceButton ignores the event data and raises buttonDown with the button itself as sender.
		buttons[button].OnPointerDown (null);
		// One frame runs between down and up, so Press takes two frames in all.
		Run (FrameTime);
	}

	public void Release (string button)
	{
		buttons[button].OnPointerUp (null);
		Run (FrameTime);
	}

	public void Press (string button)
	{
		Hold (button);
		Release (button);
	}

	public void Key (KeyCode key)
	{
		// The engine clears pressed keys at the end of each frame, so the key counts for exactly
		// this one frame.
		Input.PressKey (key);
		Run (FrameTime);
	}

	public void Tilt (float x)
	{
		// Unlike keys, acceleration is not cleared by the engine, so the tilt stays until the next
		// Tilt.
		Input.acceleration = new Vector3 (x, 0, 0);
		Run (FrameTime);
	}

	// A drag: the mouse, which stands for a touch, is pressed, moved up (or down) and released.
	public void Swipe (float up)
	{
		// Three frames: mouseDown at y = 0, then the mouse at y = ±500, then mouseUp; the engine
		// clears the down and up flags after each frame.
		Input.PressMouse (Vector3.zero);
		Run (FrameTime);
		Input.mousePosition = new Vector3 (0, up, 0);
		Run (FrameTime);
		Input.ReleaseMouse ();
		Run (FrameTime);
	}

	// The player runs into a coin, combo, powerup or the next checkpoint.
	public GameObject Touch (string kind)
	{
		GameObject thing;
		if (kind == "checkpoint")
			thing = GameObject.FindGameObjectsWithTag ("CheckPoint").Last ();
		else {
			// The tag is the kind with a capital first letter: "coin" becomes "Coin", "powerup"
			// becomes "Powerup".
			thing = new GameObject (kind) { tag = char.ToUpper (kind[0]) + kind.Substring (1) };
			thing.transform.position = player.transform.position + new Vector3 (0, 0, 2);
			thing.AddComponent<BoxCollider> ();
			if (kind == "coin")
				thing.AddComponent<coinControl> ();
			if (kind == "combo") {
				thing.AddComponent<SpriteRenderer> ();
				// The light becomes child 0 of the combo object, reachable with GetChild (0).
				Placeholder<SpriteRenderer> ("combo light", true).transform.parent = thing.transform;
			}
		}
		// SendMessage calls OnTriggerEnter by reflection on every component of the player that
		// declares it; GetComponent finds the BoxCollider as the first Collider.
		player.gameObject.SendMessage ("OnTriggerEnter", thing.GetComponent<Collider> ());
		Run (FrameTime);
		return thing;
	}

	// The player runs into an obstacle just ahead.
	public GameObject Hit ()
	{
		// The obstacle has no Rigidbody, so the hit's rigidbody property gives null.
		var obstacle = Placeholder<BoxCollider> ("Obstacle", true).gameObject;
		obstacle.transform.position = player.transform.position + new Vector3 (0, 0, 1);
		player.gameObject.SendMessage ("OnControllerColliderHit", new ControllerColliderHit { gameObject = obstacle });
		Run (FrameTime);
		return obstacle;
	}

	public string Status ()
	{
		var controller = player.controller;
		// Optional parts appear only when true: " airborne" when not grounded, " ducking" when the
		// controller is shorter than StandingHeight; the last part shows Time.timeScale.
		return player.CurrentState + " at " + player.transform.position + " speed " + player.speed.ToString ("F2")
			+ (controller.isGrounded ? "" : " airborne") + (controller.height < player.StandingHeight ? " ducking" : "")
			+ (player.GetComponent<FlickerRenderer> ().enabled ? " flickering" : "")
			+ " | " + game.scoreText.text + " | timer " + game.timerBar.fillAmount.ToString ("F2")
			+ " distance " + game.distanceFillBar.fillAmount.ToString ("F2") + " | " + game.coinText.text
			+ " | combo " + player.comboScore + (game.comboIncText.activeSelf ? " +100" : "")
			+ (game.gameOverPanel.activeSelf ? " | game over" : "") + " | time x" + Time.timeScale;
	}
}
