using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Counts down from the seconds given to set and shows the time left; raises OnComplete at zero.
/// set(0) stops it without raising.
/// </summary>
public class TimeLeftCounter : MonoBehaviour
{
    public Action OnComplete;
    public TextMeshProUGUI text;

    private float _left;
    private bool _running;

    public void set(int seconds)
    {
        _left = seconds;
        _running = seconds > 0;
        Show();
    }

    void Update()
    {
        if (!_running) return;
        _left -= Time.deltaTime;
        if (_left <= 0)
        {
            _left = 0;
            _running = false;
            Show();
            OnComplete?.Invoke();
            return;
        }
        Show();
    }

    /// <summary>
    /// 3725.2 seconds show "1:02:06" (rounded up).
    /// </summary>
    private void Show()
    {
        if (text == null) return;
        TimeSpan t = TimeSpan.FromSeconds(Mathf.Ceil(_left));
        text.text = string.Format("{0}:{1:D2}:{2:D2}", (int)t.TotalHours, t.Minutes, t.Seconds);
    }
}
