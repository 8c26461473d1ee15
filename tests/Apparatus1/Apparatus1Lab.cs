using UnityEngine;
using UnityEngine.StandIn;

/// <summary>
/// A lab scene for the apparatus tests: the stand-in world and the program's static lab state are
/// reset, the desk spans x -1..1, y 0..2, z -0.5..0.5, and a "_ChemLab" object runs RunChemLab_S
/// (its Awake loads the chemical catalogues). Apparatus are built as their prefabs are: an inactive
/// root with the named children the component looks up and its inspector fields set, then
/// activated, which sends Awake.
/// </summary>
static class Apparatus1Lab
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
        Lab3D.LabModel = "";
        Lab3D.isLoading = false;
        Lab3D.environmentQiTi = "空气";
        Lab3D.languagesDic.Clear();
        Lab3D.labScene.desktopMin = new Vector3(-1f, 0f, -0.5f);
        Lab3D.labScene.desktopMax = new Vector3(1f, 2f, 0.5f);
        ChemCommon.logicDaoGuans.Clear();
        return new GameObject("_ChemLab").AddComponent<RunChemLab_S>();
    }

    public static GameObject Root(string name, Vector3 position, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        go.SetActive(false);
        go.transform.position = position;
        return go;
    }

    public static GameObject Child(GameObject parent, string name, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent.transform, false);
        MeshRenderer renderer = go.GetComponent<MeshRenderer>();
        if (renderer != null)
            renderer.material = new Material((Shader)null);
        return go;
    }

    /// <summary>The liquid, gas and solid meshes and the four particle systems of a vessel prefab.</summary>
    public static void VesselParts(GameObject root, string liquid, string gas, string solid, string powder, string grain, string[] particles)
    {
        foreach (string mesh in new[] { liquid, gas, solid, powder })
            Child(root, mesh, typeof(MeshFilter), typeof(MeshRenderer));
        for (int i = 0; i < 10; i++)
            Child(root, grain + i, typeof(MeshFilter), typeof(MeshRenderer));
        foreach (string p in particles)
            Child(root, p, typeof(ParticleSystem));
    }

    /// <summary>A 100 mL beaker (garvetec_chu_ShaoBei_S) of body scale 0.3 and rigidbody mass 0.1.</summary>
    public static garvetec_chu_ShaoBei_S Beaker(Vector3 position)
    {
        GameObject go = Root("烧杯100mL(Clone)", position, typeof(Rigidbody));
        go.GetComponent<Rigidbody>().mass = 0.1f;
        Child(go, "Body", typeof(MeshRenderer)).transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        Child(go, "Screen2DCenter");
        Child(go, "PointText");
        VesselParts(go, "YeTi", "QiTi", "KuaiShi", "FenMo", "KeLi",
            new[] { "QiPaoTypeA", "QiPaoTypeB", "ChenDianTypeA", "ChenDianTypeB" });
        var beaker = go.AddComponent<garvetec_chu_ShaoBei_S>();
        beaker.psParticleSteam = Child(go, "Steam", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        go.SetActive(true);
        return beaker;
    }

    public static LabObjectChem LabObj(Component c)
    {
        return (LabObjectChem)Lab3D.FindLabObjectByGameObject(c.gameObject);
    }

    public static void Run(float seconds, float step = 0.02f)
    {
        for (float t = 0f; t < seconds - 1e-4f; t += step)
            PlayerLoop.Tick(step);
    }
}

static class Apparatus1Lamp
{
    /// <summary>An alcohol lamp (_JiuJingDeng_S) with its centre point, wick mesh, match and flame.</summary>
    public static _JiuJingDeng_S Build(Vector3 position, float mass)
    {
        GameObject go = Apparatus1Lab.Root("JiuJingDeng(Clone)", position, typeof(Rigidbody));
        go.GetComponent<Rigidbody>().mass = mass;
        Apparatus1Lab.Child(go, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20182)).transform.localPosition = new Vector3(0f, 0.1f, 0f);
        Apparatus1Lab.Child(go, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20658), typeof(MeshFilter));
        var lamp = go.AddComponent<_JiuJingDeng_S>();
        lamp.gmeHuoChai = Apparatus1Lab.Child(go, "HuoChai");
        lamp.gmeFire = Apparatus1Lab.Child(go, "Fire");
        lamp.gmeFlare_JJD = Apparatus1Lab.Child(go, "Flare", typeof(ParticleSystem));
        go.SetActive(true);
        return lamp;
    }

    /// <summary>The pop-up menu's ignite button pressed for the selected object, as CameraMain_S leaves it.</summary>
    public static void Ignite(string selected)
    {
        var panel = new GameObject("PanelPopMenu");
        var button = Apparatus1Lab.Child(panel, "DianRan").AddComponent<PMBDianRan_S>();
        Lab3D.lastSelectedGmeObjName = selected;
        button.OnPointDown();
    }
}

static class Apparatus1Paper
{
    /// <summary>
    /// A phenolphthalein test paper (_FenTaiTestPaper_S) with its two spots, its paper collider,
    /// and the trigger a glass rod touches (FloatLayout.C_JiaoBanZuo).
    /// </summary>
    public static _FenTaiTestPaper_S Build(Vector3 position)
    {
        GameObject go = Apparatus1Lab.Root("FenTaiTestPaper(Clone)", position);
        var paper = go.AddComponent<_FenTaiTestPaper_S>();
        paper.gmeSurfaceTop = Apparatus1Lab.Child(go, "SurfaceTop", typeof(MeshRenderer));
        paper.gmeSurfaceBottom = Apparatus1Lab.Child(go, "SurfaceBottom", typeof(MeshRenderer));
        paper.gmeTestPaper = Apparatus1Lab.Child(go, "Paper", typeof(BoxCollider));
        Apparatus1Lab.Child(go, FloatLayout.C_JiaoBanZuo, typeof(BoxCollider)).GetComponent<BoxCollider>().isTrigger = true;
        go.SetActive(true);
        return paper;
    }

    public static Color Top(_FenTaiTestPaper_S paper)
    {
        return paper.gmeSurfaceTop.GetComponent<MeshRenderer>().material.color;
    }

    public static Color Bottom(_FenTaiTestPaper_S paper)
    {
        return paper.gmeSurfaceBottom.GetComponent<MeshRenderer>().material.color;
    }
}
