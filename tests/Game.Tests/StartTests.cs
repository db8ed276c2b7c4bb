/*
 * Tests client startup: connecting to the master, loading init data and reaching the login window,
 * including when the server is slow or absent. The last test bypasses the harness server and
 * writes raw bytes over TCP to uThoreClient, to check how frames are put back together.
 */
extern alias server;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

public class StartTests
{
    [Fact]
    public void ConnectsReceivesInitLoadsTheTranslationAndOpensTheLoginPopup()
    {
        using var h = new Harness();
        Assert.True(h.StepUntil(() => h.Active("LoginWindow")));
        // The country list, translations and character names are loaded before the login window
        // opens.
        Assert.Equal(6, GameData.countryData.availableCountries.Count);
        // Looking up a key returns something other than the key itself, which shows that the
        // translation loaded.
        Assert.NotEqual("ErrorPasswordsDoesNotMatch", GameData.TranslateIT("ErrorPasswordsDoesNotMatch"));
        Assert.Contains("ninja", GameData.characterData.GetCharacterNames());
        Assert.Contains("EmailInput: active", h.Type("show LoginWindow"));
    }

    [Fact]
    public void ASlowAvatarsReplyIsAwaitedBeforeTheLoginPopupOpens()
    {
        using var h = new Harness();
        var fighters = h.Server.Master.Handlers["Fighters"];
        // Delays the Fighters reply by one second; the character names must still be present once
        // the login window shows.
        h.Server.Master.Handlers["Fighters"] = (s, a) => { Thread.Sleep(1000); fighters(s, a); };
        Assert.True(h.StepUntil(() => h.Active("LoginWindow")));
        Assert.Contains("ninja", GameData.characterData.GetCharacterNames());
    }

    [Fact]
    public void WithoutServerShowsTheNoConnectionPopupAndItsButtonConnectsOnceTheServerIsUp()
    {
        using var h = new Harness(withServer: false);
        Assert.True(h.StepUntil(() => h.Active("NoConnectionPopup")));
        h.Server = new server::GameServer.Server(h.Settings.MasterPort, int.Parse(h.Settings.Http.Split(':')[2]), null, null);
        h.Server.Start();
        h.Type("click RetryButton");
        Assert.True(h.StepUntil(() => h.Active("LoginWindow")));
        Assert.False(h.Active("NoConnectionPopup"));
    }

    [Fact]
    public void FramesSplitAcrossReadsOrJoinedInOneReachTheirReceiversWhole()
    {
        using var h = new Harness(withServer: false);
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var received = new ArrayList();
        ComEventSystem.OnPing += p => received.Add(p.fileTime);
        var client = new uThoreClient(2);
        client.Connected += (s, e) => { };
        client.Disconnected += (s, e) => { };
        client.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        using var socket = listener.AcceptTcpClient();
        var stream = socket.GetStream();
        // Frame builds the bytes of a Ping message carrying t, which OnPing reports as fileTime.
        byte[] Frame(long t) => new GE("Ping", new ArrayList { 0, t }).BB;

        byte[] first = Frame(111);
        // The first 7 bytes are sent alone, with a pause so they arrive as a separate read, and
        // the rest of the frame follows.
        stream.Write(first, 0, 7);
        stream.Flush();
        Thread.Sleep(200);
        stream.Write(first, 7, first.Length - 7);
        // Two whole frames in one write test frames that arrive joined in one read.
        stream.Write([.. Frame(222), .. Frame(333)]);

        Assert.True(h.StepUntil(() => received.Count == 3));
        // Two workers share the queue, so the order of arrival is not kept.
        received.Sort();
        // fileTime values are longs, so the expected list holds long literals.
        Assert.Equal(new ArrayList { 111L, 222L, 333L }, received);
        listener.Stop();
    }
}
