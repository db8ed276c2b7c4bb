using System.Collections;

/// <summary>
/// [true, ...] is a successful Register; [false, errorKey] an error with its translation key.
/// </summary>
public class comRegister : COM
{
	public override void Execute(uThoreClient uTC, ArrayList D)
	{
		if ((bool)D[0])
			ComEventSystem.comRegisterArrayList = D;
		else
			ComEventSystem.comRegisterError = (string)D[1];
	}
}
