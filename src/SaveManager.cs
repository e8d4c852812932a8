/*
 * SaveState holds all saved progress and settings, and SaveManager keeps one instance of it across
 * scenes. It is serialized and encrypted through SaveHelper into one PlayerPrefs string under the
 * key system, and read back the reverse way. Other scripts change state fields directly, then call
 * UpdateState.
 */
using System;
using UnityEngine;

[Serializable]
public class SaveState
{
    public int coins = 0;
    public bool tutorialGameOver = false;
    public bool tutorialScreen = false;
    public bool fromSettings = false;
    public bool directTutorial = false;
    public int count = 0;
    public int playerLevel = 1;
    public int totalCharactersUnlocked = 1;
    public int characterSelected = 0;
    public int characterUnlocked = 1;
    public int careerHighScore = 0;
    public bool removeAds = false;
    public bool soundOn = true;
    public string playerID = string.Empty;
    public string userName = string.Empty;
    public string deviceToken = string.Empty;
    public int playCount = 0;
    public int currentChallengeCount = 0;
    public int currentChallengeLevel = 1;
    public int challengeLevel = 1;
    public int challengeStage = 1;
    public bool googleSignIn = true;
}

public class SaveManager : MonoBehaviour
{
    public static SaveManager Instance { get; set; }

    public SaveState state;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        Load();
    }

    void Start()
    {
        Application.targetFrameRate = 60;
        UpdateState();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.D))
        {
            Reset();
        }
    }

    public void Save()
    {
        PlayerPrefs.SetString("system", SaveHelper.Encrypt(SaveHelper.Serialize<SaveState>(state)));
    }

    public void Load()
    {
        if (PlayerPrefs.HasKey("system"))
        {
            state = SaveHelper.Deserialize<SaveState>(SaveHelper.Decrypt(PlayerPrefs.GetString("system")));

        }
        else
        {
            // With no stored entry the defaults are written at once, so the key exists from then
            // on.
            state = new SaveState();
            Save();
        }
    }

    public void UpdateState()
    {
        // Saving then loading makes state match what was written before the profile texts refresh;
        // this needs SetProfileValues.instance to exist.
        Save();
        Load();
        SetProfileValues.instance.SetValues();
    }

    public void Reset()
    {
        if (PlayerPrefs.HasKey("system"))
        {
            PlayerPrefs.DeleteKey("system");
        }
        // Only the stored key is cleared and state replaced in memory; nothing is written until
        // the next Save.
        state = new SaveState();
    }

    public bool IsCharacterUnlocked(int index)
    {
        // Each vehicle index is one bit of characterUnlocked; the default 1 unlocks index 0, and 5
        // (binary 101) means indices 0 and 2.
        return (state.characterUnlocked & (1 << index)) != 0;

    }

    public void UnlockCharacter(int index)
    {
        state.characterUnlocked |= (1 << index);
    }
}
