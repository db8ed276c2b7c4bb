/*
 * Shows the match history list: opening clears it, shows loading and requests ProfileHistory, and
 * SetFromCom hands the reply to SetFrom on the main thread, which builds one item per row.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using UnityToolbag;

public class winProfileHistory : WIN<winProfileHistory>
{
    public ProfileHistoryItem ItemPrefab;

    protected override void onFirstOpening()
    {
        Logger.Log("winProfileHistory onFirstOpening");
        ShowLoading(false);
    }
    protected override void onStartOpening()
    {

        Logger.Log("winProfileHistory OnStartOpening");

        CleanContent();
        ShowLoading(true);
        mServer.Send("ProfileHistory", null, null, null, null);
    }
    static public void SetFromCom(ArrayList d)
    {
        Dispatcher.InvokeAsync(() => 
        {

            Logger.Log("winProfileHistory FROM COM");

            Instance.SetFrom(d);
        });
    }
    public void SetFrom(ArrayList D)
    {
        CleanContent();
        foreach (Hashtable row in D)
        {
            // Each row is a Hashtable keyed by label names; Map is replaced by its translated name
            // before FillData copies the values and item.Set receives the row.
            row["Map"] = TranslateIT("MapName_" + row["Map"].ToString());
            var item = Instantiate(ItemPrefab, Content);
            FillData(item.transform, row);
            item.Set(row);
            item.gameObject.SetActive(true);
        }
        ShowLoading(false);
    }
}
