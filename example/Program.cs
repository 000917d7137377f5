/*
 * Drives the game from text commands. It registers every scene and loads the starting one. Then
 * each line of standard input becomes engine frames, simulated input, or a printout of the current
 * texts and saved prefs. Time passes only inside wait, click and key, which run frames. stick only
 * sets the joystick, and show only reads.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The engine host's part: starts at the scene named by the first argument (Splash when none is
/// given) and reads commands from standard input until it ends.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.SceneLoaded = name => Console.WriteLine("Scene: " + name);
        Engine.LoadScene(args.Length > 0 ? args[0] : "Splash");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // At most two parts: the command word and the rest, so "stick 0.5 -1" gives "stick"
            // and "0.5 -1". An empty line gives one empty word, which the empty case ignores.
            string[] words = line.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "wait":
                    // Parsed with the invariant culture, so "wait 1.5" means one and a half
                    // seconds whatever the machine's locale.
                    Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "click":
                    GameObject target = GameObject.Find(argument);
                    if (target == null) Console.WriteLine("No active object " + argument);
                    else Touch(target);
                    break;
                case "key":
                    // The argument must match a KeyCode member name exactly. One frame then runs
                    // so that scripts see the press.
                    Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), argument));
                    Engine.Frame();
                    break;
                case "stick":
                    float[] xy = argument.Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                    // FindObjectsOfType lists newest objects first, so the most recently created
                    // joystick takes the input.
                    Joystick stick = UnityEngine.Object.FindObjectsOfType<Joystick>().FirstOrDefault();
                    if (stick == null) Console.WriteLine("No joystick in this scene");
                    else stick.Hold(xy[0], xy[1]);
                    break;
                case "show":
                    Show();
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("Commands: wait SECONDS, click NAME, key NAME, stick X Y, show");
                    break;
            }
        }
    }

    /// <summary>A touch: the object is selected, and the next frame runs with the button down.</summary>
    public static void Touch(GameObject target)
    {
        Engine.Click(target);
        Engine.Frame();
    }

    static void Show()
    {
        Console.WriteLine("Scene: " + Engine.sceneName);
        // Reversing the newest-first list prints texts in creation order. Line breaks become
        // spaces so each text stays on one output line.
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Reverse().Where(t => t.enabled))
            Console.WriteLine(text.name + ": " + text.text.Replace("\n", " "));
        foreach (var pref in PlayerPrefs.All)
            Console.WriteLine("PlayerPrefs " + pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
    }
}
