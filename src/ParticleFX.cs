using System.Collections;
using UnityEngine;

/// <summary>
/// Effect made of the particle systems under it. A pooled instance goes back to its pool once no
/// particle is alive.
/// </summary>
public class ParticleFX : FXEffect
{
    /// <summary>
    /// Followed every LateUpdate while set; the rotation is left alone.
    /// </summary>
    public Transform transformToFollow;

    private ParticleSystem[] _particles;
    private ParticleSystem[] particles
    {
        get
        {
            if (_particles == null)
            {
                _particles = GetComponentsInChildren<ParticleSystem>();
            }
            return _particles;
        }
    }

    public override void Initialize(bool isMine, Transform owner, Transform target = null)
    {
        base.Initialize(isMine, owner, target);
        transformToFollow = target;
        StartParticles();
        if (poolMember != null)
        {
            StartCoroutine(ReturnWhenDone());
        }
    }

    public void StartParticles()
    {
        for (int i = 0; i < particles.Length; ++i)
        {
            particles[i].Play();
        }
    }

    public void StopParticles()
    {
        for (int i = 0; i < particles.Length; ++i)
        {
            particles[i].Stop();
        }
    }

    void LateUpdate()
    {
        if (transformToFollow != null)
        {
            transform.position = transformToFollow.position;
        }
    }

    IEnumerator ReturnWhenDone()
    {
        do
        {
            yield return new WaitForSeconds(0.5f);
        }
        while (System.Array.Exists(particles, p => p.IsAlive(true)));
        poolMember.ReturnToPool();
    }
}
