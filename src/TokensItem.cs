using System.Collections;

/// <summary>
/// A token pack of the store.
/// </summary>
public class TokensItem
{
    public string ItemID;
    public int ProductType;
    public int Tokeny;

    /// <summary>
    /// Layout: [string ItemID (store product id), int ProductType (0 Consumable, 1 NonConsumable,
    /// 2 Subscription), int Tokeny].
    /// </summary>
    public static TokensItem get(ArrayList arrayList)
    {
        return new TokensItem
        {
            ItemID = (string)arrayList[0],
            ProductType = (int)arrayList[1],
            Tokeny = (int)arrayList[2]
        };
    }
}
