/*
 * Turns incoming effect messages into UI. An effect whose world id matches the local player's
 * becomes an icon under the buff or debuff list. Any other effect moves a pooled selection marker
 * onto the world object it names. Icons are tracked by effect key in playerEffectsDict, and
 * UpdateData keeps that map in step with the instances it creates and destroys.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectsManager : MonoBehaviour {
    public Dictionary<string, PlayerEffect> playerEffectsDict = new Dictionary<string, PlayerEffect>();
    private Talteno.Pooling.Pool selectionPool;

    [SerializeField]
    private SelectionTelegraph selectionPrefab;

    [SerializeField]
    private PlayerEffect playerEffectPrefab;

    public GameObject debuffList;
    public GameObject buffList;
    private CharacterDTO characterDTO;

    private void Awake() {
        // Destroys any PlayerEffect children already in the hierarchy, so the on-screen icons
        // match the dictionary, which starts empty.
        ClearAll();
        ComEventSystem.OnComEffects += OnEffectsUpdate;
    }

    private void OnDestroy() {
        ComEventSystem.OnComEffects -= OnEffectsUpdate;
    }

    private void ClearAll() {
        PlayerEffect[] playerEffects = GetComponentsInChildren<PlayerEffect>();
        foreach (PlayerEffect playerEffect in playerEffects) {
            Destroy(playerEffect.gameObject);
        }
    }

    private void OnEffectsUpdate(ComEffectDTO comEffect) {
        if (comEffect.effect.worldID == GameData.playerGameInfo.playerWoInfo.worldID) {
            UpdateData(comEffect.effect);
        }
        else {
            UpdateSelection(comEffect.effect);
        }
    }

    private void UpdateData(EffectDTO effect) {
        Logger.Log(effect);

        // A known key is updated in place. A count of zero fades the icon out and drops the key,
        // so a later effect with the same key creates a fresh icon.
        if (playerEffectsDict.ContainsKey(effect.key)) {
            var effectView = playerEffectsDict[effect.key];
            if (effect.count == 0) {
                effectView.AnimateOutAndDestroy();
                playerEffectsDict.Remove(effect.key);
            }
            else {
                effectView.count = effect.count;
            }
        }
        else {
            //INSTANCIAR
            if (effect != null && buffList != null && debuffList != null) {
                Transform t = effect.effectType == EffectDTO.EffectType.Buff ? buffList.transform : debuffList.transform;
                var pEffect =Instantiate(playerEffectPrefab, t);
                pEffect.Initialize(effect);
                pEffect.AnimateIn();
                playerEffectsDict.Add(effect.key, pEffect);
            }
        }
    }

    private void UpdateSelection(EffectDTO effect) {
        Logger.Log(effect);
        // Built once, on the first effect for another object. The prefab is given the local
        // avatar's model name before the pool copies it.
        if (this.selectionPool == null) {
            Logger.Log("selectionPool 1");
            characterDTO = new CharacterDTO(GameData.playerGameInfo.playerWoInfo.avatarID);
            Logger.Log("selectionPool 2");
            selectionPrefab.SetSelectionCharacter(characterDTO.modelName);
            Logger.Log("selectionPool 3");
            this.selectionPool = new Talteno.Pooling.Pool(selectionPrefab.gameObject);
        }

        Logger.Log("selectionPool Ok");


        var otherPlayer = Singleton<NetworkObjectsManager>.Instance.GetNetworkObject(effect.worldID) as INetworkCharacterObject;
        Logger.Log("otherPlayer OK");
        // A marker is spawned when the object has none, or when its marker follows a different
        // transform, so a pooled marker now used elsewhere is not shared.
        if (otherPlayer.selectionTelegraph == null || otherPlayer.selectionTelegraph.targetTransfrom != otherPlayer.transform) {
            Logger.Log("Spawn<SelectionTelegraph>() INIT");
            otherPlayer.selectionTelegraph = this.selectionPool.Spawn<SelectionTelegraph>();
            Logger.Log("Spawn<SelectionTelegraph>() OK");
        }

        Logger.Log("Spawn<SelectionTelegraph>() OK2");

        otherPlayer.selectionTelegraph.targetTransfrom = otherPlayer.transform;
        // Progress is count over max_count as a float; for example, count 2 with max_count 4 gives
        // 0.5.
        otherPlayer.selectionTelegraph.progress = (float) effect.count / effect.max_count;
    }
}
