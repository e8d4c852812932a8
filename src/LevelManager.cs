/*
 * Holds per-run score, coins and level and turns them into game speed. Each scored point raises
 * the timeScale field, capped at maxTimescale, and the value is pushed to Time.timeScale unless
 * the pause screen is up, with the fixed timestep scaled to match. Enabling resets the run, loads
 * saved coins and bumps playCount. Six seconds later, it places rank markers along the track for
 * tournament players ahead of the current score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {

	public static LevelManager instance;

	[Header("Stats")]
	public int score = 0;
	public int coins = 0;					// coin currency
	public Text scoreText;			// score text
	public Text coinsText;				// coin text

	public TournamentScreen tournamentScreen;

	[Header("Level")]
	public Animator levAnim;

	[Header("Tutorial")]
	public GameObject tutorialPanel;

	public SmoothCameraFollow smoothCameraFollow;

	public Tutorial tutorial;

	[Header("GamePlaySpeed")]
	public float timeScale = 1f;
	public float perScoreTimeScaleIncrement = .0125f;
	public float maxTimescale = 2.5f;

	public float baseSpeedAdjust = 1.25f;
	public float levelSpeedIncreament = .125f;
	public int countToLev = 10;
	public int level = 1;

	/// <summary>
	/// The last final score that got a marker; equal consecutive scores get only one marker.
	/// </summary>
	int prevScore = 10;

	void Awake ()
	{
		instance = this;
	}

	void OnEnable ()
	{
		score = 0;
		coins = SaveManager.Instance.state.coins;
		countToLev = 0;
		level = 1;
		scoreText.text = score.ToString();
		coinsText.text = coins.ToString();

		if (SaveManager.Instance.state.tutorialScreen) {
			ObjectsPooler.instance.InstantiatePooledObject("iPlatforms", Vector3.zero, Quaternion.identity);
		}

		smoothCameraFollow.Initialize ();
		SetLevelSpeed ();

		SaveManager.Instance.state.playCount++;
		SaveManager.Instance.UpdateState ();


		prevScore = 10;
		SetRankPrefab ();
	}

	public void SetRankPrefab ()
	{
		StartCoroutine (SetRankPrefabCo ());
	}

	public IEnumerator SetRankPrefabCo ()
	{
		yield return new WaitForSeconds (6f);
		for (int i = 0; i < tournamentScreen.globalPlayers.Count; i++) {
			Vector3 spawnPos = Vector3.zero;
			// Only players more than 10 points above the current score get a marker, and a score
			// equal to the previously marked one is skipped.
			if (prevScore != tournamentScreen.globalPlayers[i].finalscore && tournamentScreen.globalPlayers[i].finalscore > score + 10) {
				
				GameObject rankGo = ObjectsPooler.instance.InstantiatePooledObject ("Ranks", spawnPos, Quaternion.identity);
				// Uses integer division, shifted back 240 per characterSelected index. For
				// example, score 250 with character 0 gives 25*20 + 50 = 550, plus 40*2, for 630.
				float zValue = tournamentScreen.globalPlayers[i].finalscore / 10 * 20 + 50; 
				zValue += (40 * (tournamentScreen.globalPlayers[i].finalscore / 100));
				zValue -= (PlayerManager.instance.characterSelected * 240);
				rankGo.transform.localPosition = new Vector3(-2.5f , 0.55f , zValue);
				rankGo.transform.localEulerAngles = new Vector3 (0, -90, 0);
				rankGo.GetComponent<RankPrefab> ().SetRank (tournamentScreen.globalPlayers[i].rank, tournamentScreen.globalPlayers[i].name,tournamentScreen.globalPlayers[i].carid);
				prevScore = tournamentScreen.globalPlayers[i].finalscore;
			}
		}
	}

	void OnDisable ()
	{
		// Resets the field to the level 1 speed: 1.25 + 0.125 = 1.375 with the default values.
		timeScale = baseSpeedAdjust + (1 * levelSpeedIncreament);
	}


	public void SetLevelSpeed ()
	{
		// With the default values, level 3 gives 1.25 + 3*0.125 = 1.625, and the cap is 2.5.
		timeScale = baseSpeedAdjust + (level * levelSpeedIncreament);
		if (timeScale >= maxTimescale)
			timeScale = maxTimescale;

		// While paused, only the field changes. fixedDeltaTime is measured in scaled time, so
		// scaling it by the same factor keeps the number of physics steps per real second
		// constant.
		if (!PauseManager.instance.pauseScreen.activeInHierarchy) {
			Time.timeScale = timeScale;
			Time.fixedDeltaTime = Time.timeScale * 0.02F;
		}
	}

	/// <summary>
	/// Adds ts to the current speed with no maxTimescale cap, unlike SetLevelSpeed and AddScore.
	/// </summary>
	public void SetTimeScale (float ts) {
			timeScale += ts;
		if (!PauseManager.instance.pauseScreen.activeInHierarchy) {
			Time.timeScale = timeScale;
			Time.fixedDeltaTime = Time.timeScale * 0.02F;
		}
	}

	// method to update score
	public void AddScore (int amount)
	{
		score += amount;
		countToLev++;
		// Above 1000 points, each call adds half the increment: 0.00625 instead of 0.0125 with the
		// defaults.
		if (score > 1000 ) {
			timeScale += perScoreTimeScaleIncrement / 2;
		} else {
			timeScale += perScoreTimeScaleIncrement;	
		}

		if (timeScale >= maxTimescale)
			timeScale = maxTimescale;
	
		if (!PauseManager.instance.pauseScreen.activeInHierarchy) {
			Time.timeScale = timeScale;
			Time.fixedDeltaTime = Time.timeScale * 0.02F;
		}

		scoreText.text = score.ToString ();
	}
	
	// method to level up
	public void LevelUp ()
	{
		countToLev = 0;
		level++;

		SceneColor.instance.ChangeColor ();
		AudioManager.instance.PlayCoolSound ();
		levAnim.SetTrigger ("level");
		// Counts toward the challenge only while its stage is 2.
		if (ChallengeManager.instance.challengeStage == 2) {
			ChallengeManager.instance.IncreamentChallengeCount (1);
		}
	}


	// method to update coins
	public void AddCoins(int amount)
	{
		coins += amount;
		coinsText.text = coins.ToString();
	}
}
