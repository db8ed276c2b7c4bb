using System.Collections;

/// <summary>
/// Hands the woInfo message on to its receiver.
/// </summary>
public class comwoInfo : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		ComEventSystem.comWorldInfo = data;
	}
}
