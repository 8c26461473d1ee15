using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

public class Experiments1UpdateTests
{
    static void Pour(LabObjectChem from, LabObjectChem to, float ml)
    {
        // what a tilted vessel does each step: liquid moves by volume (the liquid send type)
        LabRongQi.SendYaoPin(KX0HrYNeb(32346), from.chemContainer, to.chemContainer, ml);
    }

    [Fact]
    public void PotassiumPermanganateBottleHintsFollowThePouringAndTheCap()
    {
        RunChemLab_S lab = TestLab.StartChemLab();
        var player = new GameObject("Player");
        TestLab.Child(player, "Main Camera").AddComponent<Camera>();
        LabObjectChem beaker = TestLab.Vessel("ShaoBei_250", 250f, Vector3.zero);
        LabObjectChem bottle = TestLab.Vessel("Bottle", 100f, Vector3.zero);
        LabObject cap = TestLab.Part("BottleGai");
        var canvas = TestLab.UI("Canvas");
        GameObject tishi = TestLab.Child(canvas, "Tishi");
        Text message = TestLab.Child(tishi, "MessageTiShi").AddComponent<Text>();

        var scene = new GameObject("Bg_chu_01").AddComponent<garvetec_chu_037_S>();
        scene.gmeShaoBei = beaker.gmeObj;
        scene.gmeBottle = bottle.gmeObj;
        scene.gmeBottleGai = cap.gmeObj;
        scene.gmeBottleWithAnimation = new GameObject("BottleWithAnimation");
        scene.Canvas = canvas;
        scene.buttonText = TestLab.Text("ButtonText");
        TestLab.Language("button_Text_CH", "messageTiShi2", "messageTiShi3");
        lab.Play();
        TestLab.Run(0.2f);

        Assert.Equal("Bg_chu_01", Lab3D.currentSceneName);
        Assert.Equal(150f, beaker.chemContainer.all_yeti_tiji, 1);
        Assert.False(tishi.activeSelf);

        // the first water in the bottle: while the beaker's volume changes the hint stays hidden
        Pour(beaker, bottle, 20f);
        PlayerLoop.Tick(0.1f);
        Assert.False(tishi.activeSelf);
        // pouring stops with water left in the beaker: "keep pouring"
        TestLab.Run(0.2f);
        Assert.True(tishi.activeSelf);
        Assert.Equal("[messageTiShi3]", message.text);

        // the beaker is emptied to under 5 ml: the cap is not screwed on yet
        Pour(beaker, bottle, 127f);
        TestLab.Run(0.2f);
        Assert.True(tishi.activeSelf);
        Assert.Equal("[messageTiShi2]", message.text);

        cap.linkedTos.Add(new Lab3D.LinkedTo { linkType = "threaded", guid = bottle.guid });
        PlayerLoop.Tick(0.1f);
        Assert.False(tishi.activeSelf);
        TestLab.NoErrors();
    }

    /// <summary>garvetec_chu_033_MuTan: the charcoal lies free until it is put on its holder, then slides down the tilted holder.</summary>
    [Fact]
    public void CharcoalLiesFreeWithoutErrorsAndSlidesOnceOnItsTiltedHolder()
    {
        TestLab.Reset();
        var holder = new GameObject("ZhuXinPing");
        var charcoal = new GameObject("MuTan").AddComponent<garvetec_chu_033_MuTan>();
        charcoal.gmeZhuXinPing = holder;
        TestLab.Run(0.3f);
        TestLab.NoErrors();

        charcoal.transform.SetParent(holder.transform, false);
        holder.transform.localEulerAngles = new Vector3(0f, 0f, 15f);
        PlayerLoop.Tick(0.1f);
        Assert.Equal(-0.0005f, charcoal.transform.localPosition.x, 6);
        TestLab.NoErrors();
    }
}
