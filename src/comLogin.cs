using System.Collections;

/// <summary>
/// [true, ...] is a successful Login; [false, errorKey] an error with its translation key.
/// </summary>
public class comLogin : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		if ((bool)data[0])
			ComEventSystem.comLoginArrayList = data;
		else
			ComEventSystem.comLoginError = (string)data[1];
	}
}
