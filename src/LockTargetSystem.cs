/*
 * Keeps a UI marker image over a locked target. Each frame it projects a point 2.2 units above the
 * target into screen space and moves the image there. The image fades out when there is no target
 * or the target's renderer is not visible to any camera.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class LockTargetSystem : MonoBehaviour
{
    private Image _image;
    private bool _visible = false;
    private Collider _targetToLock;

    public Image image
    {
        get
        {
            if (_image == null)
            {
                _image = GetComponent<Image>();
            }

            return _image;
        }
    }

    public bool visible
    {
        set
        {
            // Fades over 0.2 seconds ignoring time scale, so it also runs while time is scaled to
            // zero.
            image.CrossFadeAlpha(value ? 1 : 0, 0.2f, true);
        }
    }

    public Collider targetToLock
    {
        get
        {
            return _targetToLock;
        }
        set
        {
            _targetToLock = value;
            if (_targetToLock != null)
            {
                this.targetRenderer = _targetToLock.GetComponentInChildren<Renderer>();
            }
            else
            {
                this.targetRenderer = null;
            }

            visible = _targetToLock != null;
        }
    }

    private Renderer targetRenderer { get; set; }

    // Update is called once per frame
    void Update()
    {
        // With no target the marker keeps its last screen position; only its alpha was faded.
        if (targetToLock != null)
        {
            var screenPos =
                Camera.main.WorldToScreenPoint(
                    targetToLock.transform.position + new Vector3(0, 2.2f, 0)); //position + offset

            if (targetRenderer != null)
            {
                visible = targetRenderer.isVisible;
            }

            transform.position = screenPos;
        }
    }
}
