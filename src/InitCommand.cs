/*
 * Sends Init with no arguments; each ToArrayList call returns a new empty list.
 */
using System.Collections;

public class InitCommand : INetworkCommand
{
    public NetworkCommandType commandType => NetworkCommandType.Init;

    public ArrayList ToArrayList()
    {
        return new ArrayList();
    }
}
