using System;
using System.Collections.Generic;
using System.Reflection;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh launch of the program: the engine reset, every static field of the
/// game's code back to its value at launch, and the example's scene making installed (Unity's part).
/// </summary>
public abstract class Harness
{
    static readonly List<KeyValuePair<FieldInfo, object>> launch = Snapshot();

    protected Harness()
    {
        EngineHost.Reset();
        foreach (var field in launch)
            field.Key.SetValue(null, field.Value is Array ? ((Array)field.Value).Clone() : field.Value);
        Scenes.Install();
    }

    static List<KeyValuePair<FieldInfo, object>> Snapshot()
    {
        var fields = new List<KeyValuePair<FieldInfo, object>>();
        foreach (Type type in typeof(GameManager).Assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition) continue;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly)
                {
                    object value = f.GetValue(null);
                    fields.Add(new KeyValuePair<FieldInfo, object>(f, value is Array ? ((Array)value).Clone() : value));
                }
        }
        return fields;
    }

    protected static void Frames(int frames = 1) => EngineHost.RunFrames(frames);

    protected static void Seconds(float seconds) => EngineHost.RunSeconds(seconds);

    /// <summary>Loads a scene as the program does and runs it until its objects have started.</summary>
    protected static void Load(int buildIndex)
    {
        SceneManager.LoadScene(buildIndex);
        Frames(3);
    }

    /// <summary>The hub with its view built and its timed set-up done.</summary>
    protected static void StartHub(string config = null)
    {
        if (config != null) AndroidHost.SceneIndex = config;
        Load(0);
        Seconds(1.2f);
    }

    /// <summary>The first visible UI object on screen along the path (as the example's commands).</summary>
    protected static GObject UI(string path)
    {
        GObject found = Program.Find(path);
        Assert.True(found != null, "no " + path + " on screen");
        return found;
    }

    protected static void Click(string path)
    {
        UI(path).onClick.Call();
        Frames();
    }

    protected static int Count(string call) => AndroidHost.Calls.FindAll(c => c == call || c.StartsWith(call + "(")).Count;
}
