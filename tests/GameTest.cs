using System;
using System.IO;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The engine stand-in is one global player loop, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh, as the host program does, with its own PlayerPrefs file, and
/// drives it as the host's commands do: wait, click, key and stick.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefsFile = Path.GetTempFileName();

    protected GameTest()
    {
        Scenes.Register();
        Engine.Reset();
        PlayerPrefs.path = prefsFile;
        PlayerPrefs.Reload();
        Debug.output = _ => { };
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(prefsFile);
    }

    protected static void Load(string scene) { Engine.LoadScene(scene); }

    protected static void Wait(float seconds) { Engine.Run(seconds); }

    protected static void Click(string name)
    {
        GameObject target = GameObject.Find(name);
        Assert.True(target != null, "no active object " + name);
        Program.Touch(target);
    }

    protected static void Key(KeyCode key)
    {
        Engine.PressKey(key);
        Engine.Frame();
    }

    protected static void Stick(float x, float y) { UnityEngine.Object.FindObjectsOfType<Joystick>()[0].Hold(x, y); }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    /// <summary>The match clock at that time, with its next five-second step due.</summary>
    protected static void ClockAt(int minute, int second)
    {
        OnePlayerManager manager = Camera.main.GetComponent<OnePlayerManager>();
        manager.minute = minute;
        manager.second = second;
        manager.clockTime = 0;
    }

    /// <summary>A run in progress, as the tournament screen saves it.</summary>
    protected static void SaveRun(int gameMod, string team1, string team2, int matchNumber)
    {
        string prefix = gameMod == 0 ? "WC" : "CL";
        PlayerPrefs.SetInt("gameMod", gameMod);
        PlayerPrefs.SetInt(prefix, 1);
        PlayerPrefs.SetString(prefix + "team1", team1);
        PlayerPrefs.SetString("team2", team2);
        PlayerPrefs.SetInt(prefix + "matchNumber", matchNumber);
        PlayerPrefs.Save();
    }

    /// <summary>The match scene of a saved run, after its first frames.</summary>
    protected static void StartMatch(int gameMod = 0, string team1 = "Brazil", string team2 = "England", int matchNumber = 0)
    {
        SaveRun(gameMod, team1, team2, matchNumber);
        Load("1Player");
        Wait(0.5f);
    }
}
