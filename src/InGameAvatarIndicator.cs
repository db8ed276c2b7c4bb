/*
 * An avatar image for one world object that stores its id, renames its GameObject and sets the
 * sprite. The Image is fetched lazily and cached.
 */
using UnityEngine;
using UI = UnityEngine.UI;


[RequireComponent(typeof(UI.Image))]
public class InGameAvatarIndicator : MonoBehaviour
{
    public int id { get; private set; }


    UI.Image _image;
    protected UI.Image image
    {
        get
        {
            if (_image == null)
            {
                _image = GetComponent<UI.Image>();
            }
            return _image;
        }
    }

    public void Create(int id, Sprite avatar, string name)
    {
        this.id = id;
        this.name = name;
        image.sprite = avatar;
    }
}
