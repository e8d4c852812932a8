/*
 * Tests game rules through the managers rather than through play: save encryption and the bit mask
 * for unlocked vehicles, challenge targets and rewards by level and stage, the challenge rule
 * before the first game over, the speed curve and its cap under pause, text lookup by key, and
 * what each store product pays.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class RulesTests : GameTest
{
    [Fact]
    public void TheSaveIsEncryptedAndRoundTripsAndVehiclesUnlockByBit()
    {
        string xml = State.Serialize();
        string secret = SaveHelper.Encrypt(xml);
        // The encrypted form does not reveal the field name, and decrypting gives back the exact
        // XML.
        Assert.DoesNotContain("coins", secret);
        Assert.Equal(xml, SaveHelper.Decrypt(secret));

        SaveState before = State;
        State.coins = 42;
        SaveManager.Instance.UnlockCharacter(3);
        SaveManager.Instance.UpdateState();
        // After UpdateState, State is a new SaveState instance that keeps the values set before,
        // so a reference taken earlier no longer points at the live state.
        Assert.NotSame(before, State);
        Assert.Equal(42, State.coins);
        // Each vehicle is one bit: vehicle 0 is 1 and vehicle 3 adds 8, making 9. Bit 2 is not
        // set.
        Assert.Equal(9, State.characterUnlocked);
        Assert.True(SaveManager.Instance.IsCharacterUnlocked(0));
        Assert.False(SaveManager.Instance.IsCharacterUnlocked(2));
        Assert.True(SaveManager.Instance.IsCharacterUnlocked(3));
    }

    [Fact]
    public void ChallengeTargetsAndRewardsGrowWithTheLevelAndCountsAreClampedAndStageFiveWraps()
    {
        SkipTutorial();
        Track("Platform");
        string[] names = { LocalizationManager.obstacles, LocalizationManager.levelUp, LocalizationManager.jumps, LocalizationManager.ducks, LocalizationManager.coins };
        int[] targets = { 40, 4, 30, 30, 200 };
        for (int stage = 1; stage <= 5; stage++)
        {
            State.challengeLevel = 2;
            State.challengeStage = stage;
            // RestartNext reads the edited level and stage, so the texts show them at once.
            UIManager.instance.RestartNext();
            Assert.Equal(names[stage - 1] + "  0/" + targets[stage - 1], ChallengeManager.instance.challengeText.text);
            // At level 2, stages 1 to 5 pay 210 to 250. RunTests sees level 1 stage 1 with target
            // 20 and reward 110, so from level 1 to 2 that stage's target doubles and its reward
            // rises by 100.
            Assert.Equal(LocalizationManager.reward + "  " + 10 * (20 + stage), ChallengeManager.instance.coinText.text);
        }

        // The loop left the stage at 5 (coins). At level 1 its target is 100, and the count starts
        // at 99.
        State.challengeLevel = 1;
        State.currentChallengeCount = 99;
        UIManager.instance.RestartNext();
        ChallengeManager.instance.IncreamentChallengeCount(5);
        // 99 plus 5 is shown as 100/100, not 104, and another 5 leaves the count at 100.
        Assert.Equal(LocalizationManager.coins + "  100/100", ChallengeManager.instance.challengeText.text);
        ChallengeManager.instance.IncreamentChallengeCount(5);
        Assert.Equal(100, ChallengeManager.instance.currentChallengeCount);

        UIManager.instance.RestartNext();
        // Restarting after the completed fifth stage wraps to stage 1 and raises the level to 2,
        // with the obstacle target back at 40.
        Assert.Equal(1, State.challengeStage);
        Assert.Equal(2, State.challengeLevel);
        Assert.Equal(LocalizationManager.obstacles + "  0/40", ChallengeManager.instance.challengeText.text);
    }

    [Fact]
    public void NothingCountsTowardTheChallengeBeforeTheFirstGameOver()
    {
        // The tutorial screen is marked as seen but its game over is not, so the increment is
        // ignored.
        State.tutorialScreen = true;
        Track("Platform");
        Host.Click("Play");
        ChallengeManager.instance.IncreamentChallengeCount(1);
        Assert.Equal(0, ChallengeManager.instance.currentChallengeCount);
    }

    [Fact]
    public void SpeedIsCappedAndGrowsByHalfStepsAboveAThousand()
    {
        SkipTutorial();
        Track("Platform");
        Host.Click("Play");
        LevelManager level = LevelManager.instance;
        level.score = 1000;
        float timeScale = level.timeScale;
        level.AddScore(10);
        // At score 1000, ten more points add 0.00625, half of the 0.0125 per ten points that
        // RunTests sees at the start of a run.
        Assert.Equal(timeScale + 0.00625f, level.timeScale, 5);
        level.level = 20;
        level.SetLevelSpeed();
        // Level 20 is held at 2.5, and further score does not raise it.
        Assert.Equal(2.5f, Time.timeScale);
        level.AddScore(10);
        Assert.Equal(2.5f, level.timeScale);

        Host.Click("Pause");
        level.level = 1;
        level.SetLevelSpeed();
        // While paused, setting the level speed keeps time stopped. Resume then applies level 1's
        // 1.375.
        Assert.Equal(0, Time.timeScale);
        Host.Click("Resume");
        Assert.Equal(1.375f, Time.timeScale);
    }

    [Fact]
    public void GetStringGivesEachKeyItsTextAndFallsBackToEmptyForAKeyWithoutText()
    {
        Assert.Equal("START", LocalizationManager.instance.GetString(StaticTextKey.start));
        foreach (StaticTextKey key in System.Enum.GetValues(typeof(StaticTextKey)))
        {
            // Every defined key has non-empty text. 999 is no member of the enum and gives an
            // empty string.
            Assert.False(string.IsNullOrEmpty(LocalizationManager.instance.GetString(key)), key.ToString());
        }
        Assert.Equal(string.Empty, LocalizationManager.instance.GetString((StaticTextKey)999));
    }

    [Fact]
    public void EachProductPaysItsCoinsOrRemovesAdsAndAnUnknownOneChangesNothing()
    {
        int[] coins = { 1000, 10000, 25000, 50000 };
        for (int i = 0; i < 4; i++)
        {
            int before = State.coins;
            Purchaser.instance.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = Purchaser.instance.productsList[i] });
            // Products 0 to 3 each add their fixed coin amount to whatever is already saved.
            Assert.Equal(before + coins[i], State.coins);
        }
        Purchaser.instance.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = Purchaser.instance.productsList[4] });
        Assert.True(State.removeAds);

        string xml = State.Serialize();
        Product unknown = new Product { definition = new ProductDefinition { id = "unknown" } };
        Assert.Contains("Unrecognized product", Output(() => Purchaser.instance.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = unknown })));
        // An unknown product id only prints a message; the serialized save is unchanged.
        Assert.Equal(xml, State.Serialize());
    }
}
