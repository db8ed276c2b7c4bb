/*
 * Pooled floating text that is placed in screen space and then fades out while sliding by
 * jumpLenght over animationTime. It returns itself to its pool when the move ends.
 */
using DG.Tweening;
using UnityEngine;
using TextMeshPro = TMPro.TextMeshProUGUI;
using Talteno.Pooling;

[RequireComponent(typeof(TextMeshPro), typeof(PoolMember))]
public class JumpingTextComponent : MonoBehaviour {
    [SerializeField]
    private Vector3 jumpLenght;

    [SerializeField]
    private float animationTime = 0.2f;

    private TextMeshPro _textMesh;
    private PoolMember _poolMember;

    public TextMeshPro textMesh {
        get {
            if (_textMesh == null) {
                _textMesh = GetComponent<TextMeshPro>();
            }

            return _textMesh;
        }
    }

    public PoolMember poolMember {
        get {
            if (_poolMember == null) {
                _poolMember = GetComponent<PoolMember>();
            }

            return _poolMember;
        }
    }

    public void ShowText(string text, Color32 color) {
        // Tweens still running from an earlier use of this pooled instance are stopped first, so
        // they cannot fade it or return it mid-animation.
        transform.DOKill(false);
        textMesh.DOKill(false);

        // The point 5 units above the current world position is projected through the main camera
        // and used as the screen-space position.
        var position = Camera.main.WorldToScreenPoint(transform.position + new Vector3(0, 5, 0));
        transform.position = position;
        textMesh.alpha = 1;
        textMesh.text = text;
        textMesh.color = color;
        textMesh.DOFade(0, animationTime);
        transform.DOMove(transform.position + jumpLenght, animationTime).OnComplete(ReturnToPool);
    }

    private void ReturnToPool() {
        poolMember.ReturnToPool();
    }
}
