using System.Collections;

/// <summary>
/// Hands the Skills message on to its receiver.
/// </summary>
public class comSkills : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		ComEventSystem.comSkillsInit = data;
	}
}
