using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One ranking row: "pos.", name and score; the first places take PlaceColors on their icon and
/// position, the others hide the icon; the children of isMe show on the player's own row.
/// </summary>
public class ProfileRankingItem : MonoBehaviour
{
    public TextMeshProUGUI Position;
    public TextMeshProUGUI Name;
    public TextMeshProUGUI Score;
    public Image PlaceIcon;
    public Color[] PlaceColors = new Color[0];
    public Transform isMe;

    public void Set(int pos, int score, string name, int uid)
    {
        Position.text = pos + ".";
        Name.text = name;
        Score.text = score.ToString();

        bool me = GameData.isMyUID(uid);
        foreach (Transform t in isMe)
        {
            t.gameObject.SetActive(me);
        }

        bool placed = pos >= 1 && pos <= PlaceColors.Length;
        PlaceIcon.gameObject.SetActive(placed);
        if (placed)
        {
            PlaceIcon.color = PlaceColors[pos - 1];
            Position.color = PlaceColors[pos - 1];
        }
    }
}
