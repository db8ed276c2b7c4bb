/*
 * Colours and labels the match header by mode. The last awakened or enabled instance is published
 * in the static _this, which EndGameTDM reads for the team colours, so a header must have woken
 * before team results arrive.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MatchHeader : MonoBehaviour
{
    public TextMeshProUGUI Text;
    public Image ImageColor;
    public Color32 DM_Color = new Color32(192, 46, 195, 255);
    public Color32 TDM_Color_Red = new Color32(192, 0, 0, 255);
    public Color32 TDM_Color_Blue = new Color32(0, 0, 192, 255);
    public static MatchHeader _this;

    // Use this for initialization
    void Awake()
    {
        _this = this;
    }

    void OnEnable()
    {
        _this = this;
    }

    /// <summary>
    /// t selects the mode: 1 is deathmatch, 2 team red, 3 team blue; each sets the translated title
    /// and paints text and image the same colour. Any other value leaves the header unchanged.
    /// </summary>
    public void Set(int t)
    {
        if (t == 1)
        {
            Utils.TranslateTMP(Text, "MatchHeader_DM");
            Text.color = DM_Color;
            ImageColor.color = DM_Color;
            return;
        }
        if (t == 2)
        {
            Utils.TranslateTMP(Text, "MatchHeader_TDM_Red");
            Text.color = TDM_Color_Red;
            ImageColor.color = TDM_Color_Red;
            return;
        }
        if (t == 3)
        {
            Utils.TranslateTMP(Text, "MatchHeader_TDM_Blue");
            Text.color = TDM_Color_Blue;
            ImageColor.color = TDM_Color_Blue;
            return;
        }

    }

}
