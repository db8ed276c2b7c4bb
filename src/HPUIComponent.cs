/*
 * Shows hit-point text at a given position by spawning pooled jumping text under this transform.
 * The pool is created on first use, and nothing happens without a prefab.
 */
using UnityEngine;
using DG.Tweening;
using Talteno.Pooling;

public class HPUIComponent : MonoBehaviour {
    [SerializeField]
    private JumpingTextComponent textPrefab;

    private Pool hpPool;

    public void SetHp(Vector3 position, string hp, Color32 color) {
        if (textPrefab == null) {
            return;
        }

        if (hpPool == null) {
            hpPool = new Pool(textPrefab.gameObject, transform);
        }

        hpPool.Spawn<JumpingTextComponent>(position).ShowText(hp, color);
    }
}
