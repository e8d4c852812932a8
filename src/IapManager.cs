/*
 * Drives the coin shop panel and its status popup on top of the Purchaser singleton. Opening the
 * panel starts store initialization when needed. Once the store is ready, Purchaser passes product
 * texts to OnInitIAP, which fills the labels and hides the contacting popup. The buy buttons pass
 * straight through to Purchaser.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IapManager : MonoBehaviour
{
	public static IapManager instance;

	public GameObject panel;

	public GameObject popup;
	public GameObject popupOkBtn;
	public Text popupText;

	public GameObject restoreGo;

	[Header ("Products")]
	public Text pack1CoinsText;
	public Text pack2CoinsText;
	public Text pack3CoinsText;
	public Text pack4CoinsText;
	public Text pack1PriceText;
	public Text pack2PriceText;
	public Text pack3PriceText;
	public Text pack4PriceText;
	public Text noadsPriceText;

	private void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start()
	{
		panel.SetActive(false);
	}

	public void OnOpen()
	{
		popup.SetActive(false);

		// Initialization is asynchronous, so right after InitIAP the second check usually fails,
		// and the labels are filled later through Purchaser.OnInitialized instead.
		if(!Purchaser.instance.IsInitialized())
		{
			Purchaser.instance.InitIAP();
		}
		if (Purchaser.instance.IsInitialized())
		{
			Purchaser.instance.GetMetaData();
		}
		panel.SetActive(true);
		restoreGo.SetActive(false);
		AdManager.instance.HideBannerAd();
	}

	public void OnClose()
	{
		PopupManager.instance.ClosePopUp();
		panel.SetActive(false);
		AudioManager.instance.PlayButtonClickSound();
	}

	/// <summary>
	/// The coin texts arrive already cut from the store descriptions, and the prices arrive as the
	/// store's localized price strings.
	/// </summary>
	public void OnInitIAP( string pack1Coins, string pack2Coins, string pack3Coins, string pack4Coins,
							   string pack1Price, string pack2Price, string pack3Price,
							   string pack4Price, string noadsPrice)
	{
		pack1CoinsText.text = pack1Coins;
		pack2CoinsText.text = pack2Coins;
		pack3CoinsText.text = pack3Coins;
		pack4CoinsText.text = pack4Coins;
		pack1PriceText.text = pack1Price;
		pack2PriceText.text = pack2Price;
		pack3PriceText.text = pack3Price;
		pack4PriceText.text = pack4Price;
		noadsPriceText.text = noadsPrice;

		CloseContactingPopup();
	}

	public void ShowContactingPopup()
	{
		popup.SetActive(true);
		popupText.text = LocalizationManager.contactingGooglePlay;
		// The OK button stays hidden so the player waits; after two real-time seconds without a
		// store, the timeout coroutine shows the error text instead.
		popupOkBtn.SetActive(false);
		StartCoroutine(WaitForTimeOut());
	}
	IEnumerator WaitForTimeOut()
	{
		yield return new WaitForSecondsRealtime(2);
		if(!Purchaser.instance.IsInitialized())
		{
			ShowUnableToConnectPopup();
		}
	}

	public void CloseContactingPopup()
	{
		popup.SetActive(false);

	}

	public void ShowUnableToConnectPopup()
	{
		// A timeout that fires after the panel has closed shows nothing.
		if (!panel.activeInHierarchy)
		{
			return;
		}
		popup.SetActive(true);
		popupText.text = LocalizationManager.unableTOConnect;
		popupOkBtn.SetActive(true);

	}
	public void BuyConsumablePack1()
	{
		Purchaser.instance.BuyConsumablePack1();
	}
	public void BuyConsumablePack2()
	{
		Purchaser.instance.BuyConsumablePack2();
	}
	public void BuyConsumablePack3()
	{
		Purchaser.instance.BuyConsumablePack3();
	}
	public void BuyConsumablePack4()
	{
		Purchaser.instance.BuyConsumablePack4();
	}
	public void BuyNonConsumable()
	{
		Purchaser.instance.BuyNonConsumable();
	}
}
