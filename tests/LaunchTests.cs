/*
 * Checks what a fresh launch leaves: the "system" preference holds the save encrypted with a
 * launch count of 1, the profile texts show level 1 and high score 0, and the purchaser is
 * initialized.
 */
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void LaunchWritesAnEncryptedSaveAndShowsTheProfile()
    {
        string saved = PlayerPrefs.GetString("system");
        Assert.DoesNotContain("SaveState", saved);
        Assert.Equal(1, SaveHelper.Decrypt(saved).Deserialize<SaveState>().count);
        Assert.Equal("LEVEL 1", Find("Level").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("HIGHSCORE 0", Find("HighScore").GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(Purchaser.instance.IsInitialized());
    }
}
