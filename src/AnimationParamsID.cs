/*
 * Holds precomputed Animator parameter hashes, so callers such as AnimationProxy and
 * AutoMotionAnimation can set parameters by int instead of by string. It also sorts animation IDs
 * into categories by numeric range. AnimationProxy.RunAnimation uses that category to decide
 * whether fight mode should switch on.
 */
using UnityEngine;

public static class AnimationParamsID
{
    public enum AnimationType
    {
        Undefined,
        Misc,
        Punch,
        Hit,
        KO,
        Gestures
    }

    /// <summary>
    /// Each field is hashed once during static initialization. The string must match the parameter
    /// name in the Animator controller exactly, or the Set calls find no such parameter.
    /// </summary>
    public static int motion = Animator.StringToHash("Motion");
    public static int strifeLeft = Animator.StringToHash("StrifeLeft");
    public static int strifeRight = Animator.StringToHash("StrifeRight");
    public static int fightMode = Animator.StringToHash("FightMode");
    public static int punch = Animator.StringToHash("Punch");
    public static int hit = Animator.StringToHash("Hit");
    public static int fullCombo = Animator.StringToHash("FullComboHit");
    public static int angle = Animator.StringToHash("Angle");
    public static int block = Animator.StringToHash("Block");
    public static int dead = Animator.StringToHash("Dead");
    public static int respawn = Animator.StringToHash("Respawn");
    public static int special = Animator.StringToHash("Special");
    public static int specialPunchType = Animator.StringToHash("SpecialPunchType");
    public static int punchID = Animator.StringToHash("PunchId");
    public static int hitSpecial = Animator.StringToHash("HitSpecial");
    public static int dodge = Animator.StringToHash("Dodge");
    public static int punchHitWeight = Animator.StringToHash("HitWeight");
    public static int stopAnimation = Animator.StringToHash("StopAnimation");
    public static int runAnimation = Animator.StringToHash("RunAnimation");
    public static int animationID = Animator.StringToHash("AnimationID");
    public static int animationNormalizedTime = Animator.StringToHash("AnimationNormalizedTime");
    public static int motionNormalizedTime = Animator.StringToHash("MotionNormalizedTime");

    public static AnimationType GetAnimationType(int animationID)
    {
        // Ranges are checked in order, each a block of 1000: 0–999 Misc, 1000–1999 Punch,
        // 2000–2999 Hit, 3000–3999 KO, 5000–5999 Gestures. Negative IDs, 4000–4999 and 6000 or
        // more fall through to Undefined. For example, 1500 gives Punch and 4200 gives Undefined.
        if (animationID >= 0 && animationID < 1000)
            return AnimationType.Misc;
        else if (animationID == 0 || (animationID >= 1000 && animationID < 2000))
            return AnimationType.Punch;
        else if (animationID >= 2000 && animationID < 3000)
            return AnimationType.Hit;
        else if (animationID >= 3000 && animationID < 4000)
            return AnimationType.KO;
        else if (animationID >= 5000 && animationID < 6000)
            return AnimationType.Gestures;
        else
            return AnimationType.Undefined;
    }
}
