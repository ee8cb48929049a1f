using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Store listener. The controller references are static, so later instances reuse an initialized
/// store instead of initializing again.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    private static IStoreController m_StoreController; // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // Product identifiers for all products capable of being purchased: "convenience" general identifiers for use with Purchasing, and their store-specific identifier counterparts
    // for use with and outside of Unity Purchasing. Define store-specific identifiers also on each platform's publisher dashboard (iTunes Connect, Google Play Developer Console, etc.)

    static string BuySmallPack = "com.evvadex.moderncarracing.smallpack" ;
    static string BuyMediumPack = "com.evvadex.moderncarracing.mediumpack";
    static string BuyHighPack = "com.evvadex.moderncarracing.highpack";
    static string BuyJumboPack = "com.evvadex.moderncarracing.jumbopack";

    static string BuyRemoveAds = "com.evvadex.moderncarracing.removeads";

    void Start()
    {
        // Skipped when an earlier instance already finished initialization. After a failure the
        // reference stays null, so the next instance retries.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        Debug.Log("InitializePurchasing");
        if (IsInitialized())
        {
           return;
        }

        // Four consumable currency packs and one non-consumable. The ids must match those
        // registered on each store.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.
        builder.AddProduct(BuySmallPack, ProductType.Consumable);
        builder.AddProduct(BuyMediumPack, ProductType.Consumable);
        builder.AddProduct(BuyHighPack, ProductType.Consumable);
        builder.AddProduct(BuyJumboPack, ProductType.Consumable);
      
        builder.AddProduct(BuyRemoveAds, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
       
        // Both references are set together only in OnInitialized. Either one being null means
        // initialization has not finished or has failed.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuySmallPackMoney()
    {
        // Buy the consumable product using its general identifier. Expect a response either
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(BuySmallPack);
    }

    public void BuyMediumPackMoney()
    {
        
        BuyProductID(BuyMediumPack);
    }
    public void BuyHighPackMoney()
    {
       
        BuyProductID(BuyHighPack);
    }
    public void BuyJumboPackMoney()
    {
        BuyProductID(BuyJumboPack);
    }
   


    public void BuyRemoveAd()
    {
      
        BuyProductID(BuyRemoveAds);
    }

    /// <summary>
    /// When the store is not ready or the product is unavailable, this only logs. Presses before
    /// OnInitialized completes do nothing.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (m_StoreController.products.WithID(productId) != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    // --- IStoreListener

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// Only logged. Every later purchase and restore call will report not initialized.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Grants are written and saved before returning Complete, because Complete tells the store the
    /// purchase is finished and will not be delivered again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.

     
        if (String.Equals(args.purchasedProduct.definition.id, BuySmallPack, StringComparison.Ordinal))
        {

            // Pack contents: small 50000 money and 50 KM, medium 75000 and 75, high 150000 and
            // 150, jumbo 350000 and 350.
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 50000);
            PlayerPrefs.SetInt("KM", PlayerPrefs.GetInt("KM") + 50);
            PlayerPrefs.Save();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, BuyMediumPack, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 75000);
            PlayerPrefs.SetInt("KM", PlayerPrefs.GetInt("KM") + 75);
            PlayerPrefs.Save();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, BuyHighPack, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 150000);
            PlayerPrefs.SetInt("KM", PlayerPrefs.GetInt("KM") + 150);
            PlayerPrefs.Save();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, BuyJumboPack, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 350000);
            PlayerPrefs.SetInt("KM", PlayerPrefs.GetInt("KM") + 350);
            PlayerPrefs.Save();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, BuyRemoveAds, StringComparison.Ordinal))
        {
            // counterInGame shows interstitials only while this flag reads 0.
            PlayerPrefs.SetInt("ReklamAlındıMı", 1);
            PlayerPrefs.Save();
        }
        else
        {
            // Unknown ids still fall through to Complete, so they grant nothing and are not
            // redelivered.
            Debug.Log("başarısız");
        }


        return PurchaseProcessingResult.Complete;
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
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
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                // A true result writes 0 to the flag that counterInGame reads. Any restored
                // product arrives separately through ProcessPurchase.
                if (result == true)
                {
                    PlayerPrefs.SetInt("ReklamAlındıMı", 0);
                    PlayerPrefs.Save();
                }
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    /// <summary>
    /// Failures change no state; the reason is only logged.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
