/*
 * Shows rounds as child images. For round 2, the first two images fade to full alpha and the rest
 * fade to zero over 0.2 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RoundIndicator : MonoBehaviour {
    private Image[] _images;

    private Image[] images {
        get {
            if (_images == null) {
                _images = GetComponentsInChildren<Image>();
            }

            return _images;
        }
    }

    public void ChangeRound(int round) {
        for (int i = 0; i < images.Length; i++) {
            images[i].CrossFadeAlpha(i < round ? 1 : 0, 0.2f, true);
        }
    }
}
