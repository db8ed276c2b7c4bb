using System.Collections;

/// <summary>
/// Hands the AvatarSwitch message on to its receiver.
/// </summary>
public class comAvatarSwitch : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		ComEventSystem.comAvatarSwitch = data;
	}
}
