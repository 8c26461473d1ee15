using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class Apparatus1RuleTests
{
    /// <summary>
    /// The lab with the room's air as its ambient gas, a beaker of that air (the jar) and a piece of
    /// charcoal (_MuTan_S) held inside it.
    /// </summary>
    static _MuTan_S CharcoalInABeakerOfAir(out LabObjectChem jar)
    {
        TestLab.StartChemLabOnTheDesk();
        Lab3D.environmentQiTi = "空气";
        jar = TestLab.LabObj(Apparatus1Lab.Beaker(new Vector3(0.3f, 0f, 0f)));
        GameObject go = TestLab.Root("MuTan(Clone)", new Vector3(0.3f, 0.03f, 0f));
        var charcoal = go.AddComponent<_MuTan_S>();
        charcoal.gmeFlare = TestLab.Child(go, "Flare", typeof(ParticleSystem));
        charcoal.gmeSparks = TestLab.Child(go, "Sparks", typeof(ParticleSystem));
        charcoal.gmeCubeMuTan1 = TestLab.Child(go, "Cube1", typeof(MeshRenderer));
        charcoal.gmeCubeMuTan2 = TestLab.Child(go, "Cube2", typeof(MeshRenderer));
        go.SetActive(true);
        return charcoal;
    }

    [Fact]
    public void CharcoalCatchesOnlyAbove400DegreesFlaresOnlyInOxygenRichAirAndGoesOutWithoutOxygen()
    {
        _MuTan_S charcoal = CharcoalInABeakerOfAir(out LabObjectChem jar);
        LabObjectChem c = TestLab.LabObj(charcoal);
        ParticleSystem flare = charcoal.gmeFlare.GetComponent<ParticleSystem>();
        PlayerLoop.Tick(0.02f);
        Assert.Equal(jar.name, c.parentName);
        Assert.Equal(0.2f, c.chemContainer.yp_mol[c.chemContainer.GetYPIndex("C")], 5);

        // warm but below 400: it glows red-brown and does not burn
        c.chemContainer.wendu = 350f;
        PlayerLoop.Tick(0.02f);
        Assert.Equal(0, c.chemContainer.iHeatingType);
        Color warm = charcoal.gmeCubeMuTan1.GetComponent<MeshRenderer>().material.color;
        Assert.Equal((117f * 0.25f + 18f) / 255f, warm.r, 4);
        Assert.Equal((29f * 0.25f + 18f) / 255f, warm.g, 4);

        // above 400 it catches; in air (21 % oxygen) it burns without flaring
        c.chemContainer.wendu = 450f;
        PlayerLoop.Tick(0.02f);
        Assert.Equal(3, c.chemContainer.iHeatingType);
        Assert.False(flare.isPlaying);

        // it keeps burning as it cools, held at 400
        c.chemContainer.wendu = 320f;
        PlayerLoop.Tick(0.02f);
        Assert.Equal(3, c.chemContainer.iHeatingType);
        Assert.Equal(400f, c.chemContainer.wendu);

        // oxygen poured in past a third of the gas: it flares
        jar.chemContainer.AddYP("O2", jar.chemContainer.all_qiti_mol);
        LabRongQi.UpdateChemContainer(jar.chemContainer, 0f);
        PlayerLoop.Tick(0.02f);
        Assert.True(flare.isPlaying);
        Assert.True(charcoal.gmeSparks.GetComponent<ParticleSystem>().isPlaying);

        // the oxygen taken away: it goes out and cools to black
        jar.chemContainer.yp_mol[jar.chemContainer.GetYPIndex("O2")] = 0f;
        LabRongQi.UpdateChemContainer(jar.chemContainer, 0f);
        PlayerLoop.Tick(0.02f);
        Assert.Equal(0, c.chemContainer.iHeatingType);
        Assert.False(flare.isPlaying);
        c.chemContainer.wendu = 20f;
        PlayerLoop.Tick(0.02f);
        Assert.Equal(0.0706f, charcoal.gmeCubeMuTan1.GetComponent<MeshRenderer>().material.color.r, 4);
    }

    [Fact]
    public void ATestTubeLeftBetweenTheRacksSlotsMovesToTheNearestSlot()
    {
        TestLab.StartChemLabOnTheDesk();
        // a rack of six holes 0.05 apart, named as the rack prefab names them
        var rack = new GameObject("ShiGuanJia_1");
        for (int i = 0; i < 6; i++)
            TestLab.Child(rack, "ShiGuanJian" + i).transform.position = new Vector3(0.05f * i, 0.1f, 0f);
        GameObject tubeGo = TestLab.Root("ShiGuan_1", new Vector3(0.138f, 0.15f, 0f));
        TestLab.Child(tubeGo, "Shape");
        var tube = tubeGo.AddComponent<garvetec_chu_SGTC>();
        tube.ShiGuanZhiJia = rack;
        tubeGo.SetActive(true);

        PlayerLoop.Tick(0.02f);
        // slot 3 (x 0.15) is the nearest of holes 0..5: x snaps to it, height and depth stay
        Assert.Equal(new Vector3(0.15f, 0.15f, 0f), tubeGo.transform.position);

        // the rack shifted by 0.03: the tube drops into the hole now nearest, x 0.13
        rack.transform.position = new Vector3(0.03f, 0f, 0f);
        PlayerLoop.Tick(0.02f);
        Assert.Equal(0.13f, tubeGo.transform.position.x, 5);
    }

    [Fact]
    public void CharcoalHeldInAJarTakesTheJarsPressureAtEachChemistryStep()
    {
        _MuTan_S charcoal = CharcoalInABeakerOfAir(out LabObjectChem jar);
        LabObjectChem c = TestLab.LabObj(charcoal);
        PlayerLoop.Tick(0.02f);
        jar.chemContainer.isMiFeng = true;
        jar.chemContainer.AddYP("O2", jar.chemContainer.all_qiti_mol);
        LabRongQi.UpdateChemContainer(jar.chemContainer, 0f);
        Assert.Equal(2f * 101325f, jar.chemContainer.fPa, 300f);

        // RunChemLab_S steps every vessel; the charcoal, a free object inside the jar, shares its
        // pressure rather than computing its own
        TestLab.Run(0.2f, 0.02f);
        Assert.Equal(jar.name, c.parentName);
        Assert.Same(jar, c.chemContainer.parentLabObj);
        Assert.Equal(jar.chemContainer.fPa, c.chemContainer.fPa);

        // taken out, it is on its own again
        charcoal.transform.position = new Vector3(-0.3f, 0.03f, 0f);
        TestLab.Run(0.2f, 0.02f);
        Assert.Equal("", c.parentName);
        Assert.Null(c.chemContainer.parentLabObj);
    }

    [Fact]
    public void AFlaskHeldInAFlameForMoreThanASecondInTheOfficeLabShowsItsWarning()
    {
        TestLab.StartChemLabOnTheDesk();
        Lab3D.LabModel = "fenxi_xtlr_2019_BanGongQu_4VipJiaoShi";
        TestLab.Language(TestLab.CanBeFiredWarnings);
        // the scene's main canvas and its warning panel (its own Start needs the whole canvas: kept off)
        var canvas = new GameObject("_CanvasMain").AddComponent<_CanvasMain_TongBu_S>();
        canvas.enabled = false;
        canvas.gmePanelWaring = new GameObject("PanelWaring");
        canvas.gmePanelWaring.SetActive(false);
        canvas.textWaring = TestLab.Text("TextWaring");
        LabObjectChem flask = TestLab.Vessel("Flask_1", 250f, Vector3.zero);
        var heated = TestLab.Child(flask.gmeObj, "CanBeFired", typeof(BoxCollider)).AddComponent<CanBeFired_S>();
        heated.HeatSpeed = 1f;
        var flame = new GameObject("FlameObj_1", typeof(BoxCollider)).GetComponent<Collider>();
        PlayerLoop.Tick(0.02f);

        for (int i = 0; i < 60; i++)
        {
            heated.SendMessage("OnTriggerStay", flame);
            PlayerLoop.Tick(0.02f);
            // no warning in the first second
            if (i == 40)
                Assert.False(canvas.gmePanelWaring.activeSelf);
        }
        Assert.True(canvas.gmePanelWaring.activeSelf);
        Assert.Equal("[jKhQhlte]", canvas.textWaring.text);
        TestLab.NoErrors();
    }
}
