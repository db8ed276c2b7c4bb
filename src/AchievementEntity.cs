/*
 * Fills one achievement row from plain strings. Each text or image reference is optional, and an
 * unassigned one is skipped without throwing, so a prefab can leave any of them out.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AchievementEntity : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI descriptionTextField;
    [SerializeField] TextMeshProUGUI pointsTextField;
    [SerializeField] TextMeshProUGUI rewardTextField;
    [SerializeField] Image backgroundImage;

    public void SetAchievement(string description, string points, string reward, bool backgroundOn) {
        if (descriptionTextField != null) {
            descriptionTextField.text = description;
        }

        if (pointsTextField != null) {
            pointsTextField.text = points;
        }

        if (rewardTextField != null) {
            rewardTextField.text = reward;
        }

        // backgroundOn only enables or disables the Image component, so the sprite and colour set
        // on the prefab are kept.
        if (backgroundImage != null) {
            backgroundImage.enabled = backgroundOn;
        }
    }
}
