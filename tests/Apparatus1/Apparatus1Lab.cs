using UnityEngine;

/// <summary>
/// The apparatus of the apparatus tests, built as their prefabs are (TestLab.Root, TestLab.Child):
/// an inactive root with the named children the component looks up and its inspector fields set,
/// then activated, which sends Awake.
/// </summary>
static class Apparatus1Lab
{
    /// <summary>A 100 mL beaker (garvetec_chu_ShaoBei_S) of body scale 0.3 and rigidbody mass 0.1.</summary>
    public static garvetec_chu_ShaoBei_S Beaker(Vector3 position)
    {
        return Apparatus2Vessel.Build<garvetec_chu_ShaoBei_S>("烧杯100mL(Clone)", position, "Body", 0.3f, new[] { "Screen2DCenter", "PointText" },
            "YeTi", "QiTi", "KuaiShi", "FenMo", "KeLi", "QiPaoTypeA", "QiPaoTypeB", "ChenDianTypeA", "ChenDianTypeB");
    }
}

static class Apparatus1Lamp
{
    /// <summary>An alcohol lamp (_JiuJingDeng_S) with its centre point, wick mesh, match and flame.</summary>
    public static _JiuJingDeng_S Build(Vector3 position, float mass)
    {
        GameObject go = TestLab.Root("JiuJingDeng(Clone)", position, typeof(Rigidbody));
        go.GetComponent<Rigidbody>().mass = mass;
        TestLab.Child(go, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20182)).transform.localPosition = new Vector3(0f, 0.1f, 0f);
        TestLab.Child(go, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20658), typeof(MeshFilter));
        var lamp = go.AddComponent<_JiuJingDeng_S>();
        lamp.gmeHuoChai = TestLab.Child(go, "HuoChai");
        lamp.gmeFire = TestLab.Child(go, "Fire");
        lamp.gmeFlare_JJD = TestLab.Child(go, "Flare", typeof(ParticleSystem));
        go.SetActive(true);
        return lamp;
    }

    /// <summary>The pop-up menu's ignite button pressed for the selected object, as CameraMain_S leaves it.</summary>
    public static void Ignite(string selected)
    {
        var panel = new GameObject("PanelPopMenu");
        var button = TestLab.Child(panel, "DianRan").AddComponent<PMBDianRan_S>();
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
        GameObject go = TestLab.Root("FenTaiTestPaper(Clone)", position);
        var paper = go.AddComponent<_FenTaiTestPaper_S>();
        paper.gmeSurfaceTop = TestLab.Child(go, "SurfaceTop", typeof(MeshRenderer));
        paper.gmeSurfaceBottom = TestLab.Child(go, "SurfaceBottom", typeof(MeshRenderer));
        paper.gmeTestPaper = TestLab.Child(go, "Paper", typeof(BoxCollider));
        TestLab.Child(go, FloatLayout.C_JiaoBanZuo, typeof(BoxCollider)).GetComponent<BoxCollider>().isTrigger = true;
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
