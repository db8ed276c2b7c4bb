using System.Collections;

/// <summary>
/// [true, ...] is a successful Register; [false, errorKey] an error with its translation key.
/// </summary>
public class comRegister : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		if ((bool)data[0])
			ComEventSystem.comRegisterArrayList = data;
		else
			ComEventSystem.comRegisterError = (string)data[1];
	}
}
