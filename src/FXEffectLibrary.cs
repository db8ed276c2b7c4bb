/*
 * Serves effect assets from one ScriptableObject, loaded from Resources at SOLibs/FXAsset on first
 * static access and cached after that. Each read of hitEffect picks a random entry.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "FXAsset", menuName = "GenerateSOAsset/FXAsset/FXAsset")]
public class FXEffectLibrary : ScriptableObject
{

    [SerializeField]
    private FXEffect[] _hitEffects;
    private static int rand;
    public static FXEffect hitEffect
    {
        get
        {
            // The integer Random.Range excludes its upper bound, so any index from 0 to Length-1
            // can come up.
            rand = UnityEngine.Random.Range(0, library._hitEffects.Length);

            return library._hitEffects[rand];
        }
    }

    [SerializeField]
    private ParticleSystem _gangstaMuzzleEffect;
    public static ParticleSystem gangstaMuzzleEffect
    {
        get
        {
            return library._gangstaMuzzleEffect;
        }
    }

    /// <summary>
    /// Shared by every static accessor; it stays null until the first load succeeds.
    /// </summary>
    private static FXEffectLibrary _fxEffectLib = null;
    private static FXEffectLibrary library
    {
        get
        {
            if (_fxEffectLib == null)
            {
                _fxEffectLib = Resources.Load<FXEffectLibrary>("SOLibs/FXAsset");
            }
            return _fxEffectLib;
        }
    }
}
