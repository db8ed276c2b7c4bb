/*
 * Wraps one uThoreClient for a given ServerType and turns its untyped events into actions that
 * carry that server type. Connect stores the address so Reconnect can reuse it. SendCommand sends
 * a command as its type name plus an argument list. A send that throws raises OnSeverDied and then
 * goes down the error path.
 */
using System;

public class ClientProxy
{
    public Action<ServerType> OnConnected;
    public Action<ServerType> OnConnectionError;
    public Action<ServerType> OnDisconnected;
    public Action<ServerType> OnError;
    public Action<ServerType> OnSeverDied;

    /// <summary>
    /// Reads live from the client rather than being tracked from the events.
    /// </summary>
    public bool connected => _client.isConnected;
    public ServerType serverType { get; private set; }
    public string server;
    public int port;
    private uThoreClient _client;

    public uThoreClient uTC => _client;

    public void Connect(string server, int port)
    {
        this.server = server;
        this.port = port;
        _client.Connect(server, port);
    }

    public void Disconnect()
    {
        _client.Disconnect();
    }

    public void Reconnect()
    {
        Logger.Log("reconnecting");
        // Uses the address saved by the last Connect; before any Connect, server is null and port
        // is 0.
        _client.Connect(server, port);
    }

    public ClientProxy(ServerType serverType)
    {
        this.serverType = serverType;
        _client = new uThoreClient(2);
        _client.type = serverType;
        _client.Connected += new System.EventHandler(ClientConnected);
        _client.ConnectionError += new System.EventHandler(ClientConnectionError);
        _client.Disconnected += new System.EventHandler(ClientDisconnected);
        _client.Error += new System.EventHandler(ClientError);
    }

    ~ClientProxy()
    {
        if (_client != null)
        {
            Disconnect();

            // Unsubscribing with fresh delegates works because delegates compare equal by target
            // and method.
            _client.Connected -= new System.EventHandler(ClientConnected);
            _client.ConnectionError -= new System.EventHandler(ClientConnectionError);
            _client.Disconnected -= new System.EventHandler(ClientDisconnected);
            _client.Error -= new System.EventHandler(ClientError);
        }

        OnConnected = null;
        OnConnectionError = null;
        OnDisconnected = null;
        OnError = null;
        OnSeverDied = null;
    }

    void ClientConnected(object sender, System.EventArgs e)
    {
        Logger.Log("Client Connected" + _client.isConnected.ToString());
        OnConnected?.Invoke(serverType);
    }
    void ClientConnectionError(object sender, System.EventArgs e)
    {
        Logger.Log("Client ConnectionError");
        OnConnectionError?.Invoke(serverType);
    }
    void ClientDisconnected(object sender, System.EventArgs e)
    {
        OnDisconnected?.Invoke(serverType);
    }
    void ClientError(object sender, System.EventArgs e)
    {
        Logger.Log("Client Error");
        OnError?.Invoke(serverType);
    }
    public void SendCommand(INetworkCommand networkCommand)
    {
        try
        {
            // The enum member name, such as "Login", becomes the command name that is sent.
            _client.Send(networkCommand.commandType.ToString(), networkCommand.ToArrayList());
        }
        catch (Exception)
        {
            OnSeverDied?.Invoke(serverType);
            // Passing null args reuses the client-error handler, which logs and raises OnError, so
            // listeners see OnSeverDied and then OnError.
            ClientError(this, null);
        }
    }
}
