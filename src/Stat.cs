/// <summary>
/// Abbreviated stat keys, numbered 0 to 5 in declaration order.
/// </summary>
public enum Stat
{
    HP,
    DEF,
    AP,
    CRT,
    ASPD,
    MSPD
}
