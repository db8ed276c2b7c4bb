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
        foreach (Hashtable e in D)
        {
            e["Map"] = TranslateIT("MapName_" + e["Map"].ToString());
            var T = Instantiate(ItemPrefab, Content);
            FillData(T.transform, e);
            T.Set(e);
            T.gameObject.SetActive(true);
        }
        ShowLoading(false);
    }
}
