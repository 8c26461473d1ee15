/*
 * Exercises the popup-menu entry scripts by right-clicking a registered lab object, adding an
 * entry component under a panel of a chosen name and calling its OnPointDown (or OnPointUp)
 * directly, as a button press would. Each test then checks the object's own flags, whether the
 * entry's panel can still be found, and the static selection state in Lab3D. Every test starts
 * from TestLab.Reset, which clears the static Lab3D and ShowLine state, and builds the camera rig
 * before its first right-click.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>An apparatus that answers the reset entry's message, as a vessel with a standard solution does.</summary>
public class HudTestStandardSolution : MonoBehaviour
{
    /// <summary>
    /// Counts the calls; the reset test expects exactly 1, so a repeated send would show up as 2.
    /// </summary>
    public int cleared;
    /// <summary>
    /// Private and with no caller in this class, so only a call by name, as a Unity message makes,
    /// can reach it.
    /// </summary>
    void ClearDhChemStandardSolution() { cleared++; }
}

public class HudPopMenuActionTests
{
    /// <summary>A pickable 100 ml vessel on the table whose menu is enabled and, until a test gives it entries, empty.</summary>
    static LabObjectChem Vessel(string name, float x = 0f)
    {
        // Registers the vessel in Lab3D.labObjs with fMaxV = 100 × 1e-6 = 1e-4 and places its
        // GameObject at height 0.5.
        LabObjectChem vessel = TestLab.Vessel(name, 100f, new Vector3(x, 0.5f, 0f));
        vessel.isMenuEnable = true;
        // A zero count gives empty strMenu and iMenuState arrays; a test that needs real entries
        // replaces labMenu afterwards.
        TestLab.Menu(vessel, 0);
        HudScene.Pickable(vessel);
        return vessel;
    }

    /// <summary>The chosen object right-clicked, its menu showing, and one entry under a panel of the given name.</summary>
    static T Entry<T>(LabObject chosen, string panel) where T : MonoBehaviour
    {
        // The right-click comes before the panel exists; the tests pass different panel names to
        // check that each entry closes whichever panel holds it.
        HudScene.RightClick(chosen);
        var menu = TestLab.UI(panel);
        // The entry's GameObject is named after its component type, for example "PMBXiMie_S", and
        // sits directly under the panel.
        return TestLab.UI(typeof(T).Name, menu.transform).AddComponent<T>();
    }

    [Fact]
    public void TheIgniteEntryOfTheOpenPopUpMenuLightsTheChosenLampAndClosesTheMenu()
    {
        TestLab.Reset();
        CameraMain_S rig = HudScene.CameraRig();
        // Resources.Load placeholders given the entry scripts, so the menu built from strMenu
        // below holds entries that GetComponentInChildren can find.
        TestLab.Prefab("Menu/PMBDianRan").AddComponent<PMBDianRan_S>();
        TestLab.Prefab("Menu/PMBFaMenDaKai").AddComponent<PMBFaMenDaKai_S>();
        LabObjectChem lamp = Vessel("_JiuJingDeng_1");
        // Two entries, both shown (state 1), whose paths match the two prefabs above.
        lamp.labMenu = new LabMenu { iCount = 2, strMenu = new[] { "Menu/PMBDianRan", "Menu/PMBFaMenDaKai" }, iMenuState = new[] { 1, 1 } };
        HudScene.RightClick(lamp);
        Assert.True(rig.gmePanelPopMenu.activeSelf);

        rig.gmePanelPopMenu.GetComponentInChildren<PMBDianRan_S>().OnPointDown();

        Assert.True(lamp.isDianRaning);
        Assert.False(rig.gmePanelPopMenu.activeSelf);
        Assert.False(lamp.labMenu.isShowing);
        // Reset set isMouseCtrlButton to false, so the true checked next comes from the entry,
        // while the mouse selection itself has ended.
        Assert.False(Lab3D.isMouseSelected);
        Assert.True(Lab3D.isMouseCtrlButton);
    }

    [Fact]
    public void TheEntriesSetTheChosenObjectsStateAndEachClosesItsOwnPanel()
    {
        TestLab.Reset();
        HudScene.CameraRig();
        LabObjectChem lamp = Vessel("_JiuJingDeng_1");
        Entry<PMBXiMie_S>(lamp, "GmePanelPopMenuLeft").OnPointDown();
        Assert.True(lamp.isXiMieing);
        // GameObject.Find returns only active objects, so null means the entry destroyed or
        // deactivated its panel.
        Assert.Null(GameObject.Find("GmePanelPopMenuLeft"));

        // A second vessel 0.3 along x, away from the lamp at the origin.
        LabObjectChem flask = Vessel("_ShaoPing_1", 0.3f);
        Entry<PMBZhenDang_S>(flask, "GmePanelPopMenuLeft").OnPointDown();
        Assert.True(flask.labRongQi.isZhenDang);

        Entry<PMBFaMenDaKai_S>(flask, "PanelPopMenu").OnPointDown();
        Assert.True(flask.labRongQi.isFaMenOpen);

        // Tilted 40 degrees about z so the check below shows that the entry puts the rotation back
        // to identity.
        flask.gmeObj.transform.rotation = Quaternion.Euler(0f, 0f, 40f);
        Entry<PMBQingDao_S>(flask, "PanelPopMenu").OnPointDown();
        Assert.True(flask.labRongQi.isQingDao);
        Assert.False(flask.labRongQi.isDaoZhi);
        Assert.Equal(Quaternion.identity, flask.gmeObj.transform.rotation);

        // isQingDao and isDaoZhi flip together: each of these two entries sets its own flag and
        // clears the other's.
        Entry<PMBDaoZhi_S>(flask, "PMenu").OnPointDown();
        Assert.False(flask.labRongQi.isQingDao);
        Assert.True(flask.labRongQi.isDaoZhi);
        // This entry also clears the last selected name to an empty string and stops the menu
        // showing.
        Assert.Equal("", Lab3D.lastSelectedGmeObjName);
        Assert.False(flask.labMenu.isShowing);
    }

    [Fact]
    public void TheClearEntryEmptiesTheVesselAndTheResetEntryAsksTheApparatusToClearItsSolution()
    {
        TestLab.Reset();
        ChemCommon.Init();
        HudScene.CameraRig();
        LabObjectChem beaker = Vessel("ShaoBei_1");
        beaker.chemContainer.AddYP_By_ml("H2O", 30f);
        Assert.True(beaker.chemContainer.GetYPIndex("H2O") >= 0);

        Entry<PMBQingLi_S>(beaker, "PMBContainer").OnPointDown();
        // Either way of emptying passes: the water entry removed (index below 0) or kept with 0
        // mol.
        Assert.True(beaker.chemContainer.GetYPIndex("H2O") < 0 || beaker.chemContainer.yp_mol[beaker.chemContainer.GetYPIndex("H2O")] == 0f);
        Assert.Null(GameObject.Find("PMBContainer"));

        // Added after the clear, so only the reset entry's press can raise the count.
        var solution = beaker.gmeObj.AddComponent<HudTestStandardSolution>();
        Entry<PMBReset_S>(beaker, "PMBContainer").OnPointDown();
        Assert.Equal(1, solution.cleared);
        Assert.Equal("", Lab3D.lastSelectedGmeObjName);
    }

    [Fact]
    public void AnEntryInASubMenuClosesThatMenuAndEndsTheSelection()
    {
        TestLab.Reset();
        HudScene.CameraRig();
        LabObjectChem flask = Vessel("_ShaoPing_1");
        // Each block uses another panel name; the Find checks show that the entry closes that
        // panel whatever it is called.
        Entry<PMBFaMenDaKai_S>(flask, "PanelPopMenuSub").OnPointDown();
        Assert.True(flask.labRongQi.isFaMenOpen);
        Assert.Null(GameObject.Find("PanelPopMenuSub"));
        Assert.False(flask.labMenu.isShowing);
        Assert.True(Lab3D.isMouseCtrlButton);

        Entry<PMBZhenDang_S>(flask, "GmePanelPopMenuRight").OnPointDown();
        Assert.True(flask.labRongQi.isZhenDang);
        Assert.False(flask.labMenu.isShowing);

        Entry<PMBQingLi_S>(flask, "PMBContainerBuWei").OnPointDown();
        Assert.Null(GameObject.Find("PMBContainerBuWei"));
        Assert.False(flask.labMenu.isShowing);

        // The tip panel is nested _GmeeeApp, PanelTip, SPanelTip; its activeSelf, not Find, tells
        // whether the entry hid it.
        HudScene.RightClick(flask);
        var tip = TestLab.UI("SPanelTip", TestLab.UI("PanelTip", TestLab.UI("_GmeeeApp").transform).transform);
        TestLab.UI("PMBDaoZhi", tip.transform).AddComponent<PMBDaoZhi_S>().OnPointDown();
        Assert.True(flask.labRongQi.isDaoZhi);
        Assert.False(tip.activeSelf);
        Assert.False(flask.labMenu.isShowing);
    }

    [Fact]
    public void HoldingTheDripEntryLetsADropFallEveryHalfSecondAndReleasingItOneMore()
    {
        // The drip runs inside the chemistry lab "_ChemLab", whose Awake loads the chemical and
        // reaction catalogues.
        TestLab.StartChemLab();
        HudScene.CameraRig();
        TestLab.UI("Tishi", GameObject.Find("Canvas").transform);
        // the drop prefab: its mesh and the drop's script
        GameObject prefab = TestLab.Prefab("Prefab/Chemistry/Generation/PMBShuidi");
        prefab.AddComponent<MeshRenderer>().material = new Material((Shader)null);
        prefab.AddComponent<_ShuiDi_S>();
        LabObjectChem beaker = TestLab.Vessel("ShaoBei_1", 100f, Vector3.zero);
        // A 0.1 box collider named Body on the "Drop" layer, under the beaker.
        GameObject body = TestLab.Child(beaker.gmeObj, "Body", typeof(BoxCollider));
        body.GetComponent<BoxCollider>().size = Vector3.one * 0.1f;
        body.layer = LayerMask.NameToLayer("Drop");
        // the chosen dropper, holding water, 0.3 above the beaker
        LabObjectChem dropper = TestLab.Vessel("DiGuan_1", 5f, new Vector3(0f, 0.3f, 0f));
        dropper.chemContainer.AddYP_By_ml("H2O", 3f);
        // Called with a 0 time step once the water is in the dropper.
        LabRongQi.UpdateChemContainer(dropper.chemContainer, 0f);
        // The dropper is chosen by name only; this test makes no right-click.
        Lab3D.lastSelectedGmeObjName = dropper.name;
        var drip = TestLab.UI("PMBDianDi", GameObject.Find("Canvas").transform).AddComponent<PMBDianDi_S>();
        PlayerLoop.Tick(0.02f);

        drip.OnPointDown();
        // About 65 ticks of 0.02 s: drops fall at 0.5 s and 1.0 s, while 1.5 s is never reached.
        TestLab.Run(1.3f, 0.02f);
        // none in the first half second, then one each half second
        Assert.Equal(2, Object.FindObjectsOfType<_ShuiDi_S>().Length);
        // Releasing lets one more drop fall at once, making 3.
        drip.OnPointUp();
        Assert.Equal(3, Object.FindObjectsOfType<_ShuiDi_S>().Length);
        TestLab.NoErrors();
    }

    [Fact]
    public void NoEntryActsWhileADialogIsShowing()
    {
        TestLab.Reset();
        HudScene.CameraRig();
        LabObjectChem lamp = Vessel("_JiuJingDeng_1");
        // With the dialog flag set, the press must leave the lamp unlit and both the panel and the
        // menu as they were.
        Lab3D.isShowingDialog = true;
        Entry<PMBDianRan_S>(lamp, "PanelPopMenu").OnPointDown();
        Assert.False(lamp.isDianRaning);
        Assert.NotNull(GameObject.Find("PanelPopMenu"));
        Assert.True(lamp.labMenu.isShowing);
    }

    [Fact]
    public void ShakingAnObjectWithoutContentsOnlyClosesItsMenu()
    {
        TestLab.Reset();
        HudScene.CameraRig();
        // A plain LabObject rather than a LabObjectChem, so the shake entries have no contents to
        // act on.
        LabObject stand = TestLab.Part("TieJiaTai_1", new Vector3(0f, 0.5f, 0f));
        stand.isMenuEnable = true;
        TestLab.Menu(stand, 0);
        HudScene.Pickable(stand);
        Entry<PMBDouDong_S>(stand, "PanelPopMenu").OnPointDown();
        Assert.False(stand.labMenu.isShowing);
        Assert.False(Lab3D.isMouseSelected);

        // Even with nothing to shake, the entry still hides the menu and sets isMouseCtrlButton.
        Entry<PMBZhenDang_S>(stand, "GmePanelPopMenuLeft").OnPointDown();
        Assert.False(stand.labMenu.isShowing);
        Assert.True(Lab3D.isMouseCtrlButton);
    }
}
