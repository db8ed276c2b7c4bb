using System.Collections;

/// <summary>
/// [true, ...] is a successful Login; [false, errorKey] an error with its translation key.
/// </summary>
public class comLogin : COM
{
	public override void Execute(uThoreClient uTC, ArrayList D)
	{
		if ((bool)D[0])
			ComEventSystem.comLoginArrayList = D;
		else
			ComEventSystem.comLoginError = (string)D[1];
	}
}
