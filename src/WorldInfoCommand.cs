/*
 * Sends the public wid field as a woInfo command, reusing one single-slot ArrayList.
 */
using System.Collections;
using Talteno.Development.SDK.Connectors.Implementations;
public class WorldInfoCommand : INetworkCommand
{
	public int wid;
	private ArrayList _arrayList;
	public WorldInfoCommand()
	{
        _arrayList = new ArrayList(1);
        _arrayList.Add(-1);
    }
    #region INetworkCommand Implementations

    public NetworkCommandType commandType
    {
        get
        {
            return NetworkCommandType.woInfo;
        }
    }

    public ArrayList ToArrayList()
    {
        // wid is copied into slot 0 on every call, so the constructor's -1 never leaves this
        // method.
        _arrayList[0] = wid;
        return _arrayList;
    }

    #endregion
}
