/*
 * Plays runs on chosen tracks and checks what happens along them: score and speed per platform,
 * level-ups and their colour change, platform reuse, jumping and ducking obstacles, coins and
 * markers on the track, and a challenge's count and reward. WaitUntil limits each wait in game
 * seconds, and the fixed seed from Launch keeps the tracks the same between runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
    [Fact]
    public void EachPassedPlatformScoresAndSpeedsUpAndTenOfThemLevelUp()
    {
        SkipTutorial();
        Track("Platform");
        Host.Click("Play");
        Color firstColor = SceneColor.instance.platformMaterial.color;
        WaitUntil(() => LevelManager.instance.score == 50);
        // Score 50 gives 1.375 + 5 × 0.0125 = 1.4375, so each 10 points add 0.0125 to the starting
        // 1.375.
        Assert.Equal(1.375f + 5 * 0.0125f, Time.timeScale, 4);
        WaitUntil(() => LevelManager.instance.level == 2, 60);
        Host.Wait(1.5f);
        // 1.5 s after reaching level 2 the platform material's colour has changed.
        Assert.NotEqual(firstColor, SceneColor.instance.platformMaterial.color);
        WaitUntil(() => LevelManager.instance.score >= 400, 120);
        int platforms = PlatformCount();
        WaitUntil(() => LevelManager.instance.score >= 800, 120);
        // The number of platform clones, inactive ones included, is the same at score 400 and 800,
        // so platforms are reused rather than created without end.
        Assert.Equal(platforms, PlatformCount());
    }

    [Fact]
    public void TapJumpsALowObstacleHoldDucksUnderAHighOneAndAnUntouchedOneEndsTheRun()
    {
        SkipTutorial();
        Track("Platform", "Low", "High");
        Host.Click("Play");
        int high = 0;
        for (int i = 0; i < 6; i++)
        {
            // Picks the nearest obstacle collider more than 2 units ahead of the player. One above
            // y 1 counts as high and is ducked by holding from 3 units away until 2 units past it.
            // A low one is jumped with a tap 6 units away.
            Transform obstacle = UnityEngine.Object.FindObjectsOfType<BoxCollider>().Where(b => b.tag == "Obstacle" && b.transform.position.z > Z + 2)
                .OrderBy(b => b.transform.position.z).First().transform;
            if (obstacle.position.y > 1)
            {
                high++;
                WaitUntil(() => obstacle.position.z - Z < 3);
                Host.Hold();
                WaitUntil(() => Z > obstacle.position.z + 2);
                Host.Release();
            }
            else
            {
                WaitUntil(() => obstacle.position.z - Z < 6);
                Host.Tap();
                WaitUntil(() => Z > obstacle.position.z + 2);
            }
            Assert.NotEqual(0, Player.instance.currentSpeed);
        }
        // Between 1 and 5 of the 6 obstacles were high, so both kinds were met.
        Assert.InRange(high, 1, 5);
        // Once input stops, the next obstacle stops the vehicle within 5 s, and the chance screen
        // shows within 3 s after that.
        WaitUntil(() => Player.instance.currentSpeed == 0, 5);
        WaitUntil(() => GameOver.instance.extraLife.activeInHierarchy, 3);
    }

    [Fact]
    public void CoinsCountAndMarkersOfTheHighScoreAndBetterPlayersStandOnTheTrack()
    {
        SkipTutorial();
        State.careerHighScore = 150;
        Track("Platform", "Coins");
        Host.Click("Play");
        Host.Wait(0.1f);
        // A saved high score of 150 puts its marker at z 370, labelled "150".
        Assert.Equal(370f, HiScoreManager().HiScoreGo.transform.position.z);
        Assert.Equal("150", HiScoreManager().hiscoreText.text);
        // Driving past z 560 collects coins. It also passes a better player's rank marker standing
        // at z 550.
        string output = Output(() => WaitUntil(() => Z > 560, 60));
        Assert.True(LevelManager.instance.coins > 0);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<RankPrefab>(true), r => r.nameText.text == "Omar" && r.transform.position.z == 550);
        // Exactly one printed line plays the fireworks sound, and the player is flagged as having
        // ranked up.
        Assert.Single(output.Split('\n'), line => line.Contains("FireworksSound"));
        Assert.True(PlayerManager.instance.isRankUp);
    }

    static HiScoreManager HiScoreManager()
    {
        // Only active managers are searched, and the first one is taken.
        return UnityEngine.Object.FindObjectsOfType<HiScoreManager>()[0];
    }

    [Fact]
    public void TheChallengeCountsItsStagePaysItsRewardAndMovesOnNextRun()
    {
        SkipTutorial();
        Track("Platform");
        Host.Click("Play");
        ChallengeManager challenge = ChallengeManager.instance;
        Assert.Equal(LocalizationManager.obstacles + "  0/20", challenge.challengeText.text);
        WaitUntil(() => challenge.challengeCompleted, 60);
        // Level 1's first stage asks for 20 obstacles. On completion the bar is full, and 2 s
        // later the 110-coin reward is added and the challenge panel hidden.
        Assert.Equal(1f, challenge.challengeBar.fillAmount);
        int coins = LevelManager.instance.coins;
        Host.Wait(2f);
        Assert.Equal(coins + 110, LevelManager.instance.coins);
        Assert.False(challenge.challengeGO.activeSelf);

        UIManager.instance.RestartNext();
        Assert.Equal(LocalizationManager.objective + " #2", challenge.objectiveNoText.text);
        // The next run moves on to objective 2: two level-ups, and reaching level 2 counts one.
        Assert.Equal(LocalizationManager.levelUp + "  0/2", challenge.challengeText.text);
        WaitUntil(() => LevelManager.instance.level == 2, 60);
        Assert.Equal(LocalizationManager.levelUp + "  1/2", challenge.challengeText.text);
    }

    static int PlatformCount()
    {
        // Counts platform clones, inactive ones included, so pooled platforms count too.
        return UnityEngine.Object.FindObjectsOfType<DestroyNotInGame>(true).Count(d => d.gameObject.name == "Platform(Clone)");
    }
}
