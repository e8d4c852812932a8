/*
 * Shows one vehicle at a time and steps through them with the previous and next handlers, taking
 * name, cost and boost from the matching vehicleStats entry. Unlock state comes from SaveManager's
 * bitmask. Landing on an unlocked vehicle saves it as the selected one, while a locked one shows
 * the cost objects and can be bought with coins. A rewarded ad grants a trial of a random entry
 * from lockedVehicles, which Start builds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
public class CharacterSelection : MonoBehaviour
{
    public static CharacterSelection instance;

    public GameObject[] vehicles;
    public Button[] navButtons;
    public GameObject tryButton;
    public GameObject[] costGos;
    public PlayerVehicles[] vehicleStats;
    public Text nameText;
    public Text costText;
    public Text boostPercentText;
    public Image boostBar;
    public Animator animator;
    public GameObject navText;
    public bool tryVehicle;
    public int index;
    public List<int> lockedVehicles;

    void Awake()
    {
        instance = this;
    }

    IEnumerator Start()
    {
        // Waiting one frame lets the Awake and Start of every other object in the first frame run
        // before saved unlock data is read.
        yield return null;

        lockedVehicles.Clear();
        for (int i = 0; i < vehicles.Length; i++)
        {
            if (!SaveManager.Instance.IsCharacterUnlocked(i))
            {
                lockedVehicles.Add(i);
            }
        }

        if (lockedVehicles.Count > 0)
        {
            tryButton.SetActive(true);
        }
        else
        {
            tryButton.SetActive(false);
        }
    }


    void OnEnable()
    {
        tryVehicle = false;
        StartCoroutine(InitCo());
    }

    IEnumerator InitCo()
    {
        yield return null;
        // Before the saved tutorialScreen flag is set the picker opens on vehicle 0, otherwise on
        // the saved selection.
        if (SaveManager.Instance.state.tutorialScreen)
        {
            index = SaveManager.Instance.state.characterSelected;
        }
        else
        {
            index = 0;
        }

        for (int i = 0; i < vehicles.Length; i++)
        {
            vehicles[i].SetActive(false);
        }

        vehicles[index].SetActive(true);

        CheckNavButton();
        CharacterUnlockCheck();
    }

    public void OnClickPrev()
    {
        // index stays inside vehicles because CheckNavButton disables the first button at index 0
        // and the second at the last index.
        index--;
        for (int i = 0; i < vehicles.Length; i++)
        {
            vehicles[i].SetActive(false);
        }

        vehicles[index].SetActive(true);
        animator.SetTrigger("Spawn");
        CheckNavButton();
        CharacterUnlockCheck();

        AudioManager.instance.PlayButtonClickSound();
    }

    public void OnClickNext()
    {
        index++;

        for (int i = 0; i < vehicles.Length; i++)
        {
            vehicles[i].SetActive(false);
        }

        vehicles[index].SetActive(true);
        animator.SetTrigger("Spawn");
        CheckNavButton();
        CharacterUnlockCheck();

        AudioManager.instance.PlayButtonClickSound();
    }

    void CheckNavButton()
    {
        navButtons[0].interactable = true;
        navButtons[1].interactable = true;

        if (index == 0)
        {
            navButtons[0].interactable = false;
            navText.SetActive(true);
        }
        else
        {
            navText.SetActive(false);
        }
        if (index == vehicles.Length - 1)
        {
            navButtons[1].interactable = false;
        }
    }

    public void CharacterUnlockCheck()
    {
        nameText.text = vehicleStats[index].playerVehicleStats.vehicleName;
        costText.text = vehicleStats[index].playerVehicleStats.unlockCost.ToString();
        boostPercentText.text = vehicleStats[index].playerVehicleStats.boostPercent.ToString()+"x";
        // The bar is relative to the last entry's boostPercent, so a vehicle with 2 against a last
        // entry of 4 fills half the bar.
        boostBar.fillAmount = (float)vehicleStats[index].playerVehicleStats.boostPercent/ vehicleStats[vehicleStats.Length-1].playerVehicleStats.boostPercent;

        // Browsing onto an unlocked vehicle selects it and saves at once through UpdateState,
        // which also refreshes the profile texts.
        if (SaveManager.Instance.IsCharacterUnlocked(index))
        {
            for (int i = 0; i < costGos.Length; i++)
            {
                costGos[i].SetActive(false);
            }
            SaveManager.Instance.state.characterSelected = index;
            SaveManager.Instance.UpdateState();
        }
        else
        {
            for (int i = 0; i < costGos.Length; i++)
            {
                costGos[i].SetActive(true);
            }
        }
    }

    public void CostUnlock()
    {
        // With too few coins nothing is deducted; a click sound plays and the coins popup opens
        // instead.
        if (SaveManager.Instance.state.coins >= vehicleStats[index].playerVehicleStats.unlockCost)
        {
            AudioManager.instance.PlayCoolSound();
            OnCostUnlock();
        }
        else
        {
            AudioManager.instance.PlayButtonClickSound();
            PopupManager.instance.ShowCoinsPopup();
        }
    }

    public void OnCostUnlock()
    {
        // Sets the vehicle's bit, bumps the unlocked counter, deducts the cost and saves; the
        // final CharacterUnlockCheck then hides the cost objects and saves this vehicle as
        // selected.
        SaveManager.Instance.UnlockCharacter(index);

        SaveManager.Instance.state.totalCharactersUnlocked++;

        SaveManager.Instance.state.coins -= vehicleStats[index].playerVehicleStats.unlockCost;
        SaveManager.Instance.UpdateState();
        SetProfileValues.instance.SetValues();
        CharacterUnlockCheck();

         Analytics.instance.UpdateEvent("UnlockChar");
    }

    public void OnClickTryVehicle()
    {
        AudioManager.instance.PlayButtonClickSound();
        AdManager.instance.TryVehicleAd();

        Analytics.instance.UpdateEvent("TryVehicle");
    }

    public void OnTryAdCompleted()
    {
        tryButton.SetActive(false);
        // Random.Range with ints excludes the upper bound, so any index in the list can be chosen;
        // tryVehicle marks it as a trial and is cleared on the next OnEnable.
        index = lockedVehicles[Random.Range(0, lockedVehicles.Count)];
        tryVehicle = true;
        PopupManager.instance.ShowInfoPopup(LocalizationManager.congratulations, LocalizationManager.trailVehicleAdCompleteInfo);
    }

}
