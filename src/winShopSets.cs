using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using System.Collections.Generic;
using UnityToolbag;

public class winShopSets : WIN<winShopSets>
{
    public SetShopButton ItemPrefab;
    string tryBuyID;
    public TimeLeftCounter TimeLeft;


    private Dictionary<string, SetShopButton> ShopButtons;
    protected override void onFirstOpening()
    {
        Logger.Log("winShopSets onFirstOpening");

        if (ItemPrefab)  ItemPrefab.gameObject.SetActive(false);

        ShowLoading(false);

    }
    protected override void onStartOpening()
    {
        Logger.Log("winShopSets OnStartOpening");

        CleanContent();
        ShowLoading(true);
        mServer.Send("ShopSets", null, null, null, null);
    }
    static public void SetFromCom(ArrayList d)
    {
        Dispatcher.InvokeAsync(() =>
        {

            Logger.Log("winShopSets FROM COM");

            Instance.SetFrom(d);
        });
    }

    public void SetFrom(ArrayList D)
    {

        CleanContent();

        tryBuyID = null;

        ShopButtons = new Dictionary<string, SetShopButton>();

        int T = (int)D[0];
        Logger.Log("Time to monday: " + T);
        if (TimeLeft != null)
            TimeLeft.set(T);



        for (int i = 1; i < D.Count; i++)
        {

            ArrayList d = (ArrayList)D[i];
            string IID = (string)d[0];
            int COST = (int)d[1];
            ArrayList COLORS = (ArrayList)d[2];

            var T2 = Instantiate(ItemPrefab, Content);

            T2.set(IID, Utils.i2s(COST) + TokenTag, "");
            T2.SetIcon("Characters/" + IID);
            T2.int1 = COST;
            T2.setColors(COLORS);
            T2.OnBuy += OnBuy;
            T2.Available(COST>0);

            T2.gameObject.SetActive(true);

            ShopButtons.Add(IID, T2);


        }

        ShowLoading(false);

    }

    void OnBuy(string ItemID)
    {
        Logger.Log("TryBuyItem: " + ItemID);

        SetShopButton I;
        if (!ShopButtons.TryGetValue(ItemID, out I))
        {
            return;
        }

        if (I.int1 > GameData.Currency.tokens)
        {
            PopupManager.YouDontHaveEnoughTokens();
            return;
        }

        tryBuyID = ItemID;

        PopupManager.YesNo(
            TranslateIT("ShopDoYouWantToBuyThisSet")
            .Replace("{Name}", I.getName())
            .Replace("{Price}", I.getPrice()), tryBuy);

        
    }

    void tryBuy()
    {
        if (tryBuyID == null) return;

        CleanContent();
        ShowLoading(true);

        GameData.characterData.CleanAllAvatarData();
        mServer.Send("ShopSets", tryBuyID, null, null, null);
    }

    protected override void onClosed()
    {
        if (TimeLeft != null)
            TimeLeft.set(0);
    }


}
