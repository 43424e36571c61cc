/*
 * Runs one level's rules and its top bar: a one-second countdown, polling coroutines that push
 * health, coins and bullets to their UI controllers whenever the static totals change, and the
 * end-of-level dialog. Other scripts change the totals through the clamped static properties.
 * GameOver is set when health or the timer reaches zero, and both end flags are public statics.
 * Update reacts to either flag once and starts ShowStarAndCoin, which animates the stars, counts
 * up the coins, then reveals the remaining time and the buttons.
 */
using UnityEngine;
using System.Collections;
using System;

public class MainGameController : MonoBehaviour
{
	[Header("Top User Interface")]
	[Space(1)]
	public LifeUIController lifeController;
	public CoinUIController coinController;
	public TimerUIController timerController;
	public BulletUIController bulletController;
	[Space(1)]
	[Header("Game Over")]
	public GameObject gameOverDialog;
	public GameObject txtLevelFailed;
	public GameObject txtLevelCompleted;
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	public TimerUIController timerGameOverController;
	public CoinUIController coinGameOverController;
	public GameObject homeButton;
	public GameObject replayButoon;
	public GameObject playButton;
	/// <summary>
	/// Static so other scripts can read and set it; Awake clears it on every scene load.
	/// </summary>
	public static bool GameOver = false;
	public static bool GameCompleted = false;

	[Header("Config Value")]
	[Space(1)]
	private string whenPressQuitScene = "StartGameScene";
	private int countTimer = 1;
	public static MainGameController instance;

	[Header("Game Configuration")]
	[Space(1)]
	public int healthAmount = 1;
	public int bulletAmount = 1;
	public int gameTimer = 80;
	private int tempTotalHealthStat = 0;
	private static int iHealthStat = 1;
	private static int iCoinScore = 0;
	private int tempCoinScore = 0;
	private static int iBulletAmount = 0;
	private int tempBulletAmount = 0;
	private static bool bShowInterstitialAds = false;

	private bool showGameOver = true;
	private bool showGameCompleted = true;

	/// <summary>
	/// Statics outlive a scene reload, so they are reset here, from the inspector values where
	/// there are any, before other scripts run Start.
	/// </summary>
	void Awake ()
	{
		instance = this;
		iHealthStat = healthAmount;
		iBulletAmount = bulletAmount;
		iCoinScore = 0;
		GameOver = false;
		GameCompleted = false;
	}

	void Start () 
	{
		timerController.SetValue(SecondToClock(gameTimer));
		lifeController.SetValue(iHealthStat.ToString());
		// DecreaseTime is invoked every second from 1 s on; it stops counting once GameOver or
		// GameCompleted is set, and reaching 0 sets GameOver.
		InvokeRepeating("DecreaseTime",1f,1f);
		// Health is polled every 0.5 s, and coins and bullets every 0.03 s; each loop ends once
		// GameOver becomes true.
		StartCoroutine(UpdateHealthStatCoroutine(.5f));
		StartCoroutine(UpdateCoinScoreCoroutine(.03f));
		StartCoroutine(UpdateBulletAmountCoroutine(.03f));
	}

	void Update () 
	{
		// GameCompleted is checked first, so if both flags are set only the completion dialog
		// appears; the show flags keep each dialog from opening again on later frames.
		if (GameCompleted == true) 
		{
			if (showGameCompleted == true) 
			{
				showGameCompleted = false;
				ShowGameCompleted();
			}
		} else if (GameOver == true && showGameOver == true)
		{
			showGameOver = false;
			ShowGameOver();
		}
	}

	void FixedUpdate()
	{
		
	}

	public void PauseGame()
	{
		Time.timeScale = 0;
	}

	public void ResumeGame()
	{
		Time.timeScale = 1;
	}

	void DecreaseTime()
	{
		if (GameOver == false && GameCompleted == false) 
		{
			gameTimer--;
			countTimer++;
			timerController.SetValue(SecondToClock(gameTimer));
			if (gameTimer == 0)
			{
				GameOver = true;
			}
		}
	}

	void ShowGameOver()
	{
		AudioMusic.Current.PlayGameOver();
		gameOverDialog.SetActive(true);
		txtLevelFailed.SetActive(true);
		txtLevelCompleted.SetActive(false);
		// Zero matches no star branch, so a failed level shows no stars and goes straight to the
		// coin count.
		StartCoroutine(ShowStarAndCoin(0));
	}

	void ShowGameCompleted()
	{
		AudioMusic.Current.PlayGameCompleted();
		gameOverDialog.SetActive(true);
		txtLevelFailed.SetActive(false);
		txtLevelCompleted.SetActive(true);
		StartCoroutine(ShowStarAndCoin(3));
	}

	IEnumerator ShowStarAndCoin(int starNo)
	{
		if (starNo == 1) {
			star1.SetActive(true);
			star2.SetActive(false);
			star3.SetActive(false);
			AudioEffect.Current.PlayGood();
			yield return new WaitForSeconds(0.1f);
		} else if (starNo == 2) {
			star1.SetActive(true);
			AudioEffect.Current.PlayGood();
			yield return new WaitForSeconds(0.7f);
			
			AudioEffect.Current.PlayGreat();
			star2.SetActive(true);
			star3.SetActive(false);
			yield return new WaitForSeconds(0.7f);
		} else if (starNo == 3) {
			star1.SetActive(true);
			AudioEffect.Current.PlayGood();
			yield return new WaitForSeconds(0.7f);
			
			AudioEffect.Current.PlayGreat();
			star2.SetActive(true);
			yield return new WaitForSeconds(0.7f);
			
			AudioEffect.Current.PlayAmazing();
			star3.SetActive(true);
			yield return new WaitForSeconds(0.5f);
		}
		
		yield return new WaitForSeconds(0.5f);
		
		// Below 50 coins the count-up steps by 1 every 0.03 s, and below 100 every 0.01 s; from
		// 100 up it shows only the last 60 values, so 250 counts from 191 to 250.
		int score = iCoinScore;
		if (score > 0) {
			int aux = 0;
			int runningAux = 1;
			if (score < 50) {
				aux = 0;
				while (aux < score) {
					aux += runningAux;
					coinGameOverController.SetValue(aux.ToString());
					AudioEffect.Current.PlayCountingScore();
					yield return new WaitForSeconds(0.03f);
				}
			} else if (score < 100) {
				aux = 0;
				while (aux < score) {
					aux += runningAux;
					coinGameOverController.SetValue(aux.ToString());
					AudioEffect.Current.PlayCountingScore();
					yield return new WaitForSeconds(0.01f);
				}
			} else {
				aux = 0;
				int tempScore = score - 60;
				while (aux < 60) {
					aux++;
					coinGameOverController.SetValue((tempScore + aux).ToString());
					AudioEffect.Current.PlayCountingScore();
					yield return new WaitForSeconds(0.01f);
				}
			}
		} else {
			coinGameOverController.SetValue("0");
		}

		yield return new WaitForSeconds(0.3f);
		// Shows the seconds left on the countdown, not the time used.
		timerGameOverController.SetValue(SecondToClock(gameTimer));

		homeButton.SetActive(true);
		replayButoon.SetActive(true);
		playButton.SetActive(true);
		

		yield return new WaitForSeconds(1.2f);
		// The flag is static and Awake never clears it, so it stays true after the first finished
		// sequence; it can be read through ShowInterstitialAds.
		if (bShowInterstitialAds == false) 
		{
			bShowInterstitialAds = true;
		}
	}

	/// <summary>
	/// Formats seconds as mm:ss, or as hh:mm:ss from one hour up: 80 gives "01:20" and 3725 gives
	/// "01:02:05".
	/// </summary>
	string SecondToClock(int second)
	{
		TimeSpan t = TimeSpan.FromSeconds(second);
		string answer = string.Empty;
		if (t.Hours > 0) 
		{
			answer = string.Format("{0:D2}:{1:D2}:{2:D2}",t.Hours,t.Minutes,t.Seconds);
		} else 
		{
			answer = string.Format("{0:D2}:{1:D2}",t.Minutes,t.Seconds);
		}
		return answer;
	}

	public void GotoScene(string sceneName) 
	{
		Application.LoadLevel(sceneName);
	}

	public void ReplayGame()
	{
		// Reloads the current scene by index; Awake then resets the static totals and flags.
		Application.LoadLevel(Application.loadedLevel);
	}

	public void QuitGame()
	{
		// Time.timeScale is global and survives scene loads, so it is restored here in case
		// PauseGame set it to 0.
		Time.timeScale = 1;
		Application.LoadLevel(whenPressQuitScene);
	}

	/// <summary>
	/// The setter clamps to 0..100, so 105 stores 100 and -1 stores 0.
	/// </summary>
	public static int TotalHealthStat 
	{
		get { return iHealthStat; }
		set 
		{
			iHealthStat = value;
			if (iHealthStat < 0)
			{
				iHealthStat = 0;
			}
			if (iHealthStat > 100)
			{
				iHealthStat = 100;
			}
		}
	}

	/// <summary>
	/// Clamped to 0..9999.
	/// </summary>
	public static int TotalCoinScore 
	{
		get { return iCoinScore; }
		set 
		{
			iCoinScore = value;
			if (iCoinScore < 0)
			{
				iCoinScore = 0;
			}
			if (iCoinScore > 9999)
			{
				iCoinScore = 9999;
			}
		}
	}

	/// <summary>
	/// Clamped to 0..99; PlayerController checks it before firing and decrements it once per shot.
	/// </summary>
	public static int TotalBulletAmount 
	{
		get { return iBulletAmount; }
		set 
		{
			iBulletAmount = value;
			if (iBulletAmount < 0)
			{
				iBulletAmount = 0;
			}
			if (iBulletAmount > 99)
			{
				iBulletAmount = 99;
			}
		}
	}

	public static bool ShowInterstitialAds
	{
		get { return bShowInterstitialAds; }
		set { bShowInterstitialAds = value;}
	}

	IEnumerator UpdateHealthStatCoroutine(float time) 
	{
		while (GameOver == false) 
		{
			// tempTotalHealthStat starts at 0 while health starts at healthAmount, so the first
			// poll pushes the starting value; any value of 0 or less ends the game.
			if (tempTotalHealthStat != TotalHealthStat) 
			{
				lifeController.SetValue(TotalHealthStat.ToString());
				if(TotalHealthStat <= 0)
				{
					GameOver = true;
				}
				tempTotalHealthStat = TotalHealthStat;
			}
			yield return new WaitForSeconds(time);
		}
	}

	IEnumerator UpdateCoinScoreCoroutine(float time) 
	{
		while (GameOver == false) 
		{
			// Only changes are sent to the UI; coins start at 0, which equals the cache, so
			// nothing is sent until the total first changes.
			if (tempCoinScore != TotalCoinScore) 
			{
				coinController.SetValue(TotalCoinScore.ToString());
				tempCoinScore = TotalCoinScore;
			}
			yield return new WaitForSeconds(time);
		}
	}

	IEnumerator UpdateBulletAmountCoroutine(float time) 
	{
		while (GameOver == false) 
		{
			if (tempBulletAmount != TotalBulletAmount) 
			{
				bulletController.SetValue(TotalBulletAmount.ToString());
				tempBulletAmount = TotalBulletAmount;
			}
			yield return new WaitForSeconds(time);
		}
	}
}
