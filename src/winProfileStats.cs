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

        Hashtable B = (Hashtable)D[0];
        string index = "Images/Characters/Icon" + B["Favourite"];
        Utils.LoadImageFromResources(Icon, index);

        B["Favourite"] = TranslateIT("AvatarName_" + B["Favourite"]);

        FillData(B);

        Hashtable C = (Hashtable)D[1];
        C["play_time"] = Utils.PlayTime((int)C["play_time"]);

        FillData(C);

        ShowLoading(false);

    }

    protected void FillData(Hashtable data)
    {
        TextMeshProUGUI[] tmps = GetComponentsInChildren<TextMeshProUGUI>();
        foreach (TextMeshProUGUI hr in tmps)
        {
            if (data.ContainsKey(hr.name))
            {
                Logger.Log(hr.name + ": " + data[hr.name]);
                hr.text = data[hr.name].ToString();
            }
        }
    }

}
