/*
 * Flashes a hit colour on the second material of the child skinned mesh. RunLightEffect sets the
 * colour's alpha to 1 on the hit shader property, waits hitTime seconds, then sets alpha back to
 * 0.
 */
using System.Collections;
using UnityEngine;

public class HitLightEffect : MonoBehaviour
{
    [SerializeField]
    Color color;

    [SerializeField]
    float hitTime;

    Material _material;
    WaitForSeconds _waitForSeconds;

    Material material
    {
        get
        {
            if (_material == null)
            {
                _material = GetComponentInChildren<SkinnedMeshRenderer>().materials[1];
            }
            return _material;
        }
    }

    WaitForSeconds waitForSeconds
    {
        get
        {
            if (_waitForSeconds == null)
            {
                // The wait object is built once from hitTime at first use, so later changes to
                // hitTime do not alter it.
                _waitForSeconds = new WaitForSeconds(hitTime);
            }
            return _waitForSeconds;
        }
    }

    public void RunLightEffect()
    {
        // Stopping earlier routines first means a new hit restarts the full timer, instead of
        // being cleared early by an older routine.
        StopAllCoroutines();
        StartCoroutine(HitRoutine());
    }

    IEnumerator HitRoutine()
    {
        color.a = 1f;
        material.SetColor(ShaderID._HitEffect, color);
        yield return waitForSeconds;
        color.a = 0f;
        material.SetColor(ShaderID._HitEffect, color);
    }
}
