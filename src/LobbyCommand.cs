/*
 * Builds a Lobby payload of [add flag, game type].
 */
using System.Collections;
using UnityEngine;

public class LobbyCommand : INetworkCommand
{
    private bool _Add = true;
    private string _GameType = "";

	/// <summary>
	/// Leaves _Add true, so new LobbyCommand("x") yields [true, "x"].
	/// </summary>
	public LobbyCommand(string GameType)
	{
		_GameType = GameType;
    }
    /// <summary>
    /// Leaves the game type empty, so new LobbyCommand(false) yields [false, ""].
    /// </summary>
    public LobbyCommand(bool add)
	{
		_Add = add;
	}


	public NetworkCommandType commandType => NetworkCommandType.Lobby;

    public ArrayList ToArrayList()
    {
        ArrayList list = new ArrayList();
        list.Add(_Add);
        list.Add(_GameType);
        return list;
    }
}
