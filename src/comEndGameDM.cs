using System.Collections;
using UnityToolbag;

/// <summary>
/// Hands the EndGameDM message on to its receiver.
/// </summary>
public class comEndGameDM : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		Dispatcher.InvokeAsync(() => WorldCanvas.Instance.endGameDM.SetFromCom(data));
	}
}
