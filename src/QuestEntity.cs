/*
 * Fills one quest row, skipping any unassigned reference; the completed flag only toggles the
 * background image.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class QuestEntity : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI descriptionTextField;
    [SerializeField] TextMeshProUGUI rewardTextField;
    [SerializeField] Image backgroundImage;

    public void FillEntity(string description, string reward, bool completed) {
        if (descriptionTextField != null) {
            descriptionTextField.text = description;
        }

        if (rewardTextField != null) {
            rewardTextField.text = reward;
        }

        if (backgroundImage != null) {
            backgroundImage.enabled = completed;
        }
    }
}
