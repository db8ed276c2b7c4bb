/*
 * Carries one server's version, host, port and URL fields with default values, and formats
 * version, host and port into one line.
 */
using UnityEngine;

public class ServerSettings : UnityEngine.Object
{
    public string Version = "0.27";
    public string Host = "203.0.113.10";
    public int Port = 8080;
    public string UrlAssetBundles = "http://assets.gameserver.example/AssetBundles/";
    public string UrlLanguage = "http://www.gameserver.example/json/?m=lng";
    public string UrlConnectionCheck = "http://www.gameserver.example/connectioncheck";

    public override string ToString()
    {
        return "serverVersion: " + Version + " | host: " + Host + " | port: " + Port;
    }
}
