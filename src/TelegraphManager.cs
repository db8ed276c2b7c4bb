using UnityEngine;

/// <summary>
/// The map's skill telegraphs, one per skill button.
/// </summary>
public class TelegraphManager : MonoBehaviour
{
    [Tooltip("Telegraph of each skill, by the skill's button index.")]
    public SplatTelegraph[] telegraphs = new SplatTelegraph[0];

    /// <summary>
    /// Sizes each telegraph from its skill's data. Skills without a telegraph are skipped.
    /// </summary>
    public ComSkillListDTO skillsBindings
    {
        set
        {
            foreach (var skill in value.skillsInitData)
            {
                if (skill.index < telegraphs.Length && telegraphs[skill.index] != null)
                {
                    telegraphs[skill.index].initData = skill;
                }
            }
        }
    }
}
