/*
 * Shows and hides two popups: one with any given title and text, and one whose fixed localized
 * text says there are not enough coins. Other scripts reach it through instance, which Awake sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupManager : MonoBehaviour
{
    public static PopupManager instance;

    public GameObject infoPopup;
    public Text infoTitleText;
    public Text infoText;

    public GameObject coinsPopup;
    public Text coinsTitleText;
    public Text coinsText;

    void Awake()
    {
        instance = this;
    }

    public void ShowInfoPopup(string title, string text)
    {
        infoTitleText.text = title;
        infoText.text = text;
        infoPopup.SetActive(true);
    }

    public void ShowCoinsPopup()
    {
        coinsTitleText.text = LocalizationManager.notEnoughCoins;
        coinsText.text = LocalizationManager.notEnoughCoinsGetSomeFromShop;
        coinsPopup.SetActive(true);
    }

    /// <summary>
    /// Hides both popups, whichever is open, so one close button can serve either.
    /// </summary>
    public void ClosePopUp()
    {
        infoPopup.SetActive(false);
        coinsPopup.SetActive(false);
    }
}
