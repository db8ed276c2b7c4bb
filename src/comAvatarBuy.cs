using System.Collections;

/// <summary>
/// Hands the AvatarBuy message on to its receiver.
/// </summary>
public class comAvatarBuy : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		ComEventSystem.comAvatarBuy = data;
	}
}
