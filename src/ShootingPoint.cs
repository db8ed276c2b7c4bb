/*
 * Plays a muzzle flash at this point when the parent AnimationProxy signals a shot from this hand
 * or from both hands. The particle system is created on the first shot and reused after that,
 * moved to this point's position and rotation each time. It is destroyed along with this
 * component.
 */
using Talteno.UnityEngineAdditions;
using Talteno.Pooling;
using UnityEngine;
using Logger = Talteno.Development.SDK.Logger;

public class ShootingPoint : MonoBehaviour
{
    public AnimationProxy.ShootingHand shootingHand;

    private ParticleSystem _particleFX;

    private ParticleSystem particleFX
    {
        get
        {
            if (_particleFX == null)
            {
                // Instantiated as a separate object, not a child, so OnDestroy has to destroy it
                // explicitly.
                _particleFX = Instantiate(FXEffectLibrary.gangstaMuzzleEffect);
            }

            return _particleFX;
        }
    }

    private AnimationProxy _animationProxy;

    // Start is called before the first frame update
    void Start()
    {
        _animationProxy = GetComponentInParent<AnimationProxy>();

        if (_animationProxy != null)
        {
            _animationProxy.OnShootFX += OnShootFX;
        }
    }

    private void OnDestroy()
    {
        if (_animationProxy != null)
        {
            _animationProxy.OnShootFX -= OnShootFX;
        }
        if (_particleFX != null)
        {
            Destroy(_particleFX.gameObject);
        }
    }

    private void OnShootFX(AnimationProxy.ShootingHand hand)
    {
        Logger.Log("OnShootFX");
        if (shootingHand == hand || hand == AnimationProxy.ShootingHand.Both)
        {
            particleFX.transform.position = transform.position;
            particleFX.transform.rotation = transform.rotation;
            particleFX.Play();
        }
    }
}
