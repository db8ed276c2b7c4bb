/*
 * One effect icon whose sprite is loaded from Images/Effects by effect key and whose label shows
 * the stack count. Initialize must run before count is set, because the count setter writes into
 * the stored effect record. Visibility is handled by fading the CanvasGroup.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


[RequireComponent(typeof(Image), typeof(CanvasGroup))]
public class PlayerEffect : MonoBehaviour {
    private EffectDTO _effectDTO;
    private CanvasGroup _canvasGroup;
    private Image _image;

    private TextMeshProUGUI _textMesh;

    [SerializeField]
    private float tweenTime = 0.6f;

    private CanvasGroup canvasGroup {
        get {
            if (_canvasGroup == null) {
                _canvasGroup = GetComponent<CanvasGroup>();
            }
            return _canvasGroup;
        }
    }

    public Image image {
        get {
            if (_image == null) {
                _image = GetComponent<Image>();
            }
            return _image;
        }
    }

    public TextMeshProUGUI textMesh {
        get {
            if (_textMesh == null) {
                _textMesh = GetComponentInChildren<TextMeshProUGUI>();
            }
            return _textMesh;
        }
    }

    public int count {
        set {
            _effectDTO.count = value;
            if (textMesh != null) {
                // A count of 1 shows no number; any other value, including 0, is shown as text.
                textMesh.text = value == 1 ? "" : value.ToString();
            }
        }
    }

    private Sprite sprite {
        set {
            if (image != null) {
                image.sprite = value;
            }
        }
    }

    /// <summary>
    /// Resetting alpha on disable means a re-enabled icon starts invisible until AnimateIn fades it
    /// in.
    /// </summary>
    private void OnDisable() {
        canvasGroup.alpha = 0;
    }

    public void Initialize(EffectDTO effectDTO) {
        _effectDTO = effectDTO;
        canvasGroup.alpha = 0;
        sprite = Resources.Load<Sprite>("Images/Effects/" + effectDTO.key);
        count = effectDTO.count;
    }

    public void AnimateIn() {
        canvasGroup.DOFade(1.0f, tweenTime);
    }

    public void AnimateOutAndDestroy() {
        canvasGroup.DOFade(0.0f, tweenTime);
        // Destruction is delayed by the fade time so the fade-out can finish first.
        Destroy(gameObject, tweenTime);
    }
}
