using System.Collections;

/// <summary>
/// Hands the RemoveWO message on to its receiver.
/// </summary>
public class comRemoveWO : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		ComEventSystem.comRemoveObject = data;
	}
}
