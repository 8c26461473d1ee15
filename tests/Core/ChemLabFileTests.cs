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
        // ObjNameNO goes up once per instance, so each stand's name is unique. The load test
        // expects it to be 2 after two objects.
        gameObject.name = "TieJiaTai_" + Lab3D.ObjNameNO++;
        stand.name = gameObject.name;
        stand.prefabName = "CoreTest/TieJiaTai";
        // The ring sits 0.3 above the stand with a radius of 0.05, so the beaker placed at (0.01,
        // 0.3, 0) falls within it and links.
        stand.linkByPropertys.Add(TestLab.LinkBy("ring", "TieQuan", transform.position + new Vector3(0f, 0.3f, 0f), 0.05f));
        Lab3D.labObjs.Add(stand);
    }
}

[Collection("Core")]
public class CoreChemLabFileTests
{
    [Fact]
    public void ALabSavedToAChemLabFileComesBackWithItsObjectsLinksAndContents()
    {
        RunChemLab_S lab = TestLab.StartChemLab();
        new GameObject("_GMESystemFrame");
        TestLab.MessageBox();
        TestLab.Prefab("CoreTest/TieJiaTai").AddComponent<CoreTestStand>();
        TestLab.Prefab(TestLabBeaker.Path).AddComponent<TestLabBeaker>();
        // ClearAll empties labObjs, so indexes 0 and 1 below are the stand and the beaker, in that
        // order.
        lab.ClearAll(0);

        Object.Instantiate(TestLab.Prefab("CoreTest/TieJiaTai"), Vector3.zero, Quaternion.identity);
        Object.Instantiate(TestLab.Prefab(TestLabBeaker.Path), new Vector3(0.01f, 0.3f, 0f), Quaternion.identity);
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

            // These are cleared so the later asserts can only pass if the values came from the
            // file.
            Lab3D.currentSceneName = "";
            Lab3D.environmentQiTi = "";
            // NextPath is set again before the load.
            WinDll.NextPath = file;
            lab.LoadFromFile();
        }
        finally
        {
            // The file is deleted in finally, so a failed save or load leaves no file in the temp
            // folder.
            File.Delete(file);
        }

        Assert.Equal("ChemLab", Lab3D.currentSceneName);
        Assert.Equal("KONG", Lab3D.environmentQiTi);
        // After the load the counter stands at 2 again, for two objects.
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
        // 50 ml × 0.9982 g/ml ÷ 18.015 g/mol ≈ 2.7705 mol.
        Assert.Equal(50f * 0.9982f / 18.015f, TestLab.Mol(beaker2, "H2O"), 4);
        Assert.Equal(0.02f, TestLab.Mol(beaker2, "NaCl[aq]"), 5);
        Assert.Equal(35f, beaker2.chemContainer.wendu);

        // the opened beaker's container fills its own vessel, which draws the 50 ml
        lab.Play();
        // The lab has to play for a while before liquidV reflects what the container holds.
        TestLab.Run(0.2f);
        Assert.Equal(50f, beaker2.labRongQi.liquidV, 2);
    }

    [Fact]
    public void SavingALabShowsItsNoticeInTheMessageBoxMadeFromThePrefabAndWritesTheFile()
    {
        RunChemLab_S lab = TestLab.StartChemLab();
        new GameObject("_GMESystemFrame");
        HudScene.MessageBoxPrefab();
        lab.ClearAll(0);
        LabObjectChem beaker = CoreLab.Vessel("ShaoBei_1", 250f, Vector3.zero);
        beaker.chemContainer.AddYP_By_ml("H2O", 50f);
        string file = Path.Combine(Path.GetTempPath(), "core_" + System.Guid.NewGuid().ToString("N") + ".chemlab");
        try
        {
            WinDll.NextPath = file;
            lab.SaveToFile();
            Assert.True(File.Exists(file));
        }
        finally
        {
            File.Delete(file);
        }

        Assert.StartsWith("请注意", GameObject.Find("CanvasMain/PanelMessageBox_T/Message").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void OpeningAFileThatIsNotALabEndsTheLoadingAndReleasesTheFile()
    {
        RunChemLab_S lab = TestLab.StartChemLab();
        new GameObject("_GMESystemFrame");
        lab.ClearAll(0);
        string file = Path.Combine(Path.GetTempPath(), "core_" + System.Guid.NewGuid().ToString("N") + ".chemlab");
        File.WriteAllText(file, "not a lab");
        try
        {
            WinDll.NextPath = file;
            // A load that fails must still clear isLoading.
            Assert.ThrowsAny<IOException>(() => lab.LoadFromFile());
            Assert.False(Lab3D.isLoading);
            // Opening with FileShare.None fails if the load left the file open.
            using (File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
        }
        finally
        {
            File.Delete(file);
        }
    }
}
