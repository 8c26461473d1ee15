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
        return TestLab.UI(name, canvas).AddComponent<LanguageObject>().Tex;
    }

    [Fact]
    public void UnityMainStartShowsTheShippedTextsAndFollowsALanguageChange()
    {
        TestLab.Reset();
        WDMain.Empty();
        SceneManager.LoadScene("Main");
        PlayerLoop.Tick(0f);
        var canvas = TestLab.UI("Canvas").transform;
        Text title = AddLanguageText(canvas, "Title");
        new GameObject("UnityMain").AddComponent<UnityMain>();
        PlayerLoop.Tick(0.1f);

        Assert.Equal("化学实验室", title.text);
        LanguageMain.Ins.SetLanguage(LanguageState.English.ToString());
        Assert.Equal("Chemistry Lab", title.text);
    }

    [Fact]
    public void LanguageFilesOnDiskAreReadFromTheProjectsLanguageFolder()
    {
        TestLab.Reset();
        WDMain.Empty();
        string dir = Path.Combine(Application.dataPath, "Language", "DiskProject", "Language");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "English.txt"), "greeting:hello:farewell:bye");
        try
        {
            WDMain.Ins.Init("English", "DiskProject");
            Assert.Equal("bye", LanguageMain.Ins.GetMessage("farewell"));
            Assert.Null(LanguageMain.Ins.GetMessage("missing"));
        }
        finally
        {
            Directory.Delete(Path.Combine(Application.dataPath, "Language", "DiskProject"), true);
            WDMain.Empty();
        }
    }

    [Fact]
    public void PermissionBitsGrantOnlyTheRecordedIds()
    {
        var jm = JurisdictionManage.instans;
        jm.Init(new long[] { (1L << 4) | (1L << 1) });
        Assert.True(jm.IsJurisdiction(JurisdictionData.JieTu));
        Assert.True(jm.IsJurisdiction(JurisdictionData.HeiPing));
        Assert.False(jm.IsJurisdiction(JurisdictionData.XiaKe));
        Assert.False(jm.IsJurisdiction(TypeData.GetTypeData(65)));
        Assert.False(jm.IsJurisdiction(null));

        jm.Init(new long[] { 0, 1 });
        Assert.True(jm.IsJurisdiction(TypeData.GetTypeData(65)));
        Assert.False(jm.IsJurisdiction(JurisdictionData.XueShengZhuangTai));
        jm.Init(null);
        Assert.False(jm.IsJurisdiction(JurisdictionData.JieTu));
    }
}
