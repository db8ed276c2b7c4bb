/*
 * Explosion effect placed at the owner's position with a fixed rotation. It plays its particles
 * and shakes the isometric camera when the effect is the local player's own. Every half second it
 * checks whether the particles are still alive and returns itself to the pool once they have all
 * died.
 */
using System.Collections;
using Talteno.Pooling;
using UnityEngine;

[RequireComponent(typeof(PoolMember))]
public class WrestlerExplosionFX : FXEffect
{
    [SerializeField] private ParticleSystem particleSystem;

    /// <summary>
    /// Static, so one camera lookup is shared by all explosions.
    /// </summary>
    private static IsometricCamera _isoCamera;

    private static IsometricCamera isoCamera
    {
        get
        {
            if (_isoCamera == null)
            {
                _isoCamera = Camera.main.GetComponent<IsometricCamera>();
            }

            return _isoCamera;
        }
    }

    Quaternion rotation = Quaternion.AngleAxis(-90, Vector3.left);

    public override void Initialize(bool isMine, Transform owner, Transform transformToTrack)
    {
        transform.position = owner.position;
        transform.rotation = rotation;
        base.Initialize(isMine, owner, transformToTrack);
        particleSystem?.Play();

        if (m_isMine)
        {
            isoCamera.ShakeCamera(5, 0.5F);
        }

        StartCoroutine(CheckIfAlive());
    }

    IEnumerator CheckIfAlive()
    {
        while (particleSystem != null)
        {
            yield return new WaitForSeconds(0.5f);
            // IsAlive(true) also checks child particle systems, so the effect is returned only
            // when every part has finished.
            if (particleSystem.IsAlive(true) == false)
            {
                poolMember.ReturnToPool();
            }
        }
    }
}
