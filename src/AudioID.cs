/// <summary>
/// Announcer sounds. Each name equals the AudioClip name in AudioManager; None plays nothing.
/// </summary>
public enum AudioID
{
    None,
    UA_Prepare_For_Battle,
    UA_The_Battle_Begins,
    UA_2_minutes_remaining,
    UA_1_minute_remaining,
    UA_Victory,
    UA_Defeat,
    UA_Draw
}
