using System.Collections;
using UnityToolbag;

/// <summary>
/// Hands the EndGameTDM message on to its receiver.
/// </summary>
public class comEndGameTDM : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		Dispatcher.InvokeAsync(() => WorldCanvas.Instance.endGameTDM.SetFromCom(data));
	}
}
