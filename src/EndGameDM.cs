/*
 * Shows the deathmatch end screen: SetFromCom fills the map title and player stats from D, opens
 * the panel, releases Rewired bindings and hides WorldCanvas's EndGameHides objects.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using UnityToolbag;

public class EndGameDM : MonoBehaviour
{
    public TextMeshProUGUI MapName;
    public PlayersStats Players;

    public void Awake()
    {

    }


    public void SetFromCom(ArrayList D)
    {
        MapName.text = GameData.TranslateIT("MapName_" + WorldCanvas.MapName);
        Players.SetFromArray(D);
        gameObject.SetActive(true);
        if (AwsomeRewiredManager.Exists)
            AwsomeRewiredManager.Instance.UnbindAll();
        if (WorldCanvas.Exists)
            WorldCanvas.EndGameHide(false);
    }

}
