/*
 * Sends the Fighters command with a payload list that nothing in the class fills, so it stays
 * empty.
 */
using System.Collections;

public class AvatarsCommand : INetworkCommand
{
    private ArrayList arrayList = new ArrayList();

    public NetworkCommandType commandType => NetworkCommandType.Fighters;

    public ArrayList ToArrayList()
    {
        return arrayList;
    }
}
