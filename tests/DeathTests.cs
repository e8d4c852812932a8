/*
 * Tests a run's end. Each test starts a run on a track of "Platform" and "Low" pieces with the
 * tutorial marked as seen, and nothing taps, so Die returns once the vehicle's speed reaches zero.
 * The tests cover the death effects and the timed chance screen, the save and score submission at
 * game over, paid and ad chances with a blinking respawn, and the game-over buttons. A chance
 * screen is up by 2 s after death, so the tests wait 2.5 s before using it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DeathTests : GameTest
{
    /// <summary>
    /// Runs after GameTest's constructor, so the run starts on a fresh launch and an empty save.
    /// </summary>
    public DeathTests()
    {
        SkipTutorial();
        Track("Platform", "Low");
        Host.Click("Play");
    }

    [Fact]
    public void DeathExplodesAndAfterTwoSecondsOffersAChanceThatTimesOutToGameOver()
    {
        // Output captures the console during the frames of the death, where the explosion sound is
        // logged.
        string output = Output(Die);
        Assert.Contains("play ExplosionSound", output);
        Assert.True(Find("Explosion(Clone)").activeSelf);
        // The camera has been pushed off its zero sideways offset.
        Assert.NotEqual(0f, Find("MainCamera").transform.localPosition.x);
        Host.Wait(1f);
        // One second after death the music has faded out.
        Assert.True(AudioManager.instance.music.volume <= 0);
        Assert.False(GameOver.instance.extraLife.activeSelf);
        // The chance screen is absent at 1 s and present within the next second.
        WaitUntil(() => GameOver.instance.extraLife.activeSelf, 1f);
        // Time is stopped while the chance is offered, yet the fill bar below keeps draining.
        // After 2.5 s more it is near half, and after 5.1 s the offer has closed. That fits a
        // countdown of about five seconds.
        Assert.Equal(0, Time.timeScale);
        Host.Wait(2.5f);
        Assert.InRange(GameOver.instance.extraLifeFillBar.fillAmount, 0.4f, 0.6f);
        Host.Wait(2.6f);
        Assert.False(GameOver.instance.extraLife.activeSelf);
        Assert.True(GameOver.instance.gameOverGo.activeSelf);
    }

    [Fact]
    public void GameOverSavesTheRunSubmitsToTheTournamentAndReportsToTheLeaderboard()
    {
        // With 0 coins before the run, the saved total afterwards equals the 7 coins added here.
        State.coins = 0;
        Die();
        int score = LevelManager.instance.score;
        LevelManager.instance.AddCoins(7);
        Host.Wait(2.5f);
        // Click returns true when the button was found and clicked.
        Assert.True(Host.Click("NoThanks"));
        Assert.Equal(score, State.careerHighScore);
        Assert.Equal(7, State.coins);
        // Reads the encrypted "system" preference back, showing the high score reached the stored
        // save and not just memory.
        Assert.Equal(score, SaveHelper.Decrypt(PlayerPrefs.GetString("system")).Deserialize<SaveState>().careerHighScore);
        Assert.Equal(LocalizationManager.submittingScoreToTournament, GameOver.instance.submissionText.text);
        Assert.Equal(score, Leaderboard.instance.bestScore);
        // The global list holds an entry at the player's rank with this score.
        Assert.Contains(TournamentScreen.instance.globalPlayers, p => p.rank == TournamentScreen.instance.playerRank && p.finalscore == score);
        Host.Wait(1f);
        // The final text depends on connectivity. The loading indicator is hidden in either case.
        string expected = CheckNetConn.instance.isConnected ? LocalizationManager.scoreSubmittedTrackYourRankingOnMainMenu : LocalizationManager.connectToInternetToEnterTournament;
        Assert.Equal(expected, GameOver.instance.submissionText.text);
        Assert.False(GameOver.instance.submissionLoadingGo.activeSelf);
    }

    [Fact]
    public void ChancesCostFiveHundredThenSevenFiftyOrAnAdAndRespawnTheVehicleBlinking()
    {
        State.coins = 1000;
        SaveManager.Instance.UpdateState();
        // Coins are set both in the save and in the run's counter, so both start at 1000.
        LevelManager.instance.coins = 1000;
        Die();
        // The pieces are switched to "Bridge" after death, so the respawn happens on that track.
        // The vehicle is expected at z 20 after it.
        Track("Bridge");
        Host.Wait(2.5f);
        Assert.True(Host.Click("UseCoins"));
        // The first chance costs 500: 1000 becomes 500.
        Assert.Equal(500, State.coins);
        Assert.True(PopupManager.instance.infoPopup.activeSelf);
        Host.Click("PopupOk");
        Host.Wait(0.1f);
        Assert.Equal(20f, Z, 0);
        Assert.True(Player.instance.invincible);
        // After respawn the vehicle is invincible and starts from at most speed 1. At 0.5 s the
        // model is hidden (the blink), and by 3 s invincibility has ended and full speed is back.
        Assert.InRange(Player.instance.currentSpeed, 0f, 1f);
        Host.Wait(0.4f);
        Assert.False(Player.instance.model.activeSelf);
        Host.Wait(2.5f);
        Assert.False(Player.instance.invincible);
        Assert.Equal(Player.instance.moveSpeed, Player.instance.currentSpeed);

        Die();
        Host.Wait(2.5f);
        Assert.True(GameOver.instance.tchanceGo[0].activeSelf);
        Host.Click("UseCoins");
        Assert.True(PopupManager.instance.coinsPopup.activeSelf);
        // With 500 left, UseCoins opens the coins popup and takes nothing, so the second chance
        // costs more than 500.
        Assert.Equal(500, State.coins);
        Host.Click("PopupOk");
        // The ad chance works without coins. Full speed is back 3 s after the popup closes.
        Host.Click("WatchAd");
        Host.Click("PopupOk");
        Host.Wait(3f);
        Assert.Equal(Player.instance.moveSpeed, Player.instance.currentSpeed);

        Die();
        Host.Wait(2.5f);
        Assert.True(GameOver.instance.gameOverGo.activeSelf);
        // The third death offers no chance and goes straight to game over, so a run gets two
        // chances.
        Assert.False(GameOver.instance.extraLife.activeSelf);
    }

    [Fact]
    public void GameOverButtonsGoHomeRestartShareAndShowTheLeaderboard()
    {
        Die();
        Host.Wait(2.5f);
        Host.Click("NoThanks");
        // Share and Leaderboard each print the career high score that NoThanks saved.
        Assert.Contains("Share: My high score is " + State.careerHighScore, Output(() => Host.Click("Share")));
        Assert.Contains("Leaderboard: best score " + State.careerHighScore, Output(() => Host.Click("Leaderboard")));
        Host.Click("Restart");
        Assert.Equal(0, LevelManager.instance.score);
        Assert.False(GameOver.instance.gameOverGo.activeSelf);
        Host.Wait(0.6f);
        // Restart clears the score and hides game over, and the music is back at full volume
        // within 0.6 s.
        Assert.True(AudioManager.instance.music.volume >= 1);
        // The first run plus the restarted one make a play count of 2.
        Assert.Equal(2, State.playCount);

        Die();
        Host.Wait(2.5f);
        Host.Click("NoThanks");
        // Going home shows an interstitial ad, brings back the menu and hides the game view.
        Assert.Contains("interstitial ad shown", Output(() => Host.Click("Home")));
        Assert.True(UIManager.instance.menu.activeSelf);
        Assert.False(UIManager.instance.game.activeSelf);
        Host.Wait(0.1f);
        // The player object is destroyed a moment later, so the Unity null check holds.
        Assert.True(Player.instance == null);
    }
}
