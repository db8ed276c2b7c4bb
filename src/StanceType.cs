/// <summary>
/// Lists four stance kinds: health, toughness, attack and critic.
/// </summary>
public enum StanceType
{
    Health,
    Toughness,
    Attack,
    Critic
}
