/*
 * Holds a one-slot payload, the character ID, for AvatarSwitch; the constructor adds the slot so
 * UpdateData can assign index 0.
 */
using System.Collections;
using UnityEngine;

public class AvatarSwitchCommand : INetworkCommand
{
	private ArrayList arrayList;

	public NetworkCommandType commandType => NetworkCommandType.AvatarSwitch;

	public void UpdateData(string characterID)
	{
		arrayList[0] = characterID;
	}

	public ArrayList ToArrayList()
	{
		return arrayList;
	}

	public AvatarSwitchCommand()
	{
		arrayList = new ArrayList();
		arrayList.Add("");
	}
}
