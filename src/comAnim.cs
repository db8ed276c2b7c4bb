using System.Collections;

/// <summary>
/// Hands the Anim message on to its receiver.
/// </summary>
public class comAnim : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		ComEventSystem.comAnimation = data;
	}
}
