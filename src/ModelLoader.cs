/*
 * Scene singleton that loads character prefabs from asset bundles and attaches a per-model
 * AnimatorOverrideController. Overrides (keyed by model name) and prefabs (keyed by character id)
 * are cached in static dictionaries. Later requests for the same id return the same prefab without
 * loading, and the caches outlive the instance. Load runs a coroutine on the instance that hands
 * the prefab to a callback, and callers instantiate it themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ModelLoader : MonoBehaviour
{
    public static ModelLoader Instance;

    static Dictionary<string, AnimatorOverrideController> m_animatorOverrides = new Dictionary<string, AnimatorOverrideController>();
    static Dictionary<string, GameObject> m_charactersDictionary = new Dictionary<string, GameObject>();

    static AnimatorOverrideController m_defaultAnimatorOverride;

    void Awake()
    {
        // A second instance logs an error but still replaces the static reference, so the most
        // recent Awake wins.
        if (Instance != null)
        { Logger.LogError("Instance juz wczesniej utworzono :( " + this.gameObject.name); }

        Instance = this;
    }

    /// <summary>
    /// Loads model from resources, attach animator with animation.
    /// </summary>
    /// <param name="characterID">Character_cfg.cs ID</param>
    /// <param name="callBackOnComplete">GameObject with Animator applied and animator override animation from resources.</param>
    public static void Load(string characterID, System.Action<GameObject> callBackOnComplete = null)
    {
        Load(new CharacterDTO(characterID), callBackOnComplete);
    }

    public static void Load(CharacterDTO character, System.Action<GameObject> callBackOnComplete = null)
    {
        if (Instance == null)
            Logger.LogError("Instance == null");

        // The coroutine reaches the callback before its only yield, so the callback runs inside
        // this call.
        Instance.StartCoroutine(LoadAssetAndAttachAnimator(character, callBackOnComplete));
    }

    static IEnumerator LoadAssetAndAttachAnimator(CharacterDTO character, System.Action<GameObject> callBackOnComplete)
    {
        // The bundle name is av_ plus the lowercased model name. For example, modelName Knight
        // gives av_knight.
        string bundleName = "av_" + character.modelName.ToLower();

        AnimatorOverrideController animatorOverride = null;
        Logger.Log(character.modelName);
        if (m_animatorOverrides.ContainsKey(character.modelName))
        {
            animatorOverride = m_animatorOverrides[character.modelName];
        }
        else
        {
            animatorOverride = AssetManager.getAsset<AnimatorOverrideController>("animation", character.modelName);
            if (!m_animatorOverrides.ContainsKey(character.modelName))
            {
                m_animatorOverrides.Add(character.modelName, animatorOverride);
            }
        }
        GameObject characterModel = null;
        if (m_charactersDictionary.ContainsKey(character.id))
        {
            characterModel = m_charactersDictionary[character.id];
        }
        else
        {
            characterModel = AssetManager.getAsset(bundleName, character.id);
            // The override is set on the loaded prefab asset itself, once per id. Cached prefabs
            // keep the controller chosen when they were first loaded.
            characterModel.GetComponent<Animator>().runtimeAnimatorController = animatorOverride;
            if (!m_charactersDictionary.ContainsKey(character.id))
            {
                m_charactersDictionary.Add(character.id, characterModel);
            }
        }

        if (callBackOnComplete != null) callBackOnComplete(characterModel);
        yield return true;
    }
}
