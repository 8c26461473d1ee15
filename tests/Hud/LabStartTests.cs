using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class HudLabStartTests
{
    static BeforeStart Launcher()
    {
        TestLab.Reset();
        // The licence notice is shown through this message box prefab.
        HudScene.MessageBoxPrefab();
        // These objects are only created under the names the launcher looks for.
        new GameObject("作用于开头VR平台");
        var canvas = TestLab.UI("Canvas");
        canvas.AddComponent<Canvas>();
        var start = new GameObject("BeforeStart").AddComponent<BeforeStart>();
        start.canvasMain = canvas;
        start.text_StrDebug = TestLab.Text("TextDebug", canvas.transform);
        start.panel_Background = TestLab.UI("PanelBackground", canvas.transform);
        start.panel_Background.AddComponent<Image>();
        return start;
    }

    [Fact]
    public void TheStartReachesTheLicenceDateCheckShowsTheExpiryNoticeAndLoadsNoScene()
    {
        Launcher();
        var notice = new GameObject("A是描实验室_加密界面");
        var close = TestLab.UI("关闭_Button", notice.transform).AddComponent<Button>();

        // One second passes the half-second wait before the check.
        TestLab.Run(1f);

        Assert.StartsWith("软件授权到期", HudScene.MessageBoxTitle());
        TestLab.Run(1f);
        // A second after the notice, still no scene has been loaded and no quit has been asked
        // for.
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Assert.False(PlayerLoop.QuitRequested);

        // Only the notice's close button asks to quit.
        close.onClick.Invoke();
        Assert.True(PlayerLoop.QuitRequested);
    }

    [Fact]
    public void TheLicenceCheckWaitsHalfASecondAfterStartAndRunsOnce()
    {
        Launcher();
        // 0.4 s after start the check has not run yet.
        PlayerLoop.Tick(0.2f);
        PlayerLoop.Tick(0.2f);
        Assert.Null(GameObject.Find("PanelMessageBox_T"));

        // By 0.8 s it has run; once its box is destroyed, another second brings no second box.
        TestLab.Run(0.4f);
        Assert.NotNull(GameObject.Find("PanelMessageBox_T"));
        Object.Destroy(GameObject.Find("PanelMessageBox_T"));
        TestLab.Run(1f);
        Assert.Null(GameObject.Find("PanelMessageBox_T"));
    }
}
