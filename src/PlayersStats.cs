using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// A stats table: each server row (an ArrayList of values, e.g. [name, kills, deaths]) becomes a
/// copy of rowPrefab under content whose text children show the values in order. numbered puts
/// the place ("1.") in the first text.
/// </summary>
public class PlayersStats : MonoBehaviour
{
    public GameObject rowPrefab;
    public Transform content;

    private readonly List<GameObject> _rows = new List<GameObject>();

    public void SetFromArray(ArrayList rows, bool numbered = true)
    {
        foreach (GameObject row in _rows)
        {
            Destroy(row);
        }
        _rows.Clear();

        for (int i = 0; i < rows.Count; i++)
        {
            var values = new List<object>();
            if (numbered) values.Add((i + 1) + ".");
            values.AddRange(((ArrayList)rows[i]).ToArray());

            GameObject row = Instantiate(rowPrefab, content);
            row.SetActive(true);
            TextMeshProUGUI[] texts = row.GetComponentsInChildren<TextMeshProUGUI>(true);
            for (int j = 0; j < texts.Length && j < values.Count; j++)
            {
                texts[j].text = values[j] == null ? "" : values[j].ToString();
            }
            _rows.Add(row);
        }
    }
}
