/*
 * Shows one tutorial step's text on LevelManager's tutorial panel, choosing among nine localized
 * texts by tutorialNo.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Trigger of one tutorial step; the step's number picks its text.
/// </summary>
public class TutorialText : MonoBehaviour
{
    public int tutorialNo;

    public void ShowTutorial()
    {
        string[] texts = { LocalizationManager.tutorial1, LocalizationManager.tutorial2, LocalizationManager.tutorial3,
            LocalizationManager.tutorial4, LocalizationManager.tutorial5, LocalizationManager.tutorial6,
            LocalizationManager.tutorial7, LocalizationManager.tutorial8, LocalizationManager.tutorial9 };

        LevelManager.instance.tutorialPanel.SetActive(true);
        // tutorialNo counts from 1, so step 1 reads texts[0]; a number outside 1 to 9 throws
        // IndexOutOfRangeException.
        LevelManager.instance.tutorialPanel.GetComponentInChildren<Text>().text = texts[tutorialNo - 1];
    }
}
