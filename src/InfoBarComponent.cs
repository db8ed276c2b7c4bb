/*
 * Drives a bar made of a slider, a flag image and a name label. MaxValue and Value pass straight
 * to the slider, color tints the slider's fill image, and Flag loads a flag sprite by id from
 * Resources.
 */
using Talteno.Development;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class InfoBarComponent : MonoBehaviour {
    public Slider slider;
    public GameObject fillArea;
    public Image flag;
    public TextMeshProUGUI nameTextField;
    private Image _fillImage;

    private string _flagID = "";
    private string _name = "";

    public float MaxValue {
        get { return slider.maxValue; }
        set { slider.maxValue = value; }
    }

    public float Value {
        get { return slider.value; }
        set { slider.value = value; }
    }

    public Image fillImage {
        get {
            if (_fillImage == null) {
                _fillImage = slider.fillRect.GetComponent<Image>();
            }

            return _fillImage;
        }
    }

    public Color color {
        set { fillImage.color = value; }
    }

    /// <summary>
    /// This overload only hides the fill graphic; it leaves the flag and name as they are.
    /// </summary>
    public void Init() {
        slider.fillRect.gameObject.SetActive(false);
    }

    public void Init(Country flag, string name) {
        // Country enum values become lower-case flag ids, so the flag path follows the enum name.
        Init(flag.ToString().ToLower(), name);
    }

    public void Init(string flag, string name) {
        Flag = flag;
        Name = name;
        this.flag.enabled = nameTextField.enabled = true;
    }

    public string Flag {
        get {
            return _flagID;
        }
        set {
            // An empty id hides the flag object and leaves the stored id unchanged. Any other id
            // is lower-cased into Images/Flags/<id>, and that full path is kept as both the stored
            // id and the object name.
            if (value != string.Empty) {
                var path = "Images/Flags/" + value.ToLower();
                flag.sprite = Resources.Load<Sprite>(path);
                flag.name = _flagID = path;
                return;
            }

            flag.gameObject.SetActive(false);
        }
    }

    public string Name {
        get {
            return _name;
        }
        set {
            nameTextField.text = value;
            nameTextField.name = _name = value;
        }
    }
}
