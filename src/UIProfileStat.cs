/*
 * Sets a profile stat row's description and value, skipping either text field when it is
 * unassigned.
 */
using TMPro;
using UnityEngine;

public class UIProfileStat : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI descriptionTextfield;
    [SerializeField] TextMeshProUGUI valueTextfield;

    public void SetStat(string description, string value)
    {
        if (descriptionTextfield != null)
        {
            descriptionTextfield.text = description;
        }

        if (valueTextfield != null)
        {
            valueTextfield.text = value;
        }
    }
}
