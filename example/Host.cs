using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: what Unity does for the scripts. It registers the scenes and Resources assets,
/// loads Startup, runs frames and carries out the player's commands.
/// </summary>
public static class Host
{
    /// <summary>
    /// True between `suspend` and `resume`: the app is in the background, so no frames run and
    /// the player can't touch it.
    /// </summary>
    private static bool suspended;

    /// <summary>
    /// Starts the engine over the data folder; a development build makes Debug.isDebugBuild true.
    /// </summary>
    public static void Start(string dataFolder, bool developmentBuild = false)
    {
        EngineHost.Reset(dataFolder);
        EngineHost.IsDebugBuild = developmentBuild;
        suspended = false;
        Assets.Register();
        EngineHost.RegisterScene("Startup", () => Kit.Obj<LoadMainScene>("LoadMainScene"));
        EngineHost.RegisterScene(MenuScene.NAME, MenuScene.Build);
        foreach (string level in LevelManager.SCENES)
        {
            string name = level;
            EngineHost.RegisterScene(name, () => LevelScene.Build(name));
        }
        EngineHost.RegisterScene(GameScene.NAME, GameScene.Build);
        SceneManager.LoadScene("Startup");
        EngineHost.Frame();
    }

    /// <summary>
    /// One command line of the player's input; returns what it prints.
    /// </summary>
    public static string Execute(string line)
    {
        string[] parts = line.Trim().Split(new[] { ' ' }, 2);
        string command = parts[0];
        string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        if (suspended && command != "" && command != "show" && command != "resume" && command != "suspend")
        {
            return command + ": the game is in the background (resume first)";
        }
        switch (command)
        {
            case "":
                return string.Empty;
            case "wait":
                EngineHost.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                return string.Empty;
            case "click":
                return Click(arg) ? string.Empty : "click " + arg + ": nothing to tap";
            case "aim":
                return Aim(arg) ? string.Empty : "aim " + arg + ": no such collider";
            case "show":
                return Show(arg);
            case "suspend":
                return Suspend();
            case "resume":
                return Resume();
            case "enter":
                return Enter(arg);
            case "slide":
                return Slide(arg);
            default:
                return "unknown command: " + line;
        }
    }

    /// <summary>
    /// The app goes to the background: Unity sends OnApplicationPause(true) to every object.
    /// </summary>
    public static string Suspend()
    {
        if (suspended)
        {
            return "suspend: the game is already in the background";
        }
        suspended = true;
        EngineHost.ApplicationPause(true);
        return string.Empty;
    }

    /// <summary>
    /// The app comes back: OnApplicationPause(false) to every object, and frames run again.
    /// </summary>
    public static string Resume()
    {
        if (!suspended)
        {
            return "resume: the game is not in the background";
        }
        suspended = false;
        EngineHost.ApplicationPause(false);
        return string.Empty;
    }

    /// <summary>
    /// The player's collider enters the trigger collider of the active object named NAME, as the
    /// physics engine reports it (OnTriggerEnter on both objects).
    /// </summary>
    public static string Enter(string name)
    {
        GameObject go = GameObject.Find(name);
        Collider trigger = go != null ? go.GetComponent<Collider>() : null;
        if (trigger == null || !trigger.isTrigger || !trigger.enabled)
        {
            return "enter " + name + ": no trigger of that name";
        }
        Collider player = UnityEngine.Object.FindObjectsOfType<Collider>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "Player");
        if (player == null)
        {
            return "enter " + name + ": no player";
        }
        EngineHost.TriggerEnter(trigger, player);
        return string.Empty;
    }

    /// <summary>
    /// "NAME VALUE": drags the active slider named NAME to VALUE (0 to 1) the way NGUI does: press,
    /// the new value (its onChange delegates run), a frame, release.
    /// </summary>
    public static string Slide(string arg)
    {
        int space = arg.LastIndexOf(' ');
        float value;
        if (space < 0 || !float.TryParse(arg.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out value)
            || value < 0f || value > 1f)
        {
            return "slide " + arg + ": give a slider's name and a value from 0 to 1";
        }
        string name = arg.Substring(0, space).Trim();
        GameObject go = GameObject.Find(name);
        UISlider slider = go != null ? go.GetComponent<UISlider>() : null;
        Collider collider = slider != null ? slider.GetComponent<Collider>() : null;
        if (slider == null || (collider != null && !collider.enabled))
        {
            return "slide " + name + ": no slider to drag";
        }
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        slider.value = value;
        EngineHost.Frame();
        if (go != null)
        {
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        }
        return string.Empty;
    }

    /// <summary>
    /// Taps the active object the way NGUI does: press, a frame, release, click. An object whose
    /// collider or button is disabled takes no tap.
    /// </summary>
    public static bool Click(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            return false;
        }
        Collider collider = go.GetComponent<Collider>();
        UIButton button = go.GetComponent<UIButton>();
        if ((collider != null && !collider.enabled) || (button != null && !button.isEnabled))
        {
            return false;
        }
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        EngineHost.Frame();
        if (go == null)
        {
            return true;
        }
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        return true;
    }

    public static bool Aim(string name)
    {
        GameObject go = GameObject.Find(name);
        Collider collider = go != null ? go.GetComponent<Collider>() : null;
        EngineHost.Crosshair = collider;
        return collider != null;
    }

    /// <summary>
    /// The texts of the active labels under the object (with their colour where it isn't white),
    /// its sprites' names, its sliders' values and the floating texts its HUD texts still show.
    /// </summary>
    public static string Show(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            return name + ": not on screen";
        }
        var text = new StringBuilder(name + ":");
        foreach (UIWidget widget in go.GetComponentsInChildren<UIWidget>())
        {
            if (widget is UILabel)
            {
                text.Append("\n  " + widget.name + ": " + ((UILabel)widget).text + Colour(widget.color));
            }
            else if (widget is UISprite && !string.IsNullOrEmpty(((UISprite)widget).spriteName))
            {
                text.Append("\n  " + widget.name + " [" + ((UISprite)widget).spriteName + "]");
            }
        }
        foreach (UISlider slider in go.GetComponentsInChildren<UISlider>())
        {
            text.Append("\n  " + slider.name + " = " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
        }
        foreach (HUDText hudText in go.GetComponentsInChildren<HUDText>())
        {
            foreach (HUDText.Entry entry in hudText.entries)
            {
                text.Append("\n  " + hudText.name + " floating: " + entry.text + Colour(entry.color));
            }
        }
        return text.ToString();
    }

    /// <summary>
    /// " (colour rrggbb)", with the alpha when it isn't opaque; nothing for white.
    /// </summary>
    private static string Colour(Color color)
    {
        Color32 c = color;
        if (c.r == 255 && c.g == 255 && c.b == 255)
        {
            return string.Empty;
        }
        return " (colour " + c.r.ToString("x2") + c.g.ToString("x2") + c.b.ToString("x2") + (c.a < 255 ? c.a.ToString("x2") : "") + ")";
    }
}
