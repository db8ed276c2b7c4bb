/*
 * Sells tokens through Unity IAP with a server check. The ShopTokens reply reaches Prepare, which
 * registers each listed product and initializes Unity Purchasing; OnInitialized then builds a
 * button per purchasable product. A button press starts the store purchase in OnBuy,
 * ProcessPurchase forwards the receipt data as ShopTokensVerify, and ServerVerify reports the
 * server's answer in a popup. Initialization, lookup and purchase failures end in ShowErrorPopup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System.Collections.Generic;

using TMPro;
using System;
using System.Collections;
using UnityToolbag;

public class winShopTokens : WIN<winShopTokens>, IStoreListener
{
    public ShopButton TokensItemPrefab;
    private Dictionary<string, TokensItem> TokensItems;

    [System.Serializable]
    public class Receipt
    {
        public string Store;
        public string TransactionID;
        public string Payload;
    }
    [System.Serializable]
    public class GooglePayload
    {
        public string json;
        public string signature;

    }

    private Dictionary<string, ShopButton> ShopButtons;

    /// <summary>
    /// Static, so the store connection outlives this window object; IsInitialized requires both to
    /// be set.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;



    protected override void onFirstOpening()
    {
        Logger.Log("winShopTokens onFirstOpening");

        if (TokensItemPrefab) TokensItemPrefab.gameObject.SetActive(false);
        ShowLoading(false);
    }

    protected override void onStartOpening()
    {
        Logger.Log("winShopTokens OnStartOpening");

        CleanContent();
        mServer.Send("ShopTokens", null, null, null, null);

        ShowLoading(true);
    }

    public void Prepare(ArrayList D)
    {
        CleanContent();
        TokensItems = new Dictionary<string, TokensItem>();
        ShopButtons = new Dictionary<string, ShopButton>();

        // Each call makes a fresh builder and runs UnityPurchasing.Initialize again with the
        // latest product list.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        foreach(object t in D)
        {
            TokensItem item = TokensItem.get((ArrayList)t);
            // Dictionary.Add throws if the server lists one ItemID twice.
            TokensItems.Add(item.ItemID, item);

            builder.AddProduct(item.ItemID, (ProductType)item.ProductType);
        }

        // The outcome arrives through the IStoreListener callbacks: OnInitialized on success,
        // OnInitializeFailed otherwise.
        UnityPurchasing.Initialize(this, builder);
    }

    


    static public void SetFromCom(ArrayList d)
    {
        Dispatcher.InvokeAsync(() =>
        {
            if (Instance == null) Logger.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>> winShopTokens == NULL");

            Instance.Prepare(d);

        });


    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }







    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Logger.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;



        CleanContent();
        ShopButtons = new Dictionary<string, ShopButton>();

        // Only products the store reports as available are shown, each priced with the store's
        // localized string and labelled with the server's token amount.
        foreach (var product in m_StoreController.products.all)
        {
            if (product != null && product.availableToPurchase)
            {
                // creating the Ui for the shop
                string price = product.metadata.localizedPriceString;
                string ItemID = product.definition.id;


                TokensItem item;
                if (!TokensItems.TryGetValue(ItemID, out item)) return;

                var button = Instantiate(TokensItemPrefab, Content);
                button.set(item.ItemID, price, Utils.i2s(item.Tokeny));
                button.OnBuy += OnBuy;
                button.gameObject.SetActive(true);

                // adding the item to ShopButtons, so the return can chanche the ui status
                ShopButtons.Add(item.ItemID, button);


            }
        }

        ShowLoading(false);

    }

    public void ShowErrorPopup()
    {
        ShowErrorPopup("");
    }
    /// <summary>
    /// The ID only looks up the button name: an empty or unknown ID gives the ShopError text, a
    /// known one ShopItemBuyedError with {ItemName} filled.
    /// </summary>
    public void ShowErrorPopup(string ItemID)
    {
        // get the item name for the popup text
        string ItemNAME = "";

        ShopButton button;
        if (WIN<winShopTokens>.Instance.ShopButtons.TryGetValue(ItemID, out button))
        {
            ItemNAME = button.Name.text;
        }

        PopupManager.Info(GameData.TranslateIT(ItemNAME == "" ? "ShopError" : "ShopItemBuyedError").Replace("{ItemName}", ItemNAME));

    }
    public void OnInitializeFailed(InitializationFailureReason error)
    {

        Logger.Log("OnInitializeFailed InitializationFailureReason:" + error);

        ShowLoading(false);

        ShowErrorPopup();

    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Logger.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

        ShowLoading(false);


        ShowErrorPopup(product.definition.storeSpecificId);
    }

    void OnBuy(string ItemID)
    {
        Logger.Log("TryBuyItem: " + ItemID);

        // The purchase starts only when both store objects are stored and the store offers the
        // product; otherwise the generic error popup shows.
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(ItemID);

            // If the look up found a product for this device's store and that product is ready to be sold
            if (product != null && product.availableToPurchase)
            {
                Logger.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.

                m_StoreController.InitiatePurchase(product);

            }
            else
            {
                // ... report the product look-up failure situation
                Logger.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");

                ShowErrorPopup();

            }
        }
        else
        {
            Logger.Log("BuyProductID FAIL. Not initialized.");

            ShowErrorPopup();

        }

    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        
        Logger.Log("BRAWO !!! ItemBuyed:" + args.purchasedProduct.definition.id);

        // Unity IAP wraps every receipt in this JSON; for Google Play the Payload is itself JSON
        // holding purchase data and signature.
        Receipt R = JsonUtility.FromJson<Receipt>(args.purchasedProduct.receipt);
        Logger.Log("Store:" + R.Store);
        Logger.Log("TransactionID:" + R.TransactionID);
        Logger.Log("Payload:" + R.Payload);

        // For any other store these preset strings are sent as signature and JSON.
        string signature = "signature123";
        string json = "json321";
        if (R.Store == "GooglePlay")
        {
            GooglePayload GP = JsonUtility.FromJson<GooglePayload>(R.Payload);
            Logger.Log("Google.signature: " + GP.signature);
            Logger.Log("Google.json: " + GP.json);
            signature = GP.signature;
            json = GP.json;
        }

        ShowLoading(true);
        mServer.Send("ShopTokensVerify", args.purchasedProduct.definition.id, signature, json, null);

        // Complete tells Unity IAP the purchase is finished at once; the server's verdict arrives
        // later in ServerVerify and only changes the popup.
        return PurchaseProcessingResult.Complete;

    }

    /// <summary>
    /// d is [item ID, bool status]; both casts run before dispatch, on the calling thread.
    /// </summary>
    static public void ServerVerify(ArrayList d)
    {
        string ItemID = (string)d[0];
        bool Status = (bool)d[1];

        Dispatcher.InvokeAsync(() =>
        {
            Logger.Log("ServerVerify: " + ItemID);

            Instance.ShowLoading(false);

            // get the item name for the popup text
            string ItemNAME = "";

            ShopButton button;
            // An ID with no button leaves the name empty, so {ItemName} is replaced with nothing.
            if (WIN<winShopTokens>.Instance.ShopButtons.TryGetValue(ItemID, out button))
            {
                ItemNAME = button.Name.text;
            }

            PopupManager.Info(GameData.TranslateIT(Status ? "ShopItemBuyedOK" : "ShopItemBuyedError").Replace("{ItemName}", ItemNAME));



        });

    }

    

}
