/// <summary>
/// Gold is another name for Cash, both 0, so they compare equal. Token is 1.
/// </summary>
public enum Currency
{
    Cash,
    Gold = Cash,
    Token
}
