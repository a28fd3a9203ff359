/*
 * Connects the game to Unity IAP and grants purchase rewards. Start registers three consumable
 * clock packs and one non-consumable ad removal. Unity IAP answers asynchronously through
 * OnInitialized, which stores the controller and extension provider in static fields; until both
 * are set, the Buy methods only log a failure. When a purchase completes, ProcessPurchase credits
 * the reward through the PurchaseController and GameController singletons, so both must exist by
 * then.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPController : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Overwritten in every Awake, so other scripts reach the most recently awakened component.
    /// </summary>
    public static IAPController Instance;
    /// <summary>
    /// Static, so the store connection outlives this component; Start skips a second initialization
    /// once it is set.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// The same strings are registered in InitializePurchasing and compared ordinally in
    /// ProcessPurchase, so changing one changes both.
    /// </summary>
    public static string product_100clocks = "100clocks";
    public static string product_500clocks = "500clocks";
    public static string product_1000clocks = "1000clocks";
    public static string product_noads = "noads";
    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // StandardPurchasingModule picks the store for the platform the game runs on.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(product_100clocks, ProductType.Consumable);
        builder.AddProduct(product_500clocks, ProductType.Consumable);
        builder.AddProduct(product_1000clocks, ProductType.Consumable);
        // Non-consumable: ad removal is owned once, while each clock pack can be bought
        // repeatedly.
        builder.AddProduct(product_noads, ProductType.NonConsumable);

        // Initialization is asynchronous; the result arrives later through OnInitialized or
        // OnInitializeFailed, not on return.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        // Both fields are assigned together in OnInitialized, so either being null means
        // initialization has not finished or has failed.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void Buy100clocks()
    {
        BuyProductID(product_100clocks);
    }
    public void Buy500clocks()
    {
        BuyProductID(product_500clocks);
    }
    public void Buy1000clocks()
    {
        BuyProductID(product_1000clocks);
    }
    public void BuyNoAds()
    {
        BuyProductID(product_noads);
    }


    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // WithID gives null for an ID outside the catalogue, and availableToPurchase is false
            // when the store does not offer the product.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The outcome arrives later through ProcessPurchase on success or OnPurchaseFailed
                // otherwise.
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
    /// Matches the product ID ordinally against the four catalogue IDs and credits the reward; the
    /// 100-clock pack also unlocks a task ball.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {

        if (String.Equals(args.purchasedProduct.definition.id, product_100clocks, StringComparison.Ordinal))
        {
            PurchaseController.Instance.ResetPlayerBalance(+100);
            // Flag "22" is 15 + 7, so it belongs to TaskBalls[7]; the first 100-clock purchase
            // sets it and removes cover 22, and later purchases only add balance.
            if (PurchaseController.GetBoolFromPlayerPrefs((22).ToString()) == false)
            {
                PurchaseController.SetBoolToPlayerPrefs((22).ToString(), true);
                PurchaseController.TaskBalls[(7)].setIsOpen(true);
                PurchaseController.Instance.UnknownImages[(22)].gameObject.SetActive(false);
            }
            

        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_500clocks, StringComparison.Ordinal))
        {
            PurchaseController.Instance.ResetPlayerBalance(+500);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_1000clocks, StringComparison.Ordinal))
        {
            PurchaseController.Instance.ResetPlayerBalance(+1000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, product_noads, StringComparison.Ordinal))
        {
            // Persists the ad removal, then swaps the no-ads buttons and starts GameController's
            // coroutine on this component.
            PlayerPrefs.SetString("adsRemoved", "yes they are!");
            GameController.Instance.NoAdsOKButton.gameObject.SetActive(false);
            GameController.Instance.NoAdsBoughtImage.gameObject.SetActive(true);
            StartCoroutine(GameController.Instance.NoAdsButtonClicked());
            Debug.Log("ads removed = (" + PlayerPrefs.GetString("adsRemoved") + ")");
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Complete is returned for every product, unrecognised ones included, so Unity IAP treats
        // each purchase as finished and does not deliver it again.
        return PurchaseProcessingResult.Complete;
    }



    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific ID, which can differ from the catalogue ID used elsewhere.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
