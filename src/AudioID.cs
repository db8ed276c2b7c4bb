/// <summary>
/// Announcer sounds. Each name equals the AudioClip name in AudioManager; None plays nothing. Zegar
/// plays the countdown's UA_3, UA_2 and UA_1 by name.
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
    UA_Draw,
    UA_3,
    UA_2,
    UA_1
}
