/*
 * Holds a one-slot payload, the character ID, for AvatarShow; both constructors add the slot
 * before UpdateData assigns index 0.
 */
using System.Collections;
using UnityEngine;

public class AvatarShowCommand : INetworkCommand
{
	private ArrayList arrayList;

	public NetworkCommandType commandType => NetworkCommandType.AvatarShow;

	public AvatarShowCommand()
	{
		arrayList = new ArrayList();
		arrayList.Add("");
	}

	public AvatarShowCommand(string characterID)
	{
		arrayList = new ArrayList();
		arrayList.Add("");
		UpdateData(characterID);
	}

	public void UpdateData(string characterID)
	{
		// Overwrites in place, so lists returned earlier by ToArrayList change too.
		arrayList[0] = characterID;
	}

	public ArrayList ToArrayList()
	{
		return arrayList;
	}
}
