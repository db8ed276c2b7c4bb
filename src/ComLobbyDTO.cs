/*
 * Handles a lobby message; Update ignores the payload and keeps no state.
 */
using System.Collections;

public class ComLobbyDTO : IComDTO
{
    public void Update(ArrayList arrayList)
    {
    }
}
