/*
 * Singleton that owns one ClientProxy per ServerType value, created on first read of servers, and
 * re-raises each proxy's connection, error and death events through its own Action fields.
 * ConnectToServer raises OnServerConnecting, swaps in the caller's connect callback and starts the
 * connection, while SendCommandServer only passes commands to a connected proxy. Ping replies
 * arrive through ComEventSystem.OnPing and are stored per server in milliseconds, then reported
 * through OnPingChange.
 */
using System;
using System.Collections.Generic;
using Talteno.Development.SDK.Connectors.Implementations;
using Talteno.Extensions;

public class NetworkClientManager : Singleton<NetworkClientManager>
{
	public Action<ServerType> OnServerConnecting;

	public Action<ServerType> OnServerConnected;
	public Action<ServerType> OnServerConnectionError;
	public Action<ServerType> OnServerDiconnected;

	public Action<ServerType> OnServerError;
	public Action<ServerType> OnServerDied;

	public Action<ServerType, int> OnPingChange;

	private Dictionary<ServerType, ClientProxy> _servers;
	private Dictionary<ServerType, int> _pings;
	private Dictionary<ServerType, Action<ServerType>> _connectedCallbacks = new Dictionary<ServerType, Action<ServerType>>();
	public Dictionary<ServerType, ClientProxy> servers
	{
		get
		{
			// Builds one proxy and a zero ping entry per enum value; _pings is created only here,
			// so servers must be read before OnPing or GetPing run.
			if (_servers == null)
			{
				ServerType[] serverTypes = EnumExtensions.AllValues<ServerType>();
				_servers = new Dictionary<ServerType, ClientProxy>(serverTypes.Length);
				_pings = new Dictionary<ServerType, int>();
				for (int i = 0; i < serverTypes.Length; i++)
				{
					ClientProxy clientProxy = new ClientProxy(serverTypes[i]);
					clientProxy.OnConnected += (ServerType serverType) =>
					{
						OnServerConnected?.Invoke(serverType);
					};
					clientProxy.OnConnectionError += (ServerType serverType) =>
					{
						OnServerConnectionError?.Invoke(serverType);
					};
					clientProxy.OnDisconnected += (ServerType serverType) =>
					{
						OnServerDiconnected?.Invoke(serverType);
					};
					clientProxy.OnError += (ServerType serverType) =>
					{
						OnServerError?.Invoke(serverType);
					};
					clientProxy.OnSeverDied += (ServerType serverType) =>
					{
						OnServerDied?.Invoke(serverType);
					};
					_servers.Add(serverTypes[i], clientProxy);
					_pings.Add(serverTypes[i], 0);
				}
			}
			return _servers;
		}
	}

	private void Start()
	{
		ComEventSystem.OnPing += OnPing;
	}

	private void OnPing(ComPingDTO comPing)
	{
		DateTime now = DateTime.Now;
		// The DTO carries a Windows file time; if it lies 250.7 ms before DateTime.Now, ms becomes
		// 250 because the int cast truncates.
		DateTime previus = DateTime.FromFileTime(comPing.fileTime);
		int ms = (int)(now - previus).TotalMilliseconds;
		_pings[comPing.serverType] = ms;
		OnPingChange?.Invoke(comPing.serverType, ms);
	}

	public float GetPing(ServerType type)
	{
		// Returns the stored int as a float, which stays 0 until the first ping reply for that
		// server.
		return _pings[type];
	}

	public void ConnectToServer(ServerType serverType, ServerSettings serverSettings, Action<ServerType> OnConnectedCallback)
	{
		OnServerConnecting?.Invoke(serverType);
		Logger.Log("Connecting to ", serverType, serverSettings, "OnConnectedCallback is null: ", OnConnectedCallback == null);
		// The callback of the previous call for this server type is replaced rather than added; the
		// forwarding to OnServerConnected and other subscribers stay.
		if (_connectedCallbacks.TryGetValue(serverType, out Action<ServerType> previous))
		{
			servers[serverType].OnConnected -= previous;
		}
		_connectedCallbacks[serverType] = OnConnectedCallback;
		servers[serverType].OnConnected += OnConnectedCallback;
		servers[serverType].Connect(serverSettings.Host, serverSettings.Port);
	}

	public void SendCommandServer(ServerType serverType, INetworkCommand command)
	{
		// Commands sent while the proxy is not connected are dropped without an error or a queue.
		if (servers[serverType] != null && servers[serverType].connected)
		{
			servers[serverType].SendCommand(command);
		}
	}

	public void Logout()
	{
	}

	public override void OnDestroy()
	{
		// Only the Master and World proxies are disconnected here.
		servers[ServerType.Master].Disconnect();
		servers[ServerType.World].Disconnect();
		base.OnDestroy();
	}
}
