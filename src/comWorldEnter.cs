using System.Collections;

/// <summary>
/// Hands the WorldEnter message on to its receiver.
/// </summary>
public class comWorldEnter : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		ComEventSystem.comWorldEnterArrayList = data;
	}
}
