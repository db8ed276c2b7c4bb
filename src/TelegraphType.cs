/*
 * Declares telegraph shapes, with None at -1 so shapes start at 0, plus selection and visibility
 * options.
 */
using UnityEngine;
using ch.sycoforge.Decal;

public enum TelegraphType
{
    None = -1,
    Aim = 0,
    Angle = 1,
    Rect = 2,
    Circle = 3
}

public enum TelegraphSelectionOption
{
    Self,
    TeamMember,
    AllInTeam,
    EnemyMember,
    AllEnemy,
}

public enum TelegraphVisibility
{
    Invisible,
    VisibleStatic,
    VisibleDynamic
}
