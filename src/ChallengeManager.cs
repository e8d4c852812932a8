/*
 * Runs a repeating five-stage challenge: dodge, level up, jump, duck and coins, with each target
 * scaled by the challenge level. OnEnable reads progress from SaveManager, moves to the next stage
 * if the last one finished, and builds the objective text, bar and reward label. Gameplay reports
 * progress through IncreamentChallengeCount. When the target is reached, it plays a sound, shows
 * the coins, and after two seconds pays through LevelManager. The challengeCompleted flag lives
 * only on this component, and it is what makes the next OnEnable advance the stage.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class ChallengeManager : MonoBehaviour
{
    public static ChallengeManager instance;

    public int currentChallengeCount = 0;
    public int completeChallengeCount = 0;
    public int challengeLevel = 1;
    public int challengeStage = 1;
    /// <summary>
    /// A stage's goal is its base value times challengeLevel, so level 3 needs 60 obstacles, 6
    /// level-ups, 45 jumps, 45 ducks or 300 coins.
    /// </summary>
    public int baseObstacles = 20;
    public int baseLevelUps = 2;
    public int baseJumps = 15;
    public int baseDucks = 15;
    public int baseCoins = 100;
    /// <summary>
    /// The reward is coinsReward times (challengeLevel * 10 + challengeStage); with 10, level 2 and
    /// stage 3 that is 10 * 23 = 230 coins.
    /// </summary>
    public int coinsReward = 10;

    public bool challengeCompleted = false;

    [Header("References")]
    public Text objectiveNoText;
    public Text challengeText;
    public Image challengeBar;
    public Image bgImage;
    public Color[] bgcolors;
    public GameObject[] coins;
    public Text coinText;
    public PulsateGameObj pulsateGo;
    public GameObject challengeGO;

    public int obstacles;
    public int levelups;
    public int jumps;
    public int ducks;
    public int coinsCollected;

    string coinString, obstaclesString, levelupString, jumpString, duckString;
    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // With the saved tutorialScreen flag unset, the panel is hidden and nothing else is
        // prepared.
        if (!SaveManager.Instance.state.tutorialScreen)
        {
            challengeGO.SetActive(false);
            return;
        }
        challengeGO.SetActive(true);

        for (int i = 0; i < coins.Length; i++)
        {
            coins[i].SetActive(false);
        }

        pulsateGo.enabled = false;
        bgImage.color = bgcolors[0];
        challengeLevel = SaveManager.Instance.state.challengeLevel;
        challengeStage = SaveManager.Instance.state.challengeStage;
        currentChallengeCount = SaveManager.Instance.state.currentChallengeCount;

        // Only when the previous activation finished does the stage advance, wrapping from 5 back
        // to 1 and raising the level, so level 1 stage 5 becomes level 2 stage 1. The count
        // restarts at 0 and the new position is saved.
        if (challengeCompleted)
        {
            challengeCompleted = false;
            if (challengeStage == 5)
            {
                challengeStage = 1;
                challengeLevel += 1;
            }
            else
            {
                challengeStage += 1;
            }

            currentChallengeCount = 0;
            // This number is only increased here, never wrapped, and it numbers the objective
            // text.
            SaveManager.Instance.state.currentChallengeLevel += 1;
            SaveManager.Instance.state.challengeLevel = challengeLevel;
            SaveManager.Instance.state.challengeStage = challengeStage;
            SaveManager.Instance.state.currentChallengeCount = currentChallengeCount;
            SaveManager.Instance.UpdateState();

        }

        coinString = LocalizationManager.coins;
        obstaclesString = LocalizationManager.obstacles;
        levelupString = LocalizationManager.levelUp;
        jumpString = LocalizationManager.jumps;
        duckString = LocalizationManager.ducks;
        objectiveNoText.text = LocalizationManager.objective + " #" + SaveManager.Instance.state.currentChallengeLevel;
        if (challengeStage == 1) // Dodge
        {
            challengeText.text = obstaclesString + "  " + currentChallengeCount + "/" + (baseObstacles * challengeLevel);
            completeChallengeCount = baseObstacles * challengeLevel;
        }
        else if (challengeStage == 2) // Level Up
        {
            challengeText.text = levelupString + "  " + currentChallengeCount + "/" + (baseLevelUps * challengeLevel);
            completeChallengeCount = baseLevelUps * challengeLevel;
        }
        else if (challengeStage == 3) // Jump
        {
            challengeText.text = jumpString + "  " + currentChallengeCount + "/" + (baseJumps * challengeLevel);
            completeChallengeCount = baseJumps * challengeLevel;
        }
        else if (challengeStage == 4) // Duck
        {
            challengeText.text = duckString + "  " + currentChallengeCount + "/" + (baseDucks * challengeLevel);
            completeChallengeCount = baseDucks * challengeLevel;
        }
        else if (challengeStage == 5) // Coins
        {
            challengeText.text = coinString + "  " + currentChallengeCount + "/" + (baseCoins * challengeLevel);
            completeChallengeCount = baseCoins * challengeLevel;
        }

        // The count is cast to float to avoid integer division. The result is 0 when nothing is
        // done yet and 1 when complete.
        challengeBar.fillAmount = (float)currentChallengeCount / completeChallengeCount;
        // The label shows the same amount SetCoins later pays, using the level and stage after any
        // advance above.
        coinText.text = LocalizationManager.reward + "  " + (coinsReward * ((challengeLevel * 10) + challengeStage)).ToString();
    }

    public void IncreamentChallengeCount(int value)
    {
        // Progress is ignored until the saved tutorialGameOver flag is set, and also after
        // completion until a later OnEnable advances the stage.
        if (!SaveManager.Instance.state.tutorialGameOver)
        {
            return;
        }
        if (challengeCompleted)
        {
            return;
        }
        currentChallengeCount += value;

        // Overshoot is clamped to the target, so collecting 7 coins at 98/100 shows 100/100.
        if (currentChallengeCount >= completeChallengeCount && !challengeCompleted)
        {
            currentChallengeCount = completeChallengeCount;
            challengeCompleted = true;
            for (int i = 0; i < coins.Length; i++)
            {
                coins[i].SetActive(true);
            }
            AudioManager.instance.PlayCoolSound();
            pulsateGo.enabled = true;
            StartCoroutine(SetCoins());
        }

        if (challengeStage == 1) // Dodge
        {
            challengeText.text = obstaclesString + "  " + currentChallengeCount + "/" + (baseObstacles * challengeLevel);
        }
        else if (challengeStage == 2) // Level Up
        {
            challengeText.text = levelupString + "  " + currentChallengeCount + "/" + (baseLevelUps * challengeLevel);
        }
        else if (challengeStage == 3) // Jump
        {
            challengeText.text = jumpString + "  " + currentChallengeCount + "/" + (baseJumps * challengeLevel);
        }
        else if (challengeStage == 4) // Duck
        {
            challengeText.text = duckString + "  " + currentChallengeCount + "/" + (baseDucks * challengeLevel);
        }
        else if (challengeStage == 5) // Coins
        {
            challengeText.text = coinString + "  " + currentChallengeCount + "/" + (baseCoins * challengeLevel);
        }
        challengeBar.fillAmount = (float)currentChallengeCount / completeChallengeCount;
    }

    IEnumerator SetCoins()
    {
        yield return new WaitForSeconds(2f);

        // The reward is paid only here, two seconds of scaled time after completion; the saved
        // stage is not advanced until the next OnEnable.
        LevelManager.instance.AddCoins(coinsReward * ((challengeLevel * 10) + challengeStage));
        pulsateGo.enabled = false;
        challengeGO.SetActive(false);
    }
}
