using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

/// <summary>
/// What every area's tests share: one reset of the stand-in world and of the program's static lab
/// state, the chemistry lab "_ChemLab", a watch on the log, the objects a lab scene or prefab holds
/// (no scene or prefab assets ship, so each test builds what the scripts find or are wired to) and
/// the player-loop helpers.
/// </summary>
static class TestLab
{
    /// <summary>The errors, exceptions and failed asserts logged since Reset (the loop logs a script's exception and goes on, as Unity does).</summary>
    public static readonly List<string> Errors = new List<string>();
    /// <summary>The warnings logged since Reset.</summary>
    public static readonly List<string> Warnings = new List<string>();
    static bool s_Watching;

    /// <summary>
    /// A fresh world (PlayerLoop.Reset) and a fresh static lab state: Lab3D.Init and Init1 as the
    /// labs call them, then what neither of them resets, at the values a lab starts with. A test
    /// that needs another value (the room's air as the ambient gas, a desk, …) sets it itself.
    /// </summary>
    public static void Reset()
    {
        if (!s_Watching)
        {
            s_Watching = true;
            Application.logMessageReceived += (condition, stackTrace, type) =>
            {
                if (type == LogType.Warning) Warnings.Add(condition);
                else if (type != LogType.Log) Errors.Add(condition + "\n" + stackTrace);
            };
        }
        PlayerLoop.Reset();
        Errors.Clear();
        Warnings.Clear();

        Lab3D.Init();
        Lab3D.Init1();
        // Init1 leaves the mouse held by a control button; no button holds it yet
        Lab3D.isMouseCtrlButton = false;
        Lab3D.iPlayStation = 0;
        Lab3D.iEditStation = 1;
        Lab3D.isLoading = false;
        Lab3D.isMenuEnable = true;
        Lab3D.iShowModalLevel = 0;
        Lab3D.isCameraLocked = false;
        Lab3D.showModel = "";
        Lab3D.typeOf3D = "";
        Lab3D.LabModel = "";
        Lab3D.languagesDic.Clear();
        Lab3D.labQJX.buttons.Clear();
        Lab3D.labScene = new LabScene();
        ChemCommon.logicDaoGuans.Clear();

        CameraMain_S.IsVR = false;
        CameraMain_S.Is3D = false;
        CameraMain_S.IsChange = false;
        CameraMain_S.hitObjByMouse = null;

        ShowLine.UseObj = null;
        ShowLine.lastUseObj = null;
        ShowLine.ObjInHandforTrigger = null;
        ShowLine.Droping = false;
        ShowLine.isTriggerPressed = false;
        ShowLine.isAxisPressed = false;
        ShowLine.IsVRUI = false;
        ShowLine.IsShowUIPoint = false;
        ShowLine.UIHit_Sign = null;
        ShowLine.InstanceInputField = null;
        ShowLine.VRKeyBoard = null;
    }

    /// <summary>The chemistry lab "_ChemLab": RunChemLab_S, whose Awake loads the chemical and reaction catalogues.</summary>
    public static RunChemLab_S ChemLab()
    {
        return new GameObject("_ChemLab").AddComponent<RunChemLab_S>();
    }

    /// <summary>A fresh world and lab state (Reset) with the chemistry lab running in it.</summary>
    public static RunChemLab_S StartChemLab()
    {
        Reset();
        return ChemLab();
    }

    /// <summary>The chemistry lab on a desk spanning x -1..1, y 0..2, z -0.5..0.5, which the apparatus keep to.</summary>
    public static RunChemLab_S StartChemLabOnTheDesk()
    {
        RunChemLab_S lab = StartChemLab();
        Lab3D.labScene.desktopMin = new Vector3(-1f, 0f, -0.5f);
        Lab3D.labScene.desktopMax = new Vector3(1f, 2f, 0.5f);
        return lab;
    }

    /// <summary>Fails with the logged errors if a script logged any since Reset.</summary>
    public static void NoErrors()
    {
        Xunit.Assert.True(Errors.Count == 0, string.Join("\n", Errors));
    }

    public static void Run(float seconds, float step = 0.1f)
    {
        for (float t = 0f; t < seconds - 1e-4f; t += step)
            PlayerLoop.Tick(step);
    }

    // ---- lab objects ----

    /// <summary>
    /// A vessel registered in Lab3D.labObjs the way an apparatus registers one in its Awake: a
    /// LabObjectChem of 0.1 kg on its own GameObject, holding up to ml millilitres.
    /// </summary>
    public static LabObjectChem Vessel(string name, float ml, Vector3 position)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        var vessel = new LabObjectChem();
        vessel.gmeObj = go;
        vessel.name = name;
        vessel.mass = 0.1f;
        vessel.chemContainer.fMaxV = ml * 1e-6f;
        Lab3D.labObjs.Add(vessel);
        return vessel;
    }

    /// <summary>A vessel of ml millilitres with a menu of eight entries, all enabled.</summary>
    public static LabObjectChem VesselWithMenu(string name, float ml, Vector3 position)
    {
        LabObjectChem vessel = Vessel(name, ml, position);
        vessel.isMenuEnable = true;
        Menu(vessel, 8);
        return vessel;
    }

    /// <summary>
    /// A 250 ml vessel with a menu, a cylinder 0.1 high of the given radius, its liquid surface at
    /// the given height above its base.
    /// </summary>
    public static LabObjectChem Cylinder(string name, float x, float radius, float surface)
    {
        LabObjectChem vessel = VesselWithMenu(name, 250f, new Vector3(x, 0f, 0f));
        LabRongQi rq = vessel.labRongQi;
        rq.HRCount = 2;
        rq.HRStep = new float[,] { { 0f, radius }, { 0.1f, radius } };
        rq.daoGuanAxisMax = new Vector3(0f, 0.1f, 0f);
        rq.cutPlanePosition = new Vector3(0f, surface, 0f);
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
            labObj.labMenu.iMenuState[i] = 1;
    }

    /// <summary>A lab object without contents (a stand, a plate, a cover, …) registered in Lab3D.labObjs on its own GameObject.</summary>
    public static LabObject Part(string name, Vector3 position = default)
    {
        var part = new LabObject();
        part.gmeObj = new GameObject(name);
        part.gmeObj.transform.position = position;
        part.name = name;
        Lab3D.labObjs.Add(part);
        return part;
    }

    /// <summary>
    /// An enabled link point that takes up to maxLinkCount objects whose link point of the same type
    /// comes within halfRange of it on each axis.
    /// </summary>
    public static Lab3D.LinkByProperty LinkBy(string linkType, string linkNameSW, Vector3 position, float halfRange, int maxLinkCount = 1)
    {
        var point = new Lab3D.LinkByProperty();
        point.linkType = linkType;
        point.linkNameSW = linkNameSW;
        point.maxLinkCount = maxLinkCount;
        point.isEnable = true;
        point.position = position;
        point.rangeMin = new Vector3(-halfRange, -halfRange, -halfRange);
        point.rangeMax = new Vector3(halfRange, halfRange, halfRange);
        return point;
    }

    /// <summary>An enabled link point that joins a LinkBy point of the same type.</summary>
    public static Lab3D.LinkToProperty LinkTo(string linkType, string linkNameSW, Vector3 position)
    {
        var point = new Lab3D.LinkToProperty();
        point.linkType = linkType;
        point.linkNameSW = linkNameSW;
        point.isEnable = true;
        point.position = position;
        return point;
    }

    /// <summary>The lab object an apparatus component registered for its GameObject.</summary>
    public static LabObjectChem LabObj(Component c)
    {
        return (LabObjectChem)Lab3D.FindLabObjectByGameObject(c.gameObject);
    }

    public static float Mol(LabObjectChem vessel, string symbol)
    {
        int i = vessel.chemContainer.GetYPIndex(symbol);
        return i < 0 ? 0f : vessel.chemContainer.yp_mol[i];
    }

    /// <summary>Ambient air filling the vessel at the given pressure and the vessel's temperature.</summary>
    public static void FillAir(LabObjectChem vessel, float pa)
    {
        ChemContainer c = vessel.chemContainer;
        c.AddYP("Air", pa * c.fMaxV / (Lab3D.standardR * (c.wendu + 273.15f)));
        LabRongQi.UpdateChemContainer(c, 0f);
    }

    /// <summary>
    /// A gas tube ("导管1") as the tube apparatus registers it: its state slots, and one open end
    /// (DaoGuanKou0, DaoGuanKou1, …) at each of the given points; the lab joins the vessels whose
    /// necks the ends sit in.
    /// </summary>
    public static LabObject GasTube(params Vector3[] ends)
    {
        var tube = new LabObject();
        tube.gmeObj = new GameObject(KX0HrYNeb(35292) + "1");
        tube.name = tube.gmeObj.name;
        tube.intDates.Add(0);
        for (int i = 0; i < 4; i++) tube.floatDates.Add(0f);
        foreach (Vector3 end in ends)
        {
            var linkBy = new Lab3D.LinkByProperty();
            linkBy.linkNameSW = "DaoGuanKou" + tube.linkByPropertys.Count;
            linkBy.position = end;
            tube.linkByPropertys.Add(linkBy);
        }
        Lab3D.labObjs.Add(tube);
        return tube;
    }

    // ---- scene and prefab objects ----

    /// <summary>The prefab behind Resources.Load(path): its placeholder, to be given the parts the real prefab has.</summary>
    public static GameObject Prefab(string path)
    {
        return (GameObject)Resources.Load(path);
    }

    /// <summary>A prefab's root: inactive at the given place until its children and fields are set, then activated (Awake).</summary>
    public static GameObject Root(string name, Vector3 position, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        go.SetActive(false);
        go.transform.position = position;
        return go;
    }

    /// <summary>The desk box "_TCBoxA" just under the desk's top, which apparatus on the desk link to.</summary>
    public static GameObject DeskBox()
    {
        GameObject box = Root("_TCBoxA", new Vector3(0f, -0.0004f, 0f));
        box.AddComponent<_TCBoxA_S>();
        box.SetActive(true);
        return box;
    }

    /// <summary>A named child with the given components; a renderer gets a material of its own.</summary>
    public static GameObject Child(GameObject parent, string name, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent.transform, false);
        MeshRenderer renderer = go.GetComponent<MeshRenderer>();
        if (renderer != null)
            renderer.material = new Material((Shader)null);
        return go;
    }

    /// <summary>
    /// The parts a vessel prefab's Awake looks up by name: its liquid, gas, lump and powder meshes,
    /// ten grain meshes (grain0 … grain9), and its particle systems.
    /// </summary>
    public static void VesselParts(GameObject root, string liquid, string gas, string solid, string powder, string grain, string[] particles)
    {
        foreach (string mesh in new[] { liquid, gas, solid, powder })
            Child(root, mesh, typeof(MeshFilter), typeof(MeshRenderer));
        for (int i = 0; i < 10; i++)
            Child(root, grain + i, typeof(MeshFilter), typeof(MeshRenderer));
        foreach (string p in particles)
            Child(root, p, typeof(ParticleSystem));
    }

    /// <summary>An inactive object carrying the controller, to be wired as the scene's inspector has it and then activated.</summary>
    public static T Controller<T>(string name) where T : MonoBehaviour
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    public static Camera Camera(string name)
    {
        return new GameObject(name).AddComponent<Camera>();
    }

    /// <summary>A UI object (with a RectTransform), under parent if one is given.</summary>
    public static GameObject UI(string name, Transform parent = null) => HudScene.UI(name, parent);

    public static Text Text(string name, Transform parent = null)
    {
        return UI(name, parent).AddComponent<Text>();
    }

    /// <summary>The lab scene's message box "PanelMessageBox_T" under "CanvasMain", which Lab3D.ShowMessageBox fills in.</summary>
    public static void MessageBox()
    {
        var canvas = GameObject.Find("CanvasMain") ?? UI("CanvasMain");
        var box = UI("PanelMessageBox_T", canvas.transform).AddComponent<_MessageBox_S>();
        box.gmeTitle = UI("Title", box.transform);
        box.gmeTitle.AddComponent<Text>();
        box.gmeMessage = UI("Message", box.transform);
        box.gmeMessage.AddComponent<Text>();
    }

    /// <summary>The scene's language table (no language files ship with the labs): each key gives "[key]".</summary>
    public static void Language(params string[] keys)
    {
        foreach (string key in keys)
            Lab3D.languagesDic[key] = "[" + key + "]";
    }

    /// <summary>The keys of the warnings CanBeFired_S reads from the scene's language table on Start.</summary>
    public static readonly string[] CanBeFiredWarnings =
    {
        "emFpUL5X", "Ud68nRe3", "QH1540AF", "28a4IG7r", "xqoYtCU5", "TS3K8eRA", "r7RjhZh3", "BCcnpMZH", "09buHmRs", "WSZ6pzLt", "EymCmSM4", "4kFwP54o", "jKhQhlte",
    };
}

/// <summary>
/// A beaker prefab at TestLabBeaker.Path: registers in Awake, as the apparatus do, a 250 ml
/// LabObjectChem of 0.1 kg whose bottom links to a ring.
/// </summary>
public class TestLabBeaker : MonoBehaviour
{
    public const string Path = "TestLab/ShaoBei";

    void Awake()
    {
        var beaker = new LabObjectChem();
        beaker.gmeObj = gameObject;
        gameObject.name = "ShaoBei_" + Lab3D.ObjNameNO++;
        beaker.name = gameObject.name;
        beaker.prefabName = Path;
        beaker.mass = 0.1f;
        beaker.chemContainer.fMaxV = 250e-6f;
        Lab3D.LinkToProperty bottom = TestLab.LinkTo("ring", "ShaoBeiDi", transform.position);
        bottom.yRevType = 1;
        beaker.linkToPropertys.Add(bottom);
        Lab3D.labObjs.Add(beaker);
    }
}
