using System.Collections;

/// <summary>
/// Hands the ProfileHistory message on to its receiver.
/// </summary>
public class comProfileHistory : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		winProfileHistory.SetFromCom(data);
	}
}
