// The host's part, as Unity's player and the phone's native side would do it: starts the boot scene,
// sends setHeightScreen, runs frames and turns typed commands (GUI coordinates) into touches and keys.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Start(args);
        string line;
        // Reads commands until standard input ends, so a piped script runs to its end and the
        // process then returns 0.
        while ((line = Console.ReadLine()) != null) { Run(line); }
        return 0;
    }

    // The boot scene, its first frame, then setHeightScreen as a phone's native side sends it (the editor has none).
    public static void Start(string[] args)
    {
        // The platform decides the input path. Input.BeginFrame makes touches only on Android or
        // iPhone, so "--editor" gives mouse button 0 alone and also skips setHeightScreen below.
        Application.platform = Array.IndexOf(args, "--editor") >= 0 ? RuntimePlatform.LinuxEditor : RuntimePlatform.Android;
        string prefs = Option(args, "--prefs");
        if (prefs != null) { PlayerPrefs.Open(prefs); }
        string seed = Option(args, "--seed");
        // The seed is set before any scene is built, so runs started with the same seed draw the
        // same random values. A seed that is not a number throws here, outside Run's catch.
        if (seed != null) { UnityEngine.Random.seed = int.Parse(seed); }

        // GameScene must be registered before any frame runs, since Engine.Step looks up each
        // queued level by name in its dictionary and an unknown name would throw there.
        Engine.RegisterLevel("GameScene", Scenes.BuildGameScene);
        Engine.Build(Scenes.BuildBootScene);
        // One frame runs before the message, so the boot behaviours have had Start by then. The
        // height sent is the stub's 768.
        Engine.Step();
        if (!Application.isEditor) { GameObject.Find("kSceneManager").SendMessage("setHeightScreen", Screen.height.ToString()); }
    }

    // One command line: tap X Y, drag X1 Y1 X2 Y2, key NAME, wait SECONDS, screen, # comment.
    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and "#" lines return before the echo, so they leave no trace in the output.
        if (words.Length == 0 || words[0].StartsWith("#")) { return; }
        Console.WriteLine("> " + line.Trim());
        // A missing word gives IndexOutOfRangeException and a bad number FormatException. An
        // unknown key name makes Enum.Parse throw ArgumentException. Each prints as "? message"
        // and the session goes on, while any other exception still ends it.
        try
        {
            Run(words);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Console.WriteLine("? " + e.Message);
        }
    }

    private static void Run(string[] words)
    {
        switch (words[0])
        {
            // Input is consumed one frame after it is set, so each Frame call sets the pointer and
            // then steps once. A tap is thus two frames, Began then Ended at the same point.
            case "tap":
                Frame(TouchPhase.Began, words[1], words[2]);
                Frame(TouchPhase.Ended, words[1], words[2]);
                break;
            case "drag":
                Frame(TouchPhase.Began, words[1], words[2]);
                Frame(TouchPhase.Moved, words[3], words[4]);
                Frame(TouchPhase.Ended, words[3], words[4]);
                break;
            // The first step sees GetKeyDown. The second moves the key into GetKeyUp, because
            // BeginFrame shifts the last down key into up.
            case "key":
                Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Engine.Step();
                Engine.Step();
                break;
            case "wait":
                // Waits are counted in frames at 60 a second and rounded: "wait 0.2" is 12 frames
                // and "wait 0.02" is 1. With timeScale 0 the frames still run, but game time
                // stands still.
                int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60);
                for (int i = 0; i < frames; i++) { Engine.Step(); }
                break;
            case "screen":
                PrintScreen();
                break;
            default:
                Console.WriteLine("? commands: tap X Y, drag X1 Y1 X2 Y2, key NAME, wait SECONDS, screen");
                break;
        }
    }

    // GUI coordinates (origin top-left) to screen coordinates (origin bottom-left).
    private static void Frame(TouchPhase phase, string x, string y)
    {
        // Flips y for the stub's 768-high screen: "tap 640 440" becomes screen point (640, 328).
        Input.SetPointer(phase, new Vector2(float.Parse(x, CultureInfo.InvariantCulture), Screen.height - float.Parse(y, CultureInfo.InvariantCulture)));
        Engine.Step();
    }

    private static void PrintScreen()
    {
        foreach (GUIDraw draw in GUI.draws) { Console.WriteLine("  " + draw); }
        foreach (GameObject obj in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
        {
            // Only objects with a collider, rigidbody, animation or camera are listed, which
            // leaves out plain containers.
            if (obj.collider == null && obj.rigidbody == null && obj.animation == null && obj.GetComponent<Camera>() == null) { continue; }
            string playing = "";
            if (obj.animation != null)
            {
                foreach (AnimationState state in obj.animation)
                {
                    // If several states are enabled, the last one in iteration order is the one
                    // printed.
                    if (state.enabled) { playing = " playing " + state.name; }
                }
            }
            Console.WriteLine("  " + obj.name + " " + obj.transform.position + playing);
        }
    }

    private static string Option(string[] args, string name)
    {
        int index = Array.IndexOf(args, name);
        // Gives null both when the flag is absent and when it is the last word with no value after
        // it.
        return index >= 0 && index + 1 < args.Length ? args[index + 1] : null;
    }
}
