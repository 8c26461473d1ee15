using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class Experiments1RuleTests
{
    /// <summary>
    /// garvetec_chu_025_S: the silver nitrate tube reacts only while it is shaken with salt in it;
    /// pouring the salt in, or shaking without it, leaves the reaction held off.
    /// </summary>
    [Fact]
    public void SilverNitrateReactsOnlyWhileShakenWithSaltInIt()
    {
        RunChemLab_S lab = TestLab.StartChemLab();
        TestLab.Camera("MainCamera");
        LabObjectChem saltWater = TestLab.Vessel("FeiZaoShui", 100f, Vector3.zero);
        LabObjectChem silver = TestLab.Vessel("ShiGuan_YingShui", 30f, Vector3.zero);
        LabObjectChem plain = TestLab.Vessel("ShiGuan_RuanShui", 30f, Vector3.zero);
        // Each tube gets a ten-entry menu. State index 9 is the last entry.
        TestLab.Menu(silver, 10);
        TestLab.Menu(plain, 10);
        ParticleSystem precipitate = TestLab.Child(silver.gmeObj, "PsBlackB").AddComponent<ParticleSystem>();
        TestLab.Child(plain.gmeObj, "PsBlackb").AddComponent<ParticleSystem>();
        TestLab.Child(plain.gmeObj, "RPosition");

        var scene = new GameObject("garvetec_chu_025_S").AddComponent<garvetec_chu_025_S>();
        scene.gmeFeiZaoShui = saltWater.gmeObj;
        scene.gmeShiGuanYingshui = silver.gmeObj;
        scene.gmeShiGuanRuanShui = plain.gmeObj;
        scene.buttonText = TestLab.Text("ButtonText");
        TestLab.Language("ButPMenuEx");
        lab.Play();
        TestLab.Run(0.2f);
        TestLab.NoErrors();
        Assert.Equal(0.2f, TestLab.Mol(silver, "AgNO3"), 6);
        // Right after Start the reaction is held off, with speed 0.
        Assert.Equal(0f, silver.chemContainer.fanYingSpeed);
        // After Start only menu entry 2 holds state 2. Entries 0, 1 and 9 hold -1.
        Assert.Equal(new[] { -1, -1, 2, -1 }, new[] { silver.labMenu.iMenuState[0], silver.labMenu.iMenuState[1], silver.labMenu.iMenuState[2], silver.labMenu.iMenuState[9] });

        silver.labRongQi.isZhenDang = true;
        // Shaking without salt leaves the speed at 0 and no precipitate forms.
        PlayerLoop.Tick(0.1f);
        Assert.Equal(0f, silver.chemContainer.fanYingSpeed);
        Assert.False(precipitate.isPlaying);

        silver.labRongQi.isZhenDang = false;
        // With 0.1 of NaCl poured in but no shaking, the reaction stays held off.
        LabRongQi.SendYPBySymbol("NaCl", saltWater.chemContainer, silver.chemContainer, 0.1f);
        PlayerLoop.Tick(0.1f);
        Assert.Equal(0f, silver.chemContainer.fanYingSpeed);

        silver.labRongQi.isZhenDang = true;
        PlayerLoop.Tick(0.1f);
        // Shaken with salt in the tube, the speed is 0.001 and the precipitate plays.
        Assert.Equal(0.001f, silver.chemContainer.fanYingSpeed);
        Assert.True(precipitate.isPlaying);

        silver.labRongQi.isZhenDang = false;
        // As soon as the shaking stops, the speed is back at 0.
        PlayerLoop.Tick(0.1f);
        Assert.Equal(0f, silver.chemContainer.fanYingSpeed);
        TestLab.NoErrors();
    }

    /// <summary>garvetec_chu_039_WaterSC: a part without a parent leaving the trough's trigger leaves the water flag as it is.</summary>
    [Fact]
    public void APartWithoutAParentLeavingTheTroughLeavesItsWaterFlag()
    {
        // Only a reset is done, and no lab is started: the trigger handlers run without one.
        TestLab.Reset();
        var trough = new GameObject("ShuiCao").AddComponent<garvetec_chu_039_WaterSC>();
        // A part entering the trough's trigger sets isInWater.
        trough.SendMessage("OnTriggerEnter", new GameObject("WenShuangZhai", typeof(BoxCollider)).GetComponent<Collider>());
        Assert.True(trough.isInWater);

        // "HuoChai" has no parent. Its exit must raise no error and must leave the flag set.
        trough.SendMessage("OnTriggerExit", new GameObject("HuoChai", typeof(BoxCollider)).GetComponent<Collider>());
        TestLab.NoErrors();
        Assert.True(trough.isInWater);
    }
}
