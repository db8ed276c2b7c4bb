using System.Collections;

/// <summary>
/// Hands the ProfileRanking message on to its receiver.
/// </summary>
public class comProfileRanking : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		winProfileRanking.SetFromCom(data);
	}
}
