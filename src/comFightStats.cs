using System.Collections;
using UnityToolbag;

/// <summary>
/// Hands the FightStats message on to its receiver.
/// </summary>
public class comFightStats : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		Dispatcher.InvokeAsync(() => WorldCanvas.Instance.FightStats.SetFromArray(data));
	}
}
