using UnityEngine;

/// <summary>
/// On the first run only the tutorial's objects show; Player shows the rest again after step 9.
/// </summary>
public class TutorialManagerInGame : MonoBehaviour
{
    public static TutorialManagerInGame instance;

    public GameObject coins;
    public GameObject coinsInfo;
    public GameObject score;
    public GameObject scoreInfo;
    public GameObject pause;
    public GameObject[] nonTutorialGos;
    public GameObject skip;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        bool tutorialSeen = SaveManager.Instance.state.tutorialScreen;

        pause.SetActive(tutorialSeen);
        for (int i = 0; i < nonTutorialGos.Length; i++)
        {
            nonTutorialGos[i].SetActive(tutorialSeen);
        }
        coins.SetActive(tutorialSeen);
        coinsInfo.SetActive(false);
        score.SetActive(tutorialSeen);
        scoreInfo.SetActive(false);
        skip.SetActive(!tutorialSeen);
    }
}
