/*
 * Wraps a single float in a reusable ArrayList sent as a Ping command; slot 0 holds -1 until
 * SetTime overwrites it, and ToArrayList returns that same list.
 */
using System.Collections;
using Talteno.Development.SDK.Connectors.Implementations;
using Talteno.Development.SDK.Implementations;

public class PingCommand : INetworkCommand
{
	private ArrayList arrayList;
	public PingCommand()
	{
		arrayList = new ArrayList()
		{
			-1f
		};
	}

	public void SetTime(float time)
	{
		arrayList[0] = time;
	}

	#region IPacket Implementations

	public NetworkCommandType commandType
	{
		get
		{
			return NetworkCommandType.Ping;
		}
	}
	#endregion

	#region INetworkCommand Implementations
	public ArrayList ToArrayList()
	{
		return arrayList;
	}
	#endregion
}
