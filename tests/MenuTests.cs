/*
 * Tests the main menu: browsing and buying vehicles, trying a locked vehicle after a reward ad,
 * the shop's store purchases, and the free-coins ad. TextOf reads the Text of the first object
 * with that name, inactive ones included.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static string TextOf(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    [Fact]
    public void PrevAndNextBrowseTheVehiclesAndUnlockBuysOneWithEnoughCoins()
    {
        // Click returns false where a button does nothing. Prev fails at the first vehicle, and
        // Next fails after three steps, so the vehicles are numbered 0 to 3.
        Assert.False(Host.Click("Prev"));
        Assert.True(Host.Click("Next"));
        Assert.Equal("Racer", TextOf("VehicleName"));
        Assert.Equal("500", TextOf("Cost"));
        Assert.Equal("2x", TextOf("Boost"));
        Assert.True(Find("Unlock").activeSelf);
        // Browsing only shows a vehicle; the saved selection stays 0.
        Assert.Equal(0, State.characterSelected);
        Host.Click("Next");
        Host.Click("Next");
        Assert.False(Host.Click("Next"));
        // The last vehicle's boost bar is full.
        Assert.Equal(1f, Find("BoostBar").GetComponent<Image>().fillAmount);

        Host.Click("Unlock");
        Assert.True(PopupManager.instance.coinsPopup.activeSelf);
        Assert.Equal(LocalizationManager.notEnoughCoinsGetSomeFromShop, TextOf("CoinsInfo"));
        Host.Click("PopupOk");
        State.coins = 3100;
        Host.Click("Unlock");
        // 3100 coins minus the price leaves 100, so vehicle 3 costs 3000. Buying it also selects
        // it, hides Unlock and updates the coins text.
        Assert.Equal(100, State.coins);
        Assert.True(SaveManager.Instance.IsCharacterUnlocked(3));
        Assert.Equal(3, State.characterSelected);
        Assert.False(Find("Unlock").activeSelf);
        Assert.Equal("100", TextOf("Coins"));
    }

    [Fact]
    public void TryPlaysAnAdAndTheNextRunUsesARandomLockedVehicleWithItsBoost()
    {
        SkipTutorial();
        Track("Platform");
        // Launch seeds Random with 7, so the locked vehicle this trial picks is the same on every
        // run of the test.
        Assert.Contains("reward ad played", Output(() => Host.Click("Try")));
        int index = CharacterSelection.instance.index;
        Assert.InRange(index, 1, 3);
        Assert.Equal(LocalizationManager.trailVehicleAdCompleteInfo, TextOf("Info"));
        Assert.False(Find("Try").activeSelf);
        Host.Click("PopupOk");
        Host.Click("Play");
        // The run spawns the prefab whose name carries the trial vehicle's index.
        Assert.Equal("Vehicle" + index + "(Clone)", Player.instance.gameObject.name);
        Host.Wait(2f);
        Assert.True(Find("BoostScore").activeSelf);
        Assert.Equal(0, Player.instance.currentSpeed);
        WaitUntil(() => Player.instance.currentSpeed > 0, 6);
        // After the boost pause the score is ahead by 100 per index step plus 10 to 20. For index
        // 2 that means 210 to 220.
        Assert.InRange(LevelManager.instance.score - index * 100, 10, 20);
        // The trial leaves the saved selection at vehicle 0.
        Assert.Equal(0, State.characterSelected);
    }

    [Fact]
    public void ShopShowsTheStorePricesAndAPackIsBoughtOnlyWhenPaid()
    {
        Host.Click("Shop");
        Assert.True(Find("ShopPanel").activeSelf);
        Assert.Equal("1000", TextOf("Pack1Coins"));
        Assert.Equal("10000", TextOf("Pack2Coins"));
        Assert.Equal("$0.99", TextOf("Pack1Price"));
        Assert.Equal("$1.99", TextOf("NoAdsPrice"));

        // The first store purchase is declined and adds no coins. ApproveNextPurchase lets the
        // following purchase through, and Pack2 then pays its 10000.
        string output = Output(() => { Host.Click("Pack1"); Host.Wait(0.1f); });
        Assert.Contains("PaymentDeclined", output);
        Assert.Equal(0, State.coins);
        UnityPurchasing.ApproveNextPurchase();
        Host.Click("Pack2");
        Host.Wait(0.1f);
        Assert.Equal(10000, State.coins);
        // Restore only prints that it is not supported.
        Assert.Contains("Not supported on this platform", Output(() => Host.Click("Restore")));

        Host.Click("ShopClose");
        Assert.False(Find("ShopPanel").activeSelf);
    }

    [Fact]
    public void FreeCoinsAdGivesFiftyCoinsOrSaysNoAdIsThere()
    {
        Host.Click("Shop");
        Host.Click("FreeCoins");
        Assert.Equal(50, State.coins);
        Assert.Equal("50 " + LocalizationManager.coinsRewarded, TextOf("Info"));
        Host.Click("PopupOk");
        // Marking the reward ad as not loaded makes the next FreeCoins click pay nothing and show
        // the no-ad text.
        AdManager.instance.googleAdScript.rewardAdLoaded = false;
        Host.Click("FreeCoins");
        Assert.Equal(50, State.coins);
        Assert.Equal(LocalizationManager.noAdInfo, TextOf("Info"));
    }
}
