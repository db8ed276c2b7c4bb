/// <summary>
/// Prefab component of every other player's character.
/// </summary>
public class NPCNetworkObject : CharacterNetworkObject
{
}
