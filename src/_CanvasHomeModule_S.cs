/*
 * Runs a home menu of five panels. Each panel's Enter and Exit handlers recolor its background,
 * icon, title and subtitle as a hover highlight. Its Down handler either switches `Lab3D` into the
 * TongBu home state or loads a scene by name. Two further handlers quit the application and open a
 * web address through the operating system. The handlers keep no state of their own, so they
 * depend only on the twenty inspector references being assigned to objects that carry the expected
 * Image or Text component.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics;

public class _CanvasHomeModule_S : MonoBehaviour
{
    /// <summary>
    /// Each panel has four references: a background Image, an icon Image, a title Text and a
    /// subtitle Text. `GetComponent` results are used directly, so a missing component throws when
    /// the handler runs.
    /// </summary>
    public GameObject gmePanelTongBu;
    public GameObject gmePanelLiXue;
    public GameObject gmePanelDianXue;
    public GameObject gmePanelGuangXue;
    public GameObject gmePanelQiCaiGui;
    public GameObject gmeImageTongBu;
    public GameObject gmeImageLiXue;
    public GameObject gmeImageDianXue;
    public GameObject gmeImageGuangXue;
    public GameObject gmeImageQiCaiGui;
    public GameObject gmeTextTongBu;
    public GameObject gmeTextLiXue;
    public GameObject gmeTextDianXue;
    public GameObject gmeTextGuangXue;
    public GameObject gmeTextQiCaiGui;
    public GameObject gmeSubTongBu;
    public GameObject gmeSubLiXue;
    public GameObject gmeSubDianXue;
    public GameObject gmeSubGuangXue;
    public GameObject gmeSubQiCaiGui;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPanelTongBuDown()
    {
        // The flag is written after `Init` returns, so any value `Init` might leave in it is
        // replaced by true.
        Lab3D.Init();
        Lab3D.isCanvasHomeTongBu = true;
    }

    public void OnPanelTongBuEnter()
    {
        // 这里的顺序很重要
        gmePanelTongBu.GetComponent<Image>().color = new Color(48 / 255f, 48 / 255f, 48 / 255f);
        // The three-argument Color constructor gives alpha 1, so the highlight is an opaque
        // dark-gray background with a white icon, title and subtitle.
        gmeImageTongBu.GetComponent<Image>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
        gmeTextTongBu.GetComponent<Text>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
        gmeSubTongBu.GetComponent<Text>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
    }

    public void OnPanelTongBuExit()
    {
        // 这里的顺序很重要
        gmePanelTongBu.GetComponent<Image>().color = new Color(48 / 255f, 48 / 255f, 48 / 255f, 0 / 255f);
        // The background keeps the same gray but alpha 0, which hides it. The icon returns to 0.75
        // gray, and the two labels return to grays of 157 and 203 out of 255. Enter and Exit must
        // stay paired so hovering restores the same look.
        gmeImageTongBu.GetComponent<Image>().color = new Color(0.75f, 0.75f, 0.75f);
        gmeTextTongBu.GetComponent<Text>().color = new Color(157 / 255f, 157 / 255f, 157 / 255f);
        gmeSubTongBu.GetComponent<Text>().color = new Color(203 / 255f, 203 / 255f, 203 / 255f);
    }

    public void OnPanelLiXueDown()
    {
        // The scene is loaded by name, so it must be in the build's scene list. The log line below
        // is still reached after the call.
        Application.LoadLevel("SteamCanvasHomeLiXue");
        print("正在建设中……");
    }

    public void OnPanelLiXueEnter()
    {
        // 这里的顺序很重要
        gmePanelLiXue.GetComponent<Image>().color = new Color(48 / 255f, 48 / 255f, 48 / 255f);
        // Uses the same highlight values as the TongBu panel; keeping them identical across panels
        // keeps the menu consistent.
        gmeImageLiXue.GetComponent<Image>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
        gmeTextLiXue.GetComponent<Text>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
        gmeSubLiXue.GetComponent<Text>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
    }

    public void OnPanelLiXueExit()
    {
        // 这里的顺序很重要
        gmePanelLiXue.GetComponent<Image>().color = new Color(48 / 255f, 48 / 255f, 48 / 255f, 0 / 255f);
        gmeImageLiXue.GetComponent<Image>().color = new Color(0.75f, 0.75f, 0.75f);
        gmeTextLiXue.GetComponent<Text>().color = new Color(157 / 255f, 157 / 255f, 157 / 255f);
        gmeSubLiXue.GetComponent<Text>().color = new Color(203 / 255f, 203 / 255f, 203 / 255f);
    }

    public void OnPanelDianXueDown()
    {
        Application.LoadLevel("SteamCanvasHomeDianXue");
        print("正在建设中……");
    }

    public void OnPanelDianXueEnter()
    {
        // 这里的顺序很重要
        gmePanelDianXue.GetComponent<Image>().color = new Color(48 / 255f, 48 / 255f, 48 / 255f);
        gmeImageDianXue.GetComponent<Image>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
        gmeTextDianXue.GetComponent<Text>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
        gmeSubDianXue.GetComponent<Text>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
    }

    public void OnPanelDianXueExit()
    {
        // 这里的顺序很重要
        gmePanelDianXue.GetComponent<Image>().color = new Color(48 / 255f, 48 / 255f, 48 / 255f, 0 / 255f);
        gmeImageDianXue.GetComponent<Image>().color = new Color(0.75f, 0.75f, 0.75f);
        gmeTextDianXue.GetComponent<Text>().color = new Color(157 / 255f, 157 / 255f, 157 / 255f);
        gmeSubDianXue.GetComponent<Text>().color = new Color(203 / 255f, 203 / 255f, 203 / 255f);
    }

    public void OnGuangXueDown()
    {
        // This handler is named without the `Panel` prefix the other Down handlers use, so any UI
        // event binding must refer to this exact name.
        Application.LoadLevel("SteamCanvasHomeGuangXue");
        print("正在建设中……");
    }

    public void OnPanelGuangXueEnter()
    {
        // 这里的顺序很重要
        gmePanelGuangXue.GetComponent<Image>().color = new Color(48 / 255f, 48 / 255f, 48 / 255f);
        gmeImageGuangXue.GetComponent<Image>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
        gmeTextGuangXue.GetComponent<Text>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
        gmeSubGuangXue.GetComponent<Text>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
    }

    public void OnPanelGuangXueExit()
    {
        // 这里的顺序很重要
        gmePanelGuangXue.GetComponent<Image>().color = new Color(48 / 255f, 48 / 255f, 48 / 255f, 0 / 255f);
        // Mirrors the other Exit handlers value for value.
        gmeImageGuangXue.GetComponent<Image>().color = new Color(0.75f, 0.75f, 0.75f);
        gmeTextGuangXue.GetComponent<Text>().color = new Color(157 / 255f, 157 / 255f, 157 / 255f);
        gmeSubGuangXue.GetComponent<Text>().color = new Color(203 / 255f, 203 / 255f, 203 / 255f);
    }

    public void OnPanelQiCaiGuiEnter()
    {
        // 这里的顺序很重要
        gmePanelQiCaiGui.GetComponent<Image>().color = new Color(48 / 255f, 48 / 255f, 48 / 255f);
        gmeImageQiCaiGui.GetComponent<Image>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
        gmeTextQiCaiGui.GetComponent<Text>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
        gmeSubQiCaiGui.GetComponent<Text>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
    }

    public void OnPanelQiCaiGuiDown()
    {
        // Unlike the other three scene loads, this one writes no log line afterwards.
        Application.LoadLevel("SteamCanvasHomeQiCaiGui");
    }

    public void OnPanelQiCaiGuiExit()
    {
        // 这里的顺序很重要
        gmePanelQiCaiGui.GetComponent<Image>().color = new Color(48 / 255f, 48 / 255f, 48 / 255f, 0 / 255f);
        gmeImageQiCaiGui.GetComponent<Image>().color = new Color(0.75f, 0.75f, 0.75f);
        gmeTextQiCaiGui.GetComponent<Text>().color = new Color(157 / 255f, 157 / 255f, 157 / 255f);
        gmeSubQiCaiGui.GetComponent<Text>().color = new Color(203 / 255f, 203 / 255f, 203 / 255f);
    }

    public void OnClose()
    {
        // `Application.Quit` is ignored while running inside the Unity editor, so it only has an
        // effect in a built player.
        Application.Quit();
    }

    public void OnShell()
    {
        // The address is handed to `Process.Start`, which relies on the operating system's shell
        // to open it with the default handler.
        Process.Start("http://index.labhome.example/");
    }
}
