using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays pooled platforms one after another along z. Each platform the vehicle passes adds one at
/// the end of the track.
/// </summary>
public class PlatformGenerator : MonoBehaviour
{
    public static PlatformGenerator instance;

    /// <summary>
    /// Pool tags picked at random; the first is a plain platform that starts the track.
    /// </summary>
    public string[] platformTags;
    /// <summary>
    /// Laid in order on the first run; their TutorialText steps are numbered 1, 2, 3 and so on.
    /// </summary>
    public string[] tutorialPlatformTags;
    public string levelUpTag = "LevelUp";
    public float platformLength = 20f;
    public int platformsAhead = 6;

    List<GameObject> platforms = new List<GameObject>();
    float nextZ;
    int tutorialIndex;
    int tutorialNo;
    bool levelUpLaid;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        Init();
    }

    public void Init()
    {
        foreach (GameObject platform in platforms)
        {
            platform.SetActive(false);
        }
        platforms.Clear();
        nextZ = 0;
        tutorialIndex = 0;
        tutorialNo = 0;
        levelUpLaid = false;

        LayPlatform(platformTags[0]);
        for (int i = 1; i < platformsAhead; i++)
        {
            GeneratePlatform();
        }
    }

    /// <summary>
    /// One level-up line is laid once ten platforms have been passed since the last level up.
    /// </summary>
    public void GeneratePlatform()
    {
        if (LevelManager.instance.countToLev < 10)
        {
            levelUpLaid = false;
        }

        if (!SaveManager.Instance.state.tutorialScreen && tutorialIndex < tutorialPlatformTags.Length)
        {
            LayPlatform(tutorialPlatformTags[tutorialIndex++]);
        }
        else if (!levelUpLaid && LevelManager.instance.countToLev >= 10)
        {
            levelUpLaid = true;
            LayPlatform(levelUpTag);
        }
        else
        {
            LayPlatform(platformTags[Random.Range(0, platformTags.Length)]);
        }
    }

    /// <summary>
    /// A reused platform counts again and gets back the coins collected on it.
    /// </summary>
    void LayPlatform(string tag)
    {
        GameObject platform = ObjectsPooler.instance.InstantiatePooledObject(tag, new Vector3(0f, 0f, nextZ), Quaternion.identity);
        platform.GetComponent<Collider>().enabled = true;
        foreach (PowerUps coin in platform.GetComponentsInChildren<PowerUps>(true))
        {
            coin.gameObject.SetActive(true);
        }

        TutorialText tutorialText = platform.GetComponentInChildren<TutorialText>();
        if (tutorialText != null)
        {
            tutorialNo++;
            tutorialText.tutorialNo = tutorialNo;
        }

        platforms.RemoveAll(p => !p.activeSelf);
        platforms.Add(platform);
        nextZ += platformLength;
    }
}
