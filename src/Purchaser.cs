using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class Purchaser : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Static so every Purchaser instance shares one store connection. The instance Menu creates
	/// with new still sees setup finished by another instance.
	/// </summary>
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

																// Product identifiers for all products capable of being purchased: 
																// "convenience" general identifiers for use with Purchasing, and their store-specific identifier 
																// counterparts for use with and outside of Unity Purchasing. Define store-specific identifiers 
																// also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)

	public const string PACK1_PRODUCT_ID = "com.prilavia.70seconds.1coin"; 

	public const string PACK2_PRODUCT_ID = "com.prilavia.70seconds.2coin";

	public const string PACK3_PRODUCT_ID = "com.prilavia.70seconds.3coin";

	public const string ADS_PRODUCT_ID = "no_video_ads";


	private static string kProductIDNonConsumable = "nonconsumable";    // General handle for the non-consumable product.

	public bool isrestore;
	private bool isbuy;
	private bool isbuyall;
	private bool isbuyads;
	private string typeCard;

	/// <summary>
	/// Setup starts only while no controller exists. It completes later in OnInitialized, so a
	/// purchase or restore requested in the same call as the first StartInitialize still finds the
	/// store not initialized.
	/// </summary>
	void StartInitialize()
    {
		if (m_StoreController == null)
		{ // Begin to configure our connection to Purchasing
			Debug.Log("Start");
			InitializePurchasing();
		}
	}
	public void InitializePurchasing()
	{
		Debug.Log("InitializePurchasing");
		// If we have already connected to Purchasing ...
		if (IsInitialized())
		{
			// ... we are done here.
			return;
		}

		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// Add a product to sell / restore by way of its identifier, associating the general identifier
		// with its store-specific identifiers.
		builder.AddProduct("1pack", ProductType.Consumable, new IDs{
            { PACK1_PRODUCT_ID, GooglePlay.Name },
        });
		// Like "1pack" above, the general IDs "2pack", "3pack" and "ads" are what BuyProductID
		// receives and what ProcessPurchase compares. Each maps only to a Google Play ID.
		builder.AddProduct("2pack", ProductType.Consumable, new IDs{
            { PACK2_PRODUCT_ID, GooglePlay.Name },
        });
		builder.AddProduct("3pack", ProductType.Consumable, new IDs{
            { PACK3_PRODUCT_ID, GooglePlay.Name },
        });
		// Non-consumable, so the store keeps an ownership record and a restore can deliver it
		// again. The coin packs cannot be restored.
		builder.AddProduct("ads", ProductType.NonConsumable, new IDs{
            { ADS_PRODUCT_ID, GooglePlay.Name },
        });


		// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
		// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}


	/// <summary>
	/// OnInitialized sets both references together, so either one being null means setup has not
	/// finished or has failed.
	/// </summary>
	private bool IsInitialized()
	{
		Debug.Log("IsInitialized");
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyNonConsumable()
	{
		// Buy the non-consumable product using its general identifier. Expect a response either 
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID(kProductIDNonConsumable);
	}

	/// <summary>
	/// productId must be a general ID registered in InitializePurchasing. An unregistered ID finds
	/// no product and only logs. The outcome arrives later through ProcessPurchase or
	/// OnPurchaseFailed.
	/// </summary>
	public void BuyProductID(string productId)
	{
		try
		{
			Debug.Log("BuyProductID");
			// If the stores throw an unexpected exception, use try..catch to protect my logic here.
			if (IsInitialized())
			{
				Debug.Log("IsInitialized");
				// ... look up the Product reference with the general product identifier and the Purchasing 
				// system's products collection.
				Product product = m_StoreController.products.WithID(productId);
				// If the look up found a product for this device's store and that product is ready to be sold ... 
				if (product != null && product.availableToPurchase)
				{
					Debug.Log("product != null");
					Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
					m_StoreController.InitiatePurchase(product);
				}
				// Otherwise ...
				else
				{
					// ... report the product look-up failure situation  
					Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			}
			// Otherwise ...
			else
			{
				// ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retry initialization.
				Debug.Log("BuyProductID FAIL. Not initialized.");
			}
		}
		// Complete the unexpected exception handling ...
		catch (Exception e)
		{
			// ... by reporting any unexpected exception for later diagnosis.
			Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
		}
	}


	//  
	// --- IStoreListener
	//

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		// Rewards are chosen by general ID, so these strings must match the AddProduct calls.
		Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
		Debug.Log("Receipt: " + e.purchasedProduct.receipt);

		// "1pack" gives 1000 coins at 0.99, "2pack" gives 2500 at 1.99 and "3pack" gives 10000 at
		// 4.99. The prices sent to analytics are fixed here and are not read from the store.
		if (e.purchasedProduct.definition.id == "1pack")
		{
			addcoins.coin = 1000;
			MyAnalytics.MainAnalytics("coin1_purchased", string.Empty);
			MyAnalytics.BuyProduct(0.99f, "coin1", PACK1_PRODUCT_ID, typeCard);
		}
		if (e.purchasedProduct.definition.id == "2pack")
		{
			addcoins.coin = 2500;
			MyAnalytics.MainAnalytics("coin2_purchased", string.Empty);
			MyAnalytics.BuyProduct(1.99f, "coin2", PACK2_PRODUCT_ID, typeCard);
		}
		if (e.purchasedProduct.definition.id == "3pack")
		{
			addcoins.coin = 10000;
			MyAnalytics.MainAnalytics("coin3_purchased", string.Empty);
			MyAnalytics.BuyProduct(4.99f, "coin3", PACK3_PRODUCT_ID, typeCard);
		}

		if (e.purchasedProduct.definition.id == "ads")
		{
			// This is the encrypted "ads" name that Menu.Start checks. Only the key's presence
			// matters, not the stored value.
			string rate = Shifr.Encrypt("ads");
			string twitterScore = "1";
			PlayerPrefs.SetString(rate, twitterScore);
			PlayerPrefs.Save();
			// Lets an open Menu hide its banner on its next Update.
			Menu.isremoveads = true;

			AppLovin.HideAd();
			MyAnalytics.MainAnalytics("buy_ads_purchased", string.Empty);
			MyAnalytics.BuyProduct(0.99f, "ads", ADS_PRODUCT_ID, typeCard);
		}

		// Complete tells the store the purchase is finished so it is not delivered again. Every
		// reward must be granted before this return.
		return PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// Only iPhone and macOS players restore here; on other platforms the call just logs. A
	/// restored ads purchase arrives through ProcessPurchase like a new one.
	/// </summary>
	public void RestorePurchases()
    {
		StartInitialize();
		Debug.Log("Restoriing!!!!");
		// This is set even when the restore goes no further.
		isrestore = true;
		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{
			// ... report the situation and stop restoring. Consider either waiting longer or retrying initialization.
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			// ... begin restoring purchases
			Debug.Log("RestorePurchases started ...");

			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions((result) => {
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		// Otherwise ...
		else
		{
			// We are not running on an Apple device. No work is necessary to restore purchases.
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}


	//  
	// --- IStoreListener
	//

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log("OnInitialized: PASS");

		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;
	}


	/// <summary>
	/// Both references stay null, so the next StartInitialize tries setup again.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}



	/// <summary>
	/// The level is stored as text. PressBuyLevel turns level 2 into the product ID "2pack".
	/// </summary>
	public void PressLevel(int level)
	{
		musicbtnmenu.isplay = true;
		Levels.chooselevel = level.ToString();
		Levels.isbuypanel = true;
	}
	public void PressBuyLevel()
    {
		Debug.Log("PressBuyLevel!!!!");
		StartInitialize();
		isbuyall = true;
		isbuyads = false;
		// For level 3 this event is "pack3_unlock_pressed".
		MyAnalytics.MainAnalytics("pack" + Levels.chooselevel.ToString() + "_unlock_pressed", string.Empty);
		// ProcessPurchase later passes this typeCard to analytics as the cart type.
		typeCard = "levels";
		if (Levels.chooselevel != "all")
		{
			BuyProductID(Levels.chooselevel + "pack");
		}
		else
		{
			BuyProductID("all");
		}
	}
	public void PressBuyLevelResult(string level)
    {
		Debug.Log("PressBuyLevelResult!!!!");
	}
	/// <summary>
	/// level must be a general product ID such as "1pack" or "ads". It also names the event, for
	/// example "buy_ads_pressed".
	/// </summary>
	public void PressBuy(string level)
	{
		Debug.Log("!!!!press" + level);
		StartInitialize();
		MyAnalytics.MainAnalytics("buy_" + level + "_pressed", string.Empty);
		BuyProductID(level);
	}
}
