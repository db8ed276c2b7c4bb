// The world of a map scene: network objects, ground, camera and cursor, telegraphs, effects and the in-game bar, built in code for the engine stand-in.
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Werewolf.StatusIndicators.Services;

public static partial class MapScene
{
    /// <summary>Layer of the characters one attacks (ClearCoursor and the telegraphs look for it).</summary>
    public const int EnemyLayer = 9;

    /// <summary>
    /// NetworkObjects (NetworkObjectsManager with the PlayerCharacter and NPCCharacter prefabs), Ground (a
    /// 60 x 60 collider, top at y 0), MainCamera (IsometricCamera straight above the player, ClearCoursor), Telegraphs
    /// (TelegraphManager: AimTelegraph, AngleTelegraph, RectTelegraph, CircleTelegraph), Effects (EffectsManager:
    /// BuffList, DebuffList), HPUI (damage numbers), InGameBar (RedTeam, BlueTeam). Resources: "SOLibs/FXAsset"
    /// (a blank hit effect), "SpawnAssets/Crate", "Images/Effects/Fury" and "Images/Effects/Wounded".
    /// </summary>
    static partial void AddWorld(GameObject root)
    {
        var library = new FXEffectLibrary { name = "FXAsset" };
        StartScene.SetField(library, "_hitEffects", new FXEffect[] { Blank<ParticleFX>("HitEffect") });
        Host.RegisterResource("SOLibs/FXAsset", library);
        Host.RegisterResource("SpawnAssets/Crate", Blank<NetworkAsset>("Crate"));
        foreach (string key in new[] { "Fury", "Wounded" }) Host.RegisterResource("Images/Effects/" + key, new Sprite { name = key });

        var objects = StartScene.Child("NetworkObjects", root).AddComponent<NetworkObjectsManager>();
        objects.playerNetworkObject = Character<PlayerNetworkObject>("PlayerCharacter", 0);
        objects.npcNetworkObject = Character<NPCNetworkObject>("NPCCharacter", EnemyLayer);
        var ground = StartScene.Child("Ground", root).AddComponent<Collider>();
        (ground.center, ground.size) = (new Vector3(0, -0.5f, 0), new Vector3(60, 1, 60));

        GameObject camera = StartScene.Child("MainCamera", root);
        camera.transform.position = new Vector3(0, 20, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<IsometricCamera>().offset = new Vector3(0, 20, 0);
        camera.AddComponent<ClearCoursor>().layers = 1 | 1 << EnemyLayer;

        var telegraphs = StartScene.Child("Telegraphs", root).AddComponent<TelegraphManager>();
        var aim = Telegraph<AimSplatTelegraph>("AimTelegraph", telegraphs);
        aim.baseTransform = Projector("AimBase", aim.gameObject).transform;
        aim.aimTransform = Projector("AimMarker", aim.gameObject).transform;
        telegraphs.telegraphs = new SplatTelegraph[] { aim, Telegraph<AngleSplatTelegraph>("AngleTelegraph", telegraphs),
            Telegraph<RectSplatTelegraph>("RectTelegraph", telegraphs), Telegraph<CircleSplatTelegraph>("CircleTelegraph", telegraphs) };

        var effects = StartScene.Child("Effects", root).AddComponent<EffectsManager>();
        effects.buffList = StartScene.Child("BuffList", effects.gameObject);
        effects.debuffList = StartScene.Child("DebuffList", effects.gameObject);
        var selection = Blank<SelectionTelegraph>("Selection");
        Projector("SelectionProjector", selection.gameObject);
        StartScene.SetField(effects, "selectionPrefab", selection);
        var icon = Blank<PlayerEffect>("EffectIcon");
        StartScene.Add<TextMeshProUGUI>("EffectCount", icon);
        StartScene.SetField(effects, "playerEffectPrefab", icon);

        var damage = Blank<JumpingTextComponent>("DamageText");
        StartScene.SetField(damage, "jumpLenght", new Vector3(0, 30, 0));
        StartScene.SetField(StartScene.Child("HPUI", root).AddComponent<HPUIComponent>(), "textPrefab", damage);

        var bar = StartScene.Child("InGameBar", root).AddComponent<InGameBar>();
        bar.avatarIndicatorPrefab = Blank<InGameAvatarIndicator>("AvatarIndicator");
        bar.redTeamArea = StartScene.Child("RedTeam", bar.gameObject).transform;
        bar.blueTeamArea = StartScene.Child("BlueTeam", bar.gameObject).transform;
    }

    /// <summary>A prefab holding one component (and what it requires).</summary>
    static T Blank<T>(string name) where T : Component => Host.Prefab(new GameObject(name, typeof(RectTransform))).AddComponent<T>();

    /// <summary>
    /// A character prefab: the network object with the Animator, AnimationProxy, NetworkMovement, AutoMotionAnimation,
    /// CharacterStateManager, HitLightEffect (flashing the second material of its Body), FighterFX (blank rage and
    /// invisibility effects) and, on a layer other than 0, a collider the cursor and the telegraphs find.
    /// </summary>
    static T Character<T>(string name, int layer) where T : CharacterNetworkObject
    {
        var go = Host.Prefab(new GameObject(name) { layer = layer });
        go.AddComponent<Animator>();
        go.AddComponent<AnimationProxy>();
        go.AddComponent<NetworkMovement>();
        go.AddComponent<AutoMotionAnimation>();
        go.AddComponent<CharacterStateManager>();
        StartScene.Child("Body", go).AddComponent<SkinnedMeshRenderer>().materials = new[] { new Material((Shader)null), new Material((Shader)null) };
        var light = go.AddComponent<HitLightEffect>();
        StartScene.SetField(light, "color", Color.white);
        StartScene.SetField(light, "hitTime", 0.2f);
        var fx = go.AddComponent<FighterFX>();
        StartScene.SetField(fx, "skillEffects", new[] { new FighterFX.SkillFX { id = AnimID.Skill3, effect = Blank<ParticleFX>("RageEffect") } });
        StartScene.SetField(fx, "stateEffects", new FighterStateFX { InvisibleEnter = Blank<ParticleFX>("InvisibleEffect") });
        if (layer != 0)
        {
            var box = go.AddComponent<Collider>();
            (box.center, box.size) = (new Vector3(0, 1, 0), new Vector3(1, 2, 1));
        }
        return go.AddComponent<T>();
    }

    static T Telegraph<T>(string name, TelegraphManager manager) where T : SplatTelegraph
    {
        var telegraph = StartScene.Child(name, manager.gameObject, false).AddComponent<T>();
        Projector(name + "Projector", telegraph.gameObject);
        return telegraph;
    }

    static GameObject Projector(string name, GameObject parent)
    {
        GameObject go = StartScene.Child(name, parent);
        go.AddComponent<Projector>().material = new Material((Shader)null);
        return go;
    }

    /// <summary>For show: a character's wid, health, state, animation, yaw, hit light and selection fill; an asset's place; a telegraph's size.</summary>
    public static string Describe(GameObject go)
    {
        static string F(float v) => v.ToString("0.##", CultureInfo.InvariantCulture);
        if (go.GetComponent<CharacterNetworkObject>() is CharacterNetworkObject ch)
        {
            var hit = go.GetComponentInChildren<SkinnedMeshRenderer>().materials[1].GetColor(ShaderID._HitEffect);
            var fill = ch.selectionTelegraph ? ", selection " + F(ch.selectionTelegraph.GetComponentInChildren<Projector>().material.GetFloat(Shader.PropertyToID("_Fill"))) : "";
            return ", wid " + ch.worldObjectInfo?.worldID + ", health " + ch.health + ", state " + go.GetComponent<CharacterStateManager>().characterState
                + ", animation " + go.GetComponent<Animator>().GetInteger(AnimationParamsID.animationID) + ", yaw " + F(go.transform.eulerAngles.y)
                + (hit.a > 0 ? ", hit light" : "") + fill;
        }
        if (go.GetComponent<NetworkAsset>() is NetworkAsset asset)
            return ", wid " + asset.worldID + ", position " + go.transform.position + ", yaw " + F(go.transform.eulerAngles.y);
        if (go.GetComponent<SplatTelegraph>() is SplatTelegraph t)
            return ", range " + F(t.range) + ", width " + F(t.width);
        return "";
    }
}
