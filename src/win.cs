/*
 * Base for UI windows of type T. Init wires the open and close events to virtual hooks, fetches
 * the master server client once and runs onFirstOpening. Subclasses usually send a request in
 * onStartOpening and rebuild Content when the reply arrives. Statics in a generic class are per
 * closed type, so each window kind keeps its own _this and mServer.
 */
using UnityEngine;
using TMPro;
using System.Collections;

using Talteno.UI;
using UnityToolbag;

public class WIN<T> : UIOpenableElement where T : UIOpenableElement
{
    
    static protected string TokenTag = "<sprite name=\"Token\">";
    public Transform Content;
    public Transform Loading;

    protected static uThoreClient mServer;

    private static T _this;
    public static T Instance
    {
        get
        {
            // Found lazily and cached; FindObjectOfType skips inactive objects, so Instance stays
            // null until a T is active.
            if (_this == null)
            {
                _this = (T)FindObjectOfType(typeof(T));
            }
            return _this;
        }
    }

    public void ShowLoading(bool show)
    {
        if (Loading == null) return;
        Loading.gameObject.SetActive(show);
    }


    protected override void Init()
    {

        OnStartOpening += onStartOpening;
        OnClosed += onClosed;
        OnOpened += onOpened;


        ShowLoading(false);

        if (mServer == null)
        {
            mServer = NetworkClientManager.Instance.servers[ServerType.Master].uTC;
        }

        onFirstOpening();
    }

    protected virtual void onFirstOpening() { }
    protected virtual void onStartOpening() { }
    protected virtual void onOpened() { }
    protected virtual void onClosed() { }


    protected void CleanContent()
    {
        if (Content == null) return;
        // Only active children are destroyed, so an inactive template under Content survives;
        // Destroy takes effect at frame end.
        foreach (Transform t in Content)
        {
            if (!t.gameObject.activeSelf) continue;
            Destroy(t.gameObject);
        }
    }



    public string TranslateIT(string key)
    {
        return GameData.TranslateIT(key);
    }


    public void Popup(string msg)
    {
        PopupManager.Info(msg);
    }


    protected void FillData(Hashtable data)
    {
        FillData(transform, data);
    }

    /// <summary>
    /// Writes each active TextMeshProUGUI under root whose object name is a key in data, using the
    /// value's ToString; unmatched labels keep their text.
    /// </summary>
    protected void FillData(Transform root, Hashtable data)
    {
        TextMeshProUGUI[] tmps = root.GetComponentsInChildren<TextMeshProUGUI>();
        foreach (TextMeshProUGUI text in tmps)
        {
            if (data.ContainsKey(text.name))
            {
                text.text = data[text.name].ToString();
            }
        }
    }

}
