/// <summary>
/// Names the server kinds Master and World, plus NONE for neither.
/// </summary>
public enum ServerType
{
    Master,
    World,
    NONE
}
