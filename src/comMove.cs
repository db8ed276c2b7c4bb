using System.Collections;

/// <summary>
/// Hands the Move message on to its receiver.
/// </summary>
public class comMove : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		ComEventSystem.comMove = data;
	}
}
