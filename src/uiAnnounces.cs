using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// The in-match announcement line. Set shows a translated text for some seconds; each call replaces
/// the last. Main thread only (comAnnounce dispatches).
/// </summary>
public class uiAnnounces : MonoBehaviour
{
    private static uiAnnounces _this;

    public TextMeshProUGUI text;

    void Awake()
    {
        _this = this;
        text.gameObject.SetActive(false);
    }

    /// <summary>
    /// key may hold {key} placeholders ("{Announce_Fight}"), translated by GameData.Translate.
    /// Without an announcer in the scene nothing is shown.
    /// </summary>
    public static void Set(string key, float seconds)
    {
        if (_this == null)
        {
            _this = FindObjectOfType<uiAnnounces>();
            if (_this == null) return;
        }
        _this.StopAllCoroutines();
        _this.text.text = GameData.Translate(key);
        _this.text.gameObject.SetActive(true);
        _this.StartCoroutine(_this.HideAfter(seconds));
    }

    private IEnumerator HideAfter(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        text.gameObject.SetActive(false);
    }
}
