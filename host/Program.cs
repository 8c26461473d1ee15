// The engine's part for one start: loads a scene (named "Main" unless another name is given), puts the named start
// component on a new GameObject with the objects its unset inspector references name and the lab's message box,
// vessel panel and molecule prefabs (or, for OBRORIO_StartIEM, in the classroom scene), and each further
// Name:Component on a child of a "Canvas" object, as a scene would hold them (Scene.cs); ticks the player loop in real
// time, lets the log reach the console, names each scene loaded later and prints at the end the texts the scene
// holds, open or closed, and each molecule built.
// usage: dotnet run --project host -- <StartComponent> [frames] [seconds-per-frame] [Name:Component ...] [Scene]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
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
            Console.Error.WriteLine("usage: host <StartComponent> [frames] [seconds-per-frame] [Name:Component ...] [Scene]");
            return 2;
        }
        var rest = args.Skip(1).ToList();
        int frames = rest.Count > 0 && int.TryParse(rest[0], out int f) ? f : 60;
        if (rest.Count > 0 && int.TryParse(rest[0], out _)) rest.RemoveAt(0);
        float dt = rest.Count > 0 && float.TryParse(rest[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float d) ? d : 1f / 30f;
        if (rest.Count > 0 && float.TryParse(rest[0], NumberStyles.Float, CultureInfo.InvariantCulture, out _)) rest.RemoveAt(0);

        string first = rest.FirstOrDefault(p => !p.Contains(':')) ?? "Main";
        rest.Remove(first);
        SceneManager.LoadScene(first);
        PlayerLoop.Tick(0f);
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("scene " + scene.name);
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
        if (start == typeof(OBRORIO.OBRORIO_StartIEM))
        {
            Classroom.Room.Build();
            Classroom.Room.Root.SetActive(true);
        }
        else
        {
            HudScene.MoleculePrefabs();
            HudScene.MessageBoxPrefab();
            HudScene.VesselPanelPrefabs();
            var go = new GameObject(start.Name);
            go.SetActive(false);
            HudScene.Wire(go.AddComponent(start));
            go.SetActive(true);
        }
        for (int i = 0; i < frames && !PlayerLoop.QuitRequested; i++)
        {
            PlayerLoop.Tick(dt);
            Thread.Sleep((int)(dt * 1000));
        }
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)
                     .SelectMany(t => t.GetComponentsInChildren<Text>(true)).Where(t => t.text != ""))
            Console.WriteLine(WDTools.GetPathName(text.transform) + ": " + text.text);
        foreach (LabObjectFenZi m in Lab3D.labObjs.OfType<LabObjectFenZi>())
            Console.WriteLine(m.sName + " " + m.sFenZiShi + ": " + m.atomes.Count + " atoms, " + m.bonds.Count + " bonds, a model of " + m.gmeObj.transform.childCount + " parts");
        return 0;
    }
}
