/*
 * Checks the lobby flow through Harness. It covers the first login fetching each asset bundle
 * behind a loading popup and a later login fetching none, and a missing bundle halting the load.
 * It also covers the lobby character's model and walking, currency texts, avatar data, switching
 * and buying through Master commands, and the logout prompt. LogIn, Buy and Switch act as the
 * client would, and Count reads how often a text appears in the harness output, where asset
 * requests are logged.
 */
extern alias server;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using AreaUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Account = server::GameServer.Account;

public class LobbyTests
{
    /// <summary>An account (1000 cash, 50 tokens) logging in; lobby waits for the hideout.</summary>
    static Account LogIn(Harness h, bool lobby = true) =>
        h.LogIn(new Account { Nick = "Lea", Email = "lea@x.io", Cash = 1000, Tokens = 50, Selected = "ninja_black_01" }, hideout: lobby);

    /// <summary>
    /// Regex.Escape makes the text match literally, so slashes, dots and spaces count as
    /// themselves.
    /// </summary>
    static int Count(Harness h, string s) => Regex.Matches(h.Output.ToString(), Regex.Escape(s)).Count;

    [Fact]
    public void FirstLoginLoadsEachBundleBehindTheLoadingPopupThenTheHideoutAndALaterLoginLoadsNoBundles()
    {
        using var h = new Harness();
        LogIn(h, lobby: false);
        var shown = new List<string>();
        Assert.True(h.StepUntil(() =>
        {
            // Samples the popup's asset name and slider on every step while the popup shows; the
            // loop ends once InitCanvas goes away.
            if (h.Active("LoadingPopup")) shown.Add(h.Type("show LoadingAssetName").Trim() + " " + h.Type("show LoadingSlider").Trim());
            return !h.Active("InitCanvas");
        }));
        // av_wrestler is the third of the five bundles listed below and arena01 the fifth,
        // matching slider values of 3/5 = 0.6 and 5/5 = 1.
        Assert.Contains("LoadingAssetName: active, text \"av_wrestler\" LoadingSlider: active, value 0.6", shown);
        Assert.Contains("LoadingAssetName: active, text \"arena01\" LoadingSlider: active, value 1", shown);
        // Each name is the text between the first pair of quotes. Distinct keeps first-seen order,
        // so this also checks the loading order.
        Assert.Equal(new[] { "animation", "av_ninja", "av_wrestler", "hideout01", "arena01" },
            shown.Select(s => s.Split('"')[1]).Distinct());
        Assert.Equal("hideout01", SceneManager.GetActiveScene().name);
        Assert.True(h.Active("LobbyCanvas"));
        // The trailing space limits the count to requests for av_ninja itself, not for a longer
        // name that starts with it.
        Assert.Equal(1, Count(h, "GET /AssetBundles/av_ninja "));

        h.Type("click LogoutButton");
        h.Type("click YesButton");
        h.Type("click LoginButton");
        Assert.True(h.StepUntil(() => h.Active("LobbyCanvas") && !h.Active("InitCanvas")));
        // Still one request after logging out and in again, so the second login fetches no bundle.
        Assert.Equal(1, Count(h, "GET /AssetBundles/av_ninja "));
    }

    [Fact]
    public void ABundleTheServerLacksIsLoggedAndTheLoadingStaysOnIt()
    {
        using var h = new Harness();
        var route = h.Server.Http.Routes["AssetBundles"];
        // Answers 404 for av_wrestler only and passes every other bundle path to the original
        // route.
        h.Server.Http.Routes["AssetBundles"] = r => r.Path.Last() == "av_wrestler" ? (404, "text/plain", Encoding.UTF8.GetBytes("no such bundle")) : route(r);
        LogIn(h, lobby: false);
        Assert.True(h.StepUntil(() => h.Output.ToString().Contains("/AssetBundles/av_wrestler failed: Response status code does not indicate success: 404")));
        // One more second shows that the loading has not moved past the failed bundle.
        h.Step(1);
        Assert.Contains("text \"av_wrestler\"", h.Type("show LoadingAssetName"));
        Assert.True(h.Active("InitCanvas"));
        Assert.False(h.Active("LobbyCanvas"));
    }

    [Fact]
    public void TheLobbyCharacterIsTheSelectedModelAndWalksWithTheAxisUnlessAViewIsOpen()
    {
        using var h = new Harness();
        LogIn(h);
        Transform character = Harness.Find("LobbyCharacter").transform;
        // The model is added as the character's only child some steps after the hideout opens.
        Assert.True(h.StepUntil(() => character.childCount == 1));
        GameObject model = character.GetChild(0).gameObject;
        Assert.Equal("ninja_black_01(Clone)", model.name);
        Assert.NotNull(model.GetComponent<FootSteps>());
        Assert.Contains("played OpenMenu", h.Type("show SfxGUI"));

        // Forward axis input. Half a second of it takes the character past z = 1 and drives the
        // Animator's motion parameter above 1.
        h.Type("axis 0 1");
        h.Step(0.5f);
        Assert.True(character.position.z > 1);
        Assert.True(model.GetComponent<Animator>().GetFloat(AnimationParamsID.motion) > 1);
        // With a view open, the same held axis must leave the character where it is.
        LobbyUIViews.Instance.views[0].Open(true);
        Vector3 at = character.position;
        h.Step(0.3f);
        Assert.Equal(at, character.position);
    }

    static void Send(INetworkCommand command) => NetworkClientManager.Instance.SendCommandServer(ServerType.Master, command);

    static void Buy(string id, Currency currency)
    {
        var buy = new AvatarBuyCommand();
        buy.UpdateData(id, currency);
        Send(buy);
    }

    static void Switch(string id)
    {
        var command = new AvatarSwitchCommand();
        command.UpdateData(id);
        Send(command);
    }

    [Fact]
    public void EveryCurrencyComponentShowsItsCurrencyAfterLoginAndAfterAChange()
    {
        using var h = new Harness();
        LogIn(h);
        Assert.True(h.StepUntil(() => h.Type("show CashText").Contains("CashText: active, text \"1000\"")));
        Assert.Contains("TokensText: active, text \"50\"", h.Type("show TokensText"));
        Buy("wrestler_gold_01", Currency.Token);
        // The balance drops from 50 to 10 tokens, so this model cost 40 tokens; cash stays at
        // 1000.
        Assert.True(h.StepUntil(() => h.Type("show TokensText").Contains("\"10\"")));
        Assert.Contains("\"1000\"", h.Type("show CashText"));
    }

    [Fact]
    public void AvatarDataComesFromTheServerAndAnAcceptedSwitchLoadsTheNewModel()
    {
        using var h = new Harness();
        // Ownership is added to the server's account after login, so the client can only show it
        // by getting its data from the server.
        LogIn(h).Owned.Add("wrestler_blue_01");
        Assert.Equal(new[] { "ninja", "wrestler" }, GameData.characterData.GetCharacterNames());
        AvatarData ninja = null;
        CharacterDTO shown = default;
        GameData.characterData.RequestAvatar((a, c) => (ninja, shown) = (a, c), "ninja");
        Assert.True(h.StepUntil(() => ninja != null));
        Assert.Equal("ninja_black_01", shown.id);
        Assert.Equal(CharacterDTO.CharacterStatus.Owned, shown.charatcerStatus);
        CharacterDTO black02 = ninja.GetVariationByID("ninja_black_02");
        Assert.Equal(CharacterDTO.CharacterStatus.ToBuy, black02.charatcerStatus);
        Assert.Equal((500, Currency.Cash), (black02.prices.Single().amount, black02.prices.Single().currency));
        List<AvatarData> all = null;
        GameData.characterData.RequestAllAvatars(l => all = l);
        Assert.True(h.StepUntil(() => all != null));
        Assert.Equal(CharacterDTO.CharacterStatus.Owned, all[1].GetVariationByID("wrestler_blue_01").charatcerStatus);

        // The hideout entered again (as after a match): only the new lobby character loads the switched model.
        SceneManager.LoadScene(HideoutScene.Name);
        h.Step(0.2f);
        Switch("wrestler_blue_01");
        Transform character = Harness.Find("LobbyCharacter").transform;
        // The new model appears as the lobby character's only child once the server accepts the
        // switch.
        Assert.True(h.StepUntil(() => character.childCount == 1 && character.GetChild(0).name == "wrestler_blue_01(Clone)"));
        h.Step(0.2f);
        // Exactly one instance exists, so the character from before the reload did not also load
        // the switched model.
        Assert.Single(Host.Objects, o => o.name == "wrestler_blue_01(Clone)");
        Assert.Equal("wrestler_blue_01", GameData.characterData.selectedCharacter.id);
    }

    [Fact]
    public void ASwitchToACharacterNotOwnedIsRefused()
    {
        using var h = new Harness();
        LogIn(h);
        bool failed = false;
        GameData.characterData.OnSelectedCharacterFail += () => failed = true;
        Switch("ninja_black_02");
        Assert.True(h.StepUntil(() => failed));
        Assert.Equal("ninja_black_01", GameData.characterData.selectedCharacter.id);
    }

    [Fact]
    public void ABuyAtTheCashPriceDeductsItAndOneCostingMoreThanTheBalanceIsRefused()
    {
        using var h = new Harness();
        LogIn(h);
        var replies = new List<ComAvatarBuyDTO>();
        ComEventSystem.OnAvatarBuy += r => replies.Add(r);
        Buy("ninja_black_02", Currency.Cash);
        Assert.True(h.StepUntil(() => replies.Count == 1));
        Buy("wrestler_blue_01", Currency.Cash);
        Assert.True(h.StepUntil(() => replies.Count == 2));
        // The first buy, at 500 cash, is accepted and leaves 500. The second is refused, and the
        // balance stays at 500.
        Assert.Equal(new[] { ("ninja_black_02", true), ("wrestler_blue_01", false) }, replies.Select(r => (r.id, r.status)));
        Assert.Contains("CashText: active, text \"500\"", h.Type("show CashText"));
    }

    [Fact]
    public void LogoutAsksAndYesShowsTheLoginPopupAndHidesTheLobbyWhileNoChangesNothing()
    {
        using var h = new Harness();
        LogIn(h);
        h.Type("click LogoutButton");
        Assert.Contains("YesNoText: active, text \"Do you want to log out?\"", h.Type("show YesNoText"));
        h.Type("click NoButton");
        // Half a second outlasts the 0.3 s fade-out, so any window that was closing would be
        // inactive by now.
        h.Step(0.5f);
        Assert.True(h.Active("LobbyCanvas"));
        Assert.False(h.Active("InitCanvas") || h.Active("LoginWindow") || h.Active("YesNoPopup"));

        h.Type("click LogoutButton");
        h.Type("click YesButton");
        // Yes ends the session and brings back the login window inside InitCanvas.
        Assert.True(h.StepUntil(() => h.Active("LoginWindow")));
        Assert.True(h.Active("InitCanvas"));
        Assert.False(h.Active("LobbyCanvas"));
    }
}
