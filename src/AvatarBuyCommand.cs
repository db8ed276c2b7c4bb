/*
 * Holds a reused two-slot payload for the AvatarBuy command: the character ID, then a price code.
 */
using System.Collections;
using UnityEngine;

public class AvatarBuyCommand : INetworkCommand
{
	private ArrayList arrayList;

	public NetworkCommandType commandType => NetworkCommandType.AvatarBuy;

	public void UpdateData(string characterID, Currency priceType)
	{
		arrayList[0] = characterID;
		// Gold maps to "C" and every other currency to "T".
		arrayList[1] = priceType == Currency.Gold ? "C" : "T";
		Logger.Log(arrayList[0], arrayList[1]);
	}

	public ArrayList ToArrayList()
	{
		return arrayList;
	}

	public AvatarBuyCommand()
	{
		// Both slots are added up front so UpdateData can assign by index.
		arrayList = new ArrayList();
		arrayList.Add("");
		arrayList.Add("");
	}
}
