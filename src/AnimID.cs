/// <summary>
/// Skill animation ids; chFighter.getFX(id) returns the effect of that skill.
/// </summary>
public enum AnimID
{
    Skill1,
    Skill2,
    Skill3,
    Skill4
}
