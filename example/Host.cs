using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: what Unity does for the scripts. It registers the scenes and Resources assets,
/// loads Startup, runs frames and carries out the player's commands.
/// </summary>
public static class Host
{
    public static void Start(string dataFolder)
    {
        EngineHost.Reset(dataFolder);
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
        string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        switch (parts[0])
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
            default:
                return "unknown command: " + line;
        }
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
    /// The texts of the active labels under the object, and its sprites' names.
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
                text.Append("\n  " + widget.name + ": " + ((UILabel)widget).text);
            }
            else if (widget is UISprite && !string.IsNullOrEmpty(((UISprite)widget).spriteName))
            {
                text.Append("\n  " + widget.name + " [" + ((UISprite)widget).spriteName + "]");
            }
        }
        return text.ToString();
    }
}
