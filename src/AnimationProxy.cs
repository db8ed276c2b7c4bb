/*
 * Wraps a character's Animator: public methods turn gameplay actions into Animator parameter
 * writes through the hashes in AnimationParamsID, and parameterless methods relay events to
 * subscribed Action delegates. RunAnimation records the animation ID in currentAnimation, which
 * RunFX and RunFX02 later pass to their listeners. For punch or hit IDs it also calls
 * SwitchFightState, which keeps at most one DOTween tween fading FightMode back. OnAnimatorIK
 * turns the head each IK pass while moveHeadWithCamDirecion is set.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class AnimationProxy : MonoBehaviour
{
    public enum ShootingHand
    {
        Left = 1,
        Right = 2,
        Both = 3
    }

    [Tooltip("Indicates if head position should move with camera")]
    public bool moveHeadWithCamDirecion = true;

    [Tooltip("Indicates if fight mode is switched on after hit")]
    public bool fightStateAfterHit = true;

    [Tooltip("Indicates if fight mode is switched on after running punch animation")]
    public bool fightStateAfterAttack = true;

    public Action OnHitAnimationCulmination;

    public Action OnHitAnimationAlmostDone;

    public Action<int> OnRunFX;

    public Action<int> OnRunFX02;

    public Action<ShootingHand> OnShootFX;

    public Action OnTrailActivate;

    Vector3 targetPos;

    Animator m_animator;
    /// <summary>
    /// Fetched from the same GameObject on first use and cached. Unity's null check makes it fetch
    /// again if the cached component is destroyed.
    /// </summary>
    public Animator animator
    {
        get
        {
            if (m_animator == null)
            {
                m_animator = GetComponent<Animator>();
            }
            return m_animator;
        }
    }

    public float motion => animator.GetFloat(AnimationParamsID.motion);
    public float hitWeight => animator.GetFloat(AnimationParamsID.punchHitWeight);

    private float _fightState;
    /// <summary>
    /// Setting this stores the value and writes the FightMode parameter, which is how the DOTween
    /// setter in SwitchFightState drives the Animator on every tween frame.
    /// </summary>
    public float fightState
    {
        get => _fightState;
        set
        {
            _fightState = value;
            animator.SetFloat(AnimationParamsID.fightMode, _fightState);
        }
    }
    /// <summary>
    /// Last ID passed to RunAnimation, and 0 until the first call. RunFX and RunFX02 report this
    /// value.
    /// </summary>
    protected int currentAnimation { get; private set; }
    private float tween_Duration = 0.1f;

    Tween currentFightStateTween;

    CharacterNetworkObject _Character;
    public CharacterNetworkObject Character
    {
        get
        {
            if (_Character == null)
            {
                _Character = GetComponent<CharacterNetworkObject>();
            }
            return _Character;
        }
    }

    public void SetMotion(float value)
    {
        SetFloat(AnimationParamsID.motion, value);
    }

    public void Dodge()
    {
        SetTrigger(AnimationParamsID.dodge);
    }

    public void Block(bool value)
    {
        SetBool(AnimationParamsID.block, value);
    }

    public void Punch(int punchID)
    {
        SetInteger(AnimationParamsID.punchID, punchID);
        SetTrigger(AnimationParamsID.punch);
    }

    public void Special(int specialID)
    {
        SetInteger(AnimationParamsID.specialPunchType, specialID);
        SetTrigger(AnimationParamsID.special);
    }

    /// <summary>
    /// The speed argument goes into the AnimationNormalizedTime parameter. Example:
    /// RunAnimation(1200, 1f) sets both parameters and fires the trigger. Because 1200 is a Punch
    /// ID, it also turns fight mode on for 5 seconds before the fade.
    /// </summary>
    public void RunAnimation(int animationID, float speed)
    {
        SetFloat(AnimationParamsID.animationNormalizedTime, speed);
        SetInteger(AnimationParamsID.animationID, animationID);
        SetTrigger(AnimationParamsID.runAnimation);
        currentAnimation = animationID;

        var animationType = AnimationParamsID.GetAnimationType(animationID);
        if (animationType == AnimationParamsID.AnimationType.Punch || animationType == AnimationParamsID.AnimationType.Hit)
        {
            SwitchFightState(true, 5f);
        }
    }

    /// <summary>
    /// Kills any earlier fade first, so two tweens never write fightState at once. The value jumps
    /// to 1 or 0 immediately. With a positive duration, a tween waits that many seconds and then
    /// moves it to the opposite value over tweenTime; with the default of -1 it stays until the
    /// next call. Example: SwitchFightState(true, 5f) sets 1, then fades 1 to 0 between 5 and 5.8
    /// seconds.
    /// </summary>
    public void SwitchFightState(bool switchOn, float duration = -1, float tweenTime = 0.8f)
    {
        if (currentFightStateTween != null)
        {
            currentFightStateTween.Kill();
        }

        fightState = switchOn ? 1 : 0;

        if (duration > 0)
        {
            currentFightStateTween = DOTween.To(() => fightState, x => fightState = x, switchOn ? 0 : 1, tweenTime).SetDelay(duration);
        }
    }

    void SetInteger(int id, int value)
    {
        animator.SetInteger(id, value);
    }

    void SetTrigger(int id)
    {
        animator.SetTrigger(id);
    }

    void SetBool(int id, bool value)
    {
        animator.SetBool(id, value);
    }

    void SetFloat(int id, float value)
    {
        animator.SetFloat(id, value);
    }

    void SetFloatTweened(int id, float value)
    {
        float startValue = animator.GetFloat(id);

        if (tempSmoothMotion != null)
            tempSmoothMotion.Kill();

        float newFloat = 0;
        tempSmoothMotion = DOVirtual.Float(startValue, value, tween_Duration, (val) =>
        {
            newFloat = val;
        }
        );
        animator.SetFloat(id, newFloat);
    }

    /// <summary>
    /// Each IK pass puts the look target on the far side of the character from the main camera, at
    /// the character's own height. Because the direction isn't normalized, it lies 20 times the
    /// horizontal camera distance away, so the head turns only horizontally, at half look-at
    /// weight.
    /// </summary>
    void OnAnimatorIK()
    {
        if (moveHeadWithCamDirecion)
        {
            animator.SetLookAtWeight(0.5f);
            targetPos = Camera.main.transform.position;
            targetPos.y = transform.position.y;
            Vector3 direction = (transform.position - targetPos); //returns a Vector3
            animator.SetLookAtPosition(transform.position + direction * 20);
        }
    }

    /// <summary>
    /// Forwards to OnHitAnimationCulmination subscribers; with none attached, the null-conditional
    /// call does nothing.
    /// </summary>
    void Hit()
    {
        OnHitAnimationCulmination?.Invoke();
    }

    void AnimAlmostDone()
    {
        OnHitAnimationAlmostDone?.Invoke();
    }

    public void RunFX()
    {
        OnRunFX?.Invoke(currentAnimation);
    }

    public void RunFX02()
    {
        OnRunFX02?.Invoke(currentAnimation);
    }

    /// <summary>
    /// The int is cast to ShootingHand without a range check: 1 is Left, 2 Right and 3 Both, and
    /// any other value passes through as an unnamed enum value.
    /// </summary>
    public void ShootFX(int hand)
    {
        Logger.Log("ShootFX", hand);
        OnShootFX?.Invoke((ShootingHand)hand);
    }

    Tweener tempSmoothMotion;

    public void TrailActivate()
    {
        OnTrailActivate?.Invoke();
    }
}
