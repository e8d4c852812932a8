/*
 * Runs the end-of-run flow. When the player dies, time is frozen. Every game over except the first
 * one recorded in save state offers up to two extra lives, each with a five-second countdown
 * driven by unscaled time. Declining, or letting the countdown run out, leads to ShowGameOver,
 * which saves score, coins and level, restores time and shows the results panel with a tournament
 * submission. Paying with coins calls OneMoreChance, which waits for the info popup to close, then
 * respawns the player and rebuilds the world. chanceCount, reset to 1 on enable, picks which offer
 * and price apply.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class GameOver : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; other scripts reach this screen through it.
	/// </summary>
	public static GameOver instance;

	[Header("Screens")]
	public GameObject inGameGo;
	public GameObject gameOverGo;
	public GameObject extraLife;

	[Header("Status")]
	public Image statusImage;		// to change color for good and bad status
	public Color[] statusColors;	// for red and green
	public Text statusText;			// text to show congratulatory or helping message

	[Header("Extras")]
	public Text hiScoreText;		// hi score text

	[Header("OneMoreChance")]
	public Image extraLifeFillBar;
	/// <summary>
	/// Selects the next offer: 1 shows the schanceGo set at 500 coins, 2 shows the tchanceGo set at
	/// 750 coins, and any higher value goes straight to the results panel.
	/// </summary>
	public int chanceCount;
	public GameObject[] schanceGo;
	public GameObject[] tchanceGo;

	[Header("Tournament")]
	public Text submissionText;
	public GameObject submissionLoadingGo;

	/// <summary>
	/// Makes the tournament submission run at most once per enable, even if ShowGameOver is reached
	/// again.
	/// </summary>
	bool saveTournament = false;

	int level;

	void Awake ()
	{
		instance = this;
	}

	void OnEnable ()
	{
		// Each enable starts a fresh run: the in-game view shows, both overlays hide and the offer
		// count returns to the first offer.
		saveTournament = false;

		inGameGo.SetActive (true);
		gameOverGo.SetActive (false);
		extraLife.SetActive (false);

		chanceCount = 1;

		if (AdManager.instance != null)
			AdManager.instance.ShowBannerAd ();
	}

	public void OnGameOver ()
	{
		// Freezes gameplay; the extra-life countdown reads unscaled time, so it still advances.
		Time.timeScale = 0; 


		// The first recorded game over skips the offers and sets the flag, so later deaths get
		// them.
		if (SaveManager.Instance.state.tutorialGameOver == true) {
			if (chanceCount == 1) {
				for (int i = 0; i < schanceGo.Length; i++)
				{
					schanceGo[i].SetActive(true);
				}
				for (int i = 0; i < tchanceGo.Length; i++) {
					tchanceGo[i].SetActive(false);
				}

				
				// Coins collected this run are saved here because OnClickUseCoins checks the saved
				// total, not LevelManager's copy.
				SaveManager.Instance.state.coins = LevelManager.instance.coins;
				SaveManager.Instance.UpdateState();

				extraLife.SetActive (true);
				PauseManager.instance.pauseBtn.SetActive (false);
				// The handle is kept so the button handlers can stop this countdown before acting.
				extraLifeTimeout = ExtraLifeTimeOut ();
				StartCoroutine (extraLifeTimeout);
				extraLifeFillBar.fillAmount = 1;
			} else if (chanceCount == 2) {
				for (int i = 0; i < schanceGo.Length; i++)
				{
					schanceGo[i].SetActive(false);
				}
				for (int i = 0; i < tchanceGo.Length; i++) {
					tchanceGo[i].SetActive(true);
				}

				
				SaveManager.Instance.state.coins = LevelManager.instance.coins;
				SaveManager.Instance.UpdateState();

				extraLife.SetActive (true);
				PauseManager.instance.pauseBtn.SetActive (false);
				extraLifeTimeout = ExtraLifeTimeOut ();
				StartCoroutine (extraLifeTimeout);
				extraLifeFillBar.fillAmount = 1;
			} else 
				
				ShowGameOver ();
		} 
		 else {
			ShowGameOver ();
			
			SaveManager.Instance.state.tutorialGameOver = true;
		}
	}

	/// <summary>
	/// The current countdown coroutine, replaced each time an offer opens.
	/// </summary>
	IEnumerator extraLifeTimeout;

	IEnumerator ExtraLifeTimeOut ()
	{
		// For example, after 2.5 s of unscaled time the bar reads 0.5; at zero the offer lapses
		// into the results panel.
		float timer = 5;
		while (timer > 0) {
			timer -= Time.unscaledDeltaTime;
			extraLifeFillBar.fillAmount = timer / 5f;
			yield return null;
		}
		ShowGameOver ();
	}

	public void OnClickNoThanks ()
	{
		AudioManager.instance.PlayButtonClickSound ();
		ShowGameOver ();
	}

	public void OnClickWatchAd ()
	{
		AudioManager.instance.PlayButtonClickSound ();
		StopCoroutine (extraLifeTimeout);
		AdManager.instance.ChanceAd ();
	}

	public void OnClickUseCoins  ()
{
	AudioManager.instance.PlayButtonClickSound ();
	StopCoroutine (extraLifeTimeout);

	// For example, 600 coins on the first offer pays 500 and leaves 100, while the same 600 on the
	// second offer falls through to the coins popup. After paying, LevelManager's copy and label
	// are synced so the HUD and later saves match.
	if (SaveManager.Instance.state.coins >= 500 && chanceCount == 1) {
		SaveManager.Instance.state.coins -= 500;
			SaveManager.Instance.UpdateState ();
			LevelManager.instance.coins = SaveManager.Instance.state.coins;
			LevelManager.instance.coinsText.text = SaveManager.Instance.state.coins.ToString ();
			OneMoreChance ();
	} else if (SaveManager.Instance.state.coins >= 750 && chanceCount == 2)
	{
		SaveManager.Instance.state.coins -= 750;
		SaveManager.Instance.UpdateState ();
		LevelManager.instance.coins = SaveManager.Instance.state.coins;
		LevelManager.instance.coinsText.text = SaveManager.Instance.state.coins.ToString ();
		OneMoreChance ();
	}
	else {
		PopupManager.instance.ShowCoinsPopup ();
	}
}


	void ShowGameOver ()
	{
		extraLife.SetActive (false);
		PauseManager.instance.pauseBtn.SetActive (false);

		// Only ever raises the career best; a lower score leaves it unchanged.
		if (LevelManager.instance.score > SaveManager.Instance.state.careerHighScore)
			SaveManager.Instance.state.careerHighScore = LevelManager.instance.score;

		SaveManager.Instance.state.coins = LevelManager.instance.coins;
		SaveManager.Instance.state.playerLevel = LevelManager.instance.level;

		SaveManager.Instance.UpdateState ();

		// Time was frozen in OnGameOver; it is set back to 1 here, not to the gameplay speed.
		Time.timeScale = 1;
		inGameGo.SetActive (true);
		gameOverGo.SetActive (true);
		SetStatus ();

		if (!saveTournament) {
			saveTournament = true;
			TournamentScreen.instance.TournamentSave ();
			submissionText.text = LocalizationManager.submittingScoreToTournament;
			submissionLoadingGo.SetActive (true);
		}
	}

	/// <summary>
	/// Shows msg in the submission label, unless there is no connection, in which case a
	/// connect-to-internet message is shown instead; the loading indicator hides either way.
	/// </summary>
	public void SubmissionInfo (string msg)
	{
		if (!CheckNetConn.instance.isConnected)
			submissionText.text = LocalizationManager.connectToInternetToEnterTournament;
		else
			submissionText.text = msg;

		submissionLoadingGo.SetActive (false);
	}


	// method to show the status and the high score
	void SetStatus ()
	{
		// The colour and message are always the first entry and try-again; the career best, not
		// this run's score, is shown and reported.
		statusImage.color = statusColors [0];
		statusText.text = LocalizationManager.tryAgain;
			hiScoreText.text = LocalizationManager.highscore + " " + SaveManager.Instance.state.careerHighScore;
		Leaderboard.instance.ReportScore (SaveManager.Instance.state.careerHighScore);
	}

	public void OnClickHome ()
	{
		
		UIManager.instance.Menu();
		AudioManager.instance.PlayButtonClickSound ();
		// The interstitial shows on even play counts; LevelManager raises playCount by one each
		// time a run starts.
		if (SaveManager.Instance.state.playCount % 2 == 0)
			AdManager.instance.ShowInterstitialAd ();
	}
	public void OnClickRestart ()
	{
		
		UIManager.instance.RestartNext ();
		AudioManager.instance.PlayButtonClickSound ();
	}
	public void OnClickShare ()
	{
		ShareManager.instance.Share (SaveManager.Instance.state.careerHighScore);
		AudioManager.instance.PlayButtonClickSound ();

		Analytics.instance.UpdateEvent ("Share");

	}
	public void OnClickLeaderboard ()
	{
		Leaderboard.instance.ShowLeaderboard ();
		AudioManager.instance.PlayButtonClickSound ();
	}

	public void OneMoreChance ()
	{
		StartCoroutine (OnOneMoreChanceCo ());
	}

	IEnumerator OnOneMoreChanceCo()
	{
		PopupManager.instance.ShowInfoPopup (LocalizationManager.congratulations, LocalizationManager.oneMoreChanceDescription);

		// yield return null still ticks while Time.timeScale is 0, so the restart waits until the
		// player closes the popup.
		while (PopupManager.instance.infoPopup.activeInHierarchy) {
			yield return null;
		}

		extraLife.SetActive (false);
		PauseManager.instance.pauseBtn.SetActive (true);

		// Advancing here makes the next death offer the 750-coin chance, and the death after that
		// go straight to results.
		chanceCount++;
		Player.instance.DestroyGo ();

		PlatformGenerator.instance.Init ();
		// The old player is destroyed and the platforms and background are rebuilt before the new
		// player spawns at z = 20.
		PlayerManager.instance.SpawnPlayer (new Vector3 (0f, 0f, 20f));
		BGScroller.instance.Initialize ();

		gameOverGo.SetActive (false);

		// music back
		if (SaveManager.Instance.state.soundOn)
			AudioManager.instance.music.volume = 1;
		else
			AudioManager.instance.music.volume = 0;

		// Resumes at the gameplay speed kept in LevelManager rather than at 1.
		Time.timeScale = LevelManager.instance.timeScale;
	}
}
