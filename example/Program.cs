/*
 * Main sets an optional data path, registers the scene builders, then loads Splash and steps it
 * half a second inside Run. After that it reads standard input one line at a time. Split turns
 * each line into words, and Execute maps the first word to a SendMessage call, an Engine input
 * call or a plain Engine.Step. Every command goes through Run, so an exception is printed and the
 * loop goes on. After each command the loop compares Application.loadedLevelName with the last
 * name it printed, so a scene marker appears only when a command changed the level.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The host: registers the scenes, loads "Splash", runs frames, then plays typed commands from
/// standard input until EOF or quit. Names with spaces go in double quotes.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds stepped after each command that breaks out of the switch: send, click,
    /// enter/stay/exit, hit, key and axis. The commands wait, show and help, unknown commands and
    /// any failed check all return before this step.
    /// </summary>
    const float CommandTime = 0.1f;

    const string Help =
        "commands: send <object> <method> [arg] | click <object> | enter|stay|exit <object> <other> | " +
        "hit <object> <other> | key <KeyCode> | axis <h> <v> | wait <seconds> | show <object> [animator parameter...] | quit";

    public static void Main(string[] args)
    {
        // The first command-line argument wins over PET_DATA. When both are missing or empty,
        // SetDataPath is never called and the engine keeps whatever path it already has.
        string dataPath = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("PET_DATA");
        if (!string.IsNullOrEmpty(dataPath))
        {
            Engine.SetDataPath(dataPath);
        }

        Scenes.Register();
        // The splash load also goes through Run, so an exception while building or stepping Splash
        // is printed and the command loop still starts.
        Run(() =>
        {
            Engine.LoadScene("Splash");
            Engine.Step(0.5f);
        });

        // The scene name is kept here so the loop can print a new marker only when the loaded
        // level actually changes.
        string scene = Application.loadedLevelName;
        Console.WriteLine("[scene " + scene + "]");
        string line;
        // QuitRequested is tested before ReadLine, so once a script asks to quit no further line
        // is read. End of input (null) also ends the loop.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            List<string> words = Split(line);
            // Blank lines and lines whose first word starts with # are dropped without an echo.
            // Quotes are already stripped, so "#x" in quotes is skipped too.
            if (words.Count == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            if (words[0] == "quit")
            {
                // Breaking out of the loop, rather than returning, still lets PlayerPrefs.Save run
                // below.
                break;
            }
            Run(() => Execute(words));
            if (Application.loadedLevelName != scene)
            {
                scene = Application.loadedLevelName;
                Console.WriteLine("[scene " + scene + "]");
            }
        }
        PlayerPrefs.Save();
    }

    // A script's exception is reported and the session goes on.
    static void Run(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e);
        }
    }

    static void Execute(List<string> words)
    {
        string command = words[0];
        GameObject target;
        switch (command)
        {
            case "send":
                if (!Need(words, 3) || !Find(words[1], out target))
                {
                    return;
                }
                // Only the fourth word is passed, as a string argument, and any later words are
                // ignored. With exactly three words the message gets a null argument.
                target.SendMessage(words[2], words.Count > 3 ? words[3] : null);
                break;
            case "click":
                if (!Need(words, 2) || !Find(words[1], out target))
                {
                    return;
                }
                target.SendMessage("OnClick");
                break;
            case "enter":
            case "stay":
            case "exit":
                GameObject other;
                if (!Need(words, 3) || !Find(words[1], out target) || !Find(words[2], out other))
                {
                    return;
                }
                // The trigger messages carry the other object's Collider, so an object without one
                // is refused before any message goes out.
                Collider collider = other.GetComponent<Collider>();
                if (collider == null)
                {
                    Console.WriteLine(words[2] + " has no Collider");
                    return;
                }
                string message = command == "enter" ? "OnTriggerEnter" : command == "stay" ? "OnTriggerStay" : "OnTriggerExit";
                target.SendMessage(message, collider);
                break;
            case "hit":
                GameObject hitter;
                if (!Need(words, 3) || !Find(words[1], out target) || !Find(words[2], out hitter))
                {
                    return;
                }
                // A collision is reported as a Collision built from the hitting object, with no
                // collider check, unlike enter, stay and exit.
                target.SendMessage("OnCollisionEnter", new Collision(hitter));
                break;
            case "key":
                if (!Need(words, 2))
                {
                    return;
                }
                // The key press is followed by one Engine.Frame call and then by the shared
                // CommandTime step after the switch.
                Engine.PressKey(words[1]);
                Engine.Frame();
                break;
            case "axis":
                float h, v;
                if (!Need(words, 3) || !Number(words[1], out h) || !Number(words[2], out v))
                {
                    return;
                }
                // Both axes are always set together. For example, "axis 1 0" turns a joystick
                // without moving it forward, because EasyJoystick turns on Horizontal and moves on
                // Vertical.
                Engine.SetAxis("Horizontal", h);
                Engine.SetAxis("Vertical", v);
                break;
            case "wait":
                float seconds;
                if (!Need(words, 2) || !Number(words[1], out seconds))
                {
                    return;
                }
                // Here only the requested time is stepped. The return skips the extra CommandTime,
                // so "wait 1" advances exactly one second.
                Engine.Step(seconds);
                return;
            case "show":
                if (!Need(words, 2) || !Find(words[1], out target))
                {
                    return;
                }
                // Every word after the object name is an animator parameter name. With only two
                // words, GetRange(2, 0) gives an empty list and no parameters are printed.
                Show(target, words.GetRange(2, words.Count - 2));
                return;
            case "help":
                Console.WriteLine(Help);
                return;
            default:
                Console.WriteLine("unknown command '" + command + "'; " + Help);
                return;
        }
        Engine.Step(CommandTime);
    }

    // What a player would see of an object: its label text and alpha, sprite, bar value, where it
    // is, and what the stand-ins keep: velocity, sound, stick, the named animator parameters.
    static void Show(GameObject target, List<string> parameters)
    {
        // The invariant culture keeps decimal points as dots whatever the machine's locale is, so
        // the output stays the same from one machine to the next.
        System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
        StringBuilder seen = new StringBuilder(target.name);
        UILabel label = target.GetComponent<UILabel>();
        if (label != null)
        {
            seen.Append(" text '" + label.text + "'" + (label.enabled ? "" : " (disabled)") + " alpha " + label.alpha.ToString(inv));
        }
        UISprite sprite = target.GetComponent<UISprite>();
        if (sprite != null)
        {
            seen.Append(" sprite '" + sprite.spriteName + "'");
        }
        UIProgressBar bar = target.GetComponent<UIProgressBar>();
        if (bar != null)
        {
            seen.Append(" value " + bar.value.ToString(inv));
        }
        UIPanel panel = target.GetComponent<UIPanel>();
        if (panel != null)
        {
            seen.Append(panel.enabled ? " panel shown" : " panel hidden");
        }
        seen.Append(" at " + target.transform.position);
        Rigidbody body = target.GetComponent<Rigidbody>();
        if (body != null)
        {
            seen.Append(" velocity " + body.velocity);
        }
        AudioSource audio = target.GetComponent<AudioSource>();
        if (audio != null)
        {
            seen.Append(" sound " + (audio.isPlaying ? "playing" : "stopped") + " volume " + audio.volume.ToString(inv) + (audio.lastOneShot != null ? " last '" + audio.lastOneShot.name + "'" : ""));
        }
        EasyJoystick stick = target.GetComponent<EasyJoystick>();
        if (stick != null)
        {
            seen.Append(" stick " + (stick.enable && stick.isActivated ? "on" : "off"));
        }
        // The search includes children because the pets built in Scenes keep their Animator on the
        // Model child, not on the pet object itself.
        Animator animator = target.GetComponentInChildren<Animator>();
        foreach (string parameter in parameters)
        {
            if (animator != null)
            {
                // GetBool is tried first. A false bool therefore prints whatever GetFloat gives
                // for that name, not "false".
                seen.Append(" " + parameter + "=" + (animator.GetBool(parameter) ? "true" : animator.GetFloat(parameter).ToString(inv)));
            }
        }
        // The time scale is printed only when it is not 1. A paused game, for example, adds "(time
        // scale 0)".
        if (Time.timeScale != 1)
        {
            seen.Append(" (time scale " + Time.timeScale.ToString(inv) + ")");
        }
        Console.WriteLine(seen);
    }

    /// <summary>
    /// The count includes the command word itself. For example, Need(words, 3) for "send Ball"
    /// fails and prints "'send' needs 2 argument(s)".
    /// </summary>
    static bool Need(List<string> words, int count)
    {
        if (words.Count >= count)
        {
            return true;
        }
        Console.WriteLine("'" + words[0] + "' needs " + (count - 1) + " argument(s); " + Help);
        return false;
    }

    static bool Find(string path, out GameObject found)
    {
        // Unity's GameObject.Find returns only active objects, and the path may be a plain name or
        // a slash-separated hierarchy path.
        found = GameObject.Find(path);
        if (found == null)
        {
            Console.WriteLine("no active object '" + path + "' in scene " + Application.loadedLevelName);
        }
        return found != null;
    }

    static bool Number(string text, out float value)
    {
        // NumberStyles.Float with the invariant culture accepts forms such as "0.5", "-1" and
        // "1e-2", but rejects "0,5".
        if (float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
        {
            return true;
        }
        Console.WriteLine("not a number: " + text);
        return false;
    }

    // Words split on spaces; "double quotes" keep spaces inside one word.
    static List<string> Split(string line)
    {
        // Tracing the input show "Camera Rig" x gives the words show, Camera Rig and x. A quote in
        // mid-word only toggles quoting, so a"b c"d becomes the single word ab cd. An unclosed
        // quote runs to the end of the line.
        List<string> words = new List<string>();
        StringBuilder word = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char c in line)
        {
            if (c == '"')
            {
                quoted = !quoted;
                // Setting any on a quote lets an empty pair "" still produce an empty word.
                any = true;
            }
            else if (char.IsWhiteSpace(c) && !quoted)
            {
                // The any flag is checked here so that runs of spaces, or leading spaces, add no
                // empty words.
                if (any)
                {
                    words.Add(word.ToString());
                }
                word.Clear();
                any = false;
            }
            else
            {
                word.Append(c);
                any = true;
            }
        }
        if (any)
        {
            words.Add(word.ToString());
        }
        return words;
    }
}
