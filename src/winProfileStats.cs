/*
 * Shows the player's profile statistics: opening requests ProfileStats, and SetFrom, run on the
 * main thread, loads the favourite character icon and fills labels from two Hashtables in D,
 * player data at 0 and totals at 1.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using UnityToolbag;

public class winProfileStats : WIN<winProfileStats>
{
    
    public Image Icon;

    protected override void onFirstOpening()
    {
        Logger.Log("winProfileStats onFirstOpening");

        ShowLoading(false);

    }
    protected override void onStartOpening()
    {
        Logger.Log("winProfileStats OnStartOpening");

        CleanContent();
        ShowLoading(true);
        mServer.Send("ProfileStats", null, null, null, null);
    }
    static public void SetFromCom(ArrayList d)
    {
        Dispatcher.InvokeAsync(() => 
        {

            Logger.Log("winProfileStats FROM COM");

            Instance.SetFrom(d);


        });

    }

    public void SetFrom(ArrayList D)
    {

        CleanContent();

        Hashtable player = (Hashtable)D[0];
        // The path uses the raw Favourite value, so it is built before that entry is replaced with
        // the translated avatar name.
        string iconPath = "Images/Characters/Icon" + player["Favourite"];
        Utils.LoadImageFromResources(Icon, iconPath);

        player["Favourite"] = TranslateIT("AvatarName_" + player["Favourite"]);

        FillData(player);

        Hashtable totals = (Hashtable)D[1];
        // play_time must arrive as an int and is replaced by Utils.PlayTime's text before display.
        totals["play_time"] = Utils.PlayTime((int)totals["play_time"]);

        FillData(totals);

        ShowLoading(false);

    }

    /// <summary>
    /// Same name-to-key match as the base FillData over the whole window, logging each value it
    /// writes.
    /// </summary>
    protected void FillData(Hashtable data)
    {
        TextMeshProUGUI[] tmps = GetComponentsInChildren<TextMeshProUGUI>();
        foreach (TextMeshProUGUI text in tmps)
        {
            if (data.ContainsKey(text.name))
            {
                Logger.Log(text.name + ": " + data[text.name]);
                text.text = data[text.name].ToString();
            }
        }
    }

}
