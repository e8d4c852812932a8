using UnityEngine;

public class PauseManager : MonoBehaviour
{
    public static PauseManager instance;

    public GameObject pauseScreen;
    public GameObject pauseBtn;

    void Awake()
    {
        instance = this;
    }

    public void OnClickPause()
    {
        AudioManager.instance.PlayButtonClickSound();
        pauseScreen.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Resumes at the run's current speed, which LevelManager kept while paused.
    /// </summary>
    public void OnClickResume()
    {
        AudioManager.instance.PlayButtonClickSound();
        pauseScreen.SetActive(false);
        Time.timeScale = LevelManager.instance.timeScale;
    }
}
