/*
 * Shows a match timer. The static SetFromCom takes a status and the remaining milliseconds, writes
 * the formatted time, colours it by phase and plays announcements. The latest instance to wake or
 * be enabled is the one used. lastStatus holds the previous call's status, so entry announcements
 * fire only when the phase changes.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Zegar : MonoBehaviour
{
    private static Zegar _this;
    
    public TextMeshProUGUI Timer;
    public Color32 StartColor = new Color32(230, 0, 0, 255);
    public Color32 FightColor = new Color32(230, 230, 230, 255);
    public Color32 FightLast30sColor = new Color32(0, 0, 230, 255);
    public Color32 EndColor = new Color32(230, 0, 0, 255);

    protected int lastStatus = 0;
    
    void Awake()
    {
        _this = this;
    }
    
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnEnable()
    {
        _this = this;
    }

    public static void SetFromCom(ArrayList D)
    {
        // Both entries must be boxed ints; unboxing any other type throws.
        var status = (int)D[0];
        var ms = (int)D[1];
        if (_this.Timer == null) return;
        
        var t = TimeSpan.FromMilliseconds(ms);
        var answer = "";

        // Example: 3725000 ms gives 01:02:05, and 65000 ms gives 01:05.
        if (t.Hours > 0)
        {
            answer = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds); 
        }
        else
        {
            answer = string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds); 
        } 
        
        _this.Timer.text = answer;

        
        // 1 start, 2 fight, 3 koniec gry.
        if (status == 1)
        {
            _this.Timer.color = _this.StartColor;
            
            
            // Fires only on the first call of this phase.
            if (status != _this.lastStatus)
            {
                uiAnnounces.Set("{Announce_GetReadyForBattle}", t.Seconds);
                AudioManager.PlaySFX_Announce(AudioID.UA_Prepare_For_Battle);
            }

            // t.Seconds is only the seconds part, so 62000 ms also gives 2 and passes; this fires
            // on every call while the condition holds.
            if (t.Seconds <= 3)
            {
                //3s
                uiAnnounces.Set("{Announce_Wait"+t.Seconds+"}",t.Seconds);
                AudioManager.PlaySFX_Announce($"UA_{t.Seconds}");
            }
        }
        else if (status == 2)
        {
            // Above 30000 ms uses the normal fight colour; at 30000 or below it switches to the
            // last-30s colour.
            _this.Timer.color = ms > 30000 ? _this.FightColor : _this.FightLast30sColor;

            if (status != _this.lastStatus)
            {
                uiAnnounces.Set("{Announce_Fight}", 2f);
                AudioManager.PlaySFX_Announce(AudioID.UA_The_Battle_Begins);
            }
            // Matches on the minute and second parts alone, so only an update landing exactly on
            // 1:00 triggers this.
            if (t.Minutes == 1 && t.Seconds == 0)
            {
                uiAnnounces.Set("{Announce_1MinuteRemaining}",1f);
                AudioManager.PlaySFX_Announce(AudioID.UA_1_minute_remaining);
            }

            if (t.Minutes == 2 && t.Seconds == 0)
            {
                
                uiAnnounces.Set("{Announce_2MinutesRemaining}", 1f);
                AudioManager.PlaySFX_Announce(AudioID.UA_2_minutes_remaining);
            }
        }
        else if (status == 3)
        {
            _this.Timer.color = _this.EndColor;
        }
        
        

        // Stored after all checks so the next call can detect a phase change.
        _this.lastStatus = status;
    }
}
