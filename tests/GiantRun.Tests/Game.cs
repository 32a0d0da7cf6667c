using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game in this process as example/ does, from a fresh boot, and keeps what it prints.
public sealed class Game
{
    private readonly StringWriter _out = new StringWriter();

    public Game(params string[] args)
    {
        // What an earlier test left: its objects, the two singletons, a paused clock.
        foreach (GameObject obj in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
        {
            UnityEngine.Object.Destroy(obj);
        }
        Engine.Step();
        typeof(kSceneManager).GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(kAdvManager).GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Time.timeScale = 1f;
        Console.SetOut(_out);
        PlayerPrefs.Open(Path.GetTempFileName());
        Program.Start(args);
    }

    // Runs command lines as typed into example/, and returns what they printed.
    public string Run(params string[] lines)
    {
        int start = _out.GetStringBuilder().Length;
        foreach (string line in lines) { Program.Run(line); }
        return _out.ToString().Substring(start);
    }

    public string Output
    {
        get { return _out.ToString(); }
    }

    public string Screen()
    {
        return Run("screen");
    }

    // Sound on, Play, and the tap that starts the run.
    public string StartRun(bool sound)
    {
        if (sound) { Run("tap 1210 70"); }
        return Run("tap 640 440", "wait 0.2", "tap 640 300");
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
    }

    public static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }
}
