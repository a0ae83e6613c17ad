// The host: what the Unity player and the editor's scenes do around the game's scripts. It registers a builder
// per scene and the prefabs, loads scenes, ticks frames and feeds typed commands (wait, key, click, show).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Drives the game's scripts from text commands. Start registers the builders once and then loads
/// the first scene; Command runs one command line and returns its output.
/// </summary>
public static class Host
{
    private static bool _registered;

    public static void Start(string dataPath)
    {
        if (!string.IsNullOrEmpty(dataPath)) Application.persistentDataPath = dataPath;
        Directory.CreateDirectory(Application.persistentDataPath);
        // Registration happens only once, so a second Start neither subscribes to SceneLoaded
        // again nor registers the builders twice. Every Start still reloads "Warning".
        if (!_registered)
        {
            _registered = true;
            Engine.SceneLoaded += name => _loaded = true;
            // Only public static parameterless methods count as builders. Each foreach iteration
            // has its own m, so each lambda invokes its own method.
            foreach (MethodInfo m in typeof(Prefabs).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.GetParameters().Length == 0)) Engine.Build(() => m.Invoke(null, null));
            foreach (MethodInfo m in typeof(Scenes).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.GetParameters().Length == 0))
                Engine.RegisterScene(m.Name, (Action)Delegate.CreateDelegate(typeof(Action), m));
        }
        Engine.LoadScene("Warning");
    }

    public static string Command(string line)
    {
        // Cleared before every command, so only a scene load caused by this command earns the
        // extra frame.
        _loaded = false;
        string result = Do(line);
        /* a scene loads at the end of a frame: the player first sees it after its first frame */
        if (_loaded) Engine.Frame();
        return result;
    }

    private static bool _loaded;

    private static string Do(string line)
    {
        // Splits at the first space only. For example, "key A B" gives the command "key" and the
        // argument "A B".
        string[] parts = line.Split(new[] { ' ' }, 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "wait":
                float seconds;
                // The invariant culture makes "0.5" parse the same on any locale. A bad number
                // runs no frames.
                if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) return "no number " + arg + "\n";
                Engine.Run(seconds);
                return "";
            case "key":
                /* one or more keys, all pressed in the same frame */
                List<KeyCode> keys = new List<KeyCode>();
                // Every name is parsed before any key is pressed, so one unknown name presses
                // nothing. An empty argument presses nothing but still runs a frame.
                foreach (string name in arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    KeyCode key;
                    if (!Enum.TryParse(name, out key)) return "no key " + name + "\n";
                    keys.Add(key);
                }
                foreach (KeyCode key in keys) Input.Press(key);
                Engine.Frame();
                return "";
            case "click":
                // GameObject.Find returns active objects only.
                GameObject go = GameObject.Find(arg);
                if (go == null) return "no active object " + arg + "\n";
                UICamera.Click(go);
                Engine.Frame();
                return "";
            case "show":
                return Show();
            default:
                return "unknown command " + parts[0] + " (wait SECONDS, key NAME [NAME ...], click NAME, show, quit)\n";
        }
    }

    /// <summary>
    /// Joins the names from the root down with "/", for example "Root/Panel/Label".
    /// </summary>
    public static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

    /* the scene's name, then each active widget by path */
    public static string Show()
    {
        StringBuilder sb = new StringBuilder("scene " + Engine.SceneName + "\n");
        // Ordinal order keeps the output stable whatever order FindObjectsOfType returns.
        foreach (UIWidget w in UnityEngine.Object.FindObjectsOfType(typeof(UIWidget)).Cast<UIWidget>().OrderBy(w => Path(w.transform), StringComparer.Ordinal))
        {
            // Disabled widgets are skipped. Widgets that are not labels, sprites or sliders print
            // nothing.
            if (!w.enabled) continue;
            // Newlines are escaped so each widget stays on one output line.
            if (w is UILabel) sb.Append("  " + Path(w.transform) + " = \"" + ((UILabel)w).text.Replace("\n", "\\n") + "\"\n");
            else if (w is UISprite) sb.Append("  " + Path(w.transform) + " [" + ((UISprite)w).spriteName + "] scale " + w.transform.localScale.x.ToString("0.00") + "\n");
            else if (w is UISlider) sb.Append("  " + Path(w.transform) + " slider " + ((UISlider)w).value.ToString("0.00") + "\n");
        }
        return sb.ToString();
    }
}
