using UnityEngine;

/// <summary>What the core tests add to the shared lab (TestLab): vessels with a gas tube opening.</summary>
static class CoreLab
{
    /// <summary>A vessel (TestLab.Vessel) with a tube opening around its axis, 0.2 high and 0.05 wide.</summary>
    public static LabObjectChem Vessel(string name, float ml, Vector3 position)
    {
        LabObjectChem vessel = TestLab.Vessel(name, ml, position);
        vessel.labRongQi.daoGuanAxisMin = new Vector3(0f, 0f, 0f);
        vessel.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.2f, 0f);
        vessel.labRongQi.daoGuanAxisR = 0.05f;
        return vessel;
    }
}
