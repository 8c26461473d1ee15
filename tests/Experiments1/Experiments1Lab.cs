using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// A lab scene for the experiment scripts 000–039: the stand-in world and the program's static lab
/// state are reset, a "_ChemLab" object runs RunChemLab_S (its Awake loads the catalogues), and the
/// lab objects an experiment binds are made here the way the apparatus Awakes register them.
/// </summary>
static class Experiments1Lab
{
    /// <summary>The errors and exceptions logged since Start (the loop logs a script's exception and goes on, as Unity does).</summary>
    public static readonly List<string> Errors = new List<string>();
    static bool s_Hooked;

    public static RunChemLab_S Start()
    {
        if (!s_Hooked)
        {
            s_Hooked = true;
            Application.logMessageReceived += (condition, stackTrace, type) =>
            {
                if (type == LogType.Exception || type == LogType.Error) Errors.Add(condition + "\n" + stackTrace);
            };
        }
        Errors.Clear();
        PlayerLoop.Reset();
        Lab3D.Init();
        Lab3D.Init1();
        Lab3D.iPlayStation = 0;
        Lab3D.iEditStation = 1;
        Lab3D.languagesDic.Clear();
        ChemCommon.logicDaoGuans.Clear();
        return new GameObject("_ChemLab").AddComponent<RunChemLab_S>();
    }

    /// <summary>Fails with the logged errors if a script logged any since Start.</summary>
    public static void NoErrors()
    {
        Xunit.Assert.True(Errors.Count == 0, string.Join("\n", Errors));
    }

    /// <summary>A vessel registered in Lab3D.labObjs on its own GameObject, holding up to ml millilitres.</summary>
    public static LabObjectChem Vessel(string name, float ml)
    {
        var go = new GameObject(name);
        var vessel = new LabObjectChem();
        vessel.gmeObj = go;
        vessel.name = name;
        vessel.mass = 0.1f;
        vessel.chemContainer.fMaxV = ml * 1e-6f;
        Lab3D.labObjs.Add(vessel);
        return vessel;
    }

    /// <summary>The popup menu an apparatus gives its lab object: count entries, all shown (state 1).</summary>
    public static void Menu(LabObject labObj, int count)
    {
        labObj.labMenu = new LabMenu();
        labObj.labMenu.iCount = count;
        labObj.labMenu.strMenu = new string[count];
        labObj.labMenu.iMenuState = new int[count];
        for (int i = 0; i < count; i++)
        {
            labObj.labMenu.iMenuState[i] = 1;
        }
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static Camera Camera(string name)
    {
        return new GameObject(name).AddComponent<Camera>();
    }

    /// <summary>A renderer with the material the scene gives it.</summary>
    public static MeshRenderer Renderer(GameObject go)
    {
        var renderer = go.AddComponent<MeshRenderer>();
        renderer.sharedMaterials = new[] { new Material(Shader.Find("Standard")) };
        return renderer;
    }

    public static Text Text(string name)
    {
        return new GameObject(name, typeof(RectTransform)).AddComponent<Text>();
    }

    /// <summary>The scene's language table (no language files ship with the labs): each key gives "[key]".</summary>
    public static void Language(params string[] keys)
    {
        foreach (string key in keys)
        {
            Lab3D.languagesDic[key] = "[" + key + "]";
        }
    }

    public static float Mol(LabObjectChem vessel, string symbol)
    {
        int i = vessel.chemContainer.GetYPIndex(symbol);
        return i < 0 ? 0f : vessel.chemContainer.yp_mol[i];
    }

    public static void Run(float seconds, float step = 0.1f)
    {
        for (float t = 0f; t < seconds - 1e-4f; t += step)
        {
            PlayerLoop.Tick(step);
        }
    }
}
