using System.Collections;
using UnityToolbag;

/// <summary>
/// Shows the announcement [key, seconds] on the main thread.
/// </summary>
public class comAnnounce : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		Dispatcher.InvokeAsync(() => uiAnnounces.Set((string)data[0], System.Convert.ToSingle(data[1])));
	}
}
