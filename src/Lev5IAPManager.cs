using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Purchasing listener for a single non-consumable product. The store references are static, so
/// once one instance has initialized, later instances and scenes reuse them.
/// </summary>
public class Lev5IAPManager : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Must equal the product id configured in the stores. ProcessPurchase compares it ordinally,
	/// so case matters.
	/// </summary>
	public static string IAP_NOADS = "removeads";
	
	
	public Button NoAdsButton;
 
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystem.
 
	// Apple App Store-specific product identifier for the subscription product.
	private static string kProductNameAppleSubscription =  "com.unity3d.subscription.new"; 
	
	// Google Play Store-specific product identifier subscription product.
	private static string kProductNameGooglePlaySubscription =  "com.unity3d.subscription.original";
	
	/// <summary>
	/// Because the controller is static, instances created after a successful initialization skip
	/// setup here.
	/// </summary>
	void Start()
	{
		// If we haven't set up the Unity Purchasing reference
		if (m_StoreController == null)
		{
			// Begin to configure our connection to Purchasing
			InitializePurchasing(); 
		}
	}
	
	
	
	
	/// <summary>
	/// IsInitialized turns true only in OnInitialized, so each call made before that callback
	/// starts another Initialize.
	/// </summary>
	public void InitializePurchasing() 
	{
		// If we have already connected to Purchasing ...
		if (IsInitialized())
		{
			// ... we are done here.
			return;
		}
		
		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
 
		// Add a product to sell / restore by way of its identifier.
		builder.AddProduct(IAP_NOADS, ProductType.NonConsumable);
 
		// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
		// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}
	
	
	private bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}
	
	
	public void BuyNOADS()
	{
		// Buy the non-consumable product using its general identifier. Expect a response either 
		// through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID(IAP_NOADS);
	}
	
	
	/// <summary>
	/// Every failure path only logs and the caller gets no result. The outcome of a started
	/// purchase arrives through the listener callbacks.
	/// </summary>
	private void BuyProductID(string productId)
	{
		// If Purchasing has been initialized ...
		if (IsInitialized())
		{
			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = m_StoreController.products.WithID(productId);
			
			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
				m_StoreController.InitiatePurchase(product); // asynchronously.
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
			// ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
			// retrying initiailization.
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}
	
	
	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP.
	public void RestorePurchases()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{
			// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}
		
		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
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
	/// The references stay null after a failure, so buying and restoring report "Not initialized"
	/// until a later InitializePurchasing succeeds.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}
	/// <summary>
	/// Also called for purchases restored or re-delivered by the store, which sets the NOADS flag
	/// and hides the button again.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// A non-consumable item has been purchased, which in this case means ads are removed.
		if (String.Equals(args.purchasedProduct.definition.id, Lev5IAPManager.IAP_NOADS, StringComparison.Ordinal))
		{
			// Stored as the string "true"; code reading NOADS has to compare against that exact
			// text.
			PlayerPrefs.SetString("NOADS","true");
			
			// NoAdsButton must be assigned on the instance that receives this callback; it is used
			// without a null check.
			NoAdsButton.gameObject.SetActive(false);
		
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
		}
		// Or ... an unknown product has been purchased by this user.
		else 
		{
			// Unknown products are still marked Complete below, so the store will not deliver them
			// again.
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}
 
		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
		return PurchaseProcessingResult.Complete;
	}
 
	/// <summary>
	/// Logs the store-specific id, which may differ from the general id that BuyProductID uses.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}
