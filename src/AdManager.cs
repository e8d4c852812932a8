/*
 * Keeps one persistent instance that sends ad requests to the Google ad script and grants rewards
 * afterwards. Each public reward method stores a code in adID before showing an ad. OnAdCompleted
 * is called once the ad finishes, and it reads that code to pick the reward: 1 gives coins, 2
 * another chance and 3 a vehicle trial.
 */
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public static AdManager instance;

	public UnityAds unityAdsScript;
	public GoogleAd googleAdScript;

	private int adID;

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
			Destroy(this.gameObject);

	}

	// Use this for initialization
	void Start()
	{
	}

	public void CoinsAd()
	{
		AudioManager.instance.PlayButtonClickSound();
		adID = 1;
		SelectAndShowRewardAd();
	}
	public void ChanceAd()
	{
		AudioManager.instance.PlayButtonClickSound();
		adID = 2;
		SelectAndShowRewardAd();
	}
	public void TryVehicleAd()
	{
		adID = 3;
		SelectAndShowRewardAd();
	}

	public void ShowInterstitialAd()
	{
		// Code 0 matches no reward case, so a completion that arrives after an interstitial grants
		// nothing.
		adID = 0;
		SelectAndShowInterstitialAd();
	}

	private void SelectAndShowRewardAd()
	{
		if (googleAdScript.IsRewardAdLoaded())
		{
			googleAdScript.ShowGoogleRewardAd();
		}
		else
		{
			// With no reward ad loaded the player only sees an info popup, and no reward follows.
			PopupManager.instance.ShowInfoPopup(LocalizationManager.noAd, LocalizationManager.noAdInfo);
		}
	}
	private void SelectAndShowInterstitialAd()
	{
		// Buying the no-ads product sets removeAds, which skips interstitials here; reward ads and
		// banners do not check it.
		if (SaveManager.Instance.state.removeAds)
		{
			return;
		}
		if (googleAdScript.IsInterstitialAdLoaded())
		{
			googleAdScript.ShowInterstitialAd();
		}
	}

	public void ShowBannerAd()
	{
		googleAdScript.ShowBannerAd();
	}
	public void HideBannerAd()
	{
		googleAdScript.HideBannerAd();
	}

	public void OnAdCompleted()
	{
		switch (adID)
		{
			case 1:
				Coins();
				break;
			case 2:
				Chance();
				break;
			case 3:
				TryVehicle();
				break;
			default:
				break;
		}
	}

	private void Coins()
	{
		AudioManager.instance.PlayCoolSound();
		PopupManager.instance.ShowInfoPopup(LocalizationManager.reward, "50 "+LocalizationManager.coinsRewarded);
		SaveManager.Instance.state.coins += 50;
		SaveManager.Instance.UpdateState();
	}

	private void Chance()
	{
		AudioManager.instance.PlayCoolSound();
		GameOver.instance.OneMoreChance();
	}

	public void TryVehicle()
	{
		AudioManager.instance.PlayCoolSound();
		CharacterSelection.instance.OnTryAdCompleted();
	}
}
