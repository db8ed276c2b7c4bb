using System.Collections;
using UnityToolbag;

/// <summary>
/// Shows the announcement [key, seconds] on the main thread.
/// </summary>
public class comAnnounce : COM
{
	public override void Execute(uThoreClient uTC, ArrayList D)
	{
		Dispatcher.InvokeAsync(() => uiAnnounces.Set((string)D[0], System.Convert.ToSingle(D[1])));
	}
}
