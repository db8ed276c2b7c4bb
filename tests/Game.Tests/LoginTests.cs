/*
 * Checks registration, login, remembered credentials and reconnection through Harness. Start waits
 * for the login window, optionally with a given prefs file or server state file. Register and
 * LogIn fill the inputs and click the buttons as a user would, and AddBob puts an account with
 * password "pw" on the server. Several tests wrap a server handler to count or capture the
 * requests that reach it.
 */
extern alias server;
using System;
using System.Collections;
using System.IO;
using server::GameServer;
using TMPro;
using Xunit;

public class LoginTests
{
    static string Text(string name) => Harness.Find(name).GetComponent<TMP_Text>().text;

    static string Input(string name) => Harness.Find(name).GetComponent<TMP_InputField>().text;

    static Harness Start(string prefsFile = null, string statePath = null)
    {
        var h = new Harness(prefsFile: prefsFile, statePath: statePath);
        Assert.True(h.StepUntil(() => h.Active("LoginWindow")));
        return h;
    }

    static void Register(Harness h, string email, string pass, string confirm)
    {
        // A window deactivates at the end of its 0.3 s fade-out, even if reopened meanwhile: wait as a user would.
        h.Step(0.4f);
        h.Type("click ShowRegisterButton");
        // GermanyDE being active shows that the register form is open.
        Assert.True(h.StepUntil(() => h.Active("GermanyDE") && !h.Active("LoginWindow")));
        h.Type("type NickInput Ab_1!");
        h.Type("type RegisterEmailInput " + email);
        h.Type("type RegisterPasswordInput " + pass);
        h.Type("type ConfirmPasswordInput " + confirm);
        h.Type("click GermanyDE");
        h.Type("click RegisterButton");
    }

    static Account AddBob(Harness h, string selected = "ninja_black_01") =>
        h.Server.Accounts.Add(new Account { Nick = "Bob", Email = "bob@x.y", Selected = selected }, "pw");

    static void LogIn(Harness h, string email, string pass)
    {
        h.Type("type EmailInput " + email);
        h.Type("type PasswordInput " + pass);
        h.Type("click LoginButton");
        Assert.True(h.Active("LoginLoading"));
    }

    [Fact]
    public void RegisterShowsOkThenOpensTheLoginWindowWithTheNewEmailAndPassword()
    {
        using var h = Start();
        Register(h, "new@x.y", "pw1", "pw1");
        // The nick field keeps "Ab1" of the typed "Ab_1!", because the underscore and exclamation
        // mark are not accepted.
        Assert.Equal("Ab1", Input("NickInput"));
        Assert.True(h.StepUntil(() => Text("RegisterAlarmText") == "OK"));
        Assert.True(h.StepUntil(() => h.Active("LoginWindow") && !h.Active("RegisterWindow")));
        Assert.Equal(("new@x.y", "pw1"), (Input("EmailInput"), Input("PasswordInput")));
        Account a = h.Server.Accounts.ByEmail("new@x.y");
        // Clicking GermanyDE gave the account country id 4.
        Assert.Equal(("Ab1", 4), (a.Nick, a.CountryId));
    }

    [Fact]
    public void MismatchedPasswordsShowTheErrorAndSendNothing()
    {
        using var h = Start();
        int sent = 0;
        var register = h.Server.Master.Handlers["Register"];
        // Wraps the server's Register handler to count requests while still passing each one on.
        h.Server.Master.Handlers["Register"] = (s, a) => { sent++; register(s, a); };
        Register(h, "new@x.y", "pw1", "pw2");
        h.Step(1);
        Assert.Equal(GameData.TranslateIT("ErrorPasswordsDoesNotMatch"), Text("RegisterAlarmText"));
        // No request reached the server, because mismatched passwords are caught in the client.
        Assert.Equal(0, sent);
    }

    [Fact]
    public void ADuplicateEmailShowsTheServersTranslatedError()
    {
        using var h = Start();
        AddBob(h);
        Register(h, "bob@x.y", "pw1", "pw1");
        string error = GameData.TranslateIT("ErrorEmailAlreadyUsed");
        // Makes sure the key translates to a text of its own, so the check below compares against
        // a real message.
        Assert.NotEqual("ErrorEmailAlreadyUsed", error);
        Assert.True(h.StepUntil(() => Text("RegisterAlarmText") == error));
    }

    [Fact]
    public void EmailLoginClosesThePopupKeepsTheReplyAndStartsTheAssets()
    {
        using var h = Start();
        Account a = AddBob(h, "wrestler_blue_01");
        LogIn(h, "bob@x.y", "pw");
        Assert.True(h.StepUntil(() => !h.Active("LoginPopup")));
        CredentialsDTO c = GameData.credentialsData.credentials;
        // The stored credentials match the server account's uid, nick and issued token.
        Assert.Equal((a.Uid, "Bob", h.Server.Accounts.Token(a)), (c.uid, c.nick, c.token));
        Assert.Equal("wrestler_blue_01", GameData.characterData.selectedCharacter.id);
        Assert.True(GameManager.Inited);
        Assert.NotNull(Harness.Find("ContentManager"));
    }

    [Fact]
    public void AWrongPasswordShowsTheTranslatedErrorAndHidesTheLoading()
    {
        using var h = Start();
        AddBob(h);
        LogIn(h, "bob@x.y", "nope");
        string error = GameData.TranslateIT("ErrorPasswordDoesntMatch");
        Assert.NotEqual("ErrorPasswordDoesntMatch", error);
        Assert.True(h.StepUntil(() => Text("LoginAlarmText") == error));
        Assert.False(h.Active("LoginLoading"));
        Assert.True(h.Active("LoginWindow"));
    }

    [Fact]
    public void TheNextStartWithTheSamePrefsFillsTheRememberedEmailAndPassword()
    {
        // A fresh temp file for each run, so no earlier prefs are read.
        string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        using (var h = Start(prefs))
        {
            AddBob(h);
            LogIn(h, "bob@x.y", "pw");
            Assert.True(h.StepUntil(() => !h.Active("LoginPopup")));
        }
        // The first harness is disposed before this one starts. This one reads the same file and
        // finds the email and password filled in.
        using (var h = Start(prefs))
            Assert.Equal(("bob@x.y", "pw"), (Input("EmailInput"), Input("PasswordInput")));
    }

    [Fact]
    public void WithKeepMeLoggedInOffALoginSavesNoPassword()
    {
        string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        // Uses the prefs store's JSON shape, with KeepMeLoggedIn saved as int 0 before the game
        // starts.
        File.WriteAllText(prefs, "{\"ints\":{\"KeepMeLoggedIn\":0}}");
        using var h = Start(prefs);
        AddBob(h);
        LogIn(h, "bob@x.y", "pw");
        Assert.True(h.StepUntil(() => !h.Active("LoginPopup")));
        // The restored password is empty, because none was saved.
        Assert.Equal("", GameData.credentialsData.RestoreCredentials().pass);
    }

    [Fact]
    public void AfterAServerRestartTheRetryButtonLogsInAgainByToken()
    {
        // The state file lets the restarted server below find Bob's account and the issued token.
        string state = Path.Combine(Path.GetTempPath(), "state-" + Guid.NewGuid() + ".json");
        using var h = Start(statePath: state);
        AddBob(h);
        int logins = 0;
        ComEventSystem.OnLoginSuccess += d => logins++;
        LogIn(h, "bob@x.y", "pw");
        Assert.True(h.StepUntil(() => logins == 1));
        string token = GameData.credentialsData.credentials.token;

        h.Server.Stop();
        Assert.True(h.StepUntil(() => h.Active("NoConnectionPopup")));
        h.Server = new Server(h.Settings.MasterPort, int.Parse(h.Settings.Http.Split(':')[2]), null, state);
        ArrayList request = null;
        var login = h.Server.Master.Handlers["Login"];
        // Captures the login request the server receives while still handling it.
        h.Server.Master.Handlers["Login"] = (s, a) => { request = a; login(s, a); };
        // Started only after the handler is wrapped, so the retried login is captured.
        h.Server.Start();
        h.Type("click RetryButton");
        Assert.True(h.StepUntil(() => logins == 2));
        // Items 1 and 2 of the request show that the retry logs in with the kind "Token" and the
        // token from the first login, not with the password.
        Assert.Equal(new ArrayList { "Token", token }, request.GetRange(1, 2));
        Assert.False(h.Active("NoConnectionPopup"));
    }
}
