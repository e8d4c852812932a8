/*
 * Wraps Unity IAP for four consumable coin packs and one no-ads product. Start, or InitIAP from
 * the shop, registers the products and calls UnityPurchasing.Initialize. The store answers
 * asynchronously through OnInitialized or OnInitializeFailed. OnInitialized stores the controller,
 * copies the product list and pushes texts to the shop through GetMetaData. Purchases start in
 * BuyProductID and are credited in ProcessPurchase, which writes coins or the no-ads flag into the
 * save state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
	public static Purchaser instance;

	// Unity IAP objects 
	private static IStoreController m_StoreController;          
	/// <summary>
	/// Static, so every Purchaser object shares the store connection; IsInitialized needs both this
	/// field and the controller to be set.
	/// </summary>
	private static IExtensionProvider m_StoreExtensionProvider; 

	/// <summary>
	/// Filled in OnInitialized; GetMetaData and ProcessPurchase read it by position, with indices 0
	/// to 3 as packs 1 to 4 and index 4 as no-ads, so it must hold at least five products in that
	/// order.
	/// </summary>
	public List<Product> productsList;
	IAppleExtensions m_AppleExtensions;
    IGooglePlayStoreExtensions m_GooglePlayStoreExtensions;


	public static string kProductIDConsumablePack1 = "com.spiel.bike.pack1";
	public static string kProductIDConsumablePack2 = "com.spiel.bike.pack2";
	public static string kProductIDConsumablePack3 = "com.spiel.bike.pack3";
	public static string kProductIDConsumablePack4 = "com.spiel.bike.pack4";
	public static string kProductIDNonConsumable = "com.spiel.bike.noads";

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
		if (m_StoreController == null)
		{
			InitializePurchasing();
		}
	}

	public void InitIAP()
	{
		// The contacting popup is shown only while no store controller exists, which includes the
		// time while an earlier initialization is still pending.
		if (m_StoreController == null)
		{
			IapManager.instance.ShowContactingPopup();
			InitializePurchasing();
		}
	}

	public void InitializePurchasing()
	{
		if (IsInitialized())
		{
			return;
		}

		// The product IDs registered here must match those compared in ProcessPurchase;
		// consumables can be bought again and again, while the non-consumable is owned once.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		builder.AddProduct(kProductIDConsumablePack1, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumablePack2, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumablePack3, ProductType.Consumable);
		builder.AddProduct(kProductIDConsumablePack4, ProductType.Consumable);
		builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);

		// Returns before the store responds; this object receives the callbacks as its
		// IStoreListener.
		UnityPurchasing.Initialize(this, builder);
	}

	public bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyConsumablePack1()
	{
		AudioManager.instance.PlayButtonClickSound();
		BuyProductID(kProductIDConsumablePack1);
	}
	public void BuyConsumablePack2()
	{
		AudioManager.instance.PlayButtonClickSound();
		BuyProductID(kProductIDConsumablePack2);
	}
	public void BuyConsumablePack3()
	{
		AudioManager.instance.PlayButtonClickSound();
		BuyProductID(kProductIDConsumablePack3);
	}
	public void BuyConsumablePack4()
	{
		AudioManager.instance.PlayButtonClickSound();
		BuyProductID(kProductIDConsumablePack4);
	}
	public void BuyNonConsumable()
	{
		AudioManager.instance.PlayButtonClickSound();
		BuyProductID(kProductIDNonConsumable);
	}


	void BuyProductID(string productId)
	{

		if (IsInitialized())
		{
			Product product = m_StoreController.products.WithID(productId);

			// A missing or unavailable product is only logged.
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				// The result arrives later in ProcessPurchase or in OnPurchaseFailed.
				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}

	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP.
	public void RestorePurchases()
	{
		AudioManager.instance.PlayButtonClickSound();
		if (!IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// Only Apple platforms run an explicit restore; restored transactions come back through
		// ProcessPurchase.
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");

			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions(
                (bool result) =>
                {
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                }
            );
        }
		else
		{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}

	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized: PASS");

		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;

		// Each initialization creates a new list, which replaces any earlier contents.
		productsList = new List<Product>();

		foreach (var item in m_StoreController.products.all)
		{
			productsList.Add(item);
		}

		GetMetaData();
	}

	public void GetMetaData()
	{
		// Coin labels are the first 4 characters of pack 1's description and the first 5
		// characters for packs 2 to 4, so a description that begins "1000 coins" yields "1000";
		// the fifth product only supplies a price.
		IapManager.instance.OnInitIAP(
											productsList[0].metadata.localizedDescription.Substring(0,4),
											productsList[1].metadata.localizedDescription.Substring(0,5),
											productsList[2].metadata.localizedDescription.Substring(0,5),
											productsList[3].metadata.localizedDescription.Substring(0,5),
											productsList[0].metadata.localizedPriceString,
											productsList[1].metadata.localizedPriceString,
											productsList[2].metadata.localizedPriceString,
											productsList[3].metadata.localizedPriceString,
											productsList[4].metadata.localizedPriceString
											);
    }


    public void OnInitializeFailed(InitializationFailureReason error)
	{
		// The failure is only logged; the player sees the shop's timeout popup.
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));


		if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumablePack1, StringComparison.Ordinal))
		{
			// Coins come from the same description prefix that the shop shows; if the prefix is
			// not an integer, Int32.Parse throws and these coins are not added.
			SaveManager.Instance.state.coins += Int32.Parse(productsList[0].metadata.localizedDescription.Substring(0, 4));
			SaveManager.Instance.UpdateState();
		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumablePack2, StringComparison.Ordinal))
		{
			// Five characters are taken here, so "2500 coins" gives "2500 ", which Int32.Parse
			// accepts because trailing spaces are allowed.
			SaveManager.Instance.state.coins += Int32.Parse(productsList[1].metadata.localizedDescription.Substring(0, 5));
			SaveManager.Instance.UpdateState();
		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumablePack3, StringComparison.Ordinal))
		{
			SaveManager.Instance.state.coins += Int32.Parse(productsList[2].metadata.localizedDescription.Substring(0, 5));
			SaveManager.Instance.UpdateState();
		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumablePack4, StringComparison.Ordinal))
		{
			SaveManager.Instance.state.coins += Int32.Parse(productsList[3].metadata.localizedDescription.Substring(0, 5));
			SaveManager.Instance.UpdateState();
		}
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
		{
			// Sets the flag that AdManager checks before each interstitial.
			SaveManager.Instance.state.removeAds = true;
			SaveManager.Instance.UpdateState();
		}
		else
		{
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}

		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
			product.definition.storeSpecificId, failureReason));
	}
}
