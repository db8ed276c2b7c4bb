using System.Collections;

/// <summary>
/// Hands the ShopTokensVerify message on to its receiver.
/// </summary>
public class comShopTokensVerify : COM
{
	public override void Execute(uThoreClient uTC, ArrayList D)
	{
		winShopTokens.ServerVerify(D);
	}
}
