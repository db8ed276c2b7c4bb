/// <summary>
/// Names two stance styles, Brawler at 0 and StreetFighter at 1.
/// </summary>
public enum StanceNameType
{
    Brawler,
    StreetFighter
}
