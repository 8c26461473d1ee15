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
        return Apparatus2Vessel.Build<_ShaoBei_S>(size, position, "body", 0.3f, new[] { "screen2DCenter", "pointText" },
            "liquidMesh", "gasMesh", "solidMesh", "solidMeshFenMo", "solidMeshKeLi", "psQiPaoTypeA", "psQiPaoTypeB", "psChenDianTypeA", "psChenDianTypeB");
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
        foreach (string part in new[] { "h4JgvIdh", "GtpOMapY", "6IEEV0lZ", "IEmsJ2OW", "uqq1UBKv", "pHQlyCrC", "2SKlc07Z", "vFqPA3hj", "keOUPucq", "PanXinRight" })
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
        var bottle = Apparatus2Vessel.Build<_XiaoPenPing_S>(name, position, "XiaoPenPingBody", 1f, new[] { "pointQD" },
            "LiquidQD", "GasQD", "solidQD_kuai", "solidQD_fenmo", "solidQD_keli", "Ps_SolidQiPao", "Ps_LiquidQiPao", "Ps_ChengDianTypeA", "Ps_ChenDianTypeB", "ps_PenShuiKou");
        // the rigidbody's mass, from which Update weighs the bottle each frame
        bottle.GetComponent<Rigidbody>().mass = mass;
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

static class Apparatus2Vessel
{
    /// <summary>
    /// A vessel prefab: a root with a 0.1 kg rigidbody, its body of the given scale (the tables
    /// are authored for one scale), the named link and text points, the vessel parts its Awake
    /// looks up (TestLab.VesselParts: liquid, gas, lump, powder, grain prefix, then particles),
    /// and its steam particles when it has that inspector field.
    /// </summary>
    public static T Build<T>(string name, Vector3 position, string body, float scale, string[] points, params string[] parts) where T : MonoBehaviour
    {
        GameObject go = TestLab.Root(name, position, typeof(Rigidbody));
        go.GetComponent<Rigidbody>().mass = 0.1f;
        TestLab.Child(go, body, typeof(MeshRenderer)).transform.localScale = new Vector3(scale, scale, scale);
        foreach (string point in points)
            TestLab.Child(go, point);
        TestLab.VesselParts(go, parts[0], parts[1], parts[2], parts[3], parts[4], parts[5..]);
        T vessel = go.AddComponent<T>();
        var steam = typeof(T).GetField("psParticleSteam");
        steam?.SetValue(vessel, TestLab.Child(go, "Steam", typeof(ParticleSystem)).GetComponent<ParticleSystem>());
        go.SetActive(true);
        return vessel;
    }

    /// <summary>A conical flask (_ZhuiXingPing_S) of the named variant, body scale 4.70577 (the 500 mL table's).</summary>
    public static _ZhuiXingPing_S Flask(string variant, Vector3 position)
    {
        TestLab.Language("FLASK_NAME");
        return Build<_ZhuiXingPing_S>(variant, position, "BODY", 4.70577f, new[] { "POINT_TEXT", "LINKBY_CENTER", "QINGDAO" },
            "GMELIQUIDMESH", "GMEGASMESH", "GMESOLIDMESH", "GMESOLIDMESHFENMO", "GMESOLIDMESHKELI",
            "PS_QIPAO_TYPE_A", "PS_QIPAO_TYPE_B", "PS_CHENDIAN_TYPE_A", "PS_CHENDIAN_TYPE_B");
    }

    /// <summary>A reagent bottle (_ShiJiPing_S) of the named variant, body scale 1.3, its mouth point 0.0773 up.</summary>
    public static _ShiJiPing_S Bottle(string variant, Vector3 position)
    {
        var bottle = Build<_ShiJiPing_S>(variant, position, "试剂瓶_", 1.3f, new[] { "LINK_CENTER" },
            "液体", "气体", "固体", "固体粉末", "固体颗粒", "固体气泡", "液体气泡", "装置_立式冷凝Body_FXShenDian", "Plane_FXPingFangChuLi");
        bottle.transform.Find("LINK_CENTER").localPosition = new Vector3(0f, 0.0773f, 0f);
        return bottle;
    }

    /// <summary>
    /// A dropper (_ShiJiPingDiGuan_S, type A) standing in the bottle as its prefab holds it, with
    /// its rubber bulb, the scene's canvas and hint panel, and the hint texts it reads on Start.
    /// </summary>
    public static _ShiJiPingDiGuan_S Dropper(Component bottle, Vector3 localPosition)
    {
        TestLab.UI("Tishi", TestLab.UI("CanvasMain").transform);
        TestLab.Language("yuquan0", "zhiyouping0", "laotou0", "shuibeng0", "shuiguan0");
        GameObject go = TestLab.Root("ShiJiPingDiGuanA", Vector3.zero);
        go.transform.SetParent(bottle.transform, false);
        go.transform.localPosition = localPosition;
        TestLab.Child(go, "LinkToCenter");
        TestLab.Child(TestLab.Child(go, "jiaoTou", typeof(Animator)), "jiaoTouSkin", typeof(SkinnedMeshRenderer));
        TestLab.VesselParts(go, "_LiquidMesh", "_GasMesh", "_SolidMesh", "_SolidMeshFenMo", "_SolidMeshKeLi", new string[0]);
        var dropper = go.AddComponent<_ShiJiPingDiGuan_S>();
        go.SetActive(true);
        return dropper;
    }
}

static class Apparatus2Stand
{
    /// <summary>
    /// A stand with rings (_TieJiaTaiV_S): its clamp, small and big rings (each with its handle
    /// cube), the clamp's link point, and each ring's link point on the ring, the big ring at
    /// local (0.1, 0.2, 0).
    /// </summary>
    public static _TieJiaTaiV_S Build(Vector3 position)
    {
        GameObject go = TestLab.Root("TieJiaTaiV(Clone)", position);
        foreach (string part in new[] { "TieJiaMesh", "ZhuanKuai", "GmrTieJia", "GmrQuanSmall", "GmrQuanBig", "TieJiaLinkByCenter", "LinkByCenter" })
            TestLab.Child(go, part);
        TestLab.Child(TestLab.Child(go, "QuanSmall"), "LinkByQuanSmall");
        GameObject big = TestLab.Child(go, "QuanBig");
        big.transform.localPosition = new Vector3(0.1f, 0.2f, 0f);
        TestLab.Child(big, "LinkByQuanBig");
        var stand = go.AddComponent<_TieJiaTaiV_S>();
        go.SetActive(true);
        return stand;
    }

    /// <summary>The stand's settings dialog (_TieJiaTai_Setting_S) opened from its menu, the big ring ticked, OK pressed.</summary>
    public static void ShowBigRing(_TieJiaTaiV_S stand)
    {
        Lab3D.menuLabObject = Lab3D.FindLabObjectByGameObject(stand.gameObject);
        var dialog = TestLab.Controller<_TieJiaTai_Setting_S>("TieJiaTaiSettingDialog");
        dialog.gmeToggle1 = TestLab.UI("Toggle1").AddComponent<UnityEngine.UI.Toggle>().gameObject;
        dialog.gmeToggle2 = TestLab.UI("Toggle2").AddComponent<UnityEngine.UI.Toggle>().gameObject;
        dialog.gmeToggle3 = TestLab.UI("Toggle3").AddComponent<UnityEngine.UI.Toggle>().gameObject;
        dialog.gameObject.SetActive(true);
        dialog.gmeToggle3.GetComponent<UnityEngine.UI.Toggle>().isOn = true;
        dialog.OnOk();
    }
}

static class Apparatus2Gauze
{
    /// <summary>A wire gauze (_ShiMianWang_S) of 0.05 kg with its plane, rim and centre point.</summary>
    public static _ShiMianWang_S Build(Vector3 position)
    {
        GameObject go = TestLab.Root("ShiMianWang(Clone)", position, typeof(Rigidbody));
        go.GetComponent<Rigidbody>().mass = 0.05f;
        TestLab.Child(go, "Plane001", typeof(MeshRenderer));
        TestLab.Child(go, "Cylinder002", typeof(MeshRenderer));
        TestLab.Child(go, "BCenter");
        var gauze = go.AddComponent<_ShiMianWang_S>();
        go.SetActive(true);
        return gauze;
    }
}

static class Apparatus2Spoon
{
    /// <summary>A deflagrating spoon (_RanShaoChi_S) with the vessel parts its Awake looks up by name.</summary>
    public static _RanShaoChi_S Build(Vector3 position)
    {
        GameObject go = TestLab.Root("RanShaoChi(Clone)", position);
        TestLab.VesselParts(go, KX0HrYNeb(32998), KX0HrYNeb(33022), KX0HrYNeb(33040), KX0HrYNeb(33062), KX0HrYNeb(33094), new[] { KX0HrYNeb(43942) });
        var spoon = go.AddComponent<_RanShaoChi_S>();
        go.SetActive(true);
        return spoon;
    }
}
