/*
 * Sells game items for real money through Unity IAP, and sells some items for in-game coins
 * directly. Start calls InitializePurchasing, which registers every product identifier with the
 * store. The asynchronous answer arrives in OnInitialized, which keeps the controller in static
 * fields, replaces the default price strings with the store's localized prices and raises
 * PURCHASE_LOADED. Real-money purchase methods pass an identifier to BuyProductID; the store then
 * calls ProcessPurchase, which validates the receipt, runs the matching completion handler
 * (GameSettings, PlayFabManager, MenuMain) and reports the sale through FBManager. Coin purchases
 * skip the store: they compare PlayFabManager.Instance.coinsCount with a price, call decCoins and
 * a completion handler at once, and return whether they went through.
 */
using System;

using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;
using Facebook.Unity;

// Deriving the class from IStoreListener enables it to receive messages from Unity Purchasing.
public class InAppPurchaseManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Sent as fb_iap_package_name with each purchase that ProcessPurchase reports. It is not used
    /// to build the product identifiers below, which are separate literals and must be changed on
    /// their own.
    /// </summary>
    private string packageName = "com.dortenia.horror3dpro";


    /// <summary>
    /// Static, so one controller is shared by all instances of this component and outlives scene
    /// changes. Only OnInitialized assigns it, and Start and IsInitialized test it, so a later
    /// instance does not reconnect once initialization has succeeded.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    /// <summary>
    /// Assigned in OnInitialized together with m_StoreController; IsInitialized needs both to be
    /// non-null before it treats the store as ready.
    /// </summary>
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // Product identifiers for all products capable of being purchased.
    // Use these handles in the code to reference which product to purchase. Also use these values 
    // when defining the Product Identifiers on the store.
    private static string kProductNameGooglePlayHints1 = "com.dortenia.horror3dpro.hints1";
    private static string kProductNameGooglePlayHints2 = "com.dortenia.horror3dpro.hints2";
    /// <summary>
    /// The "all" hint and life products are registered as NonConsumable in InitializePurchasing.
    /// The numbered ones are Consumable, so they can be bought again and again.
    /// </summary>
    private static string kProductNameGooglePlayHintsall = "com.dortenia.horror3dpro.hintsall";
    
    private static string kProductNameGooglePlayLives1 = "com.dortenia.horror3dpro.lives1";
    private static string kProductNameGooglePlayLives2 = "com.dortenia.horror3dpro.lives2";
    private static string kProductNameGooglePlayLivesall = "com.dortenia.horror3dpro.livesall";

    /// <summary>
    /// Each of the three coin packs is Consumable; each is granted in its own
    /// purchaseCoinsNComplete handler with the matching GameSettings.addCoinsN amount.
    /// </summary>
    private static string kProductNameGooglePlayCoins1 = "com.dortenia.horror3dpro.coins1";
    private static string kProductNameGooglePlayCoins2 = "com.dortenia.horror3dpro.coins2";
    private static string kProductNameGooglePlayCoins3 = "com.dortenia.horror3dpro.coins3";

    /// <summary>
    /// This is the only real-money arrow product and maps to purchaseArrow3Complete. The two
    /// smaller arrow packs are sold only for coins, through priceArrowCoins1 and priceArrowCoins2.
    /// </summary>
    private static string kProductNameGooglePlayArrows = "com.dortenia.horror3dpro.arrows";

    /// <summary>
    /// The five enemy products map in this order to index 1 to 5: of priceEnemiesRealMoney, of
    /// enemieInd in priceEnemieRealMoneyPurchase and of purchaseCompleteEnemie1..5. The digits in
    /// the identifier strings do not follow that numbering, so the constant, not the string suffix,
    /// decides the index.
    /// </summary>
    private static string kProductNameGooglePlayVenom = "com.dortenia.horror3dpro.enemie2";
    private static string kProductNameGooglePlayShiva = "com.dortenia.horror3dpro.enemie3";
    private static string kProductNameGooglePlayDementorVenom = "com.dortenia.horror3dpro.enemie1and2";
    private static string kProductNameGooglePlayVenomShiva = "com.dortenia.horror3dpro.enemie2and3";
    private static string kProductNameGooglePlayDementorShiva = "com.dortenia.horror3dpro.enemie1and3";

 


  

    /// <summary>
    /// These are default display strings, kept until OnInitialized overwrites them with the store's
    /// localized price. If the store returns no product for an identifier, the default stays.
    /// priceHints3 is filled from the hintsall product.
    /// </summary>
    public string priceHints1 = "$1.99";
    public string priceHints2 = "$3.99";
    public string priceHints3 = "$5.99";



    /// <summary>
    /// Same scheme as the hint prices; priceLives3 is filled from the livesall product.
    /// </summary>
    public string priceLives1 = "$0.99";
    public string priceLives2 = "$2.99";
    public string priceLives3 = "$11.99";


    /// <summary>
    /// Filled from the three coin products in OnInitialized; the defaults show only if the store
    /// never answers or lacks the product.
    /// </summary>
    public string priceCoins1 = "$0.99";
    public string priceCoins2 = "$4.99";
    public string priceCoins3 = "$14.99";


    /// <summary>
    /// Read by index through getpriceZonesRealMoney. No store product writes to this array, so it
    /// keeps these values.
    /// </summary>
    private string[] priceZonesRealMoney = { " ", "" };

    /// <summary>
    /// priceZonesCoinsPurchase passes an entry from this array to decCoins; both entries are 0.
    /// </summary>
    private int[] priceZonesCoins = { 0, 0 };


    /// <summary>
    /// Index 0 is a placeholder and index 6 is a fixed label. OnInitialized overwrites entries 1 to
    /// 5 with the localized prices of the five enemy products. The array must stay the same length
    /// as priceEnemiesCoins, because both are indexed by the same enemy number.
    /// </summary>
    private string[] priceEnemiesRealMoney = { " ", "$1.99", "$4.99", "$6.99", "$9.99", "$7.99", "!SOMINGSOON!!" };

    /// <summary>
    /// Coin price for each enemy index, checked against coinsCount in priceEnemieCoinsPurchase. For
    /// example, index 4 costs 1200 coins. Entries 0 and 6 are 0.
    /// </summary>
    private int[] priceEnemiesCoins = { 0, 100, 500, 800, 1200, 1000, 0 };



    /// <summary>
    /// Coin costs of the two smaller arrow packs, compared with coinsCount before decCoins is
    /// called. priceArrowRealMoney is the display price of the third, store-sold pack and is
    /// replaced in OnInitialized.
    /// </summary>
    public int priceArrowCoins1 = 50;
    public int priceArrowCoins2 = 200;
    public string priceArrowRealMoney = "$1.99";

    public Text outText;
    public string outTextString;



    /// <summary>
    /// Set by the first instance whose Awake runs; other code reaches the purchase methods through
    /// it.
    /// </summary>
    public static InAppPurchaseManager Instance;

    void addOutText(string s)
    {
    }
    void Awake()
    {
        
        // Unity's bool conversion treats a destroyed object as false. So a new instance takes over
        // Instance once the previous one is destroyed, while a second live instance leaves
        // Instance unchanged.
        if (!Instance)
        {
            Instance = this;
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Localized strings for the purchase messages, read as textItems[n].textItems[lang] with lang
    /// from MenuMain.Instance.getCurrLang(). Entries 8, 9, 11, 27, 28 and 29 are read below, so the
    /// asset needs at least 30 entries, and each entry needs one for every language index.
    /// </summary>
    public TextDataSO textData;


    // Use this for initialization
    void Start()
    {
        addOutText("Start");
        // If we haven't set up the Unity Purchasing reference

     
        if (m_StoreController == null)
        {
            // Because the controller is static, only a manager that finds it unset starts a store
            // connection; later instances reuse the existing one.
            addOutText("Start1");
            // Begin to configure our connection to Purchasing
         
            InitializePurchasing();
        }

    }


    /// <summary>
    /// Nothing is stored when initialization fails, so this method can be called again after
    /// OnInitializeFailed. Once OnInitialized has run, the IsInitialized check makes repeated calls
    /// return at once.
    /// </summary>
    public void InitializePurchasing()
    {
        addOutText("InitializePurchasing1");
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            addOutText("IsInitialized");
            // ... we are done here.
            addOutText("InitializePurchasing2");
            return;
        }
        addOutText("!!!!IsInitialized");
        addOutText("InitializePurchasing3");
        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());


        // All fifteen identifier constants are registered here. An identifier left out of this
        // list never appears in m_StoreController.products, so OnInitialized keeps its default
        // price and the store cannot sell it.
        addOutText("AddProduct");
        // Add a product to sell / restore by way of its identifier.
        builder.AddProduct(kProductNameGooglePlayHints1, ProductType.Consumable);
        builder.AddProduct(kProductNameGooglePlayHints2, ProductType.Consumable);
        // NonConsumable products stay owned after purchase. The store may deliver them to
        // ProcessPurchase again when it restores purchases, and then their completion handler runs
        // again.
        builder.AddProduct(kProductNameGooglePlayHintsall, ProductType.NonConsumable);


        builder.AddProduct(kProductNameGooglePlayLives1, ProductType.Consumable);
        builder.AddProduct(kProductNameGooglePlayLives2, ProductType.Consumable);
        builder.AddProduct(kProductNameGooglePlayLivesall, ProductType.NonConsumable);


        builder.AddProduct(kProductNameGooglePlayCoins1, ProductType.Consumable);
        builder.AddProduct(kProductNameGooglePlayCoins2, ProductType.Consumable);
        builder.AddProduct(kProductNameGooglePlayCoins3, ProductType.Consumable);

        builder.AddProduct(kProductNameGooglePlayArrows, ProductType.Consumable);


        // Every enemy product is NonConsumable, matching the one-time unlocks done in
        // purchaseCompleteEnemie1..5.
        builder.AddProduct(kProductNameGooglePlayVenom, ProductType.NonConsumable);
        builder.AddProduct(kProductNameGooglePlayShiva, ProductType.NonConsumable);
        builder.AddProduct(kProductNameGooglePlayDementorVenom, ProductType.NonConsumable);
        builder.AddProduct(kProductNameGooglePlayVenomShiva, ProductType.NonConsumable);
        builder.AddProduct(kProductNameGooglePlayDementorShiva, ProductType.NonConsumable);

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
        addOutText("AddProduct1");
    }

    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    // Called when Unity IAP is ready to make purchases.
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        addOutText("OnInitialized: PASS");
        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

        // Each store product is compared with every identifier. The products were added without
        // store-specific overrides, so storeSpecificId equals the identifier given to AddProduct
        // and these comparisons match.
        foreach ( Product pr in m_StoreController.products.all)
        {
            addOutText(pr.definition.storeSpecificId);
            if (pr.definition.storeSpecificId == kProductNameGooglePlayHints1)
            {
                priceHints1 = pr.metadata.localizedPriceString;
            }
            if (pr.definition.storeSpecificId == kProductNameGooglePlayHints2)
            {
                priceHints2 = pr.metadata.localizedPriceString;
            }
            if (pr.definition.storeSpecificId == kProductNameGooglePlayHintsall)
            {
                priceHints3 = pr.metadata.localizedPriceString;
            }

            if (pr.definition.storeSpecificId == kProductNameGooglePlayLives1)
            {
                priceLives1 = pr.metadata.localizedPriceString;
            }
            if (pr.definition.storeSpecificId == kProductNameGooglePlayLives2)
            {
                priceLives2 = pr.metadata.localizedPriceString;
            }
            if (pr.definition.storeSpecificId == kProductNameGooglePlayLivesall)
            {
                priceLives3 = pr.metadata.localizedPriceString;
            }

            if (pr.definition.storeSpecificId == kProductNameGooglePlayCoins1)
            {
                priceCoins1 = pr.metadata.localizedPriceString;
            }
            if (pr.definition.storeSpecificId == kProductNameGooglePlayCoins2)
            {
                priceCoins2 = pr.metadata.localizedPriceString;
            }
            if (pr.definition.storeSpecificId == kProductNameGooglePlayCoins3)
            {
                priceCoins3 = pr.metadata.localizedPriceString;
            }

            if (pr.definition.storeSpecificId == kProductNameGooglePlayArrows)
            {
                // The only real-money arrow price; the coin-priced arrow packs keep their fixed
                // integer prices.
                priceArrowRealMoney = pr.metadata.localizedPriceString;
            }



            if (pr.definition.storeSpecificId == kProductNameGooglePlayVenom)
            {
                // Store prices for enemies go into indices 1 to 5, in the same order used by
                // priceEnemieRealMoneyPurchase and ProcessPurchase. Indices 0 and 6 are never
                // touched here.
                priceEnemiesRealMoney[1] = pr.metadata.localizedPriceString;
            }
            if (pr.definition.storeSpecificId == kProductNameGooglePlayShiva)
            {
                priceEnemiesRealMoney[2] = pr.metadata.localizedPriceString;
            }
            if (pr.definition.storeSpecificId == kProductNameGooglePlayDementorVenom)
            {
                priceEnemiesRealMoney[3] = pr.metadata.localizedPriceString;
            }
            if (pr.definition.storeSpecificId == kProductNameGooglePlayVenomShiva)
            {
                priceEnemiesRealMoney[4] = pr.metadata.localizedPriceString;
            }
            if (pr.definition.storeSpecificId == kProductNameGooglePlayDementorShiva)
            {
                priceEnemiesRealMoney[5] = pr.metadata.localizedPriceString;
            }

        }
        
        // Raised only after every price has been copied, so PURCHASE_LOADED listeners read
        // localized strings through the public fields and getters. If initialization fails, this
        // event is never raised.
        purchaseDetailLoaded();

    }

    //-------------цены получены---------------
    private void purchaseDetailLoaded()
    {
        // Runs the listeners registered under PURCHASE_LOADED with true as the payload.
        EventManager.TriggerEvent(MyEventsNames.PURCHASE_LOADED, true);
    }

    #region ЗОНЫ

    /// <summary>
    /// Only zoneInd 1 does anything: it calls purchaseCompleteZone1 directly, without BuyProductID
    /// or the store. Any other index returns with no effect.
    /// </summary>
    public void priceZonesRealMoneyPurchase(int zoneInd)
    {
        if (zoneInd == 1)
        {
            purchaseCompleteZone1();
        }

    }

    private void purchaseCompleteZone1()
    {
        GameSettings.Instance.unlockZone(1);

        // Raised after unlockZone, so listeners of PURCHASE_COMPLETE_ZONE1 see the zone already
        // unlocked.
        EventManager.TriggerEvent(MyEventsNames.PURCHASE_COMPLETE_ZONE1, true);
    }

    /// <summary>
    /// zoneInd only selects the price passed to decCoins: both entries are 0, and an index outside
    /// 0 or 1 throws IndexOutOfRangeException. The unlock is always zone 1, and the method always
    /// returns true when it does not throw.
    /// </summary>
    public bool priceZonesCoinsPurchase(int zoneInd)
    {
        PlayFabManager.Instance.decCoins(priceZonesCoins[zoneInd]);
        purchaseCompleteZone1();
        return true;
    }

    #endregion

    #region ENEMIES

    /// <summary>
    /// Indices 1 to 5 start a store purchase for the matching enemy product; any other index does
    /// nothing. The unlock does not happen here but later, in ProcessPurchase, after the store
    /// confirms.
    /// </summary>
    public void priceEnemieRealMoneyPurchase(int enemieInd)
    {
        Debug.Log("priceEnemieRealMoneyPurchase " + enemieInd);

        if (enemieInd == 1)
        {
            BuyProductID(kProductNameGooglePlayVenom);
        }
        else if (enemieInd == 2)
        {
            BuyProductID(kProductNameGooglePlayShiva);
        }
        else if (enemieInd == 3)
        {
            BuyProductID(kProductNameGooglePlayDementorVenom);
        }
        else if (enemieInd == 4)
        {
            BuyProductID(kProductNameGooglePlayVenomShiva);
        }
        else if (enemieInd == 5)
        {
            BuyProductID(kProductNameGooglePlayDementorShiva);
        }

    }

    /// <summary>
    /// Both the coin path (priceEnemieCoinsPurchase) and the store path (ProcessPurchase) call
    /// these five handlers. N in purchaseCompleteEnemieN is the same index passed to unlockEnemie,
    /// used in the price arrays and carried in the PURCHASE_COMPLETE_ENEMIEN event.
    /// </summary>
    private void purchaseCompleteEnemie1()
    {
        GameSettings.Instance.unlockEnemie(1);

        EventManager.TriggerEvent(MyEventsNames.PURCHASE_COMPLETE_ENEMIE1, true);
    }

    private void purchaseCompleteEnemie2()
    {
        GameSettings.Instance.unlockEnemie(2);

        EventManager.TriggerEvent(MyEventsNames.PURCHASE_COMPLETE_ENEMIE2, true);
    }

    private void purchaseCompleteEnemie3()
    {
        GameSettings.Instance.unlockEnemie(3);

        EventManager.TriggerEvent(MyEventsNames.PURCHASE_COMPLETE_ENEMIE3, true);
    }

    private void purchaseCompleteEnemie4()
    {
        GameSettings.Instance.unlockEnemie(4);

        EventManager.TriggerEvent(MyEventsNames.PURCHASE_COMPLETE_ENEMIE4, true);
    }

    private void purchaseCompleteEnemie5()
    {
        GameSettings.Instance.unlockEnemie(5);

        EventManager.TriggerEvent(MyEventsNames.PURCHASE_COMPLETE_ENEMIE5, true);
    }



    /// <summary>
    /// Example: with enemieInd 2 and 600 coins, the price 500 passes the check, so decCoins(500)
    /// runs, enemy 2 is unlocked, an analytics event with enemieType 2 is sent and the method
    /// returns true. With 400 coins, it returns false and nothing changes.
    /// </summary>
    public bool priceEnemieCoinsPurchase(int enemieInd)
    {

        // An index outside 0 to 6 throws IndexOutOfRangeException here, before any coins change.
        if (PlayFabManager.Instance.coinsCount >= priceEnemiesCoins[enemieInd])
        {
            // Coins are deducted before the unlock runs. Indices 0 and 6 cost 0, match no branch
            // below and still return true.
            PlayFabManager.Instance.decCoins(priceEnemiesCoins[enemieInd]);


            if (enemieInd == 1)
            {
                purchaseCompleteEnemie1();
                // Analytics exceptions are swallowed. A reporting failure therefore cannot turn a
                // purchase that is already paid and unlocked into a false result or an exception
                // for the caller.
                try
                {
                    AnalyticsEvent.Custom("Buy_Enemy_Coins", new Dictionary<string, object>
                    {
                        { "enemieType", 1 }
                    }


                    );
                }
                catch (System.Exception)
                {

                }
            }
            else if (enemieInd == 2)
            {
                purchaseCompleteEnemie2();
                try
                {
                    AnalyticsEvent.Custom("Buy_Enemy_Coins", new Dictionary<string, object>
                    {
                        { "enemieType", 2 }
                    }


                    );
                }
                catch (System.Exception)
                {

                }
            }
            else if (enemieInd == 3)
            {
                purchaseCompleteEnemie3();
                try
                {
                    AnalyticsEvent.Custom("Buy_Enemy_Coins", new Dictionary<string, object>
                    {
                        { "enemieType", 3 }
                    }


                    );
                }
                catch (System.Exception)
                {

                }
            }
            else if (enemieInd == 4)
            {
                purchaseCompleteEnemie4();
                try
                {
                    AnalyticsEvent.Custom("Buy_Enemy_Coins", new Dictionary<string, object>
                    {
                        { "enemieType", 4 }
                    }


                    );
                }
                catch (System.Exception)
                {

                }
            }
            else if (enemieInd == 5)
            {
                purchaseCompleteEnemie5();
                try
                {
                    AnalyticsEvent.Custom("Buy_Enemy_Coins", new Dictionary<string, object>
                    {
                        { "enemieType", 5 }
                    }


                    );
                }
                catch (System.Exception)
                {

                }
            }


            return true;
        }
        else
            return false;
    }


    #endregion
    #region HINTS

   
    /// <summary>
    /// Only starts the store purchase. Hints are added in purchHint1Complete, once ProcessPurchase
    /// has accepted the receipt.
    /// </summary>
    public void priceHints1Purchase()
    {
        BuyProductID(kProductNameGooglePlayHints1);

    }

    public void priceHints2Purchase()
    {
        BuyProductID(kProductNameGooglePlayHints2);
    }

    public void priceHints3Purchase()
    {
        BuyProductID(kProductNameGooglePlayHintsall);
    }

    /// <summary>
    /// The message is textItems[8], then the count, then textItems[9], in the current language. For
    /// example, if addHints1 were 5, it reads as item 8 + " 5 " + item 9.
    /// </summary>
    private void purchHint1Complete()
    {
        string msgcompleteHint = textData.textItems[8].textItems[MenuMain.Instance.getCurrLang()] + " "
            + GameSettings.addHints1
            + " " + textData.textItems[9].textItems[MenuMain.Instance.getCurrLang()];

        MenuMain.Instance.showMenuMsg(msgcompleteHint);

        // The message is shown before the hints are added; the two steps are independent calls on
        // MenuMain and PlayFabManager.
        PlayFabManager.Instance.addHints(GameSettings.addHints1);

        // Called after each real-money hint, life and coin purchase and after the store arrow
        // pack. Enemy unlocks and coin-paid arrows do not call it.
        PlayFabManager.Instance.removeInterstitital();

    }

    private void purchHint2Complete()
    {
        string msgcompleteHint = textData.textItems[8].textItems[MenuMain.Instance.getCurrLang()] + " "
            + GameSettings.addHints2
            + " " + textData.textItems[9].textItems[MenuMain.Instance.getCurrLang()];

        MenuMain.Instance.showMenuMsg(msgcompleteHint);

        PlayFabManager.Instance.addHints(GameSettings.addHints2);

        PlayFabManager.Instance.removeInterstitital();

    }

    /// <summary>
    /// The unlimited-hint product shows the fixed text of item 11 instead of a count. It calls
    /// unLockInfinityHints instead of addHints and then hides the get-hints menu.
    /// </summary>
    private void purchHint3Complete()
    {
        string msgcompleteHint = textData.textItems[11].textItems[MenuMain.Instance.getCurrLang()];

        MenuMain.Instance.showMenuMsg(msgcompleteHint);

        PlayFabManager.Instance.unLockInfinityHints();

        MenuMain.Instance.hideGetHintsMenu();

        PlayFabManager.Instance.removeInterstitital();
    }

    #endregion
    #region LIVES

    /// <summary>
    /// Store purchase only; lives are granted in purchaseLives1Complete when ProcessPurchase
    /// confirms.
    /// </summary>
    public void priceLives1Purch()
    {
        BuyProductID(kProductNameGooglePlayLives1);
    }

    public void priceLives2Purch()
    {
        BuyProductID(kProductNameGooglePlayLives2);
    }

    public void priceLives3Purch()
    {
        BuyProductID(kProductNameGooglePlayLivesall);
    }

    /// <summary>
    /// The message is "+ " + count + " " + item 27. For example, if addLives1 were 3, it reads as
    /// "+ 3 " followed by the item 27 text.
    /// </summary>
    private void purchaseLives1Complete()
    {
        string msgcompleteLives = "+ " + GameSettings.addLives1
            + " " + textData.textItems[27].textItems[MenuMain.Instance.getCurrLang()];

        MenuMain.Instance.showMenuMsg(msgcompleteLives);

        PlayFabManager.Instance.addLives(GameSettings.addLives1);

        PlayFabManager.Instance.removeInterstitital();
    }

    private void purchaseLives2Complete()
    {

        string msgcompleteLives = "+ " + GameSettings.addLives2
            + " " + textData.textItems[27].textItems[MenuMain.Instance.getCurrLang()];

        MenuMain.Instance.showMenuMsg(msgcompleteLives);
        PlayFabManager.Instance.addLives(GameSettings.addLives2);

        PlayFabManager.Instance.removeInterstitital();
    }

    /// <summary>
    /// The livesall product shows item 29, calls unlockInfinityLives instead of addLives and then
    /// hides the get-lives menu.
    /// </summary>
    private void purchaseLives3Complete()
    {
        string msgcompleteLives = textData.textItems[29].textItems[MenuMain.Instance.getCurrLang()];

        MenuMain.Instance.showMenuMsg(msgcompleteLives);

        PlayFabManager.Instance.unlockInfinityLives();

        MenuMain.Instance.hideGetLivesMenu();

        PlayFabManager.Instance.removeInterstitital();
    }

  


    #endregion
    #region COINS

    /// <summary>
    /// Store purchase only; coins are credited in purchaseCoins1Complete after ProcessPurchase
    /// accepts the receipt.
    /// </summary>
    public void priceCoins1Purch()
    {
        BuyProductID(kProductNameGooglePlayCoins1);
    }

    public void priceCoins2Purch()
    {
        BuyProductID(kProductNameGooglePlayCoins2);
    }

    public void priceCoins3Purch()
    {
        BuyProductID(kProductNameGooglePlayCoins3);
    }


    /// <summary>
    /// This handler is public, yet in this class only ProcessPurchase calls it. Calling it directly
    /// grants coins without any store transaction.
    /// </summary>
    public void purchaseCoins1Complete()
    {
        // Same "+ count text" pattern as the lives messages, using item 28. For example, if
        // addCoins1 were 100, it reads as "+ 100 " followed by the item text.
        string msgcompleteCoins = "+ " + GameSettings.addCoins1
            + " " + textData.textItems[28].textItems[MenuMain.Instance.getCurrLang()];


        MenuMain.Instance.showMenuMsg(msgcompleteCoins);

        PlayFabManager.Instance.addCoins(GameSettings.addCoins1);
        PlayFabManager.Instance.removeInterstitital();


    }

    public void purchaseCoins2Complete()
    {
        string msgcompleteCoins = "+ " + GameSettings.addCoins2
            + " " + textData.textItems[28].textItems[MenuMain.Instance.getCurrLang()];

        MenuMain.Instance.showMenuMsg(msgcompleteCoins);


        PlayFabManager.Instance.addCoins(GameSettings.addCoins2);
        PlayFabManager.Instance.removeInterstitital();

    }

    public void purchaseCoins3Complete()
    {
        string msgcompleteCoins = "+ " + GameSettings.addCoins3
            + " " + textData.textItems[28].textItems[MenuMain.Instance.getCurrLang()];

        MenuMain.Instance.showMenuMsg(msgcompleteCoins);

        PlayFabManager.Instance.addCoins(GameSettings.addCoins3);
        PlayFabManager.Instance.removeInterstitital();

    }

    #endregion
    #region ARROWS

    /// <summary>
    /// Example: with priceArrowCoins1 at 50 and 120 coins, decCoins(50) runs,
    /// GameSettings.addArrow1 arrows are added, an analytics event of type 1 is sent and the method
    /// returns true. With 40 coins, it returns false and nothing changes.
    /// </summary>
    public bool priceArrowCoins1Purch()
    {
        if (PlayFabManager.Instance.coinsCount >= priceArrowCoins1)
        {
            PlayFabManager.Instance.decCoins(priceArrowCoins1);

            purchaseArrow1Complete();

            try
            {
                AnalyticsEvent.Custom("Buy_Arrows_Coins", new Dictionary<string, object>
                {
                    { "type", 1 }
                }


                );
            }
            catch (System.Exception)
            {

            }

            return true;
        }
        else
            return false;

    }

    public bool priceArrowCoins2Purch()
    {
        // Same flow as priceArrowCoins1Purch with a price of 200 and the second arrow pack. For
        // example, 250 coins passes the check and 150 coins returns false.
        if (PlayFabManager.Instance.coinsCount >= priceArrowCoins2)
        {
            PlayFabManager.Instance.decCoins(priceArrowCoins2);

            purchaseArrow2Complete();


            try
            {
                AnalyticsEvent.Custom("Buy_Arrows_Coins", new Dictionary<string, object>
                {
                    { "type", 2 }
                }


                );
            }
            catch (System.Exception)
            {

            }

            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Real-money arrows go through the store; the arrows are granted in purchaseArrow3Complete
    /// from ProcessPurchase.
    /// </summary>
    public void priceArrowRealMoney3Purch()
    {
        BuyProductID(kProductNameGooglePlayArrows);
    }

    /// <summary>
    /// Used by the coin path. Unlike purchaseArrow3Complete, it does not call removeInterstitital.
    /// </summary>
    public void purchaseArrow1Complete()
    {
        MenuMain.Instance.showAddArrowsMsg(GameSettings.addArrow1);

        PlayFabManager.Instance.addArrows(GameSettings.addArrow1);
    }

    public void purchaseArrow2Complete()
    {
        MenuMain.Instance.showAddArrowsMsg(GameSettings.addArrow2);

        PlayFabManager.Instance.addArrows(GameSettings.addArrow2);
    }

    /// <summary>
    /// The store path for the kProductNameGooglePlayArrows product; the only arrow handler that
    /// also calls removeInterstitital.
    /// </summary>
    public void purchaseArrow3Complete()
    {
        MenuMain.Instance.showAddArrowsMsg(GameSettings.addArrow3);

        PlayFabManager.Instance.addArrows(GameSettings.addArrow3);

        PlayFabManager.Instance.removeInterstitital();
    }

    #endregion
    //-------------УНИВЕРСАЛЬНЫЕ ФУНКЦИИ ЗАКУПКИ----------------


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        addOutText("OnInitializeFailed InitializationFailureReason:");
        addOutText(error.ToString());
       
    }


    /// <summary>
    /// Unity IAP calls this for each confirmed purchase, including purchases the store delivers
    /// again. Every return in this method is PurchaseProcessingResult.Complete, so the store treats
    /// each transaction as finished and no purchase is left pending for a later call.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        bool validPurchase = true; // Presume valid for platforms with no R.V.

        // Prepare the validator with the secrets we prepared in the Editor
        // obfuscation window.
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(),
            AppleTangle.Data(), Application.identifier);

        addOutText("ProcessPurchase");
        addOutText(args.purchasedProduct.receipt);

        // The validator checks the receipt signature and the application identifier. A receipt
        // that does not match makes Validate throw IAPSecurityException.
        try
        {
            // On Google Play, result has a single product ID.
            // On Apple stores, receipts contain multiple products.
            var result = validator.Validate(args.purchasedProduct.receipt);

            // For informational purposes, we list the receipt(s)
            addOutText("Receipt is valid. Contents:");
            foreach (IPurchaseReceipt productReceipt in result)
            {
                addOutText(productReceipt.productID);
                addOutText(productReceipt.purchaseDate.ToString());
                addOutText(productReceipt.transactionID);
            }
        }
        catch (IAPSecurityException)
        {
            addOutText("Invalid receipt, not unlocking content");
            // Only IAPSecurityException marks the purchase invalid. Any other exception from the
            // validator leaves ProcessPurchase without granting anything.
            validPurchase = false;
        }

        if (validPurchase)
        {
            // Each block compares the product id ordinally with one constant, runs that product's
            // completion handler and then reports the sale. The identifiers are distinct and each
            // block returns, so the order of the blocks does not change the result.
            if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayHints1, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchHint1Complete();

				// The fb_iap_* keys describe the product for the purchase report.
				// fb_iap_purchase_time is the number of milliseconds since the Unix epoch in UTC;
				// for example, 90 seconds past the epoch gives 90000.
				var sendparam = new Dictionary<string,object> () {
					{"fb_iap_package_name", packageName},
					{"fb_iap_product_description", args.purchasedProduct.metadata.localizedDescription},
					{"fb_iap_product_id", args.purchasedProduct.definition.id},
					{"fb_iap_product_title", args.purchasedProduct.metadata.localizedTitle},
					{"fb_iap_product_type", args.purchasedProduct.definition.type},
					{"fb_iap_purchase_time", (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds}
				};
				// localizedPrice is a decimal, so the cast to float can round the reported amount.
				// The currency code comes from the same store metadata.
				float localPrice = (float)args.purchasedProduct.metadata.localizedPrice;
				string currency = args.purchasedProduct.metadata.isoCurrencyCode;
				// Reporting comes after the completion handler, so the item is granted before the
				// sale is logged.
				FBManager.Instance.logPurch (localPrice, currency, sendparam);

				return PurchaseProcessingResult.Complete;
			}



			if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayHints2, StringComparison.Ordinal))
			{
				addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchHint2Complete();

				var sendparam = new Dictionary<string,object> () {
					{"fb_iap_package_name", packageName},
					{"fb_iap_product_description", args.purchasedProduct.metadata.localizedDescription},
					{"fb_iap_product_id", args.purchasedProduct.definition.id},
					{"fb_iap_product_title", args.purchasedProduct.metadata.localizedTitle},
					{"fb_iap_product_type", args.purchasedProduct.definition.type},
					{"fb_iap_purchase_time", (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds}
				};
				float localPrice = (float)args.purchasedProduct.metadata.localizedPrice;
				string currency = args.purchasedProduct.metadata.isoCurrencyCode;
				FBManager.Instance.logPurch (localPrice, currency, sendparam);

				return PurchaseProcessingResult.Complete;
			}

			// hintsall goes to purchHint3Complete, which unlocks unlimited hints instead of adding
			// a count.
			if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayHintsall, StringComparison.Ordinal))
			{
				addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
				purchHint3Complete();

				var sendparam = new Dictionary<string,object> () {
					{"fb_iap_package_name", packageName},
					{"fb_iap_product_description", args.purchasedProduct.metadata.localizedDescription},
					{"fb_iap_product_id", args.purchasedProduct.definition.id},
					{"fb_iap_product_title", args.purchasedProduct.metadata.localizedTitle},
					{"fb_iap_product_type", args.purchasedProduct.definition.type},
					{"fb_iap_purchase_time", (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds}
				};
				float localPrice = (float)args.purchasedProduct.metadata.localizedPrice;
				string currency = args.purchasedProduct.metadata.isoCurrencyCode;
				FBManager.Instance.logPurch (localPrice, currency, sendparam);

				return PurchaseProcessingResult.Complete;
			}


                // Enemy identifiers map to handlers exactly as in OnInitialized: this constant is
                // enemy 1, and the next four blocks are enemies 2 to 5.
                if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayVenom, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchaseCompleteEnemie1();

				var sendparam = new Dictionary<string,object> () {
					{"fb_iap_package_name", packageName},
					{"fb_iap_product_description", args.purchasedProduct.metadata.localizedDescription},
					{"fb_iap_product_id", args.purchasedProduct.definition.id},
					{"fb_iap_product_title", args.purchasedProduct.metadata.localizedTitle},
					{"fb_iap_product_type", args.purchasedProduct.definition.type},
					{"fb_iap_purchase_time", (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds}
				};
				float localPrice = (float)args.purchasedProduct.metadata.localizedPrice;
				string currency = args.purchasedProduct.metadata.isoCurrencyCode;
				FBManager.Instance.logPurch (localPrice, currency, sendparam);

				return PurchaseProcessingResult.Complete;
            }

            if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayShiva, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchaseCompleteEnemie2();

				var sendparam = new Dictionary<string,object> () {
					{"fb_iap_package_name", packageName},
					{"fb_iap_product_description", args.purchasedProduct.metadata.localizedDescription},
					{"fb_iap_product_id", args.purchasedProduct.definition.id},
					{"fb_iap_product_title", args.purchasedProduct.metadata.localizedTitle},
					{"fb_iap_product_type", args.purchasedProduct.definition.type},
					{"fb_iap_purchase_time", (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds}
				};
				float localPrice = (float)args.purchasedProduct.metadata.localizedPrice;
				string currency = args.purchasedProduct.metadata.isoCurrencyCode;
				FBManager.Instance.logPurch (localPrice, currency, sendparam);

				return PurchaseProcessingResult.Complete;
            }

            if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayDementorVenom, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchaseCompleteEnemie3();

				var sendparam = new Dictionary<string,object> () {
					{"fb_iap_package_name", packageName},
					{"fb_iap_product_description", args.purchasedProduct.metadata.localizedDescription},
					{"fb_iap_product_id", args.purchasedProduct.definition.id},
					{"fb_iap_product_title", args.purchasedProduct.metadata.localizedTitle},
					{"fb_iap_product_type", args.purchasedProduct.definition.type},
					{"fb_iap_purchase_time", (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds}
				};
				float localPrice = (float)args.purchasedProduct.metadata.localizedPrice;
				string currency = args.purchasedProduct.metadata.isoCurrencyCode;
				FBManager.Instance.logPurch (localPrice, currency, sendparam);

				return PurchaseProcessingResult.Complete;
            }

            if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayVenomShiva, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchaseCompleteEnemie4();

				var sendparam = new Dictionary<string,object> () {
					{"fb_iap_package_name", packageName},
					{"fb_iap_product_description", args.purchasedProduct.metadata.localizedDescription},
					{"fb_iap_product_id", args.purchasedProduct.definition.id},
					{"fb_iap_product_title", args.purchasedProduct.metadata.localizedTitle},
					{"fb_iap_product_type", args.purchasedProduct.definition.type},
					{"fb_iap_purchase_time", (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds}
				};
				float localPrice = (float)args.purchasedProduct.metadata.localizedPrice;
				string currency = args.purchasedProduct.metadata.isoCurrencyCode;
				FBManager.Instance.logPurch (localPrice, currency, sendparam);

				return PurchaseProcessingResult.Complete;
            }
            if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayDementorShiva, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchaseCompleteEnemie5();

				var sendparam = new Dictionary<string,object> () {
					{"fb_iap_package_name", packageName},
					{"fb_iap_product_description", args.purchasedProduct.metadata.localizedDescription},
					{"fb_iap_product_id", args.purchasedProduct.definition.id},
					{"fb_iap_product_title", args.purchasedProduct.metadata.localizedTitle},
					{"fb_iap_product_type", args.purchasedProduct.definition.type},
					{"fb_iap_purchase_time", (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds}
				};
				float localPrice = (float)args.purchasedProduct.metadata.localizedPrice;
				string currency = args.purchasedProduct.metadata.isoCurrencyCode;
				FBManager.Instance.logPurch (localPrice, currency, sendparam);

				return PurchaseProcessingResult.Complete;
            }

            // The three life products map to purchaseLives1Complete, purchaseLives2Complete and
            // purchaseLives3Complete, in declaration order.
            if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayLives1, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchaseLives1Complete();

				var sendparam = new Dictionary<string,object> () {
					{"fb_iap_package_name", packageName},
					{"fb_iap_product_description", args.purchasedProduct.metadata.localizedDescription},
					{"fb_iap_product_id", args.purchasedProduct.definition.id},
					{"fb_iap_product_title", args.purchasedProduct.metadata.localizedTitle},
					{"fb_iap_product_type", args.purchasedProduct.definition.type},
					{"fb_iap_purchase_time", (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds}
				};
				float localPrice = (float)args.purchasedProduct.metadata.localizedPrice;
				string currency = args.purchasedProduct.metadata.isoCurrencyCode;
				FBManager.Instance.logPurch (localPrice, currency, sendparam);

				return PurchaseProcessingResult.Complete;
            }

            if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayLives2, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchaseLives2Complete();

				var sendparam = new Dictionary<string,object> () {
					{"fb_iap_package_name", packageName},
					{"fb_iap_product_description", args.purchasedProduct.metadata.localizedDescription},
					{"fb_iap_product_id", args.purchasedProduct.definition.id},
					{"fb_iap_product_title", args.purchasedProduct.metadata.localizedTitle},
					{"fb_iap_product_type", args.purchasedProduct.definition.type},
					{"fb_iap_purchase_time", (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds}
				};
				float localPrice = (float)args.purchasedProduct.metadata.localizedPrice;
				string currency = args.purchasedProduct.metadata.isoCurrencyCode;
				FBManager.Instance.logPurch (localPrice, currency, sendparam);

				return PurchaseProcessingResult.Complete;
            }

            if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayLivesall, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchaseLives3Complete();

				var sendparam = new Dictionary<string,object> () {
					{"fb_iap_package_name", packageName},
					{"fb_iap_product_description", args.purchasedProduct.metadata.localizedDescription},
					{"fb_iap_product_id", args.purchasedProduct.definition.id},
					{"fb_iap_product_title", args.purchasedProduct.metadata.localizedTitle},
					{"fb_iap_product_type", args.purchasedProduct.definition.type},
					{"fb_iap_purchase_time", (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds}
				};
				float localPrice = (float)args.purchasedProduct.metadata.localizedPrice;
				string currency = args.purchasedProduct.metadata.isoCurrencyCode;
				FBManager.Instance.logPurch (localPrice, currency, sendparam);

				return PurchaseProcessingResult.Complete;
            }


            // The three coin packs map to purchaseCoins1Complete to purchaseCoins3Complete, each
            // crediting its GameSettings.addCoinsN amount.
            if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayCoins1, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchaseCoins1Complete();

				var sendparam = new Dictionary<string,object> () {
					{"fb_iap_package_name", packageName},
					{"fb_iap_product_description", args.purchasedProduct.metadata.localizedDescription},
					{"fb_iap_product_id", args.purchasedProduct.definition.id},
					{"fb_iap_product_title", args.purchasedProduct.metadata.localizedTitle},
					{"fb_iap_product_type", args.purchasedProduct.definition.type},
					{"fb_iap_purchase_time", (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds}
				};
				float localPrice = (float)args.purchasedProduct.metadata.localizedPrice;
				string currency = args.purchasedProduct.metadata.isoCurrencyCode;
				FBManager.Instance.logPurch (localPrice, currency, sendparam);

				return PurchaseProcessingResult.Complete;
            }

            if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayCoins2, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchaseCoins2Complete();

				var sendparam = new Dictionary<string,object> () {
					{"fb_iap_package_name", packageName},
					{"fb_iap_product_description", args.purchasedProduct.metadata.localizedDescription},
					{"fb_iap_product_id", args.purchasedProduct.definition.id},
					{"fb_iap_product_title", args.purchasedProduct.metadata.localizedTitle},
					{"fb_iap_product_type", args.purchasedProduct.definition.type},
					{"fb_iap_purchase_time", (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds}
				};
				float localPrice = (float)args.purchasedProduct.metadata.localizedPrice;
				string currency = args.purchasedProduct.metadata.isoCurrencyCode;
				FBManager.Instance.logPurch (localPrice, currency, sendparam);

				return PurchaseProcessingResult.Complete;
            }

            if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayCoins3, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchaseCoins3Complete();

				var sendparam = new Dictionary<string,object> () {
					{"fb_iap_package_name", packageName},
					{"fb_iap_product_description", args.purchasedProduct.metadata.localizedDescription},
					{"fb_iap_product_id", args.purchasedProduct.definition.id},
					{"fb_iap_product_title", args.purchasedProduct.metadata.localizedTitle},
					{"fb_iap_product_type", args.purchasedProduct.definition.type},
					{"fb_iap_purchase_time", (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds}
				};
				float localPrice = (float)args.purchasedProduct.metadata.localizedPrice;
				string currency = args.purchasedProduct.metadata.isoCurrencyCode;
				FBManager.Instance.logPurch (localPrice, currency, sendparam);

				return PurchaseProcessingResult.Complete;
            }


            // The store arrow product maps to purchaseArrow3Complete; the coin arrow handlers are
            // never reached from here.
            if (String.Equals(args.purchasedProduct.definition.id, kProductNameGooglePlayArrows, StringComparison.Ordinal))
            {
                addOutText(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                purchaseArrow3Complete();

				var sendparam = new Dictionary<string,object> () {
					{"fb_iap_package_name", packageName},
					{"fb_iap_product_description", args.purchasedProduct.metadata.localizedDescription},
					{"fb_iap_product_id", args.purchasedProduct.definition.id},
					{"fb_iap_product_title", args.purchasedProduct.metadata.localizedTitle},
					{"fb_iap_product_type", args.purchasedProduct.definition.type},
					{"fb_iap_purchase_time", (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds}
				};
				float localPrice = (float)args.purchasedProduct.metadata.localizedPrice;
				string currency = args.purchasedProduct.metadata.isoCurrencyCode;
				FBManager.Instance.logPurch (localPrice, currency, sendparam);

				return PurchaseProcessingResult.Complete;
            }



        }

        // Invalid receipt or an unknown product.
        return PurchaseProcessingResult.Complete;
    }

   
    /// <summary>
    /// Nothing is granted or rolled back here. Grants happen only in ProcessPurchase, and no coins
    /// are deducted before a store purchase, so a failed store purchase leaves no state to undo.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        addOutText(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }


    /// <summary>
    /// Looks the product up and starts its purchase in the store, which answers in ProcessPurchase
    /// or OnPurchaseFailed. Every real-money purchase (hints, lives, coins, arrows, monsters) goes
    /// through here.
    /// </summary>
    private void BuyProductID(string productId)
    {
        // m_StoreController must already be set by OnInitialized; before that, this lookup throws
        // a NullReferenceException.
        addOutText("BuyProductID1 "+ productId);
        // Look up the Product reference with the general product identifier and the Purchasing 
        // system's products collection.
        var product = m_StoreController.products.WithID(productId);
        m_StoreController.InitiatePurchase(product);
    }

    #region getPriceFunctions

    /// <summary>
    /// ind must be 0 or 1; any other value throws IndexOutOfRangeException.
    /// </summary>
    public string getpriceZonesRealMoney(int ind)
    {
        return priceZonesRealMoney[ind];
    }

    /// <summary>
    /// Returns the coin price as text, which for both zone entries is "0".
    /// </summary>
    public string getpriceZonesCoins(int ind)
    {
        return priceZonesCoins[ind].ToString();
    }

    /// <summary>
    /// ind runs from 0 to 6. Entries 1 to 5 hold the store's localized strings once OnInitialized
    /// has run and the defaults before that; index 6 is always the fixed label.
    /// </summary>
    public string getpriceEnemiesRealMoney(int ind)
    {
        return priceEnemiesRealMoney[ind];
    }

    public string getpriceEnemiesCoins(int ind)
    {
        // Returns the coin price as text; for example, ind 3 gives "800".
        return priceEnemiesCoins[ind].ToString();
    }

    #endregion

}
