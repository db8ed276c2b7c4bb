using System.Collections;

/// <summary>
/// Hands the Attack message on to its receiver.
/// </summary>
public class comAttack : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		ComEventSystem.comAttack = data;
	}
}
