/*
 * Sells non-consumable products through Unity IAP and records ownership as PlayerPrefs flags named
 * BuyPackage_ plus the product's position in the controller's product list. Awake applies the
 * stored flags through CheckPurchase and starts store initialization. Each buy first runs a
 * connectivity request, and InitiatePurchase is called only if that succeeded, the store is
 * initialized and no purchase is pending. ProcessPurchase sets the flag, recomputes the derived
 * unlocks and raises UnlockContent.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;

/// <summary>
/// One store entry: the button that buys it, the Google Play product id, and the text registered as
/// the product's general id.
/// </summary>
[System.Serializable]
public class InApp
{
    public GameObject but;
    public string id;
    public string discription;
}
public class Shop : MonoBehaviour, IStoreListener
{
    public GameObject shopPanel;
    public GameObject[] lockedItem;
    public InApp[] inapp;
    public GameObject noInternetPanel;
    /// <summary>
    /// When set, the product from inapp[3] is also registered, and CheckPurchase needs flags 0, 1
    /// and 3 instead of 0 and 1 to grant package 2.
    /// </summary>
    public bool isDopNoAds;

    private bool m_PurchaseInProgress;
    public bool AlphaTest;
    public bool ClearKey;

    private UnityEngine.UI.Selectable m_InteractableSelectable;


    private IAppleExtensions m_AppleExtensions;

    public static System.Action<int> OnBuy = null;
    public static System.Action OnRestore = null;


    public bool isСonnected;

    private int m_SelectedItemIndex = -1;

    public bool paid;

    bool firstStart;

    public delegate void ContainerUnlock();
    public static event ContainerUnlock UnlockContent;

    public static bool isInitialized;

    public void Awake()
    {
        // Disabling the component in Awake also keeps Start from running, so no store setup
        // happens and no buy buttons are wired.
        if (paid)
        {
            foreach (GameObject lockItem in lockedItem) lockItem.SetActive(false);
            GetComponent<Shop>().enabled = false;
            return;
        }

        // Wipes all PlayerPrefs, purchase flags included, before they are read below.
        if (ClearKey) PlayerPrefs.DeleteAll();
        CheckPurchase();
        // AlphaTest skips store setup, and Buying also refuses to purchase while it is set.
        if (!AlphaTest) {
            ThisInitialization();
        }
    }


    private void ThisInitialization()
    {
        // OnBuy and OnRestore are static, so other code can start a buy or restore without a
        // reference to this Shop.
        OnBuy += Buy;
        OnRestore += RestorePurchase;



        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Enable if using Fake Stores
        StandardPurchasingModule.Instance().useFakeStoreUIMode = FakeStoreUIMode.StandardUser;

        // Add a product to sell / restore by way of its identifier, associating the general identifier
        // with its store-specific identifiers.

        builder.AddProduct(inapp[0].discription, ProductType.NonConsumable, new IDs { { inapp[0].id, GooglePlay.Name} });
        if (isDopNoAds) builder.AddProduct(inapp[3].discription, ProductType.NonConsumable, new IDs { { inapp[3].id, GooglePlay.Name} });


        UnityPurchasing.Initialize(this, builder);
    }

    public void NotEvent()
    {
        // Detaches the handler that Start attached, so later cross clicks no longer buy product 0.
        AlraTec.Ad.CrossClicked -= Event;
        Debug.Log("OffEvent");
    }

    void Event()
    {
        Buy(0);
    }

    void Start()
    {
        if (!AlphaTest)
        {
            AlraTec.Ad.EnableCross(false);
            AlraTec.Ad.CrossClicked += Event;
        }

        for (int i = 0; i < inapp.Length; i++)
        {
            int index = i;
            EventDelegate.Add(inapp[index].but.GetComponent<UIButton>().onClick, delegate { Buy(index); });
        }

        // A stored request for an immediate no-ads buy. Buying ignores it until isInitialized is
        // set, which is why OnInitialized checks it again.
        if (PlayerPrefs.GetInt("StartPurchase") == 1) {
            BuyNoAds();
            Debug.Log("OK");
        }
    }

     

    public void ShowOpenAndBuy0()
    {
    }
    public void ShowOpenAndBuy1()
    {
    }
    public void BuyNoAds()
    {

        if (isDopNoAds) Buy(3);
        else Buy(0);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("Start initialized Unity IAP");
        m_Controller = controller;
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();

        // Deferred purchases are only logged.
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);


        isInitialized = true;

        if (PlayerPrefs.GetInt("StartPurchase") == 1) {
            BuyNoAds();
            Debug.Log("OK");
        }
    }

    public void Buy(int idPurchase)
    {
        StartCoroutine(Buying(idPurchase));
    }

    IEnumerator Buying(int id)
    {
        // The connectivity request must finish first, and its result lands in isСonnected.
        if (!AlphaTest) yield return StartCoroutine(ProcessCheckInternetConnection());

        if (isСonnected && !AlphaTest && isInitialized)
        {
            Debug.Log("Buy package = " + id);

            // Only one purchase at a time; ProcessPurchase or OnPurchaseFailed clears the flag.
            if (m_PurchaseInProgress) yield break;
            // id indexes products.all directly, so it must be less than the number of registered
            // products.
            m_Controller.InitiatePurchase(m_Controller.products.all[id]);
            m_PurchaseInProgress = true;

            yield return null;
        }
    }


    /// <summary>
    /// Static, so every Shop instance buys through the controller from the latest successful
    /// initialization.
    /// </summary>
    public static IStoreController m_Controller = null;

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
        Debug.Log("Receipt: " + e.purchasedProduct.receipt);
        m_PurchaseInProgress = false;

        for (int i = 0; i < m_Controller.products.all.Length; i++)
        {
            if (m_Controller.products.all[i].definition.id == e.purchasedProduct.definition.id)
            {
                // The key uses the matched product's position in products.all, not an inapp index.
                PlayerPrefs.SetInt("BuyPackage_" + i, 1);
                FennoLia.EventManager.ButtonClick("BuyPackage_" + i);
            }
        }

        // Recomputed right after the new flag so derived package 2 and the ad and button changes
        // apply at once; Save writes the flags before content unlocks.
        CheckPurchase();
        PlayerPrefs.Save();

        if (UnlockContent != null) {
            UnlockContent();
		}
        // Complete tells Unity IAP the purchase is finished, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void CheckPurchase()
    {
        if (isDopNoAds)
        {
            // Example: with isDopNoAds and flags 0, 1 and 3 each set to 1, the sum is 3 and
            // package 2 is granted; any missing flag keeps the sum at 2 or less.
            if (PlayerPrefs.GetInt("BuyPackage_0") + PlayerPrefs.GetInt("BuyPackage_1") + PlayerPrefs.GetInt("BuyPackage_3") == 3) PlayerPrefs.SetInt("BuyPackage_2", 1);
        }
        else
        {
            if (PlayerPrefs.GetInt("BuyPackage_0") + PlayerPrefs.GetInt("BuyPackage_1") == 2) PlayerPrefs.SetInt("BuyPackage_2", 1);
        }

        // Package 0 or the derived package 2 hides lockedItem[0] and disables the banner; package
        // 3 disables the banner and hides its own buy button.
        if (PlayerPrefs.GetInt("BuyPackage_0") == 1)
        {
            lockedItem[0].SetActive(false);
            AlraTec.Ad.Banner.DisableAd();
        }
        if (PlayerPrefs.GetInt("BuyPackage_2") == 1)
        {
            lockedItem[0].SetActive(false);
            AlraTec.Ad.Banner.DisableAd();
        }
        if (PlayerPrefs.GetInt("BuyPackage_3") == 1)
        {
            AlraTec.Ad.Banner.DisableAd();
            inapp[3].but.SetActive(false);
        }
    }




    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        // Stops any buy still waiting on its connectivity check before showing an interstitial.
        StopAllCoroutines();
        Debug.Log("Purchase failed: " + item.definition.id);
        Debug.Log(r);
        AlraTec.Ad.Interstitial.ShowInterstitial();
        m_PurchaseInProgress = false;
    }
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        isInitialized = false;
        Debug.Log("Billing failed to initialize!");

        // A pending auto-buy opens the no-internet panel, whatever the failure reason.
        if (PlayerPrefs.GetInt("StartPurchase") == 1)
        {
            NoInternet();
        }

        switch (error)
        {
            
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;

            case InitializationFailureReason.PurchasingUnavailable:
                Debug.Log("Billing disabled!");
                break;

            case InitializationFailureReason.NoProductsAvailable:
                Debug.Log("No products available for purchase!");
                break;
        }
    }

    public void RestorePurchase()
    {
        // Restore needs the extensions set in OnInitialized; before that the call only logs.
        if (isInitialized)
        {
        m_AppleExtensions.RestoreTransactions(OnTransactionsRestored);
        Debug.Log("RestoreIn");
        }
        Debug.Log("RestoreOut");
    }

    void OnTransactionsRestored(bool success)
    {
        // The success flag is not read; restored purchases arrive through ProcessPurchase.
        Debug.Log("Transactions restored.");
    }

    void OnDeferred(Product item)
    {
        Debug.Log("Purchase deferred: " + item.definition.id);
    }

    public void CheckInternetConnection()
    {
        StartCoroutine(ProcessCheckInternetConnection());
    }

    public IEnumerator ProcessCheckInternetConnection()
    {
        WWWForm form = new WWWForm();
        WWW www = new WWW("https://connectivity-check.example/admin/files/check_connection.html");

        StartCoroutine(WaitForRequest(www));
        yield return StartCoroutine(WaitForRequest(www));
        Debug.Log("Connect = " + isСonnected);
        if (!isСonnected)
        {
            NoInternet();
        }
    }

    public IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
        // Any request error counts as offline, and any response without an error counts as
        // connected, whatever its content.
        if (www.error == null)
        {
            isСonnected = true;
        }
        else
        {
            isСonnected = false;
        }
    }

    public void NoInternet()
    {
        noInternetPanel.SetActive(true);
    }

    public void CloseNoInternet()
    {
        noInternetPanel.SetActive(false);
        AlraTec.Ad.Interstitial.ShowInterstitial();
    }

    public void ShowShop()
    {
        CheckInternetConnection();
        // Logs the shop opening as a button-click event after the connectivity check starts.
        FennoLia.EventManager.ButtonClick("shop_open");
    }
    public void CloseShop()
    {
        FennoLia.EventManager.ButtonClick("shop_close");
    }
}
