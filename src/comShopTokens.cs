using System.Collections;

/// <summary>
/// Hands the ShopTokens message on to its receiver.
/// </summary>
public class comShopTokens : COM
{
	public override void Execute(uThoreClient uTC, ArrayList data)
	{
		winShopTokens.SetFromCom(data);
	}
}
