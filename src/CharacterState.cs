/// <summary>
/// States of CharacterStateManager; MonsterLove calls its State_Enter and State_Exit methods by name.
/// </summary>
public enum CharacterState
{
    Normal,
    Dead,
    None,
    Invisible,
    Rage,
    Stunned
}
