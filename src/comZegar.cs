using System.Collections;
using UnityToolbag;

/// <summary>
/// Hands the match clock [status, ms] on to Zegar on the main thread.
/// </summary>
public class comZegar : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		Dispatcher.InvokeAsync(() => Zegar.SetFromCom(data));
	}
}
