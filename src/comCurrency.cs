using System.Collections;

/// <summary>
/// Hands the Currency message on to its receiver.
/// </summary>
public class comCurrency : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		ComEventSystem.comCurrency = data;
	}
}
