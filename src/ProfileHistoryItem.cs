using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// One row of the match history: each text child named like a key of the row shows its value
/// ("Map" arrives already translated).
/// </summary>
public class ProfileHistoryItem : MonoBehaviour
{
    public void Set(Hashtable row)
    {
        foreach (TextMeshProUGUI text in GetComponentsInChildren<TextMeshProUGUI>(true))
        {
            if (row.ContainsKey(text.name) && row[text.name] != null)
            {
                text.text = row[text.name].ToString();
            }
        }
    }
}
