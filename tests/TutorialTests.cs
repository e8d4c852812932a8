/*
 * Starts a run without skipping the tutorial and, for each of nine steps, waits for the game to
 * pause, checks the shown text, then answers with a tap or a timed hold and checks play resumes.
 * Afterwards it expects the tutorial flag and a saved "system" preference, then a game over
 * without the extra life offer.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : GameTest
{
    [Fact]
    public void FirstRunWaitsForEachOfTheNineStepsThenRecordsTheTutorial()
    {
        string[] texts = { LocalizationManager.tutorial1, LocalizationManager.tutorial2, LocalizationManager.tutorial3, LocalizationManager.tutorial4,
            LocalizationManager.tutorial5, LocalizationManager.tutorial6, LocalizationManager.tutorial7, LocalizationManager.tutorial8, LocalizationManager.tutorial9 };
        // A nonzero entry means that step needs a hold of that many seconds; steps 3 and 7 hold
        // for 1.5 and 2.5.
        float[] holds = { 0, 0, 1.5f, 0, 0, 0, 2.5f, 0, 0 };
        Host.Click("Play");
        for (int i = 0; i < 9; i++)
        {
            WaitUntil(() => Time.timeScale == 0);
            // Checking again after a second shows the pause lasts until input arrives.
            Host.Wait(1f);
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(texts[i], Find("TutorialText").GetComponent<Text>().text);
            if (holds[i] > 0)
            {
                Host.Hold();
                Host.Wait(holds[i]);
                Host.Release();
            }
            else
            {
                Host.Tap();
            }
            Assert.NotEqual(0, Time.timeScale);
            System.Console.WriteLine("step " + (i + 1) + " at " + Player.instance.transform.position + " coins " + LevelManager.instance.coins);
        }
        Assert.True(State.tutorialScreen);
        Assert.True(PlayerPrefs.GetString("system").Length > 0);

        WaitUntil(() => GameOver.instance.gameOverGo.activeInHierarchy, 120);
        Assert.False(GameOver.instance.extraLife.activeSelf);
    }
}
