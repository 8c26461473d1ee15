using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class Experiments3DemoTests
{
    /// <summary>The demonstration of heating a solid in a test tube (lordetia_GuTiZQ), its objects wired.</summary>
    static lordetia_GuTiZQ GuTiZQ(Experiments3Demo demo)
    {
        var script = demo.Model.AddComponent<lordetia_GuTiZQ>();
        script.huoMiao = Experiments3Demo.Effect("HuoMiao");
        script.huoChaiHM = Experiments3Demo.Effect("HuoChaiHM");
        script.huoChaiTouP = new GameObject("HuoChaiTou").transform;
        script.huoChaiHMP = script.huoChaiHM.transform;
        script.shuiQi = Experiments3Demo.Effect("ShuiQi");
        script.shiGuanSQ = Experiments3Demo.Effect("ShiGuanSQ", true);
        script.shuiDiMS = Experiments3Demo.Effect("ShuiDiMS", true);
        script.shuiDiMB = Experiments3Demo.Effect("ShuiDiMB", true);
        script.huoChai = Experiments3Demo.Effect("HuoChai", true);
        script.mat01 = new Material((Shader)null) { color = Color.white };
        script.mat02 = new Material((Shader)null) { color = Color.black };
        demo.Model.SetActive(true);
        // One tick runs Start, which hides the flame and the match's flame that the first
        // assertions check.
        PlayerLoop.Tick(0.05f);
        return script;
    }

    [Fact]
    public void GuTiZQAnimatorEventsSwitchTheFlameAndSteamTheGuideFollowsAndTheDropletsEndTheDemo()
    {
        var demo = new Experiments3Demo(4);
        lordetia_GuTiZQ script = GuTiZQ(demo);
        Assert.False(script.huoMiao.activeSelf);
        Assert.False(script.huoChaiHM.activeSelf);

        // the play button
        demo.Hud.isMove = true;

        // The number sent selects a Lines index: 1 turns Lines[1] orange and leaves the rest grey.
        demo.Event("ReturnNum", 1);
        Assert.Equal(Experiments3Demo.Orange, demo.Lines[1].color);
        Assert.Equal(Experiments3Demo.Grey, demo.Lines[0].color);

        // the match is struck: its flame follows the match head
        demo.Event("HuoChaiHMOn");
        Assert.True(script.huoChaiHM.activeSelf);
        Assert.Equal(Color.black, script.huoChai.GetComponent<MeshRenderer>().material.color);
        script.huoChaiTouP.position = new Vector3(0.1f, 0.2f, 0f);
        // The flame follows the head only on an Update, so a tick must pass before the positions
        // match.
        PlayerLoop.Tick(0.05f);
        Assert.Equal(script.huoChaiTouP.position, script.huoChaiHM.transform.position);
        demo.Event("HuoMiaoOn");
        demo.Event("HuoChaiHMOff");
        demo.Event("HuoChai");
        Assert.True(script.huoMiao.activeSelf);
        Assert.False(script.huoChaiHM.activeSelf);
        Assert.Equal(Color.white, script.huoChai.GetComponent<MeshRenderer>().material.color);

        demo.Event("ReturnNum", 2);
        Assert.Equal(Experiments3Demo.Grey, demo.Lines[1].color);
        Assert.Equal(Experiments3Demo.Orange, demo.Lines[2].color);

        // steam: after 6 s it fades in on the tube wall, the droplets run down, and the small
        // droplet reaching the bottom ends the demonstration
        demo.Event("ShuiQiOn");
        // 5 s then 2 s brackets the 6 s delay: alpha is still 0 at 5 s and above 0 by 7 s.
        TestLab.Run(5f, 0.05f);
        Assert.Equal(0f, script.shiGuanSQ.GetComponent<MeshRenderer>().material.color.a);
        TestLab.Run(2f, 0.05f);
        Assert.True(script.shiGuanSQ.GetComponent<MeshRenderer>().material.color.a > 0f);
        Assert.True(demo.Hud.isMove);

        // The 80 s more bring the total after ShuiQiOn to 87 s, which is long enough for the small
        // droplet to reach the bottom and end the demo.
        TestLab.Run(80f, 0.05f);
        Assert.False(demo.Hud.isMove);
        Assert.True(demo.Hud.isFinsh);
        Assert.Same(demo.Play, demo.Hud.playAndPauseImage.sprite);
        Assert.False(demo.Animator.enabled);
        Assert.All(demo.Lines, line => Assert.Equal(Experiments3Demo.Grey, line.color));
        Assert.True(script.shuiDiMS.GetComponent<MeshRenderer>().material.mainTextureOffset.y <= 0.32f);

        // the clip's last events put the steam and droplets back for the next play
        demo.Event("HuoMiaoOff");
        demo.Event("ShuiQiOff");
        Assert.False(script.huoMiao.activeSelf);
        // The droplet offset goes back to (0.5, 0.98), which is its start for the next play.
        Assert.Equal(new Vector2(0.5f, 0.98f), script.shuiDiMS.GetComponent<MeshRenderer>().material.mainTextureOffset);
        Assert.Equal(0f, script.shiGuanSQ.GetComponent<MeshRenderer>().material.color.a);
    }

    /// <summary>
    /// Each demonstration's last animation event reaches the lab HUD, whose Start has renamed its
    /// canvas "_CanvasMain": the HUD stops, shows the play button and the animator stops.
    /// </summary>
    [Theory]
    [InlineData(typeof(lordetia_GuTiCW), "GuTiCW")]
    [InlineData(typeof(lordetia_GuoLv), "GuoLv")]
    [InlineData(typeof(lordetia_JiuJingDeng), "JiuJingDeng")]
    [InlineData(typeof(lordetia_PH), "PHShiZhi")]
    [InlineData(typeof(lordetia_WenQiti), "Wenqiti", "Refush")]
    [InlineData(typeof(lordetia_YeFenFa), "YeFenFa")]
    [InlineData(typeof(lordetia_ZhengFa), "ZhengFa")]
    public void TheLastEventOfADemoStopsTheStartedHud(Type demoType, params string[] lastEvents)
    {
        var demo = new Experiments3Demo(4);
        Component script = demo.Model.AddComponent(demoType);
        // Only public instance fields of these three types get a value, so Start meets no unset
        // reference among them. Every GameObject gets a renderer because some demos fade their
        // effects.
        foreach (FieldInfo f in demoType.GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.FieldType == typeof(GameObject)) f.SetValue(script, Experiments3Demo.Effect(f.Name, true));
            else if (f.FieldType == typeof(Transform)) f.SetValue(script, new GameObject(f.Name).transform);
            else if (f.FieldType == typeof(Material)) f.SetValue(script, new Material((Shader)null));
        }
        demo.Model.SetActive(true);
        PlayerLoop.Tick(0.05f);
        // Only the HUD's Start renames the canvas, so this proves Start ran in the one tick.
        Assert.Equal("_CanvasMain", demo.Hud.name);
        // Set after Start so that Start cannot clear it.
        demo.Hud.isMove = true;

        foreach (string e in lastEvents)
            demo.Event(e);
        Assert.False(demo.Hud.isMove);
        Assert.True(demo.Hud.isFinsh);
        Assert.Same(demo.Play, demo.Hud.playAndPauseImage.sprite);
        Assert.False(demo.Animator.enabled);
        TestLab.NoErrors();
    }
}
