using System.Collections;

/// <summary>
/// Hands the CoolDown message on to its receiver.
/// </summary>
public class comCoolDown : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		ComEventSystem.comCoolDown = data;
	}
}
