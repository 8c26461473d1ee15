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
    /// A pH test strip (_PHTestPaper_S): its strip with a box collider and its two spot surfaces.
    /// </summary>
    public static _PHTestPaper_S Build(Vector3 position)
    {
        GameObject go = Apparatus2Lab.Root("PHTestPaper(Clone)", position);
        var paper = go.AddComponent<_PHTestPaper_S>();
        paper.gmeTestPaper = Apparatus2Lab.Child(go, "Paper", typeof(BoxCollider));
        paper.gmeSurfaceTop = Apparatus2Lab.Child(go, "SurfaceTop", typeof(MeshRenderer));
        paper.gmeSurfaceBottom = Apparatus2Lab.Child(go, "SurfaceBottom", typeof(MeshRenderer));
        go.SetActive(true);
        return paper;
    }
}

static class Apparatus2Ribbon
{
    /// <summary>
    /// A magnesium ribbon (_RS_MeiTiao_S) with its strip, collider, burning tip and the effects under
    /// it, and the "CanBeFired" part (CanBeFired_S, heat speed 1) that a flame heats.
    /// </summary>
    public static _RS_MeiTiao_S Build(Vector3 position)
    {
        // CanBeFired_S reads the scene's warning texts on Start
        foreach (string key in new[] { "emFpUL5X", "Ud68nRe3", "QH1540AF", "28a4IG7r", "xqoYtCU5", "TS3K8eRA", "r7RjhZh3", "BCcnpMZH", "09buHmRs", "WSZ6pzLt", "EymCmSM4", "4kFwP54o", "jKhQhlte" })
            Lab3D.languagesDic[key] = key;
        GameObject go = Apparatus2Lab.Root("MeiTiao(Clone)", position);
        var ribbon = go.AddComponent<_RS_MeiTiao_S>();
        ribbon.gmeMeiTiao = Apparatus2Lab.Child(go, "MeiTiao", typeof(MeshRenderer));
        ribbon.gmeCollider = Apparatus2Lab.Child(go, "Collider", typeof(BoxCollider));
        ribbon.gmeIn = Apparatus2Lab.Child(go, "In");
        ribbon.gmeCanBeFired = Apparatus2Lab.Child(go, "CanBeFired", typeof(BoxCollider));
        ribbon.gmeCanBeFired.AddComponent<CanBeFired_S>().HeatSpeed = 1f;
        ribbon.gmePS = Apparatus2Lab.Child(go, "PS");
        ribbon.gmeFlare = Apparatus2Lab.Child(ribbon.gmePS, "Flare", typeof(ParticleSystem));
        ribbon.gmeSparks = Apparatus2Lab.Child(ribbon.gmePS, "Sparks", typeof(ParticleSystem));
        ribbon.gmeSmoke_Mg_O2 = Apparatus2Lab.Child(ribbon.gmePS, "Smoke_Mg_O2", typeof(ParticleSystem));
        ribbon.gmeSmoke_Mg_Cl2 = Apparatus2Lab.Child(ribbon.gmePS, "Smoke_Mg_Cl2", typeof(ParticleSystem));
        ribbon.psSmoke_Smoke = Apparatus2Lab.Child(ribbon.gmePS, "Smoke", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        ribbon.gmePointLight = Apparatus2Lab.Child(ribbon.gmePS, "PointLight", typeof(Light));
        go.SetActive(true);
        return ribbon;
    }
}

static class Apparatus2Thermometer
{
    /// <summary>
    /// A thermometer (_WenDuJi_S): its link point, its column (scale 1 … 10.2028 for 0 … 100
    /// degrees), and the close-up camera that renders into the readout's raw image.
    /// </summary>
    public static _WenDuJi_S Build(Vector3 position)
    {
        GameObject go = Apparatus2Lab.Root("WenDuJi(Clone)", position);
        var thermometer = go.AddComponent<_WenDuJi_S>();
        Apparatus2Lab.Child(go, "LinkToCenter");
        thermometer.gmeKeDu = Apparatus2Lab.Child(go, "KeDu", typeof(MeshRenderer));
        thermometer.gmeCamera = Apparatus2Lab.Child(go, "Camera", typeof(Camera));
        thermometer.gmeCamera.GetComponent<Camera>().targetTexture = new RenderTexture(64, 64, 0);
        thermometer.gmeShow = Apparatus2Lab.Child(go, "Show");
        Apparatus2Lab.Child(thermometer.gmeShow, "Canvas", typeof(RectTransform), typeof(UnityEngine.UI.RawImage));
        go.SetActive(true);
        return thermometer;
    }

    /// <summary>The temperature the column shows.</summary>
    public static float Reading(_WenDuJi_S thermometer)
    {
        return (thermometer.gmeKeDu.transform.localScale.y - 4.25f) / 5.958f * 100f;
    }
}

static class Apparatus2BellJar
{
    /// <summary>A bell jar (_WaiZhao_S) with the parts its Awake looks up by name.</summary>
    public static _WaiZhao_S Build(Vector3 position)
    {
        GameObject go = Apparatus2Lab.Root("WaiZhao(Clone)", position);
        Apparatus2Lab.Child(go, "定点标记", typeof(MeshRenderer));
        Apparatus2Lab.Child(go, KX0HrYNeb(89632));
        Apparatus2Lab.Child(go, KX0HrYNeb(89648));
        Apparatus2Lab.Child(go, "点文");
        foreach (string mesh in new[] { KX0HrYNeb(32998), "气体", "固体", KX0HrYNeb(33062) })
            Apparatus2Lab.Child(go, mesh, typeof(MeshFilter), typeof(MeshRenderer));
        for (int i = 0; i < 10; i++)
            Apparatus2Lab.Child(go, KX0HrYNeb(33094) + i, typeof(MeshFilter), typeof(MeshRenderer));
        foreach (string ps in new[] { "气泡A", "气泡B", KX0HrYNeb(32878), KX0HrYNeb(32924) })
            Apparatus2Lab.Child(go, ps, typeof(ParticleSystem));
        var jar = go.AddComponent<_WaiZhao_S>();
        go.SetActive(true);
        return jar;
    }

    static string KX0HrYNeb(int id)
    {
        return vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(id);
    }
}
