/*
 * Keeps the HUD references and the coin count, and turns button presses into game events. While
 * enabled it listens to AceButton.buttonDown and AceEvents.AddCoins; "play" raises OnGameStart and
 * "respawn" hides the game-over panel and raises OnPlayerRespawn. Start loads an interstitial on
 * each configured network, and GameOver shows the first ready one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Gamecontroller : MonoBehaviour
{
	public static Gamecontroller instance;
	public Image distanceFillBar, timerBar;
	public Image[] powerupImages;
	public Sprite powerupSpriteDisbale, powerupSpriteColor;
	public Text scoreText, coinText;
	public GameObject comboIncText, playerTrigger, gameOverPanel;
	public Animator playerCameraAnimator;
	public PlayerCamera playerCamera;
	public int coins;

	void Awake ()
	{
		instance = this;
	}

	void OnEnable ()
	{
		AceButton.buttonDown += OnButtonDown;
		AceEvents.AddCoins += OnAddCoins;
	}

	void OnDisable ()
	{
		AceButton.buttonDown -= OnButtonDown;
		AceEvents.AddCoins -= OnAddCoins;
	}

	void Start ()
	{
		foreach (NetworkType network in AdsConfig.NetWorks ())
			NetworkFactory.Network (network, gameObject).LoadAds ();
	}

	// Shows the game-over panel, then the interstitial of the first network that has one.
	public void GameOver ()
	{
		gameOverPanel.SetActive (true);
		foreach (NetworkType network in AdsConfig.NetWorks ()) {
			IAds ads = NetworkFactory.Network (network, gameObject);
			// When no network is ready, only the panel is shown.
			if (ads.IsAviableIntersitial ()) {
				ads.ShowAds ();
				return;
			}
		}
	}

	// "play" starts the run, or resumes it after a pause; "respawn" brings the player back.
	void OnButtonDown (object button, EventArgs args)
	{
		if (button.ToString ().Contains ("play")) {
			if (AceEvents.OnGameStart != null)
				AceEvents.OnGameStart (button, null);
		} else if (button.ToString ().Contains ("respawn")) {
			gameOverPanel.SetActive (false);
			if (AceEvents.OnPlayerRespawn != null)
				AceEvents.OnPlayerRespawn (button, null);
		}
	}

	void OnAddCoins (object count, EventArgs args)
	{
		// The sender carries the count as a boxed int: sending 5 from zero makes coins 5 and the
		// text "Coins: 5".
		coins += (int) count;
		coinText.text = "Coins: " + coins;
	}
}
