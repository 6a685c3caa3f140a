using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Unity IAP listener that sells every product in this file and grants its content in
/// ProcessPurchase. It saves each grant both to PlayerPrefs, so it lasts across launches, and to
/// GameData, so the current session sees it.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// These strings are the product ids registered with the builder and compared ordinally in
    /// ProcessPurchase. They must match the ids set up on the store side exactly, including case.
    /// </summary>
    public static string UNLOCK_ALL = "unlockall";
    public static string UNLOCK_CHAR3 = "unlockchar3";
    public static string UNLOCK_CHAR4 = "unlockchar4";
    public static string UNLOCK_CHAR5 = "unlockchar5";
    public static string UNLOCK_CHAR6 = "unlockchar6";
    public static string UNLOCK_CHAR7 = "unlockchar7";
    public static string UNLOCK_CHAR8 = "unlockchar8";

    /// <summary>
    /// Each coin id's number matches the amount added in ProcessPurchase.
    /// </summary>
    public static string COINS_140 = "coins140";
    public static string COINS_410 = "coins410";
    public static string COINS_900 = "coins900";
    public static string COINS_2000 = "coins2000";
    public static string COINS_10000 = "coins10000";

    public static string UNLOCK_DRESSES = "unlockdresses";
    public static string UNLOCK_SHIRTS = "unlockshirts";
    public static string UNLOCK_PANTS = "unlockpants";
    public static string UNLOCK_SHOES = "unlockshoes";
    public static string UNLOCK_HAIR = "unlockhair";
    public static string UNLOCK_BAGS = "unlockbags";
    public static string UNLOCK_NECKLACES = "unlocknecklaces";
    public static string UNLOCK_EXTRAS = "unlockextras";

    /// <summary>
    /// These are static, so they outlive this component. A second IAPManager in a later scene finds
    /// them set and skips initialization.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// This always refers to the most recently awakened IAPManager. The store references above are
    /// shared by every instance.
    /// </summary>
    public static IAPManager Instance { get; set; }

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Initialization runs only while no controller has been received yet. After
        // OnInitializeFailed the controller is still null, so the next Start tries again.
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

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

        // Add a product to sell / restore by way of its identifier, associating the general identifier with its store-specific identifiers.
        builder.AddProduct(UNLOCK_ALL, ProductType.Consumable);
        // Every product, unlocks included, is registered as Consumable, so the store accepts
        // repeat purchases of the same id. ProcessPurchase keeps the unlocked state itself in
        // PlayerPrefs.
        builder.AddProduct(UNLOCK_CHAR3, ProductType.Consumable);
        builder.AddProduct(UNLOCK_CHAR4, ProductType.Consumable);
        builder.AddProduct(UNLOCK_CHAR5, ProductType.Consumable);
        builder.AddProduct(UNLOCK_CHAR6, ProductType.Consumable);
        builder.AddProduct(UNLOCK_CHAR7, ProductType.Consumable);
        builder.AddProduct(UNLOCK_CHAR8, ProductType.Consumable);

        builder.AddProduct(COINS_140, ProductType.Consumable);
        builder.AddProduct(COINS_410, ProductType.Consumable);
        builder.AddProduct(COINS_900, ProductType.Consumable);
        builder.AddProduct(COINS_2000, ProductType.Consumable);
        builder.AddProduct(COINS_10000, ProductType.Consumable);

        builder.AddProduct(UNLOCK_DRESSES, ProductType.Consumable);
        builder.AddProduct(UNLOCK_SHIRTS, ProductType.Consumable);
        builder.AddProduct(UNLOCK_PANTS, ProductType.Consumable);
        builder.AddProduct(UNLOCK_SHOES, ProductType.Consumable);
        builder.AddProduct(UNLOCK_HAIR, ProductType.Consumable);
        builder.AddProduct(UNLOCK_BAGS, ProductType.Consumable);
        builder.AddProduct(UNLOCK_NECKLACES, ProductType.Consumable);
        builder.AddProduct(UNLOCK_EXTRAS, ProductType.Consumable);

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration and this class's instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    /// <summary>
    /// Both references are assigned together in OnInitialized, so this is false until that callback
    /// has run.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// Public entry points for UI buttons. Each one only forwards a single product id.
    /// </summary>
    public void BuyUnlockAll()
    {
        // Buy the conumable product using its general identifier. 
        BuyProductID(UNLOCK_ALL);
    }


    public void BuyUnlockChar3()
    {
        // Buy the conumable product using its general identifier.
        BuyProductID(UNLOCK_CHAR3);
    }

    public void BuyUnlockChar4()
    {
        // Buy the conumable product using its general identifier.
        BuyProductID(UNLOCK_CHAR4);
    }

    public void BuyUnlockChar5()
    {
        // Buy the conumable product using its general identifier.
        BuyProductID(UNLOCK_CHAR5);
    }

    public void BuyUnlockChar6()
    {
        // Buy the conumable product using its general identifier.
        BuyProductID(UNLOCK_CHAR6);
    }

    public void BuyUnlockChar7()
    {
        // Buy the conumable product using its general identifier.
        BuyProductID(UNLOCK_CHAR7);
    }

    public void BuyUnlockChar8()
    {
        // Buy the conumable product using its general identifier.
        BuyProductID(UNLOCK_CHAR8);
    }

    /// <summary>
    /// Coin packs use the same path. The amount is granted later in ProcessPurchase, not here.
    /// </summary>
    public void Buy140Coins()
    {
        BuyProductID(COINS_140);
    }

    public void Buy410Coins()
    {
        BuyProductID(COINS_410);
    }

    public void Buy900Coins()
    {
        BuyProductID(COINS_900);
    }

    public void Buy2000Coins()
    {
        BuyProductID(COINS_2000);
    }

    public void Buy10000Coins()
    {
        BuyProductID(COINS_10000);
    }


    public void BuyUnlockDresses()
    {
        BuyProductID(UNLOCK_DRESSES);
    }

    public void BuyUnlockShirts()
    {
        BuyProductID(UNLOCK_SHIRTS);
    }

    public void BuyUnlockPants()
    {
        BuyProductID(UNLOCK_PANTS);
    }

    public void BuyUnlockShoes()
    {
        BuyProductID(UNLOCK_SHOES);
    }

    public void BuyUnlockHair()
    {
        BuyProductID(UNLOCK_HAIR);
    }

    public void BuyUnlockBags()
    {
        BuyProductID(UNLOCK_BAGS);
    }

    public void BuyUnlockNecklaces()
    {
        BuyProductID(UNLOCK_NECKLACES);
    }

    public void BuyUnlockExtras()
    {
        BuyProductID(UNLOCK_EXTRAS);
    }


    /// <summary>
    /// Nothing is queued or retried. If purchasing is not initialized, or the product is unknown or
    /// unavailable, the call only logs and the button press is lost.
    /// </summary>
    private void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                // definition.id is the general id from the constants, not the store-specific one.
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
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


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases. Apple currently requires explicit purchase restoration for IAP. 
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            // Nothing is restored before initialization. The caller has to try again later.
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
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then no purchases are available to be restored.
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
    /// The store references stay null, so IsInitialized stays false and every buy call logs "Not
    /// initialized" until initialization succeeds.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Called for new purchases and for purchases the store delivers again. Exactly one branch
    /// grants content, and the result is always Complete, so the store does not deliver the same
    /// transaction again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, UNLOCK_ALL, StringComparison.Ordinal))
        {
            // PlayerPrefs keys differ from the product ids ("unlockAll" vs "unlockall"). Keys
            // already saved on devices depend on these exact spellings.
            PlayerPrefs.SetInt("unlockAll", 1);
            GameData.Instance.unlockAll = true;

            // Called only after both PlayerPrefs and GameData hold the new state. Every granting
            // branch keeps this order.
            Cybenix_Extension.Instance.PurchaseResult();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, UNLOCK_CHAR3, StringComparison.Ordinal))
        {
            // Character numbers are offset by one. Product unlockcharN writes key
            // "charUnLock{N-1}" and charUnLock[N-1]. For example, unlockchar5 writes "charUnLock4"
            // and index 4.
            PlayerPrefs.SetInt("charUnLock2", 1);
            GameData.Instance.charUnLock[2] = true;

            Cybenix_Extension.Instance.PurchaseResult();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, UNLOCK_CHAR4, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("charUnLock3", 1);
            GameData.Instance.charUnLock[3] = true;

            Cybenix_Extension.Instance.PurchaseResult();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, UNLOCK_CHAR5, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("charUnLock4", 1);
            GameData.Instance.charUnLock[4] = true;

            Cybenix_Extension.Instance.PurchaseResult();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, UNLOCK_CHAR6, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("charUnLock5", 1);
            GameData.Instance.charUnLock[5] = true;

            Cybenix_Extension.Instance.PurchaseResult();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, UNLOCK_CHAR7, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("charUnLock6", 1);
            GameData.Instance.charUnLock[6] = true;

            Cybenix_Extension.Instance.PurchaseResult();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, UNLOCK_CHAR8, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("charUnLock7", 1);
            GameData.Instance.charUnLock[7] = true;

            Cybenix_Extension.Instance.PurchaseResult();
        }

        else if (String.Equals(args.purchasedProduct.definition.id, COINS_140, StringComparison.Ordinal))
        {
            Debug.Log("Get 140 Coins");
            // The base is the saved "coin" value, not GameData.coin, and GetInt gives 0 when the
            // key is missing. For example, a saved 60 becomes 200 in both stores. Any in-memory
            // balance not yet saved is replaced.
            int tCoin = PlayerPrefs.GetInt("coin");
            PlayerPrefs.SetInt("coin", tCoin + 140);
            GameData.Instance.coin = tCoin + 140;

            Cybenix_Extension.Instance.PurchaseResult();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, COINS_410, StringComparison.Ordinal))
        {
            Debug.Log("Get 410 Coins");
            // Same pattern as the 140 pack: a saved 60 becomes 470.
            int tCoin = PlayerPrefs.GetInt("coin");
            PlayerPrefs.SetInt("coin", tCoin + 410);
            GameData.Instance.coin = tCoin + 410;

            Cybenix_Extension.Instance.PurchaseResult();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, COINS_900, StringComparison.Ordinal))
        {
            Debug.Log("Get 900 Coins");
            int tCoin = PlayerPrefs.GetInt("coin");
            PlayerPrefs.SetInt("coin", tCoin + 900);
            GameData.Instance.coin = tCoin + 900;

            Cybenix_Extension.Instance.PurchaseResult();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, COINS_2000, StringComparison.Ordinal))
        {
            Debug.Log("Get 2000 Coins");
            int tCoin = PlayerPrefs.GetInt("coin");
            PlayerPrefs.SetInt("coin", tCoin + 2000);
            GameData.Instance.coin = tCoin + 2000;

            Cybenix_Extension.Instance.PurchaseResult();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, COINS_10000, StringComparison.Ordinal))
        {
            Debug.Log("Get 10000 Coins");
            // Same pattern as the 140 pack. The int sum is not checked for overflow.
            int tCoin = PlayerPrefs.GetInt("coin");
            PlayerPrefs.SetInt("coin", tCoin + 10000);
            GameData.Instance.coin = tCoin + 10000;

            Cybenix_Extension.Instance.PurchaseResult();
        }

        else if (String.Equals(args.purchasedProduct.definition.id, UNLOCK_DRESSES, StringComparison.Ordinal))
        {
            // Item-group unlocks set one flag per group. The individual items in that group are
            // not touched here.
            Debug.Log("UnlockDress");
            PlayerPrefs.SetInt("unlockDress", 1);
            GameData.Instance.unlockDress = true;

            Cybenix_Extension.Instance.PurchaseResult();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, UNLOCK_SHIRTS, StringComparison.Ordinal))
        {
            Debug.Log("UnlockShirt");
            PlayerPrefs.SetInt("unlockShirt", 1);
            GameData.Instance.unlockShirt = true;

            Cybenix_Extension.Instance.PurchaseResult();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, UNLOCK_PANTS, StringComparison.Ordinal))
        {
            Debug.Log("UnlockPant");
            PlayerPrefs.SetInt("unlockPant", 1);
            GameData.Instance.unlockPant = true;

            Cybenix_Extension.Instance.PurchaseResult();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, UNLOCK_SHOES, StringComparison.Ordinal))
        {
            Debug.Log("UnlockShoe");
            PlayerPrefs.SetInt("unlockShoe", 1);
            GameData.Instance.unlockShoe = true;

            Cybenix_Extension.Instance.PurchaseResult();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, UNLOCK_HAIR, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("unlockHair", 1);
            GameData.Instance.unlockHair = true;

            Cybenix_Extension.Instance.PurchaseResult();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, UNLOCK_BAGS, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("unlockBag", 1);
            GameData.Instance.unlockBag = true;

            Cybenix_Extension.Instance.PurchaseResult();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, UNLOCK_NECKLACES, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("unlockNecklace", 1);
            GameData.Instance.unlockNecklace = true;

            Cybenix_Extension.Instance.PurchaseResult();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, UNLOCK_EXTRAS, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("unlockExtra", 1);
            GameData.Instance.unlockExtra = true;

            Cybenix_Extension.Instance.PurchaseResult();
        }

        // Or ... an unknown product has been purchased by this user.
        else
        {
            // An unknown id grants nothing, but it still falls through to Complete, so the store
            // will not report it again.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// This logs the store-specific id, unlike BuyProductID, which logs the general id.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
