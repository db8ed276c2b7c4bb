using System.Collections;

/// <summary>
/// Hands the Fighters message on to its receiver.
/// </summary>
public class comFighters : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		ComEventSystem.comFighters = data;
	}
}
