/*
 * Keeps a persistent singleton that picks one ServerSettings entry from a static table by the
 * inspector string Serv. Awake registers the entries and keeps the object alive across scene
 * loads. The static URL properties read through get(), so they work only after Awake has run.
 */
using System.Collections;
using UnityEngine;

public class ServerConfig : MonoBehaviour
{
    private static ServerConfig _this;
    
    /// <summary>
    /// Limits inspector choices to the three keys that Awake registers.
    /// </summary>
    [StringInList("MASTER", "LOCAL", "LOCAL MASTER")]
    public string Serv = "MASTER";
    /// <summary>
    /// Static and filled with Add, which rejects an existing key, so Awake must run only once per
    /// program.
    /// </summary>
    private static Hashtable Config = new Hashtable();

    public static string UrlAssetBundles
    {
        get { return get().UrlAssetBundles; }
    }
    public static string UrlLanguage
    {
        get { return get().UrlLanguage; }
    }

    public static string UrlConnectionCheck
    {
        get { return get().UrlConnectionCheck; }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        _this = this;

        //----------------- MASTER ---------------------
        Config.Add("MASTER", new ServerSettings()
        {
            
        });

        //---------------------- LOCAL -------------------------
        var urlAssetBundles = "http://192.168.1.100/RageSquad/AssetBundles/";
        var urlLanguageLocal = "http://192.168.1.100/RageSquad/strona/json/?m=lng";
        var urlConnectionCheckLocal = "http://192.168.1.100/RageSquad/strona/connectioncheck";
        
        
        Config.Add("LOCAL", new ServerSettings
        {
            Host = "192.168.1.100",
            UrlAssetBundles = urlAssetBundles,
            UrlLanguage = urlLanguageLocal,
            UrlConnectionCheck = urlConnectionCheckLocal,
        });
        Config.Add("LOCAL MASTER", new ServerSettings { Host = "192.168.1.100" });
    }

    public static ServerSettings get()
    {
        // Logs an error when Serv has no entry, then still does the lookup, which returns null for
        // a missing Hashtable key.
        if (!Config.ContainsKey(_this.Serv))
            Logger.LogError("BRAK SERVER CONFIGA");
        return (ServerSettings)Config[_this.Serv];
    }

}
