using UnityEngine;

using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

/// <summary>
/// The apparatus of the apparatus-2 tests, built as their prefabs are (TestLab.Root, TestLab.Child):
/// an inactive root with the named children the component looks up and its inspector fields set,
/// then activated, which sends Awake.
/// </summary>
static class Apparatus2Lab
{
    /// <summary>
    /// A beaker (_ShaoBei_S) of the named size ("HongLin200mLTall", …), body scale 0.3 (the scale
    /// its tables are authored for) and rigidbody mass 0.1.
    /// </summary>
    public static _ShaoBei_S Beaker(string size, Vector3 position)
    {
        GameObject go = TestLab.Root(size, position, typeof(Rigidbody));
        go.GetComponent<Rigidbody>().mass = 0.1f;
        TestLab.Child(go, "body", typeof(MeshRenderer)).transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        TestLab.Child(go, "screen2DCenter");
        TestLab.Child(go, "pointText");
        TestLab.VesselParts(go, "liquidMesh", "gasMesh", "solidMesh", "solidMeshFenMo", "solidMeshKeLi",
            new[] { "psQiPaoTypeA", "psQiPaoTypeB", "psChenDianTypeA", "psChenDianTypeB" });
        var beaker = go.AddComponent<_ShaoBei_S>();
        beaker.psParticleSteam = TestLab.Child(go, "Steam", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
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
        GameObject go = TestLab.Root("TuoPanTianPing(Clone)", position);
        foreach (string part in new[] { "h4JgvIdh", "GtpOMapY", "6IEEV0lZ", "IEmsJ2OW", "uqq1UBKv", "pHQlyCrC", "2SKlc07Z", "vFqPA3hj", "keOUPucq" })
            TestLab.Child(go, part);
        TestLab.Child(go, "eP4RrmDI", typeof(MeshRenderer));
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
        GameObject go = TestLab.Root(name, position, typeof(Rigidbody));
        go.GetComponent<Rigidbody>().mass = mass;
        TestLab.Child(go, "XiaoPenPingBody", typeof(MeshRenderer));
        TestLab.Child(go, "pointQD");
        TestLab.VesselParts(go, "LiquidQD", "GasQD", "solidQD_kuai", "solidQD_fenmo", "solidQD_keli",
            new[] { "Ps_SolidQiPao", "Ps_LiquidQiPao", "Ps_ChengDianTypeA", "Ps_ChenDianTypeB", "ps_PenShuiKou" });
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
        GameObject go = TestLab.Root("PHTestPaper(Clone)", position);
        var paper = go.AddComponent<_PHTestPaper_S>();
        paper.gmeTestPaper = TestLab.Child(go, "Paper", typeof(BoxCollider));
        paper.gmeSurfaceTop = TestLab.Child(go, "SurfaceTop", typeof(MeshRenderer));
        paper.gmeSurfaceBottom = TestLab.Child(go, "SurfaceBottom", typeof(MeshRenderer));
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
        TestLab.Language(TestLab.CanBeFiredWarnings);
        GameObject go = TestLab.Root("MeiTiao(Clone)", position);
        var ribbon = go.AddComponent<_RS_MeiTiao_S>();
        ribbon.gmeMeiTiao = TestLab.Child(go, "MeiTiao", typeof(MeshRenderer));
        ribbon.gmeCollider = TestLab.Child(go, "Collider", typeof(BoxCollider));
        ribbon.gmeIn = TestLab.Child(go, "In");
        ribbon.gmeCanBeFired = TestLab.Child(go, "CanBeFired", typeof(BoxCollider));
        ribbon.gmeCanBeFired.AddComponent<CanBeFired_S>().HeatSpeed = 1f;
        ribbon.gmePS = TestLab.Child(go, "PS");
        ribbon.gmeFlare = TestLab.Child(ribbon.gmePS, "Flare", typeof(ParticleSystem));
        ribbon.gmeSparks = TestLab.Child(ribbon.gmePS, "Sparks", typeof(ParticleSystem));
        ribbon.gmeSmoke_Mg_O2 = TestLab.Child(ribbon.gmePS, "Smoke_Mg_O2", typeof(ParticleSystem));
        ribbon.gmeSmoke_Mg_Cl2 = TestLab.Child(ribbon.gmePS, "Smoke_Mg_Cl2", typeof(ParticleSystem));
        ribbon.psSmoke_Smoke = TestLab.Child(ribbon.gmePS, "Smoke", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        ribbon.gmePointLight = TestLab.Child(ribbon.gmePS, "PointLight", typeof(Light));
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
        GameObject go = TestLab.Root("WenDuJi(Clone)", position);
        var thermometer = go.AddComponent<_WenDuJi_S>();
        TestLab.Child(go, "LinkToCenter");
        thermometer.gmeKeDu = TestLab.Child(go, "KeDu", typeof(MeshRenderer));
        thermometer.gmeCamera = TestLab.Child(go, "Camera", typeof(Camera));
        thermometer.gmeCamera.GetComponent<Camera>().targetTexture = new RenderTexture(64, 64, 0);
        thermometer.gmeShow = TestLab.Child(go, "Show");
        TestLab.Child(thermometer.gmeShow, "Canvas", typeof(RectTransform), typeof(UnityEngine.UI.RawImage));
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
        GameObject go = TestLab.Root("WaiZhao(Clone)", position);
        TestLab.Child(go, "定点标记", typeof(MeshRenderer));
        TestLab.Child(go, KX0HrYNeb(89632));
        TestLab.Child(go, KX0HrYNeb(89648));
        TestLab.Child(go, "点文");
        TestLab.VesselParts(go, KX0HrYNeb(32998), "气体", "固体", KX0HrYNeb(33062), KX0HrYNeb(33094),
            new[] { "气泡A", "气泡B", KX0HrYNeb(32878), KX0HrYNeb(32924) });
        var jar = go.AddComponent<_WaiZhao_S>();
        go.SetActive(true);
        return jar;
    }
}
