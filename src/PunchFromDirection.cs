/// <summary>
/// Lists the five directions a punch can come from, including straight.
/// </summary>
public enum PunchFromDirection
{
    Top,
    Bottom,
    Left,
    Right,
    Straight
}
