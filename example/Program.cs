// The start: does the engine's part. It loads the menu scene, then reads the player's input as commands,
// one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The menu scene is loaded before any input is read. It runs for one frame, so its components have
// their Awake, OnEnable and Start called before the first command.
Commands.Run("scene menu");
string line;
// Application.Quit sets hasQuit, so the loop stops before reading another line. Loading a scene
// clears the flag again through Engine.Clear.
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
    Commands.Run(line);

public static class Commands
{
    /// <summary>
    /// Every command that advances the game runs frames of this length. For example, "wait 3" runs
    /// 90 of them.
    /// </summary>
    const float FrameTime = 1 / 30f;

    public static void Run(string line)
    {
        // Empty entries are dropped. A blank line therefore gives no words, FirstOrDefault gives
        // null, and the default branch reports it as unknown.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing argument becomes "", so "scene" alone falls to the default branch. Extra words
        // are ignored, but "pref" and "move" index words 2 to 4 and throw if those are absent.
        string arg = words.Length > 1 ? words[1] : "";
        switch (words.FirstOrDefault())
        {
            case "scene" when arg == "menu": Scenes.Menu(); Engine.Frame(FrameTime); break;
            case "scene" when arg == "level": Scenes.Level(); Engine.Frame(FrameTime); break;
            case "click": Click(arg); break;
            // An unknown key name makes Enum.Parse throw. The key is down only during the one
            // frame run here, because Frame clears the pressed keys at its end.
            case "key": Input.Press(Enum.Parse<KeyCode>(arg)); Engine.Frame(FrameTime); break;
            // No frame runs here, so the scripts see the new pads at the next frame. "pad" with no
            // name sets a single empty name.
            case "pad": Input.joystickNames = new[] { arg }; break;
            case "nopad": Input.joystickNames = new string[0]; break;
            case "pref": PlayerPrefs.SetString(arg, words[2]); PlayerPrefs.Save(); break;
            // First throws if no object has that name. The numbers are parsed with the invariant
            // culture, so "1.5" is read the same everywhere.
            case "move": Engine.Objects.First(o => o.name == arg).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4])); break;
            case "wait": Wait(Number(arg)); break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    static void Wait(float seconds)
    {
        // The 1e-4 margin absorbs float drift in t. For "wait 0.1", t goes 0, 0.033, 0.067, then
        // about 0.1, so three frames run rather than four. Zero or negative waits run none.
        for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Engine.Frame(FrameTime);
    }

    // As the scene's button calls its handler by name.
    static void Click(string handler)
    {
        // This takes the first object that holds a MainMenu, so a click in the level scene throws.
        // GetMethod sees only public methods, and an unknown handler name gives null, which fails
        // at Invoke.
        var menu = Engine.Objects.Select(o => o.GetComponent<MainMenu>()).First(m => m != null);
        typeof(MainMenu).GetMethod(handler).Invoke(menu, null);
        Engine.Frame(FrameTime);
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Show()
    {
        foreach (var o in Engine.Objects)
        {
            Console.WriteLine($"{o.name}: {(o.activeInHierarchy ? "active" : "inactive")} at {o.transform.position}");
            if (o.GetComponent<Text>() is Text text) Console.WriteLine($"  text \"{text.text}\" {text.color}");
            if (o.GetComponent<Animation>() is Animation anim)
                foreach (var clip in Scenes.Clips.Where(anim.IsPlaying)) Console.WriteLine("  playing " + clip);
        }
        // GUI.drawn holds only what the last frame drew, because each Frame clears it first.
        foreach (var (texture, alpha) in GUI.drawn) Console.WriteLine($"GUI drew {texture.name} at alpha {alpha:0.00}");
        Console.WriteLine($"player health {health.ai:0.0}");
        Console.WriteLine("prefs " + string.Join(", ", PlayerPrefs.All.Select(p => $"{p.Key}={p.Value}")));
    }
}
