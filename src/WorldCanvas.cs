/*
 * Owns the persistent in-match overlay. setMap records the map name the end screens translate,
 * shows the HUD for the match type and makes the canvas visible; the end screens later call
 * EndGameHide(false), and HideAndClean disables the canvas and every HUD and end panel. All static
 * members go through Instance.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class WorldCanvas : Singleton<WorldCanvas>
{

    Canvas canvas;

    public Transform infoDM;
    public InfoTDM infoTDM;
    public EndGameTDM endGameTDM;
    public EndGameDM endGameDM;
    public static string MapName = "";

    public PlayersStats FightStats;

    public Transform[] EndGameHides;

    void Awake()
    {
        DontDestroyOnLoad(this);
        canvas = gameObject.GetComponent<Canvas>();

        // Outside the scene of its own name the canvas starts hidden until setMap enables it.
        if (SceneManager.GetActiveScene().name != "WorldCanvas")
        {
            Visibled(false);
        }
    }

    public static void setMap(ComWorldEnterDTO worldEnterData)
    {
        MapName = worldEnterData.mapName;
        // Match types other than TDM and DM show no HUD panel but still make the canvas visible
        // below.
        switch (worldEnterData.matchType)
        {
            case ComWorldEnterDTO.MatchType.TDM:
                Instance.infoTDM.Active();
                Instance.infoTDM.gameObject.SetActive(true);
                break;
            case ComWorldEnterDTO.MatchType.DM:
                Instance.infoDM.gameObject.SetActive(true);
                break;
        }

        WorldCanvas.Visibled(true);
        // Turns the EndGameHides objects back on after an earlier end screen switched them off.
        EndGameHide(true);
    }

    public static void EndGameHide(bool visible = false)
    {
        foreach (Transform t in Instance.EndGameHides)
        {
            t.gameObject.SetActive(visible);
        }
    }

    /// <summary>
    /// Toggles only the Canvas component, so child objects stay active and their scripts keep
    /// running while hidden.
    /// </summary>
    public static void Visibled(bool v) { Instance.canvas.enabled = v;  }

    public static void HideAndClean()
    {
        Visibled(false);
        Instance.infoDM.gameObject.SetActive(false);
        Instance.infoTDM.gameObject.SetActive(false);
        Instance.endGameTDM.gameObject.SetActive(false);
        Instance.endGameDM.gameObject.SetActive(false);
    }



    void Start()
    {

    }

    void Update()
    {
    }
}
