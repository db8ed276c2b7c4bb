// The typed input of the example: one line, one command, applied on the main thread.
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// type &lt;object&gt; &lt;text&gt;, click &lt;object&gt;, show &lt;object&gt;, axis &lt;h&gt; &lt;v&gt;,
/// mouse &lt;x&gt; &lt;y&gt; &lt;down|up&gt;, quit. Objects are found by name among the active ones.
/// </summary>
public static class Commands
{
    public const string Help = "commands: type <object> <text> | click <object> | show <object> | axis <h> <v> | mouse <x> <y> <down|up> | quit";

    /// <summary>Applies one line, writing what it has to say to output; false for quit.</summary>
    public static bool Apply(string line, TextWriter output)
    {
        // Splits into at most three parts, so the third keeps its spaces: "type Name hello world"
        // gives w[2] = "hello world". An empty line gives the single part "".
        string[] w = line.Trim().Split(' ', 3);
        // GameObject.Find returns only active objects. go stays null when no name was given or
        // nothing matched, and each guarded case below checks it.
        GameObject go = w.Length > 1 ? GameObject.Find(w[1]) : null;
        switch (w[0])
        {
            case "": return true;
            case "quit": return false;
            // The text is set, then onEndEdit is fired with it, as when a user finishes editing.
            // With no text given, the field is cleared.
            case "type" when go != null && go.GetComponent<TMP_InputField>() is TMP_InputField field:
                field.text = w.Length > 2 ? w[2] : "";
                field.onEndEdit.Invoke(field.text);
                return true;
            // FindIndex gives -1 for an unknown option, which fails the >= 0 pattern and falls
            // through to the next case.
            case "type" when go != null && go.GetComponent<TMP_Dropdown>() is TMP_Dropdown d && w.Length > 2 && d.options.FindIndex(o => o.text == w[2]) is int i and >= 0:
                d.value = i;
                return true;
            // Reached for a dropdown when no option matches, or when no option text was typed at
            // all.
            case "type" when go != null && go.GetComponent<TMP_Dropdown>() != null:
                output.WriteLine("the dropdown " + w[1] + " has no option " + (w.Length > 2 ? w[2] : "\"\""));
                return true;
            case "click" when go != null:
                // Keeps only the handlers on go itself, not those on its children. Each handler
                // gets a fresh PointerEventData for the current EventSystem.
                var handlers = go.GetComponentsInChildren<IPointerClickHandler>().Where(h => ((Component)h).gameObject == go).ToArray();
                foreach (IPointerClickHandler h in handlers) h.OnPointerClick(new PointerEventData(EventSystem.current));
                if (handlers.Length == 0) output.WriteLine(w[1] + " takes no clicks");
                return true;
            case "show" when w.Length > 1:
                // An inactive object is shown too, to say so.
                go ??= Host.Objects.FirstOrDefault(o => o.name == w[1]);
                if (go != null) Show(go, output, "");
                else output.WriteLine("no object " + w[1]);
                return true;
            // Both numbers must parse with a dot as the decimal point: "axis 0.5 -1" sets moveAxis
            // to (0.5, -1). A bad number falls through to the help text.
            case "axis" when w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float h)
                                          && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float v):
                if (AwsomeRewiredManager.Exists) AwsomeRewiredManager.Instance.moveAxis = new Vector2(h, v);
                else output.WriteLine("no AwsomeRewiredManager");
                return true;
            // The list pattern needs exactly y and the button in w[2]: "mouse 10 20 down" gives x
            // 10, y 20, pressed. "mouse 10 20 left" matches no case and prints help.
            case "mouse" when w.Length == 3 && w[2].Split(' ') is [var ys, var b] && (b == "down" || b == "up")
                                           && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                                           && float.TryParse(ys, NumberStyles.Float, CultureInfo.InvariantCulture, out float y):
                Input.SetMouse(new Vector3(x, y, 0), b == "down");
                return true;
            // Reached only when every guarded case above failed. With no name it prints help.
            // Otherwise the object was not found among active ones, or, for type, it had neither
            // an input field nor a dropdown.
            case "type" or "click":
                output.WriteLine(w.Length > 1 ? "no active object " + w[1] + (w[0] == "type" ? " with an input field" : "") : Help);
                return true;
            default:
                output.WriteLine(Help);
                return true;
        }
    }

    /// <summary>The object's state and texts, then its children's, indented.</summary>
    static void Show(GameObject go, TextWriter output, string indent)
    {
        // Each object takes one output line, with a clause added for each listed component it
        // carries.
        string line = indent + go.name + ": " + (go.activeInHierarchy ? "active" : "inactive");
        // The colour is listed only when it is not white, printed as a Color32 with 0 to 255
        // channels.
        if (go.GetComponent<TMP_Text>() is TMP_Text text) line += ", text \"" + Escape(text.text) + "\"" + (text.color.Equals(Color.white) ? "" : ", colour " + (Color32)text.color);
        if (go.GetComponent<TMP_InputField>() is TMP_InputField input) line += ", input \"" + Escape(input.text) + "\"";
        if (go.GetComponent<Image>() is Image image && image.sprite != null) line += ", sprite " + image.sprite.name;
        if (go.GetComponent<Slider>() is Slider slider) line += ", value " + slider.value.ToString(CultureInfo.InvariantCulture);
        if (go.GetComponent<ScrollRect>() is ScrollRect scroll) line += ", scroll position " + scroll.verticalNormalizedPosition.ToString(CultureInfo.InvariantCulture);
        if (go.GetComponent<AutoMotionAnimation>() is AutoMotionAnimation motion)
            line += ", position " + go.transform.position + ", speed " + (System.MathF.Round(motion.targetSpeed, 2) + 0f).ToString(CultureInfo.InvariantCulture);
        line += MapScene.Describe(go);
        if (go.GetComponent<AudioSource>() is AudioSource audio && audio.lastPlayedClip != null) line += ", played " + audio.lastPlayedClip.name;
        if (go.GetComponent<GraphicsManager>() != null) line += ", quality level " + QualitySettings.GetQualityLevel();
        // Both mixer parameters must be readable, or the mixer clause is left out. A missing
        // AudioManager also leaves it out.
        if (go.GetComponent<AudioManager>()?.masterMixer is AudioMixer mixer && mixer.GetFloat("musicVolume", out float music) && mixer.GetFloat("sfxVolume", out float sfx))
            line += ", mixer musicVolume " + music.ToString(CultureInfo.InvariantCulture) + ", sfxVolume " + sfx.ToString(CultureInfo.InvariantCulture);
        output.WriteLine(line);
        // Recurses over direct children only, adding two spaces of indent per level.
        foreach (Transform child in go.transform) Show(child.gameObject, output, indent + "  ");
    }

    /// <summary>
    /// Null text prints as empty, and newlines print as \n, so each object stays on one line.
    /// </summary>
    static string Escape(string s) => (s ?? "").Replace("\n", "\\n");
}
