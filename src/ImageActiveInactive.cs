using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An image with two looks: active shows activeSprite, inactive inactiveSprite.
/// </summary>
public class ImageActiveInactive : MonoBehaviour
{
    public Image image;
    public Sprite activeSprite;
    public Sprite inactiveSprite;

    private bool _active;

    public bool active
    {
        get { return _active; }
        set
        {
            _active = value;
            image.sprite = value ? activeSprite : inactiveSprite;
        }
    }
}
