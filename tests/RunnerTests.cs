using System.Linq;
using UnityEngine;
using Xunit;
using static PlayerController;

// Tests of the runner, played through the example's scene and the stand-in's frames.
public class RunnerTests
{
	static Scene Started (bool tilt = false)
	{
		var scene = Scene.Build (tilt);
		scene.Press ("play");
		return scene;
	}

	static Vector3 Position (Scene scene) => scene.player.transform.position;

	[Fact]
	public void PlayStartsTheRunAndTheHudFollows ()
	{
		var scene = Started ();
		scene.Run (6.5f);
		Assert.True (scene.player.ButtonMode);
		Assert.InRange (Position (scene).z, 50, 55);
		Assert.Equal ("Score: " + (int) Position (scene).z, scene.game.scoreText.text);
		// The distance bar is full at z = 150, so z = 52.5 would read 0.35.
		Assert.Equal (Position (scene).z / 150, scene.game.distanceFillBar.fillAmount, 2);
		Assert.Equal (0.9f, scene.game.timerBar.fillAmount, 3);
		// Building the scene with tilt on puts the player in accelerometer mode instead of button
		// mode.
		Assert.True (Started (true).player.AccelarationMode);
	}

	[Fact]
	public void UpButtonJumps ()
	{
		var scene = Started ();
		Assert.Contains ("sound: Jump", Output.Of (() => scene.Press ("Button_Up")));
		Assert.False (scene.player.controller.isGrounded);
	}

	[Fact]
	public void PauseStopsAndPlayResumes ()
	{
		var scene = Started ();
		scene.Press ("pause");
		float z = Position (scene).z;
		scene.Run (1);
		Assert.Equal (z, Position (scene).z);
		scene.Press ("play");
		scene.Run (1);
		Assert.True (Position (scene).z > z + 7);
		// Key A toggles pause through Time.timeScale: the first press sets it to 0, the second
		// back to 1.
		scene.Key (KeyCode.A);
		Assert.Equal (0, Time.timeScale);
		scene.Key (KeyCode.A);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void CheckpointsRefillTheTimerWithOneMoreSecondEachAndLieFurtherOn ()
	{
		var scene = Started ();
		foreach (int seconds in new[] { 21, 22 }) {
			float z = Position (scene).z;
			Assert.Contains ("sound: checkpoint", Output.Of (() => scene.Touch ("checkpoint")));
			// Each checkpoint places the next one 150 + 20 * (seconds - 20) past the player, so
			// the touches at 21 and 22 seconds give z + 170 and z + 190.
			Assert.Equal (z + 150 + 20 * (seconds - 20), GameObject.FindGameObjectsWithTag ("CheckPoint").Last ().transform.position.z, 3);
			// Steps frame by frame until the refilled bar first drops.
			while (scene.game.timerBar.fillAmount == 1)
				scene.Run (Scene.FrameTime);
			// The bar drops in whole-second steps, so its first drop from a 21-second refill
			// leaves 1 - 1/21 ≈ 0.9524.
			Assert.Equal (1 - 1f / seconds, scene.game.timerBar.fillAmount, 4);
		}
	}

	[Fact]
	public void ComboCountsOnceAndShowsItsTextForASecond ()
	{
		var scene = Started ();
		var combo = scene.Touch ("combo");
		Assert.Equal (100, scene.player.comboScore);
		Assert.True (scene.game.comboIncText.activeSelf);
		Assert.False (combo.GetComponent<Collider> ().enabled);
		scene.Run (1);
		Assert.False (scene.game.comboIncText.activeSelf);
	}

	[Fact]
	public void ThirdPowerupSpeedsTimeAndAddsThreeSecondsFor12Seconds ()
	{
		var scene = Started ();
		scene.Run (10.5f);
		float timer = scene.game.timerBar.fillAmount;
		scene.Touch ("powerup");
		scene.Touch ("powerup");
		// Two powerups are not enough to change state.
		Assert.Equal (PlayerStates.PayerAlive, scene.player.CurrentState);
		scene.Touch ("powerup");
		Assert.Equal (PlayerStates.Powerup, scene.player.CurrentState);
		Assert.Equal (1.5f, Time.timeScale);
		// Three seconds on a 20-second bar is 0.15.
		Assert.Equal (timer + 3f / 20, scene.game.timerBar.fillAmount, 4);
		// A checkpoint still registers during the powerup.
		Assert.Contains ("sound: checkpoint", Output.Of (() => scene.Touch ("checkpoint")));
		// At timeScale 1.5, the 12 seconds of powerup take 12 / 1.5 = 8 seconds of Run, plus 0.1
		// as margin.
		scene.Run (12 / 1.5f + 0.1f);
		Assert.Equal (PlayerStates.PayerAlive, scene.player.CurrentState);
		Assert.Equal (10, scene.player.speed, 2);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void CoinIsCountedAndFliesToThePlayer ()
	{
		var scene = Started ();
		GameObject coin = null;
		Assert.Contains ("sound: Coin", Output.Of (() => coin = scene.Touch ("coin")));
		Assert.Equal ("Coins: 1", scene.game.coinText.text);
		// Once touched, the coin sits between 0 and 1.9 units ahead of the player.
		Assert.InRange (coin.transform.position.z - Position (scene).z, 0, 1.9f);
		scene.Run (1);
		Assert.False (coin.activeSelf);
	}

	[Fact]
	public void ObstacleKnocksThePlayerBackAndIsPushedAway ()
	{
		var scene = Started ();
		float z = Position (scene).z;
		GameObject obstacle = null;
		string output = Output.Of (() => {
			obstacle = scene.Hit ();
			scene.Run (0.3f);
		});
		// Over 0.3 seconds the hit moves the player 3.75 units back.
		Assert.Equal (z - 3.75f, Position (scene).z, 3);
		Assert.Equal (15, obstacle.GetComponent<Rigidbody> ().mass);
		Assert.True (obstacle.GetComponent<Rigidbody> ().velocity.z > 0);
		Assert.Contains ("camera shakes", output);
		Assert.Contains ("sound: hit", output);
	}

	[Fact]
	public void TimeOutStopsAndKillsThePlayerAndEndsTheGame ()
	{
		var scene = Started ();
		// 27 seconds of Run empties the timer. The captured output must show the Facebook
		// interstitial.
		string output = Output.Of (() => scene.Run (27));
		float z = Position (scene).z;
		scene.Run (1);
		Assert.Equal (z, Position (scene).z);
		Assert.Equal (PlayerStates.empty, scene.player.CurrentState);
		// On death the board is freed to fall: its constraints are cleared and its collider is on.
		Assert.Equal (RigidbodyConstraints.None, scene.player.skateBoardTransform.GetComponent<Rigidbody> ().constraints);
		Assert.True (scene.player.skateBoardTransform.GetComponent<BoxCollider> ().enabled);
		Assert.True (scene.game.gameOverPanel.activeSelf);
		Assert.Contains ("ad: Facebook interstitial shown", output);
	}

	[Fact]
	public void SwipeUpJumpsInTiltMode ()
	{
		var scene = Started (true);
		Assert.Contains ("sound: Jump", Output.Of (() => scene.Swipe (500)));
		Assert.False (scene.player.controller.isGrounded);
	}

	[Fact]
	public void DownButtonDucksForAWhile ()
	{
		var scene = Started ();
		scene.Press ("Button_Down");
		Assert.Contains ("Play " + Animator.StringToHash ("Base Layer.Bend"), scene.player.playerAnimator.asked);
		Assert.Equal (scene.player.DownHeight, scene.player.controller.height);
		Assert.Equal (scene.player.DownPosistion, scene.player.controller.center);
		// After downAnim seconds, the controller returns to its standing height and center.
		scene.Run (scene.player.downAnim);
		Assert.Equal (scene.player.StandingHeight, scene.player.controller.height);
		Assert.Equal (scene.player.StandingPosition, scene.player.controller.center);
	}

	[Fact]
	public void HeldButtonsSteerToTheirSideAndLettingGoStops ()
	{
		var scene = Started ();
		scene.Hold ("Button_Right");
		scene.Run (0.3f);
		float x = Position (scene).x;
		Assert.True (x > 0.5f);
		scene.Release ("Button_Right");
		// The 0.2 seconds let the sideways motion settle before x is expected to stay fixed.
		scene.Run (0.2f);
		x = Position (scene).x;
		scene.Run (0.5f);
		Assert.Equal (x, Position (scene).x);
		scene.Hold ("Button_Left");
		scene.Run (0.3f);
		Assert.True (Position (scene).x < x - 0.5f);
	}

	[Fact]
	public void TiltSteersToItsSideAndLevelStops ()
	{
		var scene = Started (true);
		scene.Tilt (-1);
		scene.Run (0.5f);
		float x = Position (scene).x;
		Assert.True (x < -0.5f);
		scene.Tilt (0);
		scene.Run (0.2f);
		x = Position (scene).x;
		scene.Run (0.5f);
		Assert.Equal (x, Position (scene).x);
	}

	[Fact]
	public void RespawnPutsTheBoardBackAndTheFlickeringPlayerTenUnitsBack ()
	{
		var scene = Started ();
		scene.Run (27);
		float z = Position (scene).z;
		// The flicker component is taken before respawn so its enabled state can be followed.
		var flicker = scene.player.GetComponent<FlickerRenderer> ();
		scene.Press ("respawn");
		Assert.False (scene.game.gameOverPanel.activeSelf);
		Assert.Equal (PlayerStates.PayerAlive, scene.player.CurrentState);
		// Respawn puts the player 10 units back, then two frames at speed 8 move it 2 * 8 *
		// FrameTime forward. The check is to one decimal.
		Assert.Equal (z - 10 + 2 * 8 * Scene.FrameTime, Position (scene).z, 1);
		Assert.Same (scene.player.transform, scene.player.skateBoardTransform.parent);
		Assert.Equal (RigidbodyConstraints.FreezeAll, scene.player.skateBoardTransform.GetComponent<Rigidbody> ().constraints);
		Assert.False (scene.player.skateBoardTransform.GetComponent<BoxCollider> ().enabled);
		Assert.True (flicker.enabled);
		// While the player flickers, layers 8 and 9 ignore each other; after 3 seconds the
		// collision is restored and the mesh is left visible.
		Assert.True (Physics.GetIgnoreLayerCollision (8, 9));
		scene.Run (3);
		Assert.False (flicker.enabled);
		Assert.True (flicker.mesh.enabled);
		Assert.False (Physics.GetIgnoreLayerCollision (8, 9));
		Assert.Equal (8, scene.player.speed, 0);
		// The timer restarts on respawn, so another 19 seconds end the game again.
		scene.Run (19);
		Assert.True (scene.game.gameOverPanel.activeSelf);
	}
}
