/*
 * Parses the world-entry reply [worldID, mapName, matchType, host, port]. The host and port go
 * into a ServerSettings object.
 */
using Talteno.Extensions;
using System.Collections;
using System.Net.Sockets;
using UnityEngine;

public class ComWorldEnterDTO : IComDTO
{
    public enum MatchType
    {
        Undefined,
        TDM,
        DM
    }
    public string worldID;
    public string mapName;
    public MatchType matchType;
    public ServerSettings serverSettings;

    public void Update(ArrayList arrayList)
    {
        worldID = (string)arrayList[0];
        mapName = (string)arrayList[1];
        // The settings object is created once and reused by later updates, so an existing
        // reference sees the new host and port.
        if (serverSettings == null)
        {
            serverSettings = new ServerSettings();
        }
        // The match type arrives as text and is mapped to the enum by FromString.
        matchType = ((string)arrayList[2]).FromString<MatchType>();
        serverSettings.Host = (string)arrayList[3];
        serverSettings.Port = (int)arrayList[4];
    }

    /// <summary>
    /// Needs an earlier Update, because serverSettings is null until then.
    /// </summary>
    public override string ToString()
    {
        return "worldID: " + worldID + " | mapName: " + mapName + " | serverSettings: " + this.serverSettings.ToString();
    }
}
