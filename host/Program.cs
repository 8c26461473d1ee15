// The engine's part for one start: loads a scene named "Main", puts the named start component on a new GameObject
// (and each further Name:Component on a child of a "Canvas" object, as a scene would hold them), ticks the player
// loop, lets the log reach the console and prints the texts the scene shows at the end.
// usage: dotnet run --project host -- <StartComponent> [frames] [seconds-per-frame] [Name:Component ...]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;

static class Program
{
    static Type Find(string name) =>
        typeof(UnityMain).Assembly.GetTypes().Concat(typeof(Text).Assembly.GetTypes())
            .FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t));

    static int Main(string[] args)
    {
        Type start = args.Length > 0 ? Find(args[0]) : null;
        if (start == null)
        {
            Console.Error.WriteLine("usage: host <StartComponent> [frames] [seconds-per-frame] [Name:Component ...]");
            return 2;
        }
        var rest = args.Skip(1).ToList();
        int frames = rest.Count > 0 && int.TryParse(rest[0], out int f) ? f : 60;
        if (rest.Count > 0 && int.TryParse(rest[0], out _)) rest.RemoveAt(0);
        float dt = rest.Count > 0 && float.TryParse(rest[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float d) ? d : 1f / 30f;
        if (rest.Count > 0 && float.TryParse(rest[0], NumberStyles.Float, CultureInfo.InvariantCulture, out _)) rest.RemoveAt(0);

        SceneManager.LoadScene("Main");
        PlayerLoop.Tick(0f);
        GameObject canvas = null;
        foreach (string part in rest)
        {
            string[] nc = part.Split(':');
            Type type = nc.Length == 2 ? Find(nc[1]) : null;
            if (type == null)
            {
                Console.Error.WriteLine("no component named " + part);
                return 2;
            }
            canvas = canvas ?? new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
            var child = new GameObject(nc[0], typeof(RectTransform));
            child.transform.SetParent(canvas.transform, false);
            child.AddComponent(type);
        }
        new GameObject(start.Name).AddComponent(start);
        for (int i = 0; i < frames && !PlayerLoop.QuitRequested; i++)
            PlayerLoop.Tick(dt);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            Console.WriteLine(WDTools.GetPathName(text.transform) + ": " + text.text);
        return 0;
    }
}
