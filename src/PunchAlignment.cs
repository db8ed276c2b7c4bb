/// <summary>
/// Lists three vertical punch alignments: top, middle and bottom.
/// </summary>
public enum PunchAlignment
{
    Top,
    Middle,
    Bottom
}
