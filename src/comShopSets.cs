using System.Collections;

/// <summary>
/// Hands the ShopSets message on to its receiver.
/// </summary>
public class comShopSets : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		winShopSets.SetFromCom(data);
	}
}
