/*
 * Runs the character set shop. Opening requests ShopSets; the reply builds one button per set and
 * starts the countdown. Buying goes through OnBuy, which checks the token balance and asks for
 * confirmation, then tryBuy, which sends ShopSets again with the chosen ID; tryBuyID carries the
 * choice between them, and SetFrom resets it whenever a list arrives.
 */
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

        // D[0] is the seconds left on the countdown; each later element is a set row [item ID,
        // cost, colour list].
        int secondsToMonday = (int)D[0];
        Logger.Log("Time to monday: " + secondsToMonday);
        if (TimeLeft != null)
            TimeLeft.set(secondsToMonday);



        for (int i = 1; i < D.Count; i++)
        {

            ArrayList row = (ArrayList)D[i];
            string IID = (string)row[0];
            int COST = (int)row[1];
            ArrayList COLORS = (ArrayList)row[2];

            var button = Instantiate(ItemPrefab, Content);

            // The price text is the cost followed by the Token sprite tag, so TextMeshPro draws
            // the token icon after the number.
            button.set(IID, Utils.i2s(COST) + TokenTag, "");
            button.SetIcon("Characters/" + IID);
            button.int1 = COST;
            button.setColors(COLORS);
            button.OnBuy += OnBuy;
            // A cost of 0 or less passes false to Available.
            button.Available(COST>0);

            button.gameObject.SetActive(true);

            // Dictionary.Add throws on a repeated item ID, so the reply must list each set once;
            // OnBuy finds buttons here.
            ShopButtons.Add(IID, button);


        }

        ShowLoading(false);

    }

    void OnBuy(string ItemID)
    {
        Logger.Log("TryBuyItem: " + ItemID);

        SetShopButton button;
        if (!ShopButtons.TryGetValue(ItemID, out button))
        {
            return;
        }

        // Example: a set costing 300 with 250 tokens gets the not-enough-tokens popup and no
        // request; with 300 tokens it goes on to confirmation.
        if (button.int1 > GameData.Currency.tokens)
        {
            PopupManager.YouDontHaveEnoughTokens();
            return;
        }

        tryBuyID = ItemID;

        PopupManager.YesNo(
            TranslateIT("ShopDoYouWantToBuyThisSet")
            .Replace("{Name}", button.getName())
            .Replace("{Price}", button.getPrice()), tryBuy);

        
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
        // Resets the countdown when the window closes.
        if (TimeLeft != null)
            TimeLeft.set(0);
    }


}
