/*
 * Drives the built scenes from text: Register fills the build settings, Start loads the menu and
 * runs its first frames, and Run reads one command, acts on it through EngineHost or the active
 * scene objects and then usually advances one frame. Walk yields the active objects with their
 * depth; Show and the label search in Click go through it, so anything under an inactive object is
 * neither found by label nor printed.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The host's part: build settings and the typed commands of shared/DESIGN.md.</summary>
public static class Host
{
    /// <summary>
    /// Set by the first Register, so later calls add no scene twice.
    /// </summary>
    static bool registered;

    /// <summary>Build settings: the order is the build index.</summary>
    public static void Register()
    {
        if (registered) return;
        registered = true;
        // The order of the AddScene calls gives the build index: menu is 0 and MiniGamesArrangeGO
        // is 4.
        EngineHost.AddScene("menu", MenuScene.Build);
        EngineHost.AddScene("SolarSystemScene", SolarSystemScene.Build);
        EngineHost.AddScene("EncyclopediaScene", EncyclopediaScene.Build);
        EngineHost.AddScene("MiniGamesSceneFindObjects", FindPlanetsScene.Build);
        EngineHost.AddScene("MiniGamesArrangeGO", ArrangeScene.Build);
    }

    /// <summary>Registers the build settings, loads the menu and runs its first two frames, in which
    /// the menu starts and then the panels it switched on.</summary>
    public static void Start()
    {
        Register();
        EngineHost.Start(0);
        EngineHost.Frame(2);
    }

    /// <summary>Runs one command; false for quit.</summary>
    public static bool Run(string command, TextWriter output)
    {
        // Words are split on spaces with empty entries dropped, so "  click   Play Btn " becomes
        // click, Play, Btn, and the name is joined back as "Play Btn".
        string[] w = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        switch (w[0])
        {
            case "quit":
                return false;
            case "show":
                Show(output);
                return true;
            case "wait":
                // Seconds become 60 frames each, rounded, at least one: "wait 0.5" runs 30 frames
                // and "wait 0" runs 1.
                EngineHost.Frame(Math.Max(1, (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) * 60)));
                return true;
            // Any other key matches no case, falls to default and is reported as unknown.
            case "key" when w.Length > 1 && w[1] == "escape":
                EngineHost.Press(KeyCode.Escape);
                break;
            case "click":
                Click(string.Join(" ", w.Skip(1)), output);
                break;
            case "swipe":
                float from = float.Parse(w[1], CultureInfo.InvariantCulture), to = float.Parse(w[2], CultureInfo.InvariantCulture);
                // Six mouse positions, held down, step evenly from the first x to the second at y
                // 360: "swipe 100 600" goes 100, 200, ..., 600, one frame each, before the button
                // is released at the end.
                for (int i = 0; i <= 5; i++)
                {
                    EngineHost.Mouse(from + (to - from) * i / 5, 360, true);
                    EngineHost.Frame();
                }
                EngineHost.Mouse(to, 360, false);
                break;
            case "select":
                var drop = Find(w[1], output)?.GetComponent<Dropdown>();
                if (drop == null) break;
                drop.value = int.Parse(w[2]);
                drop.onValueChanged.Invoke(drop.value);
                break;
            case "slide":
                var slider = Find(w[1], output)?.GetComponent<Slider>();
                if (slider == null) break;
                slider.value = float.Parse(w[2], CultureInfo.InvariantCulture);
                slider.onValueChanged.Invoke(slider.value);
                break;
            default:
                output.WriteLine("unknown command: " + command);
                return true;
        }
        // Commands that break out of the switch end with one frame; quit, show, wait and unknown
        // commands return before it.
        EngineHost.Frame();
        return true;
    }

    static GameObject Find(string name, TextWriter output)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) output.WriteLine("no active object " + name);
        return go;
    }

    /// <summary>A button by its name, or by the text it shows; another object gets the mouse down and up.</summary>
    static void Click(string name, TextWriter output)
    {
        // GameObject.Find returns only active objects; when no name matches, the first active
        // button whose label equals the text is taken, in scene root order.
        GameObject go = GameObject.Find(name) ?? Active().FirstOrDefault(o => o.GetComponent<Button>() != null && Label(o) == name);
        if (go == null)
        {
            output.WriteLine("no active object " + name);
            return;
        }
        Button button = go.GetComponent<Button>();
        // Objects without a Button get the two mouse messages, so a scene script's OnMouseDown and
        // OnMouseUp run; a Button that is not interactable is left alone with no output.
        if (button == null)
        {
            go.SendMessage("OnMouseDown");
            go.SendMessage("OnMouseUp");
        }
        else if (button.interactable)
            button.onClick.Invoke();
    }

    /// <summary>
    /// The first Text found in the object or its children wins; TextMeshProUGUI is read only when
    /// there is none.
    /// </summary>
    static string Label(GameObject go) =>
        go.GetComponentInChildren<Text>()?.text ?? go.GetComponentInChildren<TextMeshProUGUI>()?.text;

    static System.Collections.Generic.IEnumerable<(GameObject go, int depth)> Walk(Transform t, int depth)
    {
        // An inactive object ends its branch: its children are not visited even when their own
        // activeSelf is true.
        if (!t.gameObject.activeSelf) yield break;
        yield return (t.gameObject, depth);
        for (int i = 0; i < t.childCount; i++)
            foreach (var item in Walk(t.GetChild(i), depth + 1)) yield return item;
    }

    static System.Collections.Generic.IEnumerable<GameObject> Active() =>
        UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(r => Walk(r.transform, 0)).Select(x => x.go);

    /// <summary>
    /// Up to two decimals, invariant culture: 0.5 gives "0.5", 1 gives "1" and 0.333 gives "0.33".
    /// </summary>
    static string F(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);

    static void Show(TextWriter output)
    {
        output.WriteLine("scene " + Application.loadedLevelName + "  timeScale " + F(Time.timeScale));
        foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
            foreach (var (go, depth) in Walk(root.transform, 0))
            {
                Transform t = go.transform;
                // Indentation is two spaces per depth plus two, so roots get two spaces and their
                // children four.
                string line = new string(' ', depth * 2 + 2) + go.name + "  pos " + t.localPosition;
                if (t.localScale != Vector3.one) line += "  scale " + t.localScale;
                if (t.localEulerAngles != Vector3.zero) line += "  rot " + t.localEulerAngles;
                if (go.GetComponent<Text>() is Text text && text.enabled) line += "  text \"" + text.text + "\"";
                if (go.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI tmp) line += "  text \"" + tmp.text + "\"";
                if (go.GetComponent<Image>() is Image image && image.sprite != null) line += "  sprite " + image.sprite.name;
                if (go.GetComponent<Slider>() is Slider slider) line += "  value " + F(slider.value);
                if (go.GetComponent<Dropdown>() is Dropdown drop && drop.options.Count > 0) line += "  value " + drop.value + " \"" + drop.options[drop.value].text + "\"";
                if (go.GetComponent<Selectable>() is Selectable sel && !sel.interactable) line += "  not interactable";
                if (go.GetComponent<Renderer>() is Renderer renderer && renderer.material.color.a < 1) line += "  alpha " + F(renderer.material.color.a);
                if (go.GetComponent<AudioSource>() is AudioSource source && source.isPlaying) line += "  playing " + source.clip.name + " volume " + F(source.volume);
                output.WriteLine(line);
            }
        output.WriteLine("audio: " + string.Join(", ", EngineHost.AudioLog));
        // The log is cleared after printing, so each show lists only the sounds since the previous
        // one.
        EngineHost.AudioLog.Clear();
        output.WriteLine("labels: " + string.Join(", ", EngineHost.Labels));
    }
}
