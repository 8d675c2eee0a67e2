/*
 * Sets up in-app purchasing with five consumable gold packs and one non-consumable item, starts
 * purchases, and rewards the player when the store reports a purchase. One instance survives scene
 * loads. The store controller and extension provider it receives in OnInitialized are kept in
 * static fields, so the static methods Buy and RestorePurchases work from any scene, but only
 * after initialization has finished. A purchase goes from Buy to the store, comes back into
 * ProcessPurchase for receipt validation, and, if the receipt is valid, reaches BuySuccess, which
 * updates GameManager and saves.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using System;

public class InappController : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Holds the first instance; any later copy destroys itself in Awake.
    /// </summary>
    private static InappController singleton = null;
    public delegate void BuyIAPSuccess(int type);
    public static event BuyIAPSuccess BuySuccessfully;

    private static bool created = false;

    /// <summary>
    /// Set only in OnInitialized. It stays null until the store finishes its asynchronous
    /// initialization.
    /// </summary>
    public static IStoreController m_StoreController;
    public static IExtensionProvider m_StoreExtensionProvider;

    // In-App List
    public const string leaderboardID = "LEADERBOARD_ID";
    /// <summary>
    /// These IDs are used both to register products in Init and as the switch labels in BuySuccess,
    /// so editing one changes both registration and rewarding.
    /// </summary>
    public const string _7000gold = "com.mirorex.stickman.ghost.ninja.warrior.premium.7000golds";
	public const string _40000gold = "com.mirorex.stickman.ghost.ninja.warrior.premium.40000golds";
    public const string _90000gold = "com.mirorex.stickman.ghost.ninja.warrior.premium.90000golds";
    public const string _200000gold = "com.mirorex.stickman.ghost.ninja.warrior.premium.200000golds";
    public const string _450000gold = "com.mirorex.stickman.ghost.ninja.warrior.premium.450000golds";
    public const string _fairy = "com.mirorex.stickman.ghost.ninja.warrior.premium.fairy";
   

    public static bool _isInit = false;
    
    /// <summary>
    /// Keeps a single persistent instance. A copy created when a scene holding this object loads
    /// again is destroyed before it can register a second store listener.
    /// </summary>
    void Awake()
    {
        if (singleton != null)
        {
            Destroy(gameObject);
            return;
        }
        singleton = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // The static fields survive scene changes, so a later Start after a successful
        // initialization skips Init.
        if (m_StoreController == null)
        {
            // Khởi tạo mua hàng
            Init();
        }
    }

    public void Init()
    {
        // Nếu đã khởi tạo rồi thì không làm gì hết
        if (IsInitialized()) { return; }

        // The builder collects product definitions; each ID is matched against the products
        // configured in the store.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(_7000gold, ProductType.Consumable);
        builder.AddProduct(_40000gold, ProductType.Consumable);
        builder.AddProduct(_90000gold, ProductType.Consumable);
        builder.AddProduct(_200000gold, ProductType.Consumable);
        builder.AddProduct(_450000gold, ProductType.Consumable);
        // This is the only product registered as non-consumable, the kind the store keeps per
        // account and can return through RestorePurchases.
        builder.AddProduct(_fairy, ProductType.NonConsumable);

        // Initialization is asynchronous and reports back to OnInitialized or OnInitializeFailed.
        // Until then IsInitialized is false, and Buy only logs.
        UnityPurchasing.Initialize(this, builder);
    }

    public static bool IsInitialized()
    {
        // Both must be set; OnInitialized assigns them together.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // The failure is only logged and nothing retries. The static fields stay null, so purchase
        // calls log "Not initialized" until Init runs again.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    public static void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

		// Only the Apple platforms take the explicit restore path; on any other platform the call
		// just logs.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer){
			Debug.Log("RestorePurchases started ...");

			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Restored transactions are delivered through ProcessPurchase, which grants the item.
			// This callback only marks the end of the restore pass, and it shows the success popup
			// whatever result holds.
			apple.RestoreTransactions((result) => {
                MNPopup aPopup1 = new MNPopup("Successful", "Your in-app purchases restore completed!");
                aPopup1.AddAction("Ok", () => {});
                aPopup1.AddDismissListener(() => {});
                aPopup1.Show();
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		} else{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
    }

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
        // Starts true and is cleared only when validation throws.
        bool validPurchase = true;

        // Prepare the validator with the secrets we prepared in the Editor
        // obfuscation window.
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);

        try {
            // On Google Play, result has a single product ID.
            // On Apple stores, receipts contain multiple products.
            var result = validator.Validate(e.purchasedProduct.receipt);

            // For informational purposes, we list the receipt(s)
            Debug.Log("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt productReceipt in result) {
                Debug.Log(productReceipt.productID);
                Debug.Log(productReceipt.purchaseDate);
                Debug.Log(productReceipt.transactionID);
            }
        } catch (IAPSecurityException) {
            Debug.Log("Invalid receipt, not unlocking content");
            validPurchase = false;
        }
        // Only a receipt that passed validation gives a reward, chosen by the purchased product's
        // definition ID.
        if (validPurchase)
        {
            BuySuccess(e.purchasedProduct.definition.id);
        }
        else
        {
            // The failure popup follows the device language: a Vietnamese message when the system
            // language is Vietnamese, English otherwise.
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                MNPopup aPopup1 = new MNPopup("Không thành công!", "Có vẻ bạn đang cố gắng thanh toán bằng một phương thức không hợp lệ!!!");
                aPopup1.AddAction("Ok", () => { });
                aPopup1.AddDismissListener(() => { });
                aPopup1.Show();
            }
            else
            {
                MNPopup aPopup1 = new MNPopup("Error!", "Payment failed!!!");
                aPopup1.AddAction("Ok", () => { });
                aPopup1.AddDismissListener(() => { });
                aPopup1.Show();
            }
        }
        // Complete is returned for valid and invalid receipts alike. It tells the store the
        // transaction is finished, so the transaction is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Only logs: no popup is shown and the player's state is unchanged.
        Debug.Log(String.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    /// <summary>
    /// Only starts a purchase. The result arrives later through ProcessPurchase or
    /// OnPurchaseFailed, not through this call.
    /// </summary>
    public static void Buy(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // WithID gives null for an ID that was not registered in Init, which lands in the
            // failure log below.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(String.Format("Purchasing product asychronously: '{0}'", product.definition.id));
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

    public static void ConsumedProduct(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(String.Format("Purchasing product asychronously: '{0}'", product.definition.id));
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

    /// <summary>
    /// Maps a product ID to its reward. Each gold pack adds its amount to GameManager.TotalCoin;
    /// for example, _40000gold takes 1000 coins to 41000. The fairy item sets GameManager.Tinker to
    /// 1, so buying it again leaves it at 1. An ID that matches no case changes nothing, yet the
    /// game is still saved.
    /// </summary>
    public static void BuySuccess(string inAppID)
    {
        switch (inAppID)
        {
            case _7000gold:
                {
                    GameManager.TotalCoin += 7000;
                    break;
                }
            case _40000gold:
                {
                    GameManager.TotalCoin += 40000;
                    break;
                }
            case _90000gold:
                {
                    GameManager.TotalCoin += 90000;
                    break;
                }
            case _200000gold:
                {
                    GameManager.TotalCoin += 200000;
                    break;
                }
            case _450000gold:
                {
                    GameManager.TotalCoin += 450000;
                    break;
                }
            case _fairy:
                {
                    GameManager.Tinker = 1;
                    break;
                }
        }
        // Saves after every call so the reward persists even if the app closes right after the
        // purchase.
        SaveGameController.SaveGame();
    }
}
