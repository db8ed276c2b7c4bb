/// <summary>
/// Lists the five shop categories, from Boosters at 0 to VIP.
/// </summary>
public enum ShopCategories
{
    Boosters,
    Tokens,
    Emotes,
    Portraits,
    VIP
}
