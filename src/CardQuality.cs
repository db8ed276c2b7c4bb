/// <summary>
/// Three card quality levels, Common to Epic, numbered 0 to 2.
/// </summary>
public enum CardQuality
{
    Common,
    Rare,
    Epic
}
