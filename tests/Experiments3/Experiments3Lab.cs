using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// A lab scene for the experiment controllers 070 and later: the stand-in world and the program's
/// static lab state are reset, and a "_ChemLab" object runs RunChemLab_S (its Awake loads the
/// shipped chemical catalogues). The scene's apparatus are made the way their own Awake registers
/// them: a LabObjectChem on its GameObject in Lab3D.labObjs, with a menu; a controller is added to
/// an inactive object whose inspector fields are then set, and activated.
/// </summary>
static class Experiments3Lab
{
    public static RunChemLab_S Start()
    {
        PlayerLoop.Reset();
        Lab3D.Init();
        Lab3D.Init1();
        Lab3D.iPlayStation = 0;
        Lab3D.iEditStation = 1;
        Lab3D.mouseState = 0;
        Lab3D.currentSceneName = "";
        Lab3D.isLoading = false;
        Lab3D.languagesDic.Clear();
        ChemCommon.logicDaoGuans.Clear();
        return new GameObject("_ChemLab").AddComponent<RunChemLab_S>();
    }

    /// <summary>A vessel of ml millilitres with a menu of eight entries, all enabled.</summary>
    public static LabObjectChem Vessel(string name, float ml, Vector3 position)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        var vessel = new LabObjectChem();
        vessel.gmeObj = go;
        vessel.name = name;
        vessel.chemContainer.fMaxV = ml * 1e-6f;
        vessel.isMenuEnable = true;
        vessel.labMenu = new LabMenu();
        vessel.labMenu.iCount = 8;
        vessel.labMenu.strMenu = new string[8];
        vessel.labMenu.iMenuState = new int[8];
        for (int i = 0; i < 8; i++)
            vessel.labMenu.iMenuState[i] = 1;
        Lab3D.labObjs.Add(vessel);
        return vessel;
    }

    public static GameObject Child(GameObject parent, string name, bool active = true, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>A camera at the end of a path of named objects, as GameObject.Find(path) looks it up.</summary>
    public static Camera CameraAt(params string[] path)
    {
        GameObject parent = null;
        foreach (string name in path)
        {
            var go = new GameObject(name);
            if (parent != null)
                go.transform.SetParent(parent.transform, false);
            parent = go;
        }
        return parent.AddComponent<Camera>();
    }

    public static Text Text(string name, GameObject parent = null)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        return go.AddComponent<Text>();
    }

    /// <summary>An inactive object carrying the controller, to be wired and then activated.</summary>
    public static T Controller<T>(string name) where T : MonoBehaviour
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    public static float Mol(LabObjectChem vessel, string symbol)
    {
        int i = vessel.chemContainer.GetYPIndex(symbol);
        return i < 0 ? 0f : vessel.chemContainer.yp_mol[i];
    }

    public static void Run(float seconds, float step = 0.1f)
    {
        for (float t = 0f; t < seconds - 1e-4f; t += step)
            PlayerLoop.Tick(step);
    }
}
