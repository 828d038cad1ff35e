// The Unity player's part for the game in src/: starts the stand-in engine with the scenes of Scenes.cs,
// runs frames, turns typed lines into clicks, hovers and key presses, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Seconds of game that run after a click, hover or key.
    /// </summary>
    const float Pause = 0.1f;

    public static void Main(string[] args)
    {
        int width = 1024, height = 768;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "-screen-width")
                width = int.Parse(args[i + 1]);
            if (args[i] == "-screen-height")
                height = int.Parse(args[i + 1]);
        }
        Console.Write(Start(width, height));
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
            Console.Write(Do(line));
    }

    /// <summary>
    /// Starts the player afresh: the scenes and assets, then scene 0 and its first frame.
    /// </summary>
    public static string Start(int width, int height)
    {
        Engine.Reset(width, height);
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Run(Engine.Step);
        return Show();
    }

    /// <summary>
    /// Carries out one typed line and returns what the screen then shows.
    /// </summary>
    public static string Do(string line)
    {
        var words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
            case "hover":
                var target = Find(argument);
                if (target == null)
                    return "nothing shown is named " + argument + "\n";
                if (words[0] == "click")
                    Engine.Click(target);
                else
                    Engine.Hover(target);
                break;
            case "key":
                if (!Enum.TryParse(argument, true, out KeyCode key))
                    return "no key named " + argument + "\n";
                Engine.PressKey(key);
                break;
            case "wait":
                if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                    return "wait takes seconds, such as wait 2.5\n";
                Engine.Run(seconds);
                return Show();
            default:
                return "type click NAME, hover NAME, key escape or wait SECONDS\n";
        }
        Engine.Run(Pause);
        return Show();
    }

    /// <summary>
    /// The shown object of that name, or of that parent/name.
    /// </summary>
    public static GameObject Find(string name)
    {
        GameObject found = null;
        Walk((shown, label) => found = found ?? (shown.name == name || label == name ? shown : null));
        return found;
    }

    static string Show()
    {
        var lines = new List<string>();
        Walk((shown, label) =>
        {
            var camera = shown.GetComponent<Camera>();
            var text = shown.GetComponent<Text>();
            var image = shown.GetComponent<Image>();
            var sprite = shown.GetComponent<SpriteRenderer>();
            if (camera != null)
                lines.Add(string.Format(CultureInfo.InvariantCulture, "{0}: rect (x:{1:0.000}, y:{2:0.000}, width:{3:0.000}, height:{4:0.000})", label, camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height));
            if (shown.GetComponent<Canvas>() != null)
                lines.Add("Canvas: " + shown.name);
            if (text != null && text.text != "")
                lines.Add(label + ": " + text.text);
            if (image != null && image.enabled)
                lines.Add(label + ": [" + image.sprite?.name + "]");
            if (sprite != null)
                lines.Add(label + ": [" + sprite.sprite?.name + "]");
        });
        return string.Join("\n", lines) + "\n\n";
    }

    /// <summary>
    /// Visits the shown objects of the loaded scenes: active, and under no disabled canvas.
    /// </summary>
    static void Walk(Action<GameObject, string> visit)
    {
        foreach (var root in Engine.Roots)
            Walk(root.transform, visit);
    }

    static void Walk(Transform transform, Action<GameObject, string> visit)
    {
        var shown = transform.gameObject;
        var canvas = shown.GetComponent<Canvas>();
        if (!shown.activeSelf || canvas != null && !canvas.enabled)
            return;
        visit(shown, transform.parent == null ? shown.name : transform.parent.name + "/" + shown.name);
        foreach (Transform child in transform)
            Walk(child, visit);
    }
}
