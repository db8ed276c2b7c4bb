using System.Collections;

/// <summary>
/// Hands the ProfileStats message on to its receiver.
/// </summary>
public class comProfileStats : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		winProfileStats.SetFromCom(data);
	}
}
