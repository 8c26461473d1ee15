using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

/// <summary>
/// A lab scene for the experiment controllers 040–069: the stand-in world and the program's static
/// lab state are reset, and a "_ChemLab" object runs RunChemLab_S (its Awake loads the chemical
/// catalogues). The scene's apparatus are made the way their own Awake registers them: a
/// LabObjectChem on its GameObject in Lab3D.labObjs, with a menu; the controller is added to an
/// inactive object whose inspector fields are then set, and activated, which sends Awake.
/// </summary>
static class Experiments2Lab
{
    // states of the catalogue's chemicals (its "state" column)
    public static string Solid => KX0HrYNeb(27268);
    public static string Liquid => KX0HrYNeb(27030);
    public static string Gas => KX0HrYNeb(27022);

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
        CameraMain_S.IsChange = false;
        ChemCommon.logicDaoGuans.Clear();
        return new GameObject("_ChemLab").AddComponent<RunChemLab_S>();
    }

    /// <summary>
    /// A chemical of the scene's catalogue under the symbol the experiment names, as a catalogue row
    /// gives it: molar mass g/mol, state number (1 solid, 2 liquid, 3 gas) and density g/mL.
    /// </summary>
    public static void Reagent(string symbol, float fenziliang, int iWutai, float midu)
    {
        var yp = new ChemYP();
        yp.name = symbol;
        yp.symbol = symbol;
        yp.fenziliang = fenziliang;
        yp.i_wutai = iWutai;
        yp.wutai = iWutai == ChemCommon.WUTAI_GUTI ? Solid : iWutai == ChemCommon.WUTAI_YETI ? Liquid : Gas;
        yp.midu = midu;
        yp.a_rongjiedu = "";
        ChemCommon.all_yp.Add(yp);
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

    public static Camera Camera(string name)
    {
        return new GameObject(name).AddComponent<Camera>();
    }

    public static Text Text(string name, GameObject parent = null)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        return go.AddComponent<Text>();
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

/// <summary>
/// The scene of experiment 069 (sodium hydroxide taking up water and dissolving): the wide-mouth
/// bottle, the test tube, the watch glass with its powder mesh and the narrow-mouth bottle, with the
/// controller wired as the scene's inspector has it.
/// </summary>
sealed class Experiments2Scene069
{
    public garvetec_chu_069_S Controller;
    public LabObjectChem GuangKouPing, ShiGuan, BiaoMianMin, XiKouPing;
    public Text ButtonText;

    public Experiments2Scene069()
    {
        Experiments2Lab.Start();
        GuangKouPing = Experiments2Lab.Vessel("GuangKouPing", 125f, new Vector3(-0.2f, 0f, 0f));
        ShiGuan = Experiments2Lab.Vessel("ShiGuan", 20f, new Vector3(0f, 0.1f, 0f));
        BiaoMianMin = Experiments2Lab.Vessel("BiaoMianMin", 10f, new Vector3(0.1f, 0f, 0f));
        XiKouPing = Experiments2Lab.Vessel("XiKouPing", 125f, new Vector3(0.2f, 0f, 0f));
        Experiments2Lab.Child(BiaoMianMin.gmeObj, KX0HrYNeb(33062), typeof(MeshFilter), typeof(MeshRenderer));
        Experiments2Lab.Camera(KX0HrYNeb(272));
        var panel = new GameObject("Message", typeof(RectTransform));
        Text message = Experiments2Lab.Text("Text", panel);
        ButtonText = Experiments2Lab.Text("ButtonText");

        Controller = Experiments2Lab.Controller<garvetec_chu_069_S>("garvetec_chu_069_S");
        Controller.gmeGuangKouPing = GuangKouPing.gmeObj;
        Controller.gmeShiGuan = ShiGuan.gmeObj;
        Controller.gmeBiaoMianMin = BiaoMianMin.gmeObj;
        Controller.gmeXiKouPing = XiKouPing.gmeObj;
        Controller.textMessage = message.gameObject;
        Controller.buttonText = ButtonText;
        Controller.gameObject.SetActive(true);
        Lab3D.languagesDic[KX0HrYNeb(80492)] = "M";
        Lab3D.languagesDic[KX0HrYNeb(80612)] = "R";
        PlayerLoop.Tick(0.1f);
    }

    /// <summary>Grams of a chemical put into the test tube, its totals brought up to date.</summary>
    public void IntoTube(string symbol, float g)
    {
        ShiGuan.chemContainer.AddYP_By_g(symbol, g);
        LabRongQi.UpdateChemContainer(ShiGuan.chemContainer, 0f);
    }
}
