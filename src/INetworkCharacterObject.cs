/// <summary>
/// A character in the world: the local player or another player.
/// </summary>
public interface INetworkCharacterObject : INetworkObject
{
    WorldCharacterObjectInfoDTO worldObjectInfo { get; set; }
    SelectionTelegraph selectionTelegraph { get; set; }
    HitLightEffect hitLightEffect { get; }
    short health { set; }
    short dmg { set; }
    void TriggerAnimation(float speed, short animationID);
    void UpdatePosition(PositionDTO positionData);
}
