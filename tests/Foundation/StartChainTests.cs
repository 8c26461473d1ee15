/*
 * Drives the program's start-up path in a test scene and checks what it restores: language texts,
 * saved UI layouts, language-specific images, language files read from a project folder and
 * permission bits. Most tests go through StartMain, which resets shared state, loads scene Main,
 * builds a canvas through a callback and lets UnityMain start on the next tick. Tests that write
 * under Application.dataPath restore the shipped file or delete their folders in finally. They
 * also call WDMain.Empty there, since WDMain keeps state from one test to the next.
 */
using System.IO;
using DALMEVIA.Jurisdiction;
using DALMEVIA.Language;
using DALMEVIA.Main;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class StartChainTests
{
    static Text AddLanguageText(Transform canvas, string name)
    {
        // Returns the Text that the added LanguageObject exposes as Tex, so a test can read what
        // the language system puts on it.
        return TestLab.UI(name, canvas).AddComponent<LanguageObject>().Tex;
    }

    /// <summary>A new start: scene "Main" with a Canvas holding what scene puts on it, then UnityMain's Start.</summary>
    static UnityMain StartMain(System.Action<Transform> scene, string projectName = null)
    {
        // Clears the test lab and WDMain first, so nothing from an earlier test carries into this
        // start.
        TestLab.Reset();
        WDMain.Empty();
        SceneManager.LoadScene("Main");
        // One tick lets the scene load take effect before objects are added to it.
        PlayerLoop.Tick(0f);
        scene(TestLab.UI("Canvas").transform);
        var main = new GameObject("UnityMain").AddComponent<UnityMain>();
        // Set before the tick below, since Unity runs Start on the first frame after AddComponent;
        // null means no project.
        main.projectName = projectName;
        PlayerLoop.Tick(0.1f);
        return main;
    }

    [Fact]
    public void UnityMainStartShowsTheShippedTextsAndFollowsALanguageChange()
    {
        // Filled in by the scene callback, which StartMain runs before UnityMain starts.
        Text title = null;
        StartMain(canvas => title = AddLanguageText(canvas, "Title"));

        Assert.Equal("化学实验室", title.text);
        // The language switch updates the same Text in place, with no new start.
        LanguageMain.Ins.SetLanguage(LanguageState.English.ToString());
        Assert.Equal("Chemistry Lab", title.text);
    }

    [Fact]
    public void TextsSavedBySaveLanTxtShowAgainAfterANewStart()
    {
        // The shipped Chinese text file is kept here and written back in finally, so whatever the
        // save below writes there does not reach later tests.
        string file = Path.Combine(Application.dataPath, "Resources", "UserText", "Chinese.txt");
        string shipped = File.ReadAllText(file);
        try
        {
            Text title = null, start = null;
            // Both starts use the same scene builder, so the second start builds new Title and
            // Start objects and rebinds title and start to them.
            System.Action<Transform> scene = canvas => { title = AddLanguageText(canvas, "Title"); start = AddLanguageText(canvas, "Start"); };
            StartMain(scene);
            title.text = "实验室";
            // Saves the texts of every LanguageObject in the scene, including Title's edited text.
            WDMain.SaveLanTxt(Object.FindObjectsOfType<LanguageObject>());

            StartMain(scene);
            Assert.Equal("实验室", title.text);
            // Start was not edited, so it must still show its shipped text after the new start.
            Assert.Equal("开始实验", start.text);
        }
        finally
        {
            File.WriteAllText(file, shipped);
            WDMain.Empty();
        }
    }

    [Fact]
    public void TwoUiObjectsLayoutSavedByUnityMainComesBackWithEachLoad()
    {
        // The project's UI image in its UI folder, and two images of the scene showing it.
        string project = Path.Combine(Application.dataPath, "UI", "UiProject");
        // A 4×2 texture is saved as Panel.png under the project's UI/Base folder and also used
        // directly for the scene's sprites; its width 4 is checked after each load.
        var texture = new Texture2D(4, 2);
        Directory.CreateDirectory(Path.Combine(project, "UI", "Base"));
        File.WriteAllBytes(Path.Combine(project, "UI", "Base", "Panel.png"), texture.EncodeToPNG());
        try
        {
            var rects = new RectTransform[2];
            UnityMain main = StartMain(canvas =>
            {
                for (int i = 0; i < 2; i++)
                {
                    GameObject go = TestLab.UI("Image" + i, canvas);
                    Sprite sprite = Sprite.Create(texture, new Rect(0, 0, 4, 2), Vector2.one * 0.5f);
                    // The sprite name Panel matches the image file name.
                    sprite.name = "Panel";
                    go.AddComponent<Image>().sprite = sprite;
                    go.AddComponent<UIObject>();
                    rects[i] = go.GetComponent<RectTransform>();
                }
            }, "UiProject");
            // Only image 0 is moved and only image 1 is resized, so the assertions also show the
            // two layouts are not swapped.
            rects[0].anchoredPosition3D = new Vector3(10, 20, 0);
            rects[1].sizeDelta = new Vector2(40, 60);
            main.Save();

            // Each of the two passes resets both rects to position zero and size one, so the
            // asserted values must come from that pass's Load and not from the earlier one.
            for (int n = 0; n < 2; n++)
            {
                rects[0].anchoredPosition3D = rects[1].anchoredPosition3D = Vector3.zero;
                rects[0].sizeDelta = rects[1].sizeDelta = Vector2.one;
                main.Load();
                Assert.Equal(new Vector3(10, 20, 0), rects[0].anchoredPosition3D);
                Assert.Equal(new Vector2(40, 60), rects[1].sizeDelta);
                Assert.Equal(4, rects[1].GetComponent<Image>().sprite.texture.width);
            }
            // No errors may be logged by the save or either load.
            Assert.Empty(TestLab.Errors);
        }
        finally
        {
            Directory.Delete(project, true);
            // Directory.Delete throws when the folder is missing, so this cleanup relies on Save
            // having created Resources/UserUI.
            Directory.Delete(Path.Combine(Application.dataPath, "Resources", "UserUI"), true);
            WDMain.Empty();
        }
    }

    [Fact]
    public void WithEnglishInUseLoadShowsTheEnglishFoldersImage()
    {
        // The same image name in the project's Chinese and English UI folders, 4 and 8 pixels wide.
        string project = Path.Combine(Application.dataPath, "UI", "LanProject");
        // Chinese gets a 4-pixel-wide image and English an 8-pixel-wide one, so the width after
        // loading shows which folder was used.
        foreach (var (lan, width) in new[] { ("Chinese", 4), ("English", 8) })
        {
            Directory.CreateDirectory(Path.Combine(project, "UI", lan));
            File.WriteAllBytes(Path.Combine(project, "UI", lan, "Panel.png"), new Texture2D(width, 2).EncodeToPNG());
        }
        try
        {
            Image image = null;
            UnityMain main = StartMain(canvas =>
            {
                image = TestLab.UI("Image", canvas).AddComponent<Image>();
                // The scene starts with a 4-wide sprite named Panel, as wide as the Chinese image.
                image.sprite = Sprite.Create(new Texture2D(4, 2), new Rect(0, 0, 4, 2), Vector2.one * 0.5f);
                image.sprite.name = "Panel";
                image.gameObject.AddComponent<UIObject>();
            }, "LanProject");
            main.Save();

            // The language changes after Save, and Load then takes the image from the English
            // folder, so the width becomes 8.
            LanguageMain.Ins.SetLanguage(LanguageState.English.ToString());
            main.Load();
            Assert.Equal(8, image.sprite.texture.width);
        }
        finally
        {
            Directory.Delete(project, true);
            Directory.Delete(Path.Combine(Application.dataPath, "Resources", "UserUI"), true);
            WDMain.Empty();
        }
    }

    [Fact]
    public void LanguageFilesOnDiskAreReadFromTheProjectsLanguageFolder()
    {
        TestLab.Reset();
        WDMain.Empty();
        string dir = Path.Combine(Application.dataPath, "Language", "DiskProject", "Language");
        Directory.CreateDirectory(dir);
        // Keys and values alternate in one colon-separated line, so farewell is paired with bye.
        File.WriteAllText(Path.Combine(dir, "English.txt"), "greeting:hello:farewell:bye");
        try
        {
            // Init takes the language name and the project name; the test expects it to read
            // Language/DiskProject/Language/English.txt under the data path.
            WDMain.Ins.Init("English", "DiskProject");
            Assert.Equal("bye", LanguageMain.Ins.GetMessage("farewell"));
            // A key that is not in the file gives null.
            Assert.Null(LanguageMain.Ins.GetMessage("missing"));
        }
        finally
        {
            Directory.Delete(Path.Combine(Application.dataPath, "Language", "DiskProject"), true);
            WDMain.Empty();
        }
    }

    [Fact]
    public void PairsWrittenByWriteFileAreReadBackEachUnderItsKey()
    {
        TestLab.Reset();
        WDMain.Empty();
        string dir = Path.Combine(Application.dataPath, "Language", "PairsProject", "Language");
        try
        {
            // WriteFile takes keys and values as parallel arrays paired by index; the folder is
            // not created beforehand, so the test expects WriteFile to succeed without it.
            Assert.True(DALMEVIA.Files.MyFileSystem.WriteFile(dir, "English.txt", new[] { "greeting", "farewell" }, new[] { "hello", "bye" }));
            WDMain.Ins.Init("English", "PairsProject");
            // Each value comes back under the key at its own index.
            Assert.Equal("hello", LanguageMain.Ins.GetMessage("greeting"));
            Assert.Equal("bye", LanguageMain.Ins.GetMessage("farewell"));
        }
        finally
        {
            Directory.Delete(Path.Combine(Application.dataPath, "Language", "PairsProject"), true);
            WDMain.Empty();
        }
    }

    [Fact]
    public void PermissionBitsGrantOnlyTheRecordedIds()
    {
        var jm = JurisdictionManage.instans;
        // One long with bits 4 and 1 set, value 18; the test expects JieTu and HeiPing to be
        // granted by it and XiaKe not.
        jm.Init(new long[] { (1L << 4) | (1L << 1) });
        Assert.True(jm.IsJurisdiction(JurisdictionData.JieTu));
        Assert.True(jm.IsJurisdiction(JurisdictionData.HeiPing));
        Assert.False(jm.IsJurisdiction(JurisdictionData.XiaKe));
        // TypeData 65 is refused while the array holds only this one long.
        Assert.False(jm.IsJurisdiction(TypeData.GetTypeData(65)));
        // A null TypeData is refused rather than throwing.
        Assert.False(jm.IsJurisdiction(null));

        // With the first word empty and only the lowest bit of the second set, the test expects id
        // 65 to be granted and XueShengZhuangTai refused.
        jm.Init(new long[] { 0, 1 });
        Assert.True(jm.IsJurisdiction(TypeData.GetTypeData(65)));
        Assert.False(jm.IsJurisdiction(JurisdictionData.XueShengZhuangTai));
        // Init(null) leaves no permissions, so JieTu, granted just before, is refused afterwards.
        jm.Init(null);
        Assert.False(jm.IsJurisdiction(JurisdictionData.JieTu));
    }
}
