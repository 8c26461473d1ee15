using Xunit;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

[Collection("Core")]
public class CoreLabCatalogueTests
{
    [Fact]
    public void TheExperimentCatalogueFindsScenesByNameAndKeepsItsDemoFlags()
    {
        // init fills the static catalogue tables that every assertion below reads; the shipped
        // catalogue holds 85 labs.
        Garvetec_Chu_Labs.init();

        Assert.Equal(85, Garvetec_Chu_Labs.labCount);
        Assert.Equal(0, Garvetec_Chu_Labs.SceneNameToIndex(KX0HrYNeb(67432)));
        // Scene numbers run one ahead of the index, so scene 017 sits at index 16. An unknown
        // scene gives -1.
        Assert.Equal(16, Garvetec_Chu_Labs.SceneNameToIndex("garvetec_chu_017"));
        Assert.Equal(-1, Garvetec_Chu_Labs.SceneNameToIndex("garvetec_chu_999"));
        // The lab name is the catalogue entry with its first three characters cut off.
        Assert.Equal(Garvetec_Chu_Labs.strLabName[16].Substring(3), Garvetec_Chu_Labs.SceneNameToLabName("garvetec_chu_017"));
        Assert.True(Garvetec_Chu_Labs.isDemo[4]);
        Assert.True(Garvetec_Chu_Labs.isDemo[83]);
        Assert.False(Garvetec_Chu_Labs.isDemo[17]);
    }

    [Fact]
    public void TheDemoCatalogueListsTheShippedDemosOfTheChosenMenu()
    {
        // currentNode has to be set before init, because init builds the list for that menu only.
        // "ALL" gives 9 labs and "QC" gives 3.
        LordeTia_Labs.currentNode = "ALL";
        LordeTia_Labs.init();
        Assert.Equal(9, LordeTia_Labs.labCount);
        Assert.Equal(4, LordeTia_Labs.SceneNameToIndex("05 lordetia_GuTiZQ"));
        Assert.Equal("lordetia_GuTiZQ", LordeTia_Labs.SceneNameToLabName("05 lordetia_GuTiZQ"));

        LordeTia_Labs.currentNode = "QC";
        LordeTia_Labs.init();
        Assert.Equal(3, LordeTia_Labs.labCount);
        Assert.Equal("qsyMenu ", LordeTia_Labs.strLabNode[0]);
        Assert.Equal(1, LordeTia_Labs.SceneNameToIndex("02 lordetia_GuoLv"));
        // A scene outside the chosen menu is not found at all, even though "ALL" lists it.
        Assert.Equal(-1, LordeTia_Labs.SceneNameToIndex("05 lordetia_GuTiZQ"));
    }
}
