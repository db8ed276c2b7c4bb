/*
 * Exercises single client components, mostly without a server: each test makes a Harness, builds
 * the objects it needs by hand, and advances time with Steps. Steps runs frames of 1/30 second, so
 * a frame count stands for a duration; 16 frames is about 0.53 seconds. With sets private
 * serialized fields by reflection, and Child parents new objects at the parent's position, so
 * prefabs and characters can be assembled in code. UI tests instead log a player into the lobby
 * and read the harness's "show" dumps. The message thread tests share the static DebugDataProvider
 * data, so a deletion made by one is seen by the other.
 */
extern alias server;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using RootMotion.FinalIK;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;
using Account = server::GameServer.Account;

/// <summary>Settings, player search, message threads, cards and equipment, the debug character and movers, character effects.</summary>
public class MiscTests
{
    static void Steps(int frames)
    {
        // Each Host.Step is one frame of 1/30 second; tests choose counts that just pass a
        // duration, e.g. 10 frames, 0.333 seconds, for a 0.3 second effect.
        for (int i = 0; i < frames; i++) Host.Step(1 / 30f);
    }

    /// <summary>Sets a serialized field, as the inspector does.</summary>
    static T With<T>(T component, string field, object value)
    {
        // The field is looked up on the runtime type, public or not; a misspelt name makes
        // GetField return null and SetValue throw. The component is returned so calls can nest, as
        // for HitLightEffect's color and hitTime.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, value);
        return component;
    }

    static GameObject Child(string name, GameObject parent)
    {
        var go = new GameObject(name);
        // worldPositionStays false keeps the child's local position at zero, so it starts at the
        // parent's position.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// A Camera with IsometricCamera; tests that project to the screen read it back through
    /// GetComponent&lt;Camera&gt;.
    /// </summary>
    static GameObject MainCamera() => new GameObject("MainCamera", typeof(Camera), typeof(IsometricCamera));

    static Harness Lobby()
    {
        var h = new Harness();
        h.LogIn(new Account { Nick = "Mira", Email = "mira@x.io", Selected = "ninja_black_01" });
        // One frame passes after login before the lobby is typed into.
        Steps(1);
        return h;
    }

    [Fact]
    public void StoredQualityAndVolumesAreAppliedAtInitAndEachChangeIsSavedAndApplied()
    {
        string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        // Quality 2 and both volumes are stored in the prefs file before the harness starts.
        File.WriteAllText(prefs, "{\"ints\":{\"qualitySettings\":2},\"floats\":{\"musicVolume\":-10.5,\"sfxVolume\":-20}}");
        // Quality is first forced to 0, so a level of 2 can only come from the file.
        QualitySettings.SetQualityLevel(0);
        using var h = new Harness(prefsFile: prefs);
        Assert.True(h.StepUntil(() => h.Type("show GraphicsManager").Contains("quality level 2")));
        Assert.Contains("AudioManager: active, mixer musicVolume -10.5, sfxVolume -20", h.Type("show AudioManager"));

        // Setting the volume on GameData.settings alone updates the mixer and rewrites the file,
        // which saves the float as -4.0.
        GameData.settings.sfxVolume = -4;
        Assert.Contains("mixer musicVolume -10.5, sfxVolume -4", h.Type("show AudioManager"));
        Assert.Contains("\"sfxVolume\": -4.0", File.ReadAllText(prefs));
    }

    [Fact]
    public void ThreeTypedCharactersShowUpToSixMatchesWithAnImageAndAnAddButtonAndTheSameTextSearchesOnce()
    {
        using var h = Lobby();
        h.Type("type PlayerSearchInput And");
        string shown = h.Type("show PlayerSearchResults");
        // Three typed characters give these six names, in this order, taken from the quoted text
        // of each PlayerSearchName line.
        Assert.Equal(new[] { "Andra", "Andras", "Andrxa", "Andrra", "Andrta", "Andrxaas" },
            shown.Split('\n').Where(l => l.Contains("PlayerSearchName")).Select(l => l.Split('"')[1]));
        // Each avatar line must end in a sprite name that is a defined CharacterAssetBundleEnum
        // value.
        Assert.Equal(6, shown.Split('\n').Count(l => l.Contains("PlayerSearchAvatar: active, sprite ") && Enum.IsDefined(typeof(CharacterAssetBundleEnum), l.Split(' ').Last().Trim())));
        h.Type("click PlayerSearchButton");
        // Clicking search with the same text leaves the results exactly as they were.
        Assert.Equal(shown, h.Type("show PlayerSearchResults"));
        h.Type("click PlayerSearchAddButton");
        // The first add button belongs to Andra, the first result.
        Assert.Contains("OnAddPlayer Andra ", h.Output.ToString());
    }

    [Fact]
    public void FewerThanThreeCharactersClearTheList()
    {
        using var h = Lobby();
        h.Type("type PlayerSearchInput Badr");
        // "Badr" leaves four active result rows.
        Assert.Equal(4, Harness.Find("PlayerSearchResults").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        h.Type("type PlayerSearchInput Ba");
        // The first line is the list's own and is dropped; no row below it is still active once
        // the text falls to two characters.
        Assert.DoesNotContain(": active", h.Type("show PlayerSearchResults").Split('\n', 2)[1]);
    }

    [Fact]
    public void ThreadsComeInPagesOfSevenMessagesInPagesOfTenAndADeletedThreadTakesItsMessages()
    {
        var data = DebugDataProvider.debugMessageThreadData;
        // GetThreads returns an ArrayList of page count, current page and thread list; with no
        // argument it gives page 1.
        ArrayList page = data.GetThreads();
        var threads = (List<ThreadDTO>)page[2];
        Assert.Equal(1, page[1]);
        Assert.Equal(7, threads.Count);
        var messages = (List<MessageDTO>)data.GetMessages(threads[0].id)[2];
        // Messages come back in the same shape: the first thread's page holds 10, each with some
        // sender, title or content.
        Assert.Equal(10, messages.Count);
        Assert.All(messages, m => Assert.False(string.IsNullOrEmpty(m.sender + m.title + m.content)));

        // Deleting the thread also drops its messages, so asking for them afterwards throws
        // KeyNotFoundException.
        Assert.True(data.DeleteMessage(threads[0].id));
        Assert.DoesNotContain(threads[0], (List<ThreadDTO>)data.GetThreads()[2]);
        Assert.Throws<KeyNotFoundException>(() => data.GetMessages(threads[0].id));
    }

    [Fact]
    public void TheLastPageOfThreadsHoldsTheRest()
    {
        var data = DebugDataProvider.debugMessageThreadData;
        // Index 0 is the page count, and pages are fetched by number from 1 to that count.
        int pages = (int)data.GetThreads()[0];
        var all = Enumerable.Range(1, pages).Select(p => (List<ThreadDTO>)data.GetThreads(p)[2]).ToList();
        Assert.All(all.Take(pages - 1), p => Assert.Equal(7, p.Count));
        // The last page holds what is left, 0 to 6 threads, since the shared data may already have
        // lost one thread to the delete test.
        Assert.InRange(all.Last().Count, 0, 6);
        // Page sizes summing to the number of distinct ids means no thread appears on two pages.
        Assert.Equal(all.Sum(p => p.Count), all.SelectMany(p => p).Select(t => t.id).Distinct().Count());
    }

    static CardDataModel Cards()
    {
        var cards = new CardDataModel();
        // Initialize is an iterator; running MoveNext to its end does the whole load at once, here
        // with a null argument.
        for (IEnumerator init = cards.Initialize(null); init.MoveNext();) { }
        return cards;
    }

    [Fact]
    public void CardsAndSlotsLoadAtInitAndASlotsCardIsLookedUpSetAndReplaced()
    {
        CardDataModel cards = Cards();
        // 24 cards load, and card "1" starts in the Skill2 slot.
        Assert.Equal(24, cards.cards.Length);
        Assert.Equal(SlotCategory.Skill2, cards.GetSlotContainingCard("1"));
        cards.SetSlotCardID(SlotCategory.Skill1, "4");
        // The card at index 4 is the one just put in Skill1 as "4".
        Assert.Equal(SlotCategory.Skill1, cards.GetSlotContainingCard(cards.cards[4]));
        // Putting the card at index 7 in Skill2 returns the id it replaced, "1", and the slot then
        // holds "7".
        Assert.Equal("1", cards.SetSlotCardIDAndGetPrevID(cards.cards[7], SlotCategory.Skill2));
        Assert.Equal("7", cards.GetSlotCardID(SlotCategory.Skill2));
    }

    [Fact]
    public void ACardInNoSlotCountsAsInventory()
    {
        CardDataModel cards = Cards();
        // Card "5" sits in no slot, so it reports Inventory; "1" does the same once removed from
        // its slot.
        Assert.Equal(SlotCategory.Inventory, cards.GetSlotContainingCard("5"));
        cards.RemoveIdFromSlot("1");
        Assert.Equal(SlotCategory.Inventory, cards.GetSlotContainingCard("1"));
    }

    [Fact]
    public void TheEquipmentWindowOpensOneCategoryWindowAtATime()
    {
        using var h = new Harness(withServer: false);
        var window = new GameObject("Equipment").AddComponent<UIEquipmentWindow>();
        // Each EquipmentCategory gets a child window tagged with its category, and equipCategories
        // is read back from the parent.
        foreach (EquipmentCategory c in Enum.GetValues<EquipmentCategory>())
            Child(c.ToString(), window.gameObject).AddComponent<UIEquipCategoryWindow>().category = c;
        foreach (EquipmentCategory c in new[] { EquipmentCategory.Skills, EquipmentCategory.Items, EquipmentCategory.Characters })
        {
            // Setting the current window closes the others: after each change exactly one category
            // is opened and active.
            window.currentOpenedCategoryWindow = window.equipCategories.First(w => w.category == c);
            Assert.Equal(new[] { c }, window.equipCategories.Where(w => w.isOpened && w.gameObject.activeSelf).Select(w => w.category));
        }
    }

    [Theory]
    [InlineData(typeof(CharacterControlerMovement))]
    [InlineData(typeof(AStarMovement))]
    [InlineData(typeof(NavmeshMovement))]
    public void TheDebugCharacterMovesByTheMoveAxisThroughItsMovement(Type movement)
    {
        using var h = new Harness(withServer: false);
        // A main camera and an AstarPath object are present for all three movement types alike.
        MainCamera();
        new GameObject("AstarPath", typeof(AstarPath));
        var character = new GameObject("DebugCharacter", movement, typeof(DebugCharacter));
        // Input is switched on so the typed axis reaches DebugCharacter.
        AwsomeRewiredManager.Instance.active = true;
        h.Type("axis 0 1");
        Steps(15);
        // 15 frames is 0.5 seconds, so z between 0.9 and 3.1 allows about 1.8 to 6.2 units a
        // second; x stays 0 to three places, since the axis points straight ahead.
        Assert.InRange(character.transform.position.z, 0.9f, 3.1f);
        Assert.Equal(0f, character.transform.position.x, 3);
    }

    [Fact]
    public void RandMoverSendsItsAgentToARandomReachablePointAfterFiveSeconds()
    {
        using var h = new Harness(withServer: false);
        var mover = new GameObject("Mover", typeof(NavMeshAgent), typeof(RandMover));
        var agent = mover.GetComponent<NavMeshAgent>();
        var clock = Stopwatch.StartNew();
        // The destination stays at the mover's own position until a new one is picked, and the
        // limit of 8 bounds the wait.
        Assert.True(h.StepUntil(() => agent.destination != mover.transform.position, 8));
        // The Stopwatch time from start to the new destination must fall between 5 and 8 seconds.
        Assert.InRange(clock.Elapsed.TotalSeconds, 5, 8);
        // The new point lies away from the origin but within 10 units of it.
        Assert.InRange(agent.destination.magnitude, 0.0001f, 10f);
    }

    [Fact]
    public void SimpleParticleTesterPlacesItsEffectsAtItsOffsets()
    {
        using var h = new Harness(withServer: false);
        var tester = new GameObject("Tester").AddComponent<SimpleParticleTester>();
        tester.transform.position = new Vector3(1, 0, 1);
        (tester.PositionOffset1, tester.PositionOffset2, tester.PositionOffset4) = (Vector3.up, new Vector3(0, 0, 2), new Vector3(3, 0, 0));
        (tester.Skill01a, tester.Skill02, tester.Skill04) = (Host.Prefab(new GameObject("Skill01a")), Host.Prefab(new GameObject("Skill02")), Host.Prefab(new GameObject("Skill04")));
        // Each RunFX spawns its prefab at the tester's position plus its offset: (1, 0, 1) plus up
        // is (1, 1, 1), plus (0, 0, 2) is (1, 0, 3), and plus (3, 0, 0) is (4, 0, 1).
        tester.RunFX01a();
        tester.RunFX02();
        tester.RunFX04();
        Assert.Equal(new Vector3(1, 1, 1), Harness.Find("Skill01a(Clone)").transform.position);
        Assert.Equal(new Vector3(1, 0, 3), Harness.Find("Skill02(Clone)").transform.position);
        Assert.Equal(new Vector3(4, 0, 1), Harness.Find("Skill04(Clone)").transform.position);
    }

    /// <summary>A character with a left and a right trail; the handler gathers them at its Start.</summary>
    static (TrailEffectHandler, TrailRenderer left, TrailRenderer right) Trails()
    {
        var character = new GameObject("Character", typeof(CharacterNetworkObject), typeof(TrailEffectHandler));
        // Each trail's side is a private serialized field set through With, and its TrailRenderer
        // is read from the same child.
        TrailRenderer Trail(TrailEffect.TrailSideType side) =>
            With(Child(side + "Trail", character).AddComponent<TrailEffect>(), "side", side).GetComponent<TrailRenderer>();
        var trails = (character.GetComponent<TrailEffectHandler>(), Trail(TrailEffect.TrailSideType.Left), Trail(TrailEffect.TrailSideType.Right));
        Steps(1);
        return trails;
    }

    [Fact]
    public void ATrailJsonLightsItsSidesTrailsForItsSeconds()
    {
        using var h = new Harness(withServer: false);
        var (handler, left, right) = Trails();
        // Side 2 lights only the right trail, for half a second.
        handler.ActivateTrail("{\"side\":2,\"seconds\":0.5}");
        Assert.True(right.emitting && !left.emitting);
        // 16 frames, about 0.53 seconds, is just past the 0.5 seconds, so the right trail has
        // stopped.
        Steps(16);
        Assert.False(right.emitting);
        // Side 3 lights both trails.
        handler.ActivateTrail("{\"side\":3,\"seconds\":0.5}");
        Assert.True(right.emitting && left.emitting);
    }

    [Fact]
    public void ABrokenTrailJsonIsOnlyLogged()
    {
        using var h = new Harness(withServer: false);
        var (handler, left, right) = Trails();
        // The JSON is cut off after its first field; the handler logs the error, throws nothing
        // and lights neither trail.
        handler.ActivateTrail("{\"side\":2,");
        Assert.Contains("ERROR: TrailData json format broken", h.Output.ToString());
        Assert.False(right.emitting || left.emitting);
    }

    [Fact]
    public void AShotPlaysTheMuzzleAtItsHandsPointsAndAnExplosionReturnsToItsPoolWhenItsParticlesDie()
    {
        using var h = new Harness(withServer: false);
        // An FXEffectLibrary whose muzzle prefab carries a ParticleSystem is registered as the
        // SOLibs/FXAsset resource.
        var library = With(new FXEffectLibrary(), "_gangstaMuzzleEffect", Host.Prefab(new GameObject("Muzzle")).AddComponent<ParticleSystem>());
        Host.RegisterResource("SOLibs/FXAsset", library);
        var proxy = new GameObject("Gangsta").AddComponent<AnimationProxy>();
        ShootingPoint Point(AnimationProxy.ShootingHand hand, float x)
        {
            // Each point records its hand and stands at height 1 at the given x, so the left hand
            // is at (-1, 1, 0) and the right at (1, 1, 0).
            var point = Child(hand + "Hand", proxy.gameObject).AddComponent<ShootingPoint>();
            (point.shootingHand, point.transform.position) = (hand, new Vector3(x, 1, 0));
            return point;
        }
        Point(AnimationProxy.ShootingHand.Left, -1);
        Point(AnimationProxy.ShootingHand.Right, 1);
        Steps(1);
        // ShootFX(2) plays a single muzzle instance at the right hand point, (1, 1, 0).
        proxy.ShootFX(2);
        var muzzle = Harness.Find("Muzzle(Clone)").GetComponent<ParticleSystem>();
        Assert.Equal(new Vector3(1, 1, 0), muzzle.transform.position);
        Assert.True(muzzle.isPlaying);
        Assert.Single(Host.Objects, o => o.name == "Muzzle(Clone)");
        UnityEngine.Object.DestroyImmediate(library);

        var explosion = Host.Prefab(new GameObject("Explosion")).AddComponent<WrestlerExplosionFX>();
        With(explosion, "particleSystem", explosion.gameObject.AddComponent<ParticleSystem>());
        // FXManager.Spawn places the explosion instance at the given position.
        FXManager.Spawn(explosion, new Vector3(2, 0, 3), Quaternion.identity);
        GameObject spawned = Harness.Find("Explosion(Clone)");
        Assert.True(spawned.activeSelf);
        Assert.Equal(new Vector3(2, 0, 3), spawned.transform.position);
        // After 20 frames, 0.67 seconds, the explosion is still active; after 26 more, 1.53
        // seconds in all, it has been deactivated.
        Steps(20);
        Assert.True(spawned.activeSelf);
        Steps(26);
        Assert.False(spawned.activeSelf);
        // A second spawn reactivates the same object rather than making another, so only one
        // Explosion(Clone) exists.
        FXManager.Spawn(explosion, Vector3.zero, Quaternion.identity);
        Assert.True(spawned.activeSelf);
        Assert.Single(Host.Objects, o => o.name == "Explosion(Clone)");
    }

    [Fact]
    public void AHitShowsAJumpingNumberFlashesTheHitLightAndHitsTheNearestCollider()
    {
        using var h = new Harness(withServer: false);
        MainCamera();
        var text = Host.Prefab(new GameObject("Damage")).AddComponent<JumpingTextComponent>();
        // jumpLenght is spelt as the field is; the damage text jumps 30 up.
        With(text, "jumpLenght", new Vector3(0, 30, 0));
        With(new GameObject("HP").AddComponent<HPUIComponent>(), "textPrefab", text);
        var character = new GameObject("Character", typeof(CharacterNetworkObject), typeof(HitLightEffect), typeof(ProceduralHit));
        // The hit light is red with zero alpha and lasts 0.3 seconds.
        With(With(character.GetComponent<HitLightEffect>(), "color", new Color(1, 0, 0, 0)), "hitTime", 0.3f);
        var skin = Child("Skin", character).AddComponent<SkinnedMeshRenderer>();
        // Both materials have no shader, and only the second is checked for the _HitEffect color.
        skin.materials = new[] { new Material((Shader)null), new Material((Shader)null) };
        var reaction = Child("Ragdoll", character).AddComponent<HitReaction>();
        // Colliders at height 1 (chest) and 2 (head) are each wrapped as a HitPointEffector of the
        // ragdoll's HitReaction.
        reaction.effectorHitPoints = new[] { 1, 2 }.Select(y =>
        {
            var collider = Child(y == 1 ? "ChestCollider" : "HeadCollider", reaction.gameObject).AddComponent<Collider>();
            collider.transform.position = new Vector3(0, y, 0);
            return new HitReaction.HitPointEffector { collider = collider };
        }).ToArray();

        var network = character.GetComponent<CharacterNetworkObject>();
        // A damage of 12 is what the jumping number must show.
        network.dmg = 12;
        network.hitLightEffect.RunLightEffect();
        // The hit at (0.2, 2.3, 0) is about 0.36 from the head collider at (0, 2, 0) and 1.32 from
        // the chest at (0, 1, 0), so the head is hit and named in the log.
        character.GetComponent<ProceduralHit>().ApplyHitToNearestCollider(new Vector3(0.2f, 2.3f, 0), Vector3.forward);
        var shown = Harness.Find("Damage(Clone)").GetComponent<TextMeshProUGUI>();
        Assert.Equal("12", shown.text);
        Assert.Equal(1f, skin.materials[1].GetColor(ShaderID._HitEffect).a);
        Assert.Contains("HeadCollider", h.Output.ToString());
        Assert.DoesNotContain("ChestCollider", h.Output.ToString());
        // 10 frames, 0.33 seconds, outlast the 0.3 second hit time: the number is hidden at alpha
        // 0, and the hit alpha is back to 0.
        Steps(10);
        Assert.False(shown.gameObject.activeSelf);
        Assert.Equal(0f, shown.alpha);
        Assert.Equal(0f, skin.materials[1].GetColor(ShaderID._HitEffect).a);
    }

    [Fact]
    public void FootstepsSoundAboveWalkingSpeedAndTheLockMarkerFollowsItsTarget()
    {
        using var h = new Harness(withServer: false);
        var steps = new GameObject("Model").AddComponent<FootSteps>();
        Steps(2);
        // After two frames standing still, a footstep plays no sound.
        steps.FootStep();
        Assert.DoesNotContain("played FootStep", h.Type("show SfxGUI"));
        // Moved 0.1 in one 1/30 second frame, about 3 units a second, the next footstep is heard.
        steps.transform.position = new Vector3(0, 0, 0.1f);
        Steps(1);
        steps.FootStep();
        Assert.Contains("played FootStep", h.Type("show SfxGUI"));

        Camera camera = MainCamera().GetComponent<Camera>();
        var target = new GameObject("Enemy").AddComponent<Collider>();
        // The target gets a collider, with a renderer on a child object.
        Child("EnemyModel", target.gameObject).AddComponent<Renderer>();
        var marker = new GameObject("LockMarker").AddComponent<LockTargetSystem>();
        marker.targetToLock = target;
        foreach (var at in new[] { new Vector3(5, 0, 5), new Vector3(-2, 0, 1) })
        {
            target.transform.position = at;
            Steps(1);
            // Each frame the marker sits at the screen point 2.2 above the target.
            Assert.Equal(camera.WorldToScreenPoint(at + new Vector3(0, 2.2f, 0)), marker.transform.position);
        }
        // While a target is locked the marker image is fully faded in; clearing the target sets
        // the fade alpha to 0 at once, with no step between.
        Assert.Equal(1f, marker.image.crossFadeAlpha);
        marker.targetToLock = null;
        Assert.Equal(0f, marker.image.crossFadeAlpha);
    }
}
