using System.Collections;

/// <summary>
/// Hands the Respawn message on to its receiver.
/// </summary>
public class comRespawn : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		ComEventSystem.comRespawn = data;
	}
}
