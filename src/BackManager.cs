/*
 * Escape clicks the first back button, in array order, whose GameObject is active in the
 * hierarchy, and quits the application when none is. On losing focus it opens the pause screen,
 * but only when the saved tutorialScreen flag is set, a PauseManager exists, neither the
 * extra-life nor the game-over panel is showing and the pause screen is not already open.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackManager : MonoBehaviour
{
    public Button[] backButtons;
    public bool buttonActive;
    void Update()
    {
        buttonActive = false;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            for (int i = 0; i < backButtons.Length; i++)
            {
                if (backButtons[i].gameObject.activeInHierarchy)
                {
                    buttonActive = true;
                    backButtons[i].onClick.Invoke();
                    break;
                }
            }
            if (!buttonActive)
            {
                Application.Quit();
            }
        }
    }
    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            if (!SaveManager.Instance.state.tutorialScreen)
            {
                return;
            }

            if (PauseManager.instance == null || GameOver.instance.extraLife.activeInHierarchy
                || GameOver.instance.gameOverGo.activeInHierarchy)
            {
                return;
            }
            if (!PauseManager.instance.pauseScreen.activeInHierarchy)
            {
                PauseManager.instance.OnClickPause();
            }
        }
    }
}
