/*
 * Shows the team deathmatch end screen from one result. SetFromCom reads both teams' points and
 * rosters, derives Win, Lose or Draw from the local player's team, plays the matching announcer
 * sound, then opens the panel, releases Rewired bindings and hides the EndGameHides objects.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using UnityEngine.UI;
using UnityToolbag;

public class EndGameTDM : MonoBehaviour
{
    public TextMeshProUGUI MapName;
    public TextMeshProUGUI Point1;
    public TextMeshProUGUI Point2;
    public PlayersStats Side1;
    public PlayersStats Side2;
    public TextMeshProUGUI Result;
   

    public void Awake()
    {

    }
    

    public void SetFromCom(ArrayList D)
    {
        MapName.text = GameData.TranslateIT("MapName_" + WorldCanvas.MapName);

        

        // D must hold two ArrayLists, one per team, each laid out as [points as int, player list];
        // any other shape fails the casts.
        ArrayList team1 = (ArrayList)D[0];
        ArrayList team2 = (ArrayList)D[1];

        int P1 = (int)team1[0];
        int P2 = (int)team2[0];

        Point1.text = P1.ToString();
        Point2.text = P2.ToString();
        
        Side1.SetFromArray((ArrayList)team1[1], false);
        Side2.SetFromArray((ArrayList)team2[1], false);

        string RESULT = "Draw";
        // The colour follows the local team, not the outcome: red when the player is on team 1,
        // blue otherwise. Example: P1 = 5, P2 = 3 on team 1 gives Win in red; equal points stay
        // Draw.
        Color32 COLOR = GameData.isMyTeam(1) ? MatchHeader._this.TDM_Color_Red : MatchHeader._this.TDM_Color_Blue;
        if (P1 > P2) { RESULT = GameData.isMyTeam(1) ? "Win" : "Lose"; }
        else if (P1 < P2) { RESULT = GameData.isMyTeam(2) ? "Win" : "Lose"; }

        if (Result != null)
        {
            Utils.TranslateTMP(Result, RESULT);
            Result.color = COLOR;
        }

        AudioID AID = AudioID.UA_Draw;

        if (RESULT == "Win") AID = AudioID.UA_Victory;
        if (RESULT == "Lose") AID = AudioID.UA_Defeat;

        AudioManager.PlaySFX_Announce(AID);
        gameObject.SetActive(true);

        if (AwsomeRewiredManager.Exists)
            AwsomeRewiredManager.Instance.UnbindAll();
        if (WorldCanvas.Exists)
            WorldCanvas.EndGameHide(false);
    }

}
