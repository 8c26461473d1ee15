using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// A fresh chemistry lab for the core tests: the stand-in world and the program's static lab state
/// are reset, and a "_ChemLab" object runs RunChemLab_S (its Awake loads the catalogues).
/// </summary>
static class CoreLab
{
    public static RunChemLab_S Start()
    {
        PlayerLoop.Reset();
        Lab3D.Init();
        Lab3D.Init1();
        Lab3D.iPlayStation = 0;
        Lab3D.iEditStation = 1;
        Lab3D.currentSceneName = "";
        Lab3D.environmentQiTi = "";
        Lab3D.isShowingDialog = false;
        ChemCommon.logicDaoGuans.Clear();
        return new GameObject("_ChemLab").AddComponent<RunChemLab_S>();
    }

    /// <summary>
    /// A vessel registered the way an apparatus registers one in its Awake: a LabObjectChem on its
    /// own GameObject, with a capacity of ml millilitres and a tube opening around its axis.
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
        vessel.labRongQi.daoGuanAxisMin = new Vector3(0f, 0f, 0f);
        vessel.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.2f, 0f);
        vessel.labRongQi.daoGuanAxisR = 0.05f;
        Lab3D.labObjs.Add(vessel);
        return vessel;
    }

    /// <summary>Ambient air filling the vessel at the given pressure and the vessel's temperature.</summary>
    public static void FillAir(LabObjectChem vessel, float pa)
    {
        ChemContainer c = vessel.chemContainer;
        c.AddYP("Air", pa * c.fMaxV / (Lab3D.standardR * (c.wendu + 273.15f)));
        LabRongQi.UpdateChemContainer(c, 0f);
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

    /// <summary>The scene's message box that Lab3D.ShowMessageBox fills in.</summary>
    public static void MessageBox()
    {
        new GameObject("CanvasMain", typeof(RectTransform));
        var box = new GameObject("PanelMessageBox_T").AddComponent<_MessageBox_S>();
        box.gmeTitle = new GameObject("Title");
        box.gmeTitle.AddComponent<Text>();
        box.gmeMessage = new GameObject("Message");
        box.gmeMessage.AddComponent<Text>();
    }
}
