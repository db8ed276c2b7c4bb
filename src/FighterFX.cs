using System;
using UnityEngine;

/// <summary>
/// A character's own effects, kept on its model (or the network object prefab): one effect per skill
/// animation plus the state effects.
/// </summary>
public class FighterFX : MonoBehaviour
{
    [Serializable]
    public class SkillFX
    {
        public AnimID id;
        public FXEffect effect;
    }

    [SerializeField]
    private SkillFX[] skillEffects = new SkillFX[0];

    [SerializeField]
    private FighterStateFX stateEffects = new FighterStateFX();

    /// <summary>
    /// Null when the character has no effect for that animation.
    /// </summary>
    public FXEffect getFX(AnimID id)
    {
        for (int i = 0; i < skillEffects.Length; ++i)
        {
            if (skillEffects[i].id == id)
            {
                return skillEffects[i].effect;
            }
        }
        return null;
    }

    public FighterStateFX getStateFX()
    {
        return stateEffects;
    }
}

/// <summary>
/// Effect prefabs spawned when a character enters or leaves a state; any of them may be null.
/// </summary>
[Serializable]
public class FighterStateFX
{
    public FXEffect InvisibleEnter;
    public FXEffect InvisibleExit;
}
