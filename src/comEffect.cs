using System.Collections;

/// <summary>
/// Hands the Effect message on to its receiver.
/// </summary>
public class comEffect : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		ComEventSystem.comEffects = data;
	}
}
