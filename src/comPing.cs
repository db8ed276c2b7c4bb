using System.Collections;

/// <summary>
/// Hands the Ping message on to its receiver.
/// </summary>
public class comPing : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		ComEventSystem.comPing = data;
	}
}
