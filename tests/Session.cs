/*
 * What every test starts from: a fresh engine and data folder, the example host's scene builders,
 * and the host's own commands to drive them. The engine is one per process, so tests run one at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Session : IDisposable
{
    readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected Session()
    {
        Engine.output = null;
        Engine.Reset(data);
        Scenes.Register();
    }

    public void Dispose() => Directory.Delete(data, true);

    protected static ropeshoote Rope => ropeshoote.instance;
    protected static string Title => Get<Text>("panelwin/title").text;

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Run(line);
        }
    }

    protected static GameObject Find(string path) => Engine.Find(path);
    protected static T Get<T>(string path) => Find(path).GetComponent<T>();
    protected static bool Active(string path) => Find(path).activeInHierarchy;
    protected static bool Logged(string text) => Engine.log.Any(l => l.Contains(text));
    protected static Vector3 At(string path) => Find(path).transform.position;

    // A later launch: consent given before, so "splach" opens "Menu" after 1.5 s.
    protected static void ToMenu()
    {
        PlayerPrefs.SetString("P.ADS", "yes");
        Engine.Load("splach");
        Run("frames 91");
    }

    // Stage n with the character pl1, chosen from the menu; with countdown, up to when play starts.
    protected static void ToStage(int n, bool countdown = true)
    {
        ToMenu();
        Run("click play", "click pl1/select", "click level" + n, "frames 31");
        if (countdown)
        {
            Run("frames 241");
        }
    }

    // A new 50 M level named from the menu, open in the editor.
    protected static void ToEditor(string name)
    {
        ToMenu();
        Run("click create", "type nameL " + name, "click 50", "click OK", "frames 31");
    }

    protected static void Save(string name)
    {
        PlayerPrefs.SetString("LVLname", name);
        SaveSystem.SaveLevel(new List<ObjectData>());
    }
}
