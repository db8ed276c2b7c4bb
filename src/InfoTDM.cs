/*
 * Shows both team scores on the team deathmatch HUD; Set writes them, and Active, used by
 * WorldCanvas.setMap, blanks them through Clean.
 */
using UnityEngine;
using TMPro;

public class InfoTDM : MonoBehaviour
{
    public TextMeshProUGUI Points1;
    public TextMeshProUGUI Points2;

    public void Set(int p1, int p2)
    {
        Points1.text = p1.ToString();
        Points2.text = p2.ToString();
    }

    public void Active()
    {
        Clean();
    }
    public void Clean()
    {
        Points1.text = "";
        Points2.text = "";
    }

}
