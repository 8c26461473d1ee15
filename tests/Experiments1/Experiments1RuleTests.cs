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
        RunChemLab_S lab = Experiments1Lab.Start();
        Experiments1Lab.Camera("MainCamera");
        LabObjectChem saltWater = Experiments1Lab.Vessel("FeiZaoShui", 100f);
        LabObjectChem silver = Experiments1Lab.Vessel("ShiGuan_YingShui", 30f);
        LabObjectChem plain = Experiments1Lab.Vessel("ShiGuan_RuanShui", 30f);
        Experiments1Lab.Menu(silver, 10);
        Experiments1Lab.Menu(plain, 10);
        ParticleSystem precipitate = Experiments1Lab.Child(silver.gmeObj, "PsBlackB").AddComponent<ParticleSystem>();
        Experiments1Lab.Child(plain.gmeObj, "PsBlackb").AddComponent<ParticleSystem>();
        Experiments1Lab.Child(plain.gmeObj, "RPosition");

        var scene = new GameObject("garvetec_chu_025_S").AddComponent<garvetec_chu_025_S>();
        scene.gmeFeiZaoShui = saltWater.gmeObj;
        scene.gmeShiGuanYingshui = silver.gmeObj;
        scene.gmeShiGuanRuanShui = plain.gmeObj;
        scene.buttonText = Experiments1Lab.Text("ButtonText");
        Experiments1Lab.Language("ButPMenuEx");
        lab.Play();
        Experiments1Lab.Run(0.2f);
        Experiments1Lab.NoErrors();
        Assert.Equal(0.2f, Experiments1Lab.Mol(silver, "AgNO3"), 6);
        Assert.Equal(0f, silver.chemContainer.fanYingSpeed);
        Assert.Equal(new[] { -1, -1, 2, -1 }, new[] { silver.labMenu.iMenuState[0], silver.labMenu.iMenuState[1], silver.labMenu.iMenuState[2], silver.labMenu.iMenuState[9] });

        silver.labRongQi.isZhenDang = true;
        PlayerLoop.Tick(0.1f);
        Assert.Equal(0f, silver.chemContainer.fanYingSpeed);
        Assert.False(precipitate.isPlaying);

        silver.labRongQi.isZhenDang = false;
        LabRongQi.SendYPBySymbol("NaCl", saltWater.chemContainer, silver.chemContainer, 0.1f);
        PlayerLoop.Tick(0.1f);
        Assert.Equal(0f, silver.chemContainer.fanYingSpeed);

        silver.labRongQi.isZhenDang = true;
        PlayerLoop.Tick(0.1f);
        Assert.Equal(0.001f, silver.chemContainer.fanYingSpeed);
        Assert.True(precipitate.isPlaying);

        silver.labRongQi.isZhenDang = false;
        PlayerLoop.Tick(0.1f);
        Assert.Equal(0f, silver.chemContainer.fanYingSpeed);
        Experiments1Lab.NoErrors();
    }
}
