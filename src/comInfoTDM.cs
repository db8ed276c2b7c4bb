using System.Collections;
using UnityToolbag;

/// <summary>
/// Shows the team points [team1, team2] on the main thread.
/// </summary>
public class comInfoTDM : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		Dispatcher.InvokeAsync(() => WorldCanvas.Instance.infoTDM.Set((int)data[0], (int)data[1]));
	}
}
