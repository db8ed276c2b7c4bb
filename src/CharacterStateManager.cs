/*
 * Drives a character's visual state through a MonsterLove StateMachine over CharacterState; the
 * library calls methods named State_Enter and State_Exit on each transition. Each of those methods
 * rewrites shader properties on the materials of networkObject.renderers and starts fades as
 * coroutines. Every enter or exit that fades calls StopAllCoroutines first, so a new transition
 * cancels fades still running from the last one. State changes are ignored until the model has
 * loaded. Rage shows a lazily created particle effect, and Stunned flags AutoMotionAnimation.
 */
using UnityEngine;
using System.Collections;
using MonsterLove.StateMachine;
using TMPro;
using DG.Tweening;

public static class ShaderID
{
    /// <summary>
    /// Property IDs are resolved once, so the state methods can pass ints to the Material calls.
    /// </summary>
    public static int _RimColor = Shader.PropertyToID("_RimColor");
    public static int _DissolveAmount = Shader.PropertyToID("_DissolveAmount");
    public static int _HitEffect = Shader.PropertyToID("_HitEffect");
    public static int _OutlineColor = Shader.PropertyToID("_OutlineColor");
    public static int _ShadowColor = Shader.PropertyToID("_ShadowColor");
    public static int _PowerUpColor = Shader.PropertyToID("_PowerUpColor");
    public static int _DissolveColor = Shader.PropertyToID("_DissolveColor");
    public static int _SpawnColor = Shader.PropertyToID("_SpawnColor");
}

public class CharacterStateManager : MonoBehaviour
{
    CharacterNetworkObject _networkObject;
    public CharacterNetworkObject networkObject
    {
        get
        {
            if (_networkObject == null)
            {
                // Looked up among children rather than only on this object, and cached after the
                // first hit.
                _networkObject = GetComponentInChildren<CharacterNetworkObject>();
            }
            return _networkObject;
        }
    }

    AutoMotionAnimation _autoMotionAnimation;
    public AutoMotionAnimation autoMotionAnimation
    {
        get
        {
            if (_autoMotionAnimation == null)
            {
                _autoMotionAnimation = GetComponentInChildren<AutoMotionAnimation>();
            }
            return _autoMotionAnimation;
        }
    }

    StateMachine<CharacterState> fsm;

    Vector3 cached_position;

    ParticleFX _rageEffect;
    /// <summary>
    /// Created on first access by instantiating the fighter's Skill3 FX at this position. The same
    /// instance is then reused for every later Rage entry.
    /// </summary>
    ParticleFX rageEffect
    {
        get
        {
            if (_rageEffect == null)
            {
                var skillFX = networkObject.chFighter.getFX(AnimID.Skill3) as ParticleFX;
                _rageEffect = Instantiate(skillFX, transform.position, skillFX.transform.rotation);
            }
            return _rageEffect;
        }
    }

    Coroutine coroutine;

    public CharacterState characterState
    {
        get
        {
            return fsm.State;
        }
        set
        {
            // Requests made before the model loads are dropped, not queued, so the state stays as
            // it was.
            if (networkObject.ModelLoaded)
            {
                fsm.ChangeState(value);
            }
        }
    }
    void Awake()
    {
        fsm = StateMachine<CharacterState>.Initialize(this, CharacterState.Normal);
    }

    /// <summary>
    /// After a 3 second delay, dissolve goes from 0 to 1 and shadow alpha from 0.6 to 0 over one
    /// second. Renderers with neither property are hidden at once, so parts that can't dissolve
    /// vanish immediately.
    /// </summary>
    void Dead_Enter()
    {
        StopAllCoroutines();
        for (int i = 0; i < networkObject.renderers.Length; ++i)
        {
            var renderer = networkObject.renderers[i];
            var isColoredRenderer = false;
            for (int j = 0; j < renderer.materials.Length; ++j)
            {
                var mat = networkObject.renderers[i].materials[j];
                if (mat.HasProperty(ShaderID._DissolveAmount))
                {
                    StartCoroutine(Animate_Mat_Float(mat, ShaderID._DissolveAmount, 3, 1f, 0f, 1f));
                    isColoredRenderer = true;
                }
                if (mat.HasProperty(ShaderID._ShadowColor))
                {
                    var startAlpha = 0.6f;
                    var stopAlpha = 0f;
                    StartCoroutine(Animate_Mat_Alpha(mat, ShaderID._ShadowColor, 3, 1f, startAlpha, stopAlpha));
                    isColoredRenderer = true;
                }
            }
            if (!isColoredRenderer)
            {
                renderer.enabled = false;
            }
        }
    }

    /// <summary>
    /// Dissolve is set to 1 at once and _SpawnColor alpha fades from 0 to 1 over a second. Only
    /// _DissolveAmount is checked, and renderers without it are hidden.
    /// </summary>
    void None_Enter()
    {
        StopAllCoroutines();
        for (int i = 0; i < networkObject.renderers.Length; ++i)
        {
            var renderer = networkObject.renderers[i];
            var isColoredRenderer = false;
            for (int j = 0; j < renderer.materials.Length; ++j)
            {
                var mat = networkObject.renderers[i].materials[j];
                if (mat.HasProperty(ShaderID._DissolveAmount))
                {
                    mat.SetFloat(ShaderID._DissolveAmount, 1);
                    StartCoroutine(Animate_Mat_Alpha(mat, ShaderID._SpawnColor, 0, 1f, 0, 1));
                    isColoredRenderer = true;
                }
            }
            if (!isColoredRenderer)
            {
                renderer.enabled = false;
            }
        }
    }

    /// <summary>
    /// t grows by deltaTime/time each frame, so with time 1 the value reaches stop in about a
    /// second. The delay is whole seconds because it is an int; 0 starts on the first frame.
    /// </summary>
    IEnumerator Animate_Mat_Float(Material mat, int shaderID, int delay = 0, float time = 1f, float start = 0f, float stop = 1f)
    {
        if (delay > 0)
            yield return new WaitForSeconds(delay);

        float t = 0f;
        while (t < time)
        {
            t += Time.deltaTime / time;
            mat.SetFloat(shaderID, Mathf.Lerp(start, stop, t));
            yield return null;
        }
    }

    /// <summary>
    /// Same timing as Animate_Mat_Float, but only the alpha is lerped. The color's RGB is read once
    /// before the loop and written back on every frame.
    /// </summary>
    IEnumerator Animate_Mat_Alpha(Material mat, int shaderID, int delay = 0, float time = 1f, float start = 0f, float stop = 1f)
    {
        if (delay > 0)
            yield return new WaitForSeconds(delay);

        // If the model isn't loaded yet, this waits a single frame and then runs the fade
        // regardless.
        if (!networkObject.ModelLoaded)
        {
            yield return null;
        }

        float t = 0f;
        var col = mat.GetColor(shaderID);
        while (t < time)
        {
            t += Time.deltaTime / time;
            col.a = Mathf.Lerp(start, stop, t);
            mat.SetColor(shaderID, col);
            yield return null;
        }
    }

    /// <summary>
    /// Reverses Dead_Enter with no delay: renderers are re-enabled, dissolve goes from 1 to 0 and
    /// shadow alpha from 0 to 0.6 over a second, and rim alpha is cleared at once.
    /// </summary>
    void Dead_Exit()
    {
        StopAllCoroutines();
        for (int i = 0; i < networkObject.renderers.Length; ++i)
        {
            var renderer = networkObject.renderers[i];
            if (!renderer.enabled)
            {
                renderer.enabled = true;
            }
            for (int j = 0; j < renderer.materials.Length; ++j)
            {
                var mat = networkObject.renderers[i].materials[j];
                if (mat.HasProperty(ShaderID._DissolveAmount))
                {
                    StartCoroutine(Animate_Mat_Float(mat, ShaderID._DissolveAmount, 0, 1f, 1f, 0f));
                }
                if (mat.HasProperty(ShaderID._RimColor))
                {
                    var color = mat.GetColor(ShaderID._RimColor);
                    color.a = 0f;
                    mat.SetColor(ShaderID._RimColor, color);
                }
                if (mat.HasProperty(ShaderID._ShadowColor))
                {
                    var startAlpha = 0f;
                    var stopAlpha = 0.6f;
                    StartCoroutine(Animate_Mat_Alpha(mat, ShaderID._ShadowColor, 0, 1f, startAlpha, stopAlpha));
                }
            }
        }
    }

    /// <summary>
    /// Reverses None_Enter: dissolve (1 to 0) and _SpawnColor alpha (1 to 0) run side by side over
    /// 2.75 seconds, while shadow alpha rises to 0.6 over one second.
    /// </summary>
    void None_Exit()
    {
        StopAllCoroutines();
        for (int i = 0; i < networkObject.renderers.Length; ++i)
        {
            var renderer = networkObject.renderers[i];
            if (!renderer.enabled)
            {
                renderer.enabled = true;
            }
            for (int j = 0; j < renderer.materials.Length; ++j)
            {
                var mat = networkObject.renderers[i].materials[j];
                if (mat.HasProperty(ShaderID._DissolveAmount))
                {
                    StartCoroutine(Animate_Mat_Float(mat, ShaderID._DissolveAmount, 0, 2.75f, 1, 0f));
                    StartCoroutine(Animate_Mat_Alpha(mat, ShaderID._SpawnColor, 0, 2.75f, 1f, 0f));
                }
                if (mat.HasProperty(ShaderID._ShadowColor))
                {
                    var startAlpha = 0f;
                    var stopAlpha = 0.6f;
                    StartCoroutine(Animate_Mat_Alpha(mat, ShaderID._ShadowColor, 0, 1f, startAlpha, stopAlpha));
                }
            }
        }

    }

    void Invisible_Enter()
    {
        StopAllCoroutines();

        // The FX point sits 1.2 units above the character and 2 units toward the main camera, so
        // the effect is drawn in front of the model from the camera's view.
        cached_position = transform.position;
        cached_position.y += 1.2f;
        cached_position += (Camera.main.transform.position - transform.position).normalized * 2;

        FXManager.Spawn(networkObject.chFighter.getStateFX().InvisibleEnter, cached_position, Quaternion.identity);

        for (int i = 0; i < networkObject.renderers.Length; ++i)
        {
            var renderer = networkObject.renderers[i];
            renderer.enabled = true;
            var isColoredRenderer = false;
            for (int j = 0; j < renderer.materials.Length; ++j)
            {
                var mat = networkObject.renderers[i].materials[j];
                // A material with a rim color takes this branch and never the shadow branch. Own
                // or friendly characters keep a full rim and a 0.2 shadow alpha; others get 0 for
                // both. Dissolve is set to 1 in either case.
                if (mat.HasProperty(ShaderID._RimColor))
                {
                    var color = mat.GetColor(ShaderID._RimColor);
                    var ocol = mat.GetColor(ShaderID._OutlineColor);
                    color.a = networkObject.isMeOrFriend ? 1.0f : 0f;
                    ocol.a = 0f;
                    mat.SetColor(ShaderID._RimColor, color);
                    mat.SetColor(ShaderID._OutlineColor, ocol);
                    mat.SetFloat(ShaderID._DissolveAmount, 1);
                    isColoredRenderer = true;
                }
                else if (mat.HasProperty(ShaderID._ShadowColor))
                {
                    var color = mat.GetColor(ShaderID._ShadowColor);
                    color.a = networkObject.isMeOrFriend ? 0.2f : 0f;
                    mat.SetColor(ShaderID._ShadowColor, color);
                    isColoredRenderer = true;
                }
            }
            // Renderers with neither property stay hidden for the whole invisible state.
            if (!isColoredRenderer)
            {
                renderer.enabled = false;
            }
        }
    }

    void Invisible_Exit()
    {
        StopAllCoroutines();

        cached_position = transform.position;
        cached_position.y += 1.2f;
        cached_position += (Camera.main.transform.position - transform.position).normalized * 2;

        // Spawned only when the fighter defines an exit effect.
        var FX_InvisibleExit = networkObject.chFighter.getStateFX().InvisibleExit;
        if (FX_InvisibleExit != null)
        {
            FXManager.Spawn(FX_InvisibleExit, cached_position, Quaternion.identity);
        }

        for (int i = 0; i < networkObject.renderers.Length; ++i)
        {
            var renderer = networkObject.renderers[i];

            if (!renderer.enabled)
            {
                renderer.enabled = true;
            }

            for (int j = 0; j < networkObject.renderers[i].materials.Length; ++j)
            {
                var mat = networkObject.renderers[i].materials[j];
                // Each material fades from its current values over one second. Animate leaves
                // materials with neither a rim nor a shadow color untouched.
                StartCoroutine(Animate(mat, 0, 1, 1));
            }
        }
    }

    void Rage_Enter()
    {
        cached_position = transform.position;
        cached_position.y += 1.2f;
        cached_position += (Camera.main.transform.position - transform.position).normalized * 2;

        // The effect follows this character and is restarted on each Rage entry. Rage_Exit only
        // stops its particles, so the same instance is reused.
        rageEffect.transformToFollow = transform;
        rageEffect.StartParticles();
        rageEffect.gameObject.SetActive(true);
    }

    void Rage_Exit()
    {
        rageEffect.StopParticles();
    }

    /// <summary>
    /// t runs from start to stop at 1/time per second. Rim alpha and dissolve head toward -0.1
    /// so they are fully clear before the end, and shadow alpha heads toward 0.6.
    /// </summary>
    IEnumerator Animate(Material mat, float start, float stop, float time)
    {
        // Outline alpha is held at 1 on every frame, undoing the 0 set in Invisible_Enter. The rim
        // branch wins when a material has both colors.
        if (mat.HasProperty(ShaderID._RimColor))
        {
            var col = mat.GetColor(ShaderID._RimColor);
            var alpha = col.a;
            col.a = 1f;
            var currentDissolve = mat.GetFloat(ShaderID._DissolveAmount);
            var ocol = mat.GetColor(ShaderID._OutlineColor);
            ocol.a = 1f;
            var t = start;
            while (t < stop)
            {

                col.a = Mathf.Lerp(alpha, -0.1f, t);
                mat.SetColor(ShaderID._OutlineColor, ocol);
                mat.SetColor(ShaderID._RimColor, col);
                mat.SetFloat(ShaderID._DissolveAmount, Mathf.Lerp(currentDissolve, -0.1f, t));

                yield return null;
                // t advances after the yield, so the first frame writes the start values and the
                // loop ends before a t at or past stop is applied. With start 0, stop 1 and time 1
                // at 60 fps, that is about 60 frames.
                t += Time.deltaTime / time;
            }
        }
        else if (mat.HasProperty(ShaderID._ShadowColor))
        {
            var col = mat.GetColor(ShaderID._ShadowColor);
            var alpha = col.a;
            var t = start;
            while (t < stop)
            {
                col.a = Mathf.Lerp(alpha, 0.6f, t);
                mat.SetColor(ShaderID._ShadowColor, col);
                yield return null;
                t += Time.deltaTime / time;
            }
        }
    }

    /// <summary>
    /// For as long as the stun lasts, AutoMotionAnimation.Update holds Motion at -1.
    /// </summary>
    void Stunned_Enter()
    {
        autoMotionAnimation.isStuned = true;
    }

    void Stunned_Exit()
    {
        autoMotionAnimation.isStuned = false;
    }
}
