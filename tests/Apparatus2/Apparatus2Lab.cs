using UnityEngine;
using UnityEngine.StandIn;

/// <summary>
/// A lab scene for the apparatus-2 tests: the stand-in world and the program's static lab state
/// are reset, the desk spans x -1..1, y 0..2, z -0.5..0.5, and a "_ChemLab" object runs
/// RunChemLab_S (its Awake loads the chemical catalogues). Apparatus are built as their prefabs
/// are: an inactive root with the named children the component looks up and its inspector fields
/// set, then activated, which sends Awake.
/// </summary>
static class Apparatus2Lab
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

    public static LabObjectChem LabObj(Component c)
    {
        return (LabObjectChem)Lab3D.FindLabObjectByGameObject(c.gameObject);
    }

    public static void Run(float seconds, float step = 0.02f)
    {
        for (float t = 0f; t < seconds - 1e-4f; t += step)
            PlayerLoop.Tick(step);
    }

    /// <summary>
    /// A beaker (_ShaoBei_S) of the named size ("HongLin200mLTall", …), body scale 0.3 (the scale
    /// its tables are authored for) and rigidbody mass 0.1.
    /// </summary>
    public static _ShaoBei_S Beaker(string size, Vector3 position)
    {
        GameObject go = Root(size, position, typeof(Rigidbody));
        go.GetComponent<Rigidbody>().mass = 0.1f;
        Child(go, "body", typeof(MeshRenderer)).transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        Child(go, "screen2DCenter");
        Child(go, "pointText");
        foreach (string mesh in new[] { "liquidMesh", "gasMesh", "solidMesh", "solidMeshFenMo" })
            Child(go, mesh, typeof(MeshFilter), typeof(MeshRenderer));
        for (int i = 0; i < 10; i++)
            Child(go, "solidMeshKeLi" + i, typeof(MeshFilter), typeof(MeshRenderer));
        foreach (string ps in new[] { "psQiPaoTypeA", "psQiPaoTypeB", "psChenDianTypeA", "psChenDianTypeB" })
            Child(go, ps, typeof(ParticleSystem));
        var beaker = go.AddComponent<_ShaoBei_S>();
        beaker.psParticleSteam = Child(go, "Steam", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        go.SetActive(true);
        return beaker;
    }
}

static class Apparatus2Balance
{
    /// <summary>
    /// A pan balance (_TuoPanTianPing_S) at the given place, with the children its Awake looks up by
    /// name prefix: beam, the two nuts, tweezers, rider, base, the two pans and their centre points,
    /// and the pointer.
    /// </summary>
    public static _TuoPanTianPing_S Build(Vector3 position)
    {
        GameObject go = Apparatus2Lab.Root("TuoPanTianPing(Clone)", position);
        foreach (string part in new[] { "h4JgvIdh", "GtpOMapY", "6IEEV0lZ", "IEmsJ2OW", "uqq1UBKv", "pHQlyCrC", "2SKlc07Z", "vFqPA3hj", "keOUPucq" })
            Apparatus2Lab.Child(go, part);
        Apparatus2Lab.Child(go, "eP4RrmDI", typeof(MeshRenderer));
        var balance = go.AddComponent<_TuoPanTianPing_S>();
        go.SetActive(true);
        return balance;
    }

    public static GameObject Part(_TuoPanTianPing_S balance, string prefix)
    {
        return Lab3D.GetChildGameObjectStartsWith(balance.gameObject, prefix);
    }
}

static class Apparatus2SprayBottle
{
    /// <summary>A spray bottle (_XiaoPenPing_S) with the given rigidbody mass.</summary>
    public static _XiaoPenPing_S Build(string name, Vector3 position, float mass)
    {
        GameObject go = Apparatus2Lab.Root(name, position, typeof(Rigidbody));
        go.GetComponent<Rigidbody>().mass = mass;
        Apparatus2Lab.Child(go, "XiaoPenPingBody", typeof(MeshRenderer));
        foreach (string mesh in new[] { "LiquidQD", "GasQD", "solidQD_kuai", "solidQD_fenmo" })
            Apparatus2Lab.Child(go, mesh, typeof(MeshFilter), typeof(MeshRenderer));
        for (int i = 0; i < 10; i++)
            Apparatus2Lab.Child(go, "solidQD_keli" + i, typeof(MeshFilter), typeof(MeshRenderer));
        Apparatus2Lab.Child(go, "pointQD");
        foreach (string ps in new[] { "Ps_SolidQiPao", "Ps_LiquidQiPao", "Ps_ChengDianTypeA", "Ps_ChenDianTypeB", "ps_PenShuiKou" })
            Apparatus2Lab.Child(go, ps, typeof(ParticleSystem));
        var bottle = go.AddComponent<_XiaoPenPing_S>();
        go.SetActive(true);
        return bottle;
    }
}

static class Apparatus2Paper
{
    /// <summary>
    /// A pH test strip (_PHTestPaper_S): its strip with a box collider, its two spot surfaces, and a
    /// "禁止拿起" trigger a glass rod touches to put a drop on it.
    /// </summary>
    public static _PHTestPaper_S Build(Vector3 position)
    {
        GameObject go = Apparatus2Lab.Root("PHTestPaper(Clone)", position);
        var paper = go.AddComponent<_PHTestPaper_S>();
        paper.gmeTestPaper = Apparatus2Lab.Child(go, "Paper", typeof(BoxCollider));
        paper.gmeSurfaceTop = Apparatus2Lab.Child(go, "SurfaceTop", typeof(MeshRenderer));
        paper.gmeSurfaceBottom = Apparatus2Lab.Child(go, "SurfaceBottom", typeof(MeshRenderer));
        Apparatus2Lab.Child(go, "禁止拿起", typeof(BoxCollider)).GetComponent<BoxCollider>().isTrigger = true;
        go.SetActive(true);
        return paper;
    }

    /// <summary>A glass rod (_BoLiBang_S) with the two hint texts of the scene's language table.</summary>
    public static _BoLiBang_S Rod(Vector3 position)
    {
        Lab3D.languagesDic["请先倒入药品，继续进行实验"] = "请先倒入药品，继续进行实验";
        Lab3D.languagesDic["玻璃棒已经放到试管架上，不能拿起"] = "玻璃棒已经放到试管架上，不能拿起";
        GameObject go = Apparatus2Lab.Root("BoLiBang(Clone)", position);
        Apparatus2Lab.Child(go, "Body", typeof(MeshRenderer));
        var rod = go.AddComponent<_BoLiBang_S>();
        go.SetActive(true);
        return rod;
    }
}
