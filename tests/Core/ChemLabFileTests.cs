using System.IO;
using UnityEngine;
using Xunit;

/// <summary>An iron-stand prefab: registers a LabObject with one ring in Awake, as the apparatus do.</summary>
public class CoreTestStand : MonoBehaviour
{
    void Awake()
    {
        var stand = new LabObject();
        stand.gmeObj = gameObject;
        gameObject.name = "TieJiaTai_" + Lab3D.ObjNameNO++;
        stand.name = gameObject.name;
        stand.prefabName = "CoreTest/TieJiaTai";
        var ring = new Lab3D.LinkByProperty();
        ring.linkType = "ring";
        ring.linkNameSW = "TieQuan";
        ring.maxLinkCount = 1;
        ring.isEnable = true;
        ring.position = transform.position + new Vector3(0f, 0.3f, 0f);
        ring.rangeMin = new Vector3(-0.05f, -0.05f, -0.05f);
        ring.rangeMax = new Vector3(0.05f, 0.05f, 0.05f);
        stand.linkByPropertys.Add(ring);
        Lab3D.labObjs.Add(stand);
    }
}

/// <summary>A beaker prefab: registers a LabObjectChem of 250 ml whose bottom links to a ring.</summary>
public class CoreTestBeaker : MonoBehaviour
{
    void Awake()
    {
        var beaker = new LabObjectChem();
        beaker.gmeObj = gameObject;
        gameObject.name = "ShaoBei_" + Lab3D.ObjNameNO++;
        beaker.name = gameObject.name;
        beaker.prefabName = "CoreTest/ShaoBei";
        beaker.mass = 0.1f;
        beaker.chemContainer.fMaxV = 250e-6f;
        var bottom = new Lab3D.LinkToProperty();
        bottom.linkType = "ring";
        bottom.linkNameSW = "ShaoBeiDi";
        bottom.isEnable = true;
        bottom.position = transform.position;
        bottom.yRevType = 1;
        beaker.linkToPropertys.Add(bottom);
        Lab3D.labObjs.Add(beaker);
    }
}

[Collection("Core")]
public class CoreChemLabFileTests
{
    [Fact]
    public void ALabSavedToAChemLabFileComesBackWithItsObjectsLinksAndContents()
    {
        RunChemLab_S lab = CoreLab.Start();
        new GameObject("_GMESystemFrame");
        CoreLab.MessageBox();
        (Resources.Load("CoreTest/TieJiaTai") as GameObject).AddComponent<CoreTestStand>();
        (Resources.Load("CoreTest/ShaoBei") as GameObject).AddComponent<CoreTestBeaker>();
        lab.ClearAll(0);

        Object.Instantiate(Resources.Load("CoreTest/TieJiaTai"), Vector3.zero, Quaternion.identity);
        Object.Instantiate(Resources.Load("CoreTest/ShaoBei"), new Vector3(0.01f, 0.3f, 0f), Quaternion.identity);
        LabObject stand = Lab3D.labObjs[0];
        var beaker = (LabObjectChem)Lab3D.labObjs[1];
        Lab3D.AddLinkTos(beaker);
        Lab3D.FixLinkTosPosition(beaker);
        beaker.chemContainer.AddYP_By_ml("H2O", 50f);
        beaker.chemContainer.AddYP("NaCl[aq]", 0.02f);
        beaker.chemContainer.wendu = 35f;
        Lab3D.currentSceneName = "ChemLab";
        Lab3D.environmentQiTi = "KONG";
        string file = Path.Combine(Path.GetTempPath(), "core_" + System.Guid.NewGuid().ToString("N") + ".chemlab");
        try
        {
            WinDll.NextPath = file;
            lab.SaveToFile();
            Assert.True(File.Exists(file));

            Lab3D.currentSceneName = "";
            Lab3D.environmentQiTi = "";
            WinDll.NextPath = file;
            lab.LoadFromFile();
        }
        finally
        {
            File.Delete(file);
        }

        Assert.Equal("ChemLab", Lab3D.currentSceneName);
        Assert.Equal("KONG", Lab3D.environmentQiTi);
        Assert.Equal(2, Lab3D.ObjNameNO);
        Assert.Equal(2, Lab3D.labObjs.Count);
        LabObject stand2 = Lab3D.FindLabObjectByName(stand.name);
        var beaker2 = Assert.IsType<LabObjectChem>(Lab3D.FindLabObjectByName(beaker.name));
        Assert.Equal(stand.guid, stand2.guid);
        Assert.NotNull(beaker2.gmeObj);
        Assert.Equal(new Vector3(0.01f, 0.3f, 0f), beaker2.gmeObj.transform.position);
        Lab3D.LinkedTo linkedTo = Assert.Single(beaker2.linkedTos);
        Assert.Equal(stand.guid, linkedTo.guid);
        Assert.Single(stand2.linkedBys);
        Assert.Equal(50f * 0.9982f / 18.015f, CoreLab.Mol(beaker2, "H2O"), 4);
        Assert.Equal(0.02f, CoreLab.Mol(beaker2, "NaCl[aq]"), 5);
        Assert.Equal(35f, beaker2.chemContainer.wendu);
    }
}
