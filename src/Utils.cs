using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Utils
{
    /// <summary>
    /// Culture-independent: 1500 gives "1500".
    /// </summary>
    public static string i2s(int value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A missing sprite clears the image; a null image is skipped.
    /// </summary>
    public static void LoadImageFromResources(Image image, string path)
    {
        if (image == null) return;
        image.sprite = Resources.Load<Sprite>(path);
    }

    /// <summary>
    /// Hours and minutes: 3720 seconds give "1h 02m", 300 give "0h 05m".
    /// </summary>
    public static string PlayTime(int seconds)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0}h {1:D2}m", seconds / 3600, seconds % 3600 / 60);
    }

    public static void TranslateTMP(TextMeshProUGUI text, string key)
    {
        text.text = GameData.TranslateIT(key);
    }
}
