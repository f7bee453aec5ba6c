// Stand-in for the Unity player of this game: builds the boot scene's root objects in code (engine
// scenes are not written), adds the game's entry component, runs frames at a fixed 1/60 s step in
// real time and takes the player's input on stdin, one command a line:
//   tap <path> | type <path> <text> | wait <seconds> | show [<path>] | key escape | net off|on | pause | resume | quit
// A path segment Name[n] is the n-th active child of that name.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Text;
using System.Threading;
using IxroLia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    const float Step = 1f / 60f;
    static readonly string[] Canvases = { "MainUI", "MainUITop", "UILayer", "UI2", "UITop", "UITop2", "Tutorial", "TutorialTop", "ShareWinPanel" };

    public static int Main(string[] args)
    {
        BuildBootScene();
        var lines = new BlockingCollection<string>();
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
        }) { IsBackground = true };
        reader.Start();

        var clock = Stopwatch.StartNew();
        // next is the game time (frames run at a fixed step, kept to real time unless the machine falls behind); waits count it.
        double next = 0, waitUntil = 0;
        while (!PlayerLoop.QuitRequested)
        {
            if (next >= waitUntil && lines.TryTake(out var line))
            {
                waitUntil = Run(line.Trim(), next);
                continue;
            }
            PlayerLoop.RunFrame(Step);
            next += Step;
            double ahead = next - clock.Elapsed.TotalSeconds;
            if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
        }
        return 0;
    }

    /// <summary>The boot scene: UICamera with UICanvas, the other canvases, an EventSystem and the game's entry object.</summary>
    public static GameObject BuildBootScene()
    {
        var camera = new GameObject("UICamera");
        camera.AddComponent<Camera>();
        var uiCanvas = new GameObject("UICanvas");
        uiCanvas.transform.SetParent(camera.transform, false);
        uiCanvas.AddComponent<Canvas>();
        foreach (var name in Canvases)
        {
            var canvas = new GameObject(name);
            canvas.transform.SetParent(camera.transform, false);
            canvas.AddComponent<Canvas>();
        }
        // The level-intro panels (CarBGPanel, BossAppearPanel) take their tap mask from beside them in UI2.
        var carMask = new GameObject("CarMask");
        carMask.transform.SetParent(camera.transform.Find("UI2"), false);
        carMask.AddComponent<Image>();
        carMask.SetActive(false);
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var root = new GameObject("GameFrame");
        root.AddComponent<GameFrame>();
        return root;
    }

    /// <summary>Runs one command; returns the time until which the next command waits.</summary>
    static double Run(string line, double now)
    {
        var parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return now;
        string arg = parts.Length > 1 ? parts[1].Trim() : null;
        switch (parts[0])
        {
            case "tap":
                var target = Find(arg);
                if (target == null) Console.WriteLine("tap: no active object at " + arg);
                else if (!PlayerLoop.Tap(target)) Console.WriteLine("tap: nothing handles a tap on " + arg);
                break;
            case "type":
                var typed = arg.Split(' ', 2);
                var fields = Find(typed[0])?.GetComponents<InputField>();
                if (fields == null || fields.Length == 0) Console.WriteLine("type: no input field at " + typed[0]);
                else { fields[0].text = typed.Length > 1 ? typed[1] : ""; fields[0].onEndEdit.Invoke(fields[0].text); }
                break;
            case "wait":
                return now + float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture);
            case "show":
                var sb = new StringBuilder();
                if (string.IsNullOrEmpty(arg))
                {
                    foreach (var r in PlayerLoop.Roots) if (r.activeSelf) Show(r.transform, 0, sb);
                }
                else
                {
                    var go = Find(arg);
                    if (go == null) sb.AppendLine("show: no active object at " + arg);
                    else Show(go.transform, 0, sb);
                }
                Console.Write(sb.ToString());
                break;
            case "key":
                if (arg == "escape") PlayerLoop.PressKey(KeyCode.Escape);
                break;
            case "net": Application.internetReachability = arg == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; break;
            case "pause": PlayerLoop.SetPause(true); break;
            case "resume": PlayerLoop.SetPause(false); break;
            case "quit": PlayerLoop.Quit(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
        return now;
    }

    /// <summary>The active object at a scene path "Root/Child/...".</summary>
    public static GameObject Find(string path)
    {
        if (string.IsNullOrEmpty(path)) return null;
        var names = path.Trim('/').Split('/', 2);
        foreach (var r in PlayerLoop.Roots)
        {
            if (r.name != names[0] || !r.activeSelf) continue;
            var t = names.Length > 1 ? Walk(r.transform, names[1].Split('/'), 0) : r.transform;
            if (t != null) return t.gameObject;
        }
        return null;
    }

    // Walks active children by name without Transform.Find, which creates missing children on placeholders.
    static Transform Walk(Transform t, string[] names, int i)
    {
        if (i == names.Length) return t;
        // "Name[n]" is the n-th (from 0) active child of that name.
        string name = names[i];
        int want = -1, seen = 0;
        if (name.EndsWith("]") && name.LastIndexOf('[') > 0)
        {
            want = int.Parse(name.Substring(name.LastIndexOf('[') + 1).TrimEnd(']'));
            name = name.Substring(0, name.LastIndexOf('['));
        }
        for (int c = 0; c < t.childCount; c++)
        {
            var child = t.GetChild(c);
            if (child.name != name || !child.gameObject.activeSelf) continue;
            if (want >= 0 && seen++ != want) continue;
            var found = Walk(child, names, i + 1);
            if (found != null) return found;
        }
        return null;
    }

    static void Show(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf) return;
        sb.Append(' ', depth * 2).Append(t.name);
        var texts = t.GetComponents<Text>();
        var text = texts.Length > 0 ? texts[0] : null;
        if (text != null && !string.IsNullOrEmpty(text.text)) sb.Append(" \"").Append(text.text).Append('"');
        var images = t.GetComponents<Image>();
        var image = images.Length > 0 ? images[0] : null;
        if (image != null && image.sprite != null) sb.Append(" [").Append(image.sprite.name).Append(']');
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1, sb);
    }
}
