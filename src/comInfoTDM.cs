using System.Collections;
using UnityToolbag;

/// <summary>
/// Shows the team points [team1, team2] on the main thread.
/// </summary>
public class comInfoTDM : COM
{
	public override void Execute(uThoreClient uTC, ArrayList D)
	{
		Dispatcher.InvokeAsync(() => WorldCanvas.Instance.infoTDM.Set((int)D[0], (int)D[1]));
	}
}
