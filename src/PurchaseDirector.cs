/*
 * Connects the game to Unity IAP for four consumable gem packs and turns each completed purchase
 * into player rewards. Start registers the component with GameManager and starts purchasing only
 * if no store controller exists yet. The controller and extension provider are static, so they are
 * shared across instances, and IsInitialized needs both. BuyProductID records the shopItem flag
 * and starts an asynchronous purchase. Unity IAP later calls ProcessPurchase, which matches the
 * product id, adds gems through PlayerDirector's saving setters, refreshes the UI and reports
 * analytics.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;

public class PurchaseDirector : MonoBehaviour, IStoreListener
{
    // Unity IAP
    private static IStoreController m_StoreController;
    /// <summary>
    /// Both static references are set together in OnInitialized; until then they are null, and
    /// every store call below only logs and returns.
    /// </summary>
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Product ids registered with the store and matched ordinally in ProcessPurchase; they are
    /// public static and not readonly, so reassigning one before InitializePurchasing changes what
    /// gets registered.
    /// </summary>
    public static string kStarterPack = "com.shp.starterpack";
    public static string kPack1 = "com.shp.pack1";
    public static string kPack2 = "com.shp.pack2";
    public static string kPack3 = "com.shp.pack3";

    /// <summary>
    /// Set by BuyProductID and read by ProcessPurchase for analytics, so it holds the value from
    /// the latest BuyProductID call when a purchase is processed.
    /// </summary>
    public bool shopItem;

    void Start()
    {
        GameManager.Instance.purchaseDirector = this;
        // Skipped when an earlier instance already holds a static controller, so the store is set
        // up once per run.
        if (m_StoreController == null)
            InitializePurchasing();
    }

    public void InitializePurchasing()
    {
        // Stops the products from being built and registered a second time.
        if (IsInitialized())
            return;

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(kStarterPack, ProductType.Consumable);
        builder.AddProduct(kPack1, ProductType.Consumable);
        builder.AddProduct(kPack2, ProductType.Consumable);
        builder.AddProduct(kPack3, ProductType.Consumable);

        // Asynchronous: the result comes back later through OnInitialized or OnInitializeFailed on
        // this component.
        UnityPurchasing.Initialize(this, builder);
    }

    bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyProductID(string productId, bool shopItem)
    {
        if (IsInitialized())
        {
            // Stored before the purchase starts, because ProcessPurchase runs later in a callback
            // and gets only the product from the store.
            this.shopItem = shopItem;
            Product product = m_StoreController.products.WithID(productId);

            // A missing id or a product the store marks unavailable only logs, and no purchase
            // callback follows.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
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

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring is only tried on iOS and macOS players, through the Apple extension; restored
        // transactions arrive through ProcessPurchase like new ones.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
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
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Compares the id ordinally against the four constants. Each branch adds gems and the same
    /// amount to totalGemsEarned, raises the stats-changed event, animates the gem counter, logs
    /// analytics and plays a sound. The starter pack gives 500 gems, 6 free gifts and the
    /// STARTER_PACK_BOUGHT flag, and refreshes the shop screen; pack1 gives 50 gems, pack2 150 and
    /// pack3 500.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        //Aqui va segun id lo que daras por las compras
        if (String.Equals(args.purchasedProduct.definition.id, kStarterPack, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            PlayerPrefsX.SetBool("STARTER_PACK_BOUGHT", true);
            GameManager.Instance.playerDirector.gems += 500;
            GameManager.Instance.playerDirector.totalGemsEarned += 500;
            GameManager.Instance.playerDirector.freeGifts += 6;
            EventsManager.CastChangePlayerStats();
            GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnPunchGems();
            AnaliticsManager.BuyShop(kStarterPack, shopItem);
            GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.shopScreen.Setup();
            AudioManager.Instance.soundController.PsAchievement();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kPack1, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            GameManager.Instance.playerDirector.gems += 50;
            GameManager.Instance.playerDirector.totalGemsEarned += 50;
            EventsManager.CastChangePlayerStats();
            GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnPunchGems();
            AnaliticsManager.BuyShop(kPack1, shopItem);
            AudioManager.Instance.soundController.PsAchievement();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kPack2, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            GameManager.Instance.playerDirector.gems += 150;
            GameManager.Instance.playerDirector.totalGemsEarned += 150;
            EventsManager.CastChangePlayerStats();
            GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnPunchGems();
            AnaliticsManager.BuyShop(kPack2, shopItem);
            AudioManager.Instance.soundController.PsAchievement();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, kPack3, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            GameManager.Instance.playerDirector.gems += 500;
            GameManager.Instance.playerDirector.totalGemsEarned += 500;
            EventsManager.CastChangePlayerStats();
            GameManager.Instance.menuDirector.panelMainMenu.panelMainMenuButtons.OnPunchGems();
            AnaliticsManager.BuyShop(kPack3, shopItem);
            AudioManager.Instance.soundController.PsAchievement();
        }
        else
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));

        // Complete tells Unity IAP the purchase is finished so it is not delivered again; it is
        // returned for unrecognized ids too, after only a log line.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    /// <summary>
    /// Returns the store's localized price string for the id, or the fixed text when the store is
    /// not ready; the id must be one registered in InitializePurchasing.
    /// </summary>
    public string GetProductCurrency(string id)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(id);

            return product.metadata.localizedPriceString;
        }

        return "STORE NOT INITIALIZE";
    }
}
