using UnityEngine;

/// <summary>
/// Switches between the menu and a run. Every run script resets in its OnEnable, so a fresh run
/// switches the game root off and on.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    public GameObject menu;
    public GameObject game;

    void Awake()
    {
        instance = this;
    }

    public void Menu()
    {
        RemovePlayer();
        game.SetActive(false);
        menu.SetActive(true);
        AudioManager.instance.FadeInMusic();
    }

    public void RestartNext()
    {
        RemovePlayer();
        menu.SetActive(false);
        game.SetActive(false);
        game.SetActive(true);
        AudioManager.instance.FadeInMusic();
    }

    void RemovePlayer()
    {
        if (Player.instance != null)
        {
            Player.instance.DestroyGo();
        }
    }
}
