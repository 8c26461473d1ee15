using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

public class HudHomeScreenTests
{
    // two rows of the lab catalogue: the first (not a demo) and the fifth (a demo)
    const int NonDemoLab = 0;
    const int DemoLab = 4;

    static string Scene(int index) { return Garvetec_Chu_Labs.strUnityNO[index]; }
    static string LabName(int index) { return Garvetec_Chu_Labs.strLabName[index]; }

    /// <summary>
    /// The lab texts the home screen reads: the language entries (Lab3D.LoadLanguages as written loads
    /// no table: its resource names and line separator are blanked) and a notes file for each of the two labs.
    /// </summary>
    static string[] LabTexts()
    {
        // Must run first, because Scene and LabName read the arrays that init fills.
        Garvetec_Chu_Labs.init();
        Lab3D.languagesDic.Clear();
        foreach (string part in new[] { "SYYL", "SYMD", "SYJJ", "SYBZ", "SYQC", "SYJL" })
        {
            // Each heading reads back as its bracketed tag, so an assertion can tell which entry
            // was used.
            Lab3D.languagesDic["Language" + part + "_E"] = "[" + part + "]";
            Lab3D.languagesDic["Language" + part + "Judge_E"] = part + "-judge";
        }
        // The language key is the lab name without its first three characters. A name shorter than
        // three characters would throw here.
        Lab3D.languagesDic[LabName(NonDemoLab).Substring(3)] = "Flame test";
        // Left empty on purpose: the demo lab's heading then shows that key itself.
        Lab3D.languagesDic[LabName(DemoLab).Substring(3)] = "";
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "NoteTXTEx");
        Directory.CreateDirectory(dir);
        // Note files are named after each lab's scene. Every test deletes them in its finally
        // block.
        var files = new[] { Path.Combine(dir, Scene(NonDemoLab) + ".txt"), Path.Combine(dir, Scene(DemoLab) + ".txt") };
        foreach (string file in files)
        {
            string lab = file == files[0] ? "flame" : "salt";
            File.WriteAllText(file,
                "<SYJJ_Start>\nAbout the " + lab + " lab.\n<SYJJ_End>\n" +
                "<SYMD_Start>\nAim of the " + lab + " lab.\n<SYMD_End>\n" +
                "<SYQC_Start>\nBurner, wire.\n<SYQC_End>\n" +
                "<SYBZ_Start>\nHeat the wire.\n<SYBZ_End>\n" +
                "<SYJL_Start>\nSodium burns yellow.\n<SYJL_End>\n" +
                "<SYYL_Start>\nElectrons emit light.\n<SYYL_End>\n");
        }
        return files;
    }

    static GameObject Labelled(string name, Transform parent, string label)
    {
        GameObject button = TestLab.UI(name, parent);
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        TestLab.Text(label, button.transform).text = name;
        return button;
    }

    /// <summary>The home canvas prefab "CanvasHome", instantiated as the home scene does.</summary>
    static _CanvasHomeTongBu_S HomeScreen()
    {
        GameObject root = TestLab.Prefab("CanvasHome");
        // 1600 pixels wide. The narrow-window case shrinks this to 800.
        root.AddComponent<RectTransform>().sizeDelta = new Vector2(1600f, 900f);
        root.AddComponent<Canvas>();
        TestLab.Text(KX0HrYNeb(11460), root.transform);
        var home = root.AddComponent<_CanvasHomeTongBu_S>();
        // Fills every public GameObject field by its name prefix. gmeButtonRun is left to Wire and
        // gets its Button afterwards.
        foreach (FieldInfo f in typeof(_CanvasHomeTongBu_S).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.FieldType != typeof(GameObject)) continue;
            if (f.Name.StartsWith("gmeButton") && f.Name != "gmeButtonRun")
            {
                string button = f.Name.Substring("gmeButton".Length);
                string label = button == "QuanBu" ? "Logo" : button == "JianJie" ? "href_TextJJ"
                    : new[] { "MuDi", "QiCai", "BuZhou", "JieLun", "YuanLi" }.Contains(button) ? "LabelText" : EncryptedStrings.Get(5554);
                f.SetValue(home, Labelled(f.Name, root.transform, label));
            }
            else if (f.Name.StartsWith("gmeText") || f.Name == "gmeBigLabName" || f.Name == "gmePanelItemsTitleText")
            {
                f.SetValue(home, TestLab.Text(f.Name, root.transform).gameObject);
            }
            else if (f.Name.StartsWith("gmeScrollbar"))
            {
                f.SetValue(home, TestLab.UI(f.Name, root.transform).AddComponent<Scrollbar>().gameObject);
            }
            else if (f.Name.StartsWith("gmeRawImage"))
            {
                f.SetValue(home, TestLab.UI(f.Name, root.transform).AddComponent<RawImage>().gameObject);
            }
        }
        home.PanelCenter = new[] { TestLab.UI("PanelCenterList", root.transform), TestLab.UI("PanelCenterPic", root.transform) };
        home.Btn = new[] { TestLab.UI("BtnList", root.transform), TestLab.UI("BtnPic", root.transform) };
        home.closeButton = TestLab.UI("CloseButton", root.transform).GetComponent<RectTransform>();
        HudScene.Wire(home);
        home.gmeButtonRun.AddComponent<Button>();
        // Returns the component on the instantiated copy, so the prefab root itself never runs.
        return ((GameObject)UnityEngine.Object.Instantiate(root)).GetComponent<_CanvasHomeTongBu_S>();
    }

    static void Start(out _CanvasHomeTongBu_S home, out string[] notes)
    {
        TestLab.Reset();
        // Cleared so the home screen chooses the first lab on its own.
        Garvetec_Chu_Labs.currentScene = "";
        Garvetec_Chu_Labs.currentNode = "";
        notes = LabTexts();
        home = HomeScreen();
        PlayerLoop.Tick(0.02f);
    }

    [Fact]
    public void TheHomeScreenOpensOnTheFirstLabWithItsNotesAndTheLanguagesHeadings()
    {
        Start(out _CanvasHomeTongBu_S home, out string[] notes);
        try
        {
            Assert.True(Lab3D.isFreeze);
            Assert.Equal(Scene(NonDemoLab), Garvetec_Chu_Labs.currentScene);
            Assert.Equal("Flame test", home.gmeBigLabName.GetComponent<Text>().text);
            Assert.Equal("[SYMD]", Lab3D.languageSYMDStr);
            Assert.False(home.slidrValue.gameObject.activeSelf);
            // The first lab is not a demo, so Run starts disabled.
            Assert.False(home.gmeButtonRun.GetComponent<Button>().enabled);

            home.OnMuDiDown();
            // The section arrives without the newlines that surround it in the file, after the
            // coloured heading.
            Assert.Equal("<b><color=#92cddcff>实验目的</color></b>Aim of the flame lab.", home.gmeTextNote.GetComponent<Text>().text);
            home.OnJieLunDown();
            Assert.EndsWith("Sodium burns yellow.", home.gmeTextNote.GetComponent<Text>().text);
            Assert.Equal(1f, home.Scv.value);
        }
        finally { foreach (string f in notes) File.Delete(f); }
    }

    [Fact]
    public void ADemoLabRunsItsSceneLoadsBehindAProgressBarAndTheHomeCanvasGoesWithTheOldScene()
    {
        Start(out _CanvasHomeTongBu_S home, out string[] notes);
        try
        {
            Garvetec_Chu_Labs.currentScene = Scene(DemoLab);
            home.OnJianJieDown();
            Assert.Equal(LabName(DemoLab).Substring(3), home.gmeBigLabName.GetComponent<Text>().text);
            Assert.EndsWith("About the salt lab.", home.gmeTextNote.GetComponent<Text>().text);
            // Run is enabled only after a tick with the demo lab current.
            PlayerLoop.Tick(0.02f);
            Assert.True(home.gmeButtonRun.GetComponent<Button>().enabled);

            home.OnButtonRunDown();
            Assert.True(home.slidrValue.gameObject.activeSelf);
            float shown = 0f;
            // At most 400 frames, 8 seconds at 0.02. The loop stops once the home canvas is
            // destroyed along with the old scene, and shown keeps the last bar value read before
            // that.
            for (int frame = 0; frame < 400 && home != null; frame++)
            {
                shown = home.slidrValue.value;
                PlayerLoop.Tick(0.02f);
            }
            Assert.Equal(1f, shown);
            Assert.Equal(Scene(DemoLab), SceneManager.GetActiveScene().name);
            Assert.True(home == null);
        }
        finally { foreach (string f in notes) File.Delete(f); }
    }

    [Fact]
    public void ALabThatIsNotADemoIsRefusedAndADemoLabCanStillRunAfterwards()
    {
        Start(out _CanvasHomeTongBu_S home, out string[] notes);
        try
        {
            home.OnButtonRunDown();
            TestLab.Run(1f);
            Assert.False(home.slidrValue.gameObject.activeSelf);
            // A refused run loads nothing, so the active scene keeps its empty name.
            Assert.Equal("", SceneManager.GetActiveScene().name);

            Garvetec_Chu_Labs.currentScene = Scene(DemoLab);
            home.OnButtonRunDown();
            // Eight seconds, the same time the 400-frame loop allows.
            TestLab.Run(8f, 0.02f);
            Assert.Equal(Scene(DemoLab), SceneManager.GetActiveScene().name);
        }
        finally { foreach (string f in notes) File.Delete(f); }
    }

    [Fact]
    public void ACategoryButtonSelectsItsNodeAndTitleAndAllClearsIt()
    {
        Start(out _CanvasHomeTongBu_S home, out string[] notes);
        try
        {
            home.OnLiXueEnter();
            home.OnLiXueDown();
            Assert.Equal(Strings.GolgiApparatus, Garvetec_Chu_Labs.currentNode);
            // The title shows the button's field name, because Labelled writes that name into the
            // button's label.
            Assert.Equal("gmeButtonLiXue", home.gmePanelItemsTitleText.GetComponent<Text>().text);
            Assert.Equal(Lab3D.colorOrange, home.gmeButtonLiXue.GetComponent<Button>().colors.normalColor);

            home.OnQuanBuDown();
            Assert.Equal("", Garvetec_Chu_Labs.currentNode);
            Assert.Equal(Lab3D.colorOrange, home.gmeButtonQuanBu.GetComponent<Button>().colors.normalColor);
            // Choosing All moves the orange tint off the previous category button.
            Assert.NotEqual(Lab3D.colorOrange, home.gmeButtonLiXue.GetComponent<Button>().colors.normalColor);
        }
        finally { foreach (string f in notes) File.Delete(f); }
    }

    [Fact]
    public void InANarrowWindowThePictureViewSetsItsGridHeightWhenASearchIsTyped()
    {
        Start(out _CanvasHomeTongBu_S home, out string[] notes);
        try
        {
            // a window too narrow for more than four picture cells
            home.GetComponent<RectTransform>().sizeDelta = new Vector2(800f, 900f);
            home.ChnageStyle(0);
            PlayerLoop.Tick(0.02f);
            home.seachInput_Pic.text = "salt";
            PlayerLoop.Tick(0.02f);
            Assert.Equal(25f, home.gmeContentItems_Pic.GetComponent<RectTransform>().sizeDelta.y);
            TestLab.NoErrors();
        }
        finally
        {
            // back to the list view, which the other cases open in
            home.ChnageStyle(1);
            foreach (string f in notes) File.Delete(f);
        }
    }
}
