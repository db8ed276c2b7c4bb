/*
 * Runs whole matches end to end: a Harness starts the client and a server, logs a player in,
 * queues her for a mode, and steps frames until her character and the bot are in the scene. With a
 * peer, a second player sent as raw frames over TCP is also in the scene. Tests then act through
 * typed input and read the harness log and "show" dumps, or set ComEventSystem fields as if the
 * server had sent the rows. Character finds a live player by user name, and Count tallies exact
 * substrings of the log, so a check on a sent frame reads as a count of lines like "[world] <-
 * Move [". The last test builds the map without a server and checks how each telegraph filters and
 * orders colliders.
 */
extern alias server;
using System;
using System.Collections;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Account = server::GameServer.Account;

/// <summary>
/// Each test holds its Harness in a using declaration, so it is disposed when the test ends.
/// </summary>
public class MatchTests
{
    /// <summary>
    /// Ann logged in and queued for the mode; with a peer, Bob (no client: raw frames) queues too and enters the
    /// same world. Returns once Ann's client has her character, the bot and (with a peer) Bob's.
    /// </summary>
    static Harness InMatch(string mode, out TcpClient peer, bool withPeer = false)
    {
        // Bob is only added to the account store here, with password "pw"; he logs in, with that
        // email and password, only when withPeer is set.
        var h = new Harness();
        var bob = h.Server.Accounts.Add(new Account { Nick = "Bob", Email = "bob@x.org", Selected = "ninja_black_01" }, "pw");
        h.LogIn(new Account { Nick = "Ann", Email = "ann@x.org", Selected = "ninja_black_01" });
        h.Type("click PlayMenuButton");
        // The mode button appears only after the play menu opens, so it is waited for before being
        // clicked.
        Assert.True(h.StepUntil(() => h.Active(mode + "Button")));
        h.Type("click " + mode + "Button");
        peer = null;
        if (withPeer)
        {
            // Send returns the client it wrote to, so master is the open connection that the Lobby
            // frame on the next line reuses; the login carries the server's own settings version.
            var master = Send(new TcpClient("127.0.0.1", h.Server.MasterPort), "Login", h.Server.Data.Settings.Version, "EmailPass", "bob@x.org", "pw");
            Send(master, "Lobby", true, mode);
            // Bob's WorldEnter waits until the log reports world 1, so the world he enters already
            // exists; his uid and token come from the server's account store.
            Assert.True(h.StepUntil(() => h.Output.ToString().Contains("[world] world 1:")));
            peer = Send(new TcpClient("127.0.0.1", h.Server.WorldServer.Port), "WorldEnter", bob.Uid, h.Server.Accounts.Token(bob));
        }
        // Character returns a Unity object, whose implicit bool is false for null, so this waits,
        // within the limit of 20, until every expected character is live.
        Assert.True(h.StepUntil(() => Character("Ann") && Character("Bot") && (!withPeer || Character("Bob")), 20));
        return h;
    }

    static TcpClient Send(TcpClient c, string name, params object[] values)
    {
        // GE.init runs before every frame is built, and the whole of BB is written to the client's
        // stream.
        GE.init();
        byte[] bb = new GE(name, new ArrayList(values)).BB;
        c.GetStream().Write(bb, 0, bb.Length);
        return c;
    }

    /// <summary>The live character of that user name.</summary>
    static CharacterNetworkObject Character(string name) => Host.Objects.Where(o => o.activeInHierarchy)
        .Select(o => o.GetComponent<CharacterNetworkObject>()).FirstOrDefault(c => c != null && c.worldObjectInfo?.userName == name);

    /// <summary>
    /// Regex.Escape keeps the brackets in texts like "[world] &lt;- woInfo [99]" literal; the count
    /// covers the whole log, so tests compare counts taken before and after a step.
    /// </summary>
    static int Count(Harness h, string s) => Regex.Matches(h.Output.ToString(), Regex.Escape(s)).Count;

    /// <summary>
    /// Reads the integer animation parameter from the component's Animator, which must sit on the
    /// same object.
    /// </summary>
    static int Animation(Component c) => c.GetComponent<Animator>().GetInteger(AnimationParamsID.animationID);

    /// <summary>A typed mouse press held for one frame, then released.</summary>
    static void Click(Harness h, int x, int y)
    {
        h.Type($"mouse {x} {y} down");
        // StepUntil with an always-true predicate advances the frame between the press and the
        // release.
        h.StepUntil(() => true);
        h.Type($"mouse {x} {y} up");
    }

    [Fact]
    public void UnknownIdsAreAskedAndTheRepliesMakeThePlayerAndTheOthersEachInItsTeam()
    {
        using var h = InMatch("TDM", out _);
        // The bot's id 2 arrives unknown, and the client's woInfo request for it shows in the log
        // as a sent frame.
        Assert.Contains("[world] <- woInfo [2]", h.Output.ToString());
        CharacterNetworkObject ann = Character("Ann"), bot = Character("Bot");
        Assert.True(ann is PlayerNetworkObject && bot is NPCNetworkObject);
        // Ann is world id 1 in team 1 and the bot is id 2 in team 2; the manager maps id 2 back to
        // the same bot object.
        Assert.Equal((1, 1, 2, 2), (ann.worldObjectInfo.worldID, ann.worldObjectInfo.teamID, bot.worldObjectInfo.worldID, bot.worldObjectInfo.teamID));
        Assert.Same(bot, NetworkObjectsManager.Instance.GetNetworkObject(2));
        Assert.True(ann.ModelLoaded && bot.ModelLoaded);
        // The child at index 1 of the bot must be the clone of the ninja_black_01 model.
        Assert.Equal("ninja_black_01(Clone)", bot.transform.GetChild(1).name);
        Assert.Equal(new Vector3(0, 0, 6), bot.transform.position);
        // Carriage returns are stripped so the expected text, written with \n, matches; each bar
        // row reads name|world id|team, Ann under RedTeam and the bot under BlueTeam.
        Assert.Contains("RedTeam: active\n    Ann|1|1: active\n  BlueTeam: active\n    Bot|2|2: active", h.Type("show InGameBar").Replace("\r", ""));
    }

    [Fact]
    public void AnUnknownIdIsAskedOnceUntilASecondHasPassed()
    {
        using var h = InMatch("DM", out _);
        void Row()
        {
            // A move row for id 99, which no world object has; each Row sets the field and steps
            // 0.2 seconds, so three rows span about 0.6 seconds.
            ComEventSystem.comMove = new ArrayList { new ArrayList { 99, 0f, 0f, 0f, (short)0, (short)0 } };
            h.Step(0.2f);
        }
        Row();
        Row();
        Row();
        // Only the first of the three rows sent a woInfo request, since all of them fell within
        // one second of it.
        Assert.Equal(1, Count(h, "[world] <- woInfo [99]"));
        // Another 0.6 seconds puts the next rows more than a second after the first request, so
        // one of them asks again.
        h.Step(0.6f);
        Row();
        Row();
        Assert.True(h.StepUntil(() => Count(h, "[world] <- woInfo [99]") == 2));
    }

    [Fact]
    public void WorldInfoSkipsAKnownIdAndWaitsForThePlayersOwnRow()
    {
        using var h = InMatch("DM", out _);
        // Each row is the world id, 50 plus the id, the name, 0, the asset name, three floats and
        // two shorts.
        ArrayList Row(int wid, string name) => new ArrayList { wid, 50 + wid, name, 0, "ninja_black_01", 0f, 0f, 0f, (short)0, (short)0 };
        // Ann's own row, id 1, is already known and skipped, while Eve's row makes a new character
        // registered under id 7.
        ComEventSystem.comWorldInfo = new ArrayList { Row(1, "Ann"), Row(7, "Eve") };
        Assert.True(h.StepUntil(() => Character("Eve") && NetworkObjectsManager.Instance.GetNetworkObject(7) != null));
        // As at the first world's entry: before the player's own row, another is neither registered nor left in the scene.
        int npcs = Host.Objects.OfType<GameObject>().Count(o => o.name == "NPCCharacter(Clone)");
        // Clearing the private _playerWoInfo by reflection puts the client back before its own
        // row; if the field name does not match InfoDataModel, GetField returns null and this line
        // throws.
        typeof(InfoDataModel).GetField("_playerWoInfo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(GameData.playerGameInfo, null);
        ComEventSystem.comWorldInfo = new ArrayList { Row(8, "Cid"), Row(9, "Dan") };
        h.Step(0.3f);
        // Without the player's row, Dan's id 9 is not registered, and the count of NPC objects
        // taken before is unchanged, so nothing was left in the scene.
        Assert.Null(NetworkObjectsManager.Instance.GetNetworkObject(9));
        Assert.Equal(npcs, Host.Objects.OfType<GameObject>().Count(o => o.name == "NPCCharacter(Clone)"));
    }

    [Fact]
    public void TheMouseOverTheGroundMovesThePlayerThereAndItTurnsThatWay()
    {
        using var h = InMatch("DM", out _);
        var ann = Character("Ann");
        // The camera is 20 above Ann at (0, 0, 0): 10 pixels a unit from the screen's center (960, 540).
        Click(h, 1010, 570);
        // The press, 50 pixels right of the center and 30 off it, is 5 and 3 units away, so Ann
        // walks to (5, 0, 3) and the move is sent with those numbers.
        Assert.True(h.StepUntil(() => ann.transform.position == new Vector3(5, 0, 3)));
        Assert.Contains("[world] <- Move [5, 0, 3]", h.Output.ToString());
        // Released over the ground, it sends no more moves.
        int moves = Count(h, "[world] <- Move [");
        h.Step(0.5f);
        Assert.Equal(moves, Count(h, "[world] <- Move ["));
        Assert.Contains(", position (5.00, 0.00, 3.00), speed ", h.Type("show PlayerCharacter(Clone)"));
        // Yaw 59 is atan2(5, 3), about 59.04 degrees: the heading from (0, 0, 0) to (5, 0, 3),
        // measured from +z toward +x.
        Assert.Contains(", wid 1, health 100, state Normal, animation 0, yaw 59", h.Type("show PlayerCharacter(Clone)"));
    }

    [Fact]
    public void HoldingTheMouseOverTheBotAttacksItUntilItDiesAndRespawns()
    {
        using var h = InMatch("DM", out _);
        CharacterNetworkObject ann = Character("Ann"), bot = Character("Bot");
        // 40 pixels below the center is 4 units, so Ann walks to (0, 0, 4), 2 short of the bot at
        // (0, 0, 6).
        Click(h, 960, 580);
        Assert.True(h.StepUntil(() => ann.transform.position == new Vector3(0, 0, 4)));
        // The press is held, not clicked, so attacks repeat until the bot dies.
        h.Type("mouse 960 560 down");
        Assert.True(h.StepUntil(() => bot.health < 100));
        Assert.Contains("[world] <- Attack []", h.Output.ToString());
        // One hit takes 20 health, from 100 to 80, which matches the "20" damage text.
        Assert.Equal((80, 2000, 1000), (bot.health, Animation(bot), Animation(ann)));
        Assert.Contains("DamageText(Clone): active, text \"20\"", h.Type("show HPUI"));
        Assert.Contains(", hit light", h.Type("show NPCCharacter(Clone)"));
        var effect = Harness.Find("HitEffect(Clone)").transform;
        // The hit effect sits 2 above the bot's (0, 0, 6), moved one unit along (0, 20, -2)
        // normalized, about (0, 0.995, -0.0995); that puts it near (0, 2.995, 5.900), facing +z.
        Assert.True((effect.position - new Vector3(0, 2, 6) - new Vector3(0, 20, -2).normalized).magnitude < 0.01f);
        Assert.True((effect.forward - Vector3.forward).magnitude < 0.01f);

        Assert.True(h.StepUntil(() => bot.GetComponent<CharacterStateManager>().characterState == CharacterState.Dead));
        Assert.Equal((0, 3000), (bot.health, Animation(bot)));
        // The kill is logged with Ann's id 1 and the bot's id 2.
        Assert.Contains("[world] wid 1 killed wid 2", h.Output.ToString());
        // Released, so that no new hit comes in the frame of the respawn.
        h.Type("mouse 960 560 up");
        // After the respawn, health is full, and the animation parameter reads 1 before the state
        // returns to Normal.
        Assert.True(h.StepUntil(() => bot.health == 100));
        Assert.Equal(1, Animation(bot));
        Assert.True(h.StepUntil(() => bot.GetComponent<CharacterStateManager>().characterState == CharacterState.Normal));
    }

    [Fact]
    public void TheSpawnedAssetIsPlacedAndALeavingPlayerIsRemoved()
    {
        using var h = InMatch("DM", out TcpClient peer, withPeer: true);
        // The crate is world id 3, placed at (4, 0, 4) with yaw 45.
        Assert.Contains("Crate(Clone): active, wid 3, position (4.00, 0.00, 4.00), yaw 45", h.Type("show Crate(Clone)"));
        // Bob's id is read rather than fixed, and his bar row is matched by his name and that id.
        int bob = Character("Bob").worldObjectInfo.worldID;
        Assert.Contains("Bob|" + bob + "|", h.Type("show InGameBar"));
        // Closing Bob's socket makes the client receive RemoveWO, and his object, registration and
        // bar row all go.
        peer.Dispose();
        Assert.True(h.StepUntil(() => !Character("Bob")));
        Assert.Null(NetworkObjectsManager.Instance.GetNetworkObject(bob));
        Assert.DoesNotContain("Bob|" + bob + "|", h.Type("show InGameBar"));
        Assert.Contains("[world] -> RemoveWO", h.Output.ToString());
    }

    [Fact]
    public void SkillsSizeTheTelegraphsAndEffectsShowAsIconsOrAsTheSelectionProgress()
    {
        using var h = InMatch("DM", out TcpClient peer, withPeer: true);
        string telegraphs = h.Type("show Telegraphs");
        // Each telegraph's range and width come from the character's skills, and all four start
        // inactive.
        Assert.Contains("AimTelegraph: inactive, range 2.5, width 5", telegraphs);
        Assert.Contains("AngleTelegraph: inactive, range 5, width 5", telegraphs);
        Assert.Contains("RectTelegraph: inactive, range 4, width 1.6", telegraphs);
        Assert.Contains("CircleTelegraph: inactive, range 4, width 5", telegraphs);

        // Bob (2 from Ann) hits Ann twice: Ann's debuff icon counts the hits, Bob's Fury fills his selection telegraph.
        Send(peer, "Attack");
        // A single hit shows the Wounded icon with an empty count text; the second hit makes it
        // "2".
        Assert.True(h.StepUntil(() => h.Type("show DebuffList").Contains("EffectIcon(Clone): active, sprite Wounded\n    EffectCount: active, text \"\"")));
        // One hit puts Bob's selection progress at 0.2, and the second puts it at 0.4.
        Assert.Contains(", selection 0.2", MapScene.Describe(Character("Bob").gameObject));
        h.Step(0.9f);
        Send(peer, "Attack");
        Assert.True(h.StepUntil(() => h.Type("show DebuffList").Contains("EffectCount: active, text \"2\"")));
        Assert.Contains(", selection 0.4", MapScene.Describe(Character("Bob").gameObject));
        // Two hits take Ann from 100 to 60, 20 each.
        Assert.Equal(60, Character("Ann").health);
        peer.Dispose();
    }

    [Fact]
    public void AnEffectCountOfZeroRemovesItsIcon()
    {
        using var h = InMatch("DM", out _);
        // A comEffects row starts with the world id, the effect name and the count; id 1 is Ann,
        // so Fury shows in her BuffList with count "3".
        ComEventSystem.comEffects = new ArrayList { 1, "Fury", 3, 5, 0 };
        Assert.True(h.StepUntil(() => h.Type("show BuffList").Contains("EffectIcon(Clone): active, sprite Fury\n    EffectCount: active, text \"3\"")));
        // The same effect with count 0 takes its icon out, leaving BuffList with no children.
        ComEventSystem.comEffects = new ArrayList { 1, "Fury", 0, 5, 0 };
        Assert.True(h.StepUntil(() => Harness.Find("BuffList").transform.childCount == 0));
        // Once the match is left, an effect on another player finds no manager to handle it.
        h.Type("click EndMatchButton");
        Assert.True(h.StepUntil(() => h.Active("PlayMenuButton")));
        // Record.Exception returns null when nothing is thrown, so an effect for id 2 after the
        // match is dropped quietly.
        Assert.Null(Record.Exception(() => ComEventSystem.comEffects = new ArrayList { 2, "Fury", 3, 5, 0 }));
    }

    [Fact]
    public void EachTelegraphOrdersItsTargetsByItsRule()
    {
        // There is no server here: MapScene builds the map, and a ComSkillListDTO is filled from
        // the asset name and four skills of four floats each.
        using var h = new Harness(withServer: false);
        MapScene.Build();
        var skills = new ComSkillListDTO();
        skills.Update(new ArrayList { "ninja_black_01", new ArrayList { 0f, 6f, 2.5f, 0f }, new ArrayList { 60f, 0f, 5f, 0f }, new ArrayList { 0f, 0f, 8f, 2f }, new ArrayList { 0f, 0f, 4f, 0f } });
        var manager = Harness.Find("Telegraphs").GetComponent<TelegraphManager>();
        manager.skillsBindings = skills;
        // t[0] to t[3] are the Aim, Angle, Rect and Circle telegraphs, in the order of the rules
        // below.
        SplatTelegraph[] t = manager.telegraphs;

        string Targets(SplatTelegraph telegraph, params (string name, float x, float z)[] at)
        {
            // Each named object goes on the enemy layer, with a collider, at (x, 0, z).
            var objects = at.Select(a => new GameObject(a.name) { layer = MapScene.EnemyLayer }).ToList();
            for (int i = 0; i < at.Length; i++)
            {
                objects[i].transform.position = new Vector3(at[i].x, 0, at[i].z);
                objects[i].AddComponent<Collider>();
            }
            var found = new Collider[8];
            // FindInRange fills at most 8 colliders and returns how many; the telegraph itself is
            // the comparer that orders them.
            int n = telegraph.FindInRange(found);
            Array.Sort(found, 0, n, telegraph);
            // Deactivating the objects keeps them out of later calls, which reuse names such as A
            // and B.
            objects.ForEach(o => o.SetActive(false));
            return string.Join(" ", found.Take(n).Select(c => c.name));
        }
        // Aim: nearest to the marker, area (6) along the direction; Angle (60 degrees: 30 each side, P is 45 off): within progress x
        // range nearest first, then by angle from the left; Rect: in the line, nearest to the caster; Circle: within range, nearest first.
        t[0].direction = new Vector2(1, 0);
        // Measured from the marker at (6, 0), E is 1 away, F 2 and G 2.5, while A at 5 is left
        // out.
        Assert.Equal("E F G", Targets(t[0], ("F", 4, 0), ("G", 8.5f, 0), ("E", 6, 1), ("A", 1, 0)));
        t[1].direction = new Vector2(0, 1);
        t[1].progress = 0.5f;
        // Range 5 at progress 0.5 gives 2.5, so I (1 away) and H (2 away) come first. J and K,
        // about 4.03 away and 29.7 degrees off, follow left before right. B behind and P at 45
        // degrees are out.
        Assert.Equal("I H J K", Targets(t[1], ("K", 2, 3.5f), ("H", 0, 2), ("J", -2, 3.5f), ("I", 0, 1), ("B", 0, -2), ("P", 3, 3)));
        t[2].direction = new Vector2(1, 0);
        // L, N and M are ordered by distance along x: 1, 3 and 6. O, 3 off the line, is out.
        Assert.Equal("L N M", Targets(t[2], ("M", 6, 0.5f), ("L", 1, 0), ("N", 3, 0.2f), ("O", 3, 3)));
        // Within range 4, A is at 1, C at 2 and B at 3, while D at 6 is out.
        Assert.Equal("A C B", Targets(t[3], ("B", 3, 0), ("D", 6, 0), ("A", 1, 0), ("C", 0, -2)));
    }
}
