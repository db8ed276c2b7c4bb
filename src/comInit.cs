using System.Collections;

/// <summary>
/// Hands the Init message on to its receiver.
/// </summary>
public class comInit : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		ComEventSystem.comInitArrayList = data;
	}
}
