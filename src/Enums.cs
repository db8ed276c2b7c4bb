/// <summary>
/// Enumerates the network command kinds, the two login methods (email and password, or token) and
/// the network object kinds.
/// </summary>
public enum NetworkCommandType
{
    Init,
    Register,
    Login,
    WorldEnter,
    woInfo,
    Move,
    Attack,
    Ping,
    Lobby,
    Fighters,
    AvatarShow,
    AvatarBuy,
    AvatarSwitch
}

public enum LoginType
{
    EmailPass,
    Token
}

public enum NetworkObjectType
{
    Player,
    NPC,
    Asset,
    Other
}
