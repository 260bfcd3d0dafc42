// The engine's part: builds the scene, then plays it from taps typed one a line on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Build first empties the engine, and this first frame runs Start and Update on each enabled
// behaviour before the opening status line is printed.
Scene.Build();
Engine.Frame(Scene.FrameTime);
Console.WriteLine(Scene.Status());
string line;
// Reading stops at the end of input, or as soon as Application.Quit clears Engine.Running, so a
// quit ignores any lines still waiting.
while (Engine.Running && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (!Scene.Tap(words)) Console.WriteLine($"can't match: {line}");
    Console.WriteLine(Scene.Status());
}

public static class Scene
{
    public const float FrameTime = 0.02f;
    public static readonly List<GameObject> Gui = new List<GameObject>();
    static GameObject[] holders;

    /// <summary>The scene: every object and public field as the editor would have set them.</summary>
    public static void Build()
    {
        Engine.Reset();
        Gui.Clear();
        var sound = new GameObject("SoundManager");
        var sm = sound.AddComponent<SoundManager>();
        sm.soundSource = sound.AddComponent<AudioSource>();
        sm.musicSource = sound.AddComponent<AudioSource>();
        // Each public AudioClip field gets a clip named after the field, and each AudioClip[]
        // field gets two; a field batSounds holds batSounds0 and batSounds1, so printed sound
        // lines name the field.
        foreach (var f in typeof(SoundManager).GetFields())
            if (f.FieldType == typeof(AudioClip))
                f.SetValue(sm, new AudioClip { name = f.Name });
            else if (f.FieldType == typeof(AudioClip[]))
                f.SetValue(sm, new[] { new AudioClip { name = f.Name + "0" }, new AudioClip { name = f.Name + "1" } });

        var input = new GameObject("InputManager");
        // The input behaviours start disabled, so the engine runs neither their Start nor their
        // Update until something enables them.
        input.AddComponent<SwitchingModes>().enabled = false;
        input.AddComponent<BeatBuddy>().enabled = false;
        input.AddComponent<GunShot>().enabled = false;
        input.AddComponent<ClubBeater>().enabled = false;
        input.AddComponent<ThrowGernade>().enabled = false;
        input.AddComponent<MoveHead>().enabled = false;

        var club = new GameObject("Club");
        club.AddComponent<ClubMovment>();

        var gui = new GameObject("GUIManager");
        var manager = gui.AddComponent<GUIManager>();
        // Each public GameObject field of GUIManager gets a placeholder named after the field,
        // inactive unless it is MainScreen or arrow; all go into Gui, so Status and the tests can
        // list the active ones.
        foreach (var f in typeof(GUIManager).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            var placeholder = new GameObject(f.Name);
            placeholder.SetActive(f.Name == "MainScreen" || f.Name == "arrow");
            f.SetValue(manager, placeholder);
            Gui.Add(placeholder);
        }
        manager.selectedButt = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            manager.selectedButt[i] = new GameObject("selectedButt" + i);
            manager.selectedButt[i].SetActive(false);
            Gui.Add(manager.selectedButt[i]);
        }
        // Tap searches the holders in this order, so when two holders share a component type name,
        // the first one wins.
        holders = new[] { sound, input, club, gui };
    }

    /// <summary>Runs one typed line: a button's call, Escape or a wait; false when it matches none.</summary>
    public static bool Tap(string[] words)
    {
        if (words.Length == 1 && words[0] == "Escape")
            Engine.Frame(FrameTime, KeyCode.Escape);
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            for (float t = 0; t < seconds; t += FrameTime) Engine.Frame(FrameTime);
        else
        {
            var component = words.Length > 1 ? holders.Select(h => h.GetComponent(words[0])).FirstOrDefault(c => c != null) : null;
            var method = component?.GetType().GetMethod(words[1]);
            // Whole-number words become int arguments; any other word stays a string and fails the
            // check below. Only methods taking ints, or nothing, can be called, and the argument
            // count must match exactly.
            object[] args = words.Skip(2).Select(w => int.TryParse(w, out int n) ? (object)n : w).ToArray();
            if (method == null || method.GetParameters().Length != args.Length || args.Any(a => a is string))
                return false;
            method.Invoke(component, args);
            // This single frame lets Update methods and waiting coroutines react to the call
            // before Status reads the scene.
            Engine.Frame(FrameTime);
        }
        return true;
    }

    public static string Status()
    {
        var sm = SoundManager.Instance;
        return $"[active: {string.Join(" ", Gui.Where(g => g.activeSelf).Select(g => g.name))}] timeScale {Time.timeScale}"
            + $" soundMuted {sm.soundSource.mute} musicMuted {sm.musicSource.mute}"
            + $" club y {GameObject.Find("Club").transform.rotation.y.ToString("0.000", CultureInfo.InvariantCulture)}";
    }
}
