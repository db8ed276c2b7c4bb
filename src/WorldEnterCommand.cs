/*
 * Carries credentials for a WorldEnter command and builds a fresh list of uid then token on each
 * ToArrayList call.
 */
using System.Collections;
using Talteno.Development.SDK.Connectors.Implementations;

public class WorldEnterCommand : INetworkCommand
{
	private CredentialsDTO _worldEnterCredentials;
	public CredentialsDTO worldEnterCredentials
	{
		get
		{
			return _worldEnterCredentials;
		}
		set
		{
			_worldEnterCredentials = value;
		}
	}

	public WorldEnterCommand(CredentialsDTO credentials)
	{
		worldEnterCredentials = credentials;
	}

	#region INetworkCommand Implementations
	public NetworkCommandType commandType
	{
		get
		{
			return NetworkCommandType.WorldEnter;
		}
	}

	public ArrayList ToArrayList()
	{
		ArrayList value = new ArrayList();
		// Because credentials are read here rather than in the constructor, changes made through
		// worldEnterCredentials before sending are included.
		value.Add(worldEnterCredentials.uid);
		value.Add(worldEnterCredentials.token);
		return value;
	}
	#endregion
}
