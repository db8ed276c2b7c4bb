using System.Collections;

/// <summary>
/// Hands the AvatarShow message on to its receiver.
/// </summary>
public class comAvatarShow : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		ComEventSystem.comAvatarShow = data;
	}
}
