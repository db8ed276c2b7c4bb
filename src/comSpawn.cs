using System.Collections;

/// <summary>
/// Hands the Spawn message on to its receiver.
/// </summary>
public class comSpawn : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		ComEventSystem.comSpawn = data;
	}
}
