using UnityEngine;
using Xunit;

[Collection("Core")]
public class CoreLabObjectJobTests
{
    // An iron stand with one ring that takes one vessel, and a beaker whose bottom links to a ring.
    static LabObject Stand()
    {
        LabObject stand = TestLab.Part("TieJiaTai_1");
        // The ring's anchor is 0.3 above the stand and takes vessels within 0.05 of it on each
        // axis.
        stand.linkByPropertys.Add(TestLab.LinkBy("ring", "TieQuan", new Vector3(0f, 0.3f, 0f), 0.05f));
        return stand;
    }

    static LabObject Beaker(string name, Vector3 position)
    {
        LabObject beaker = TestLab.Part(name, position);
        TestLab.Child(TestLab.Child(beaker.gmeObj, "Body"), "Liquid");
        Lab3D.LinkToProperty bottom = TestLab.LinkTo("ring", "ShaoBeiDi", position);
        bottom.xRevType = 1;
        bottom.yRevType = 1;
        bottom.zRevType = 1;
        // The y of rangeMin is the 0.01 height the linked bottom keeps above the ring's anchor, as
        // relativePosition.y shows below.
        bottom.rangeMin = new Vector3(0f, 0.01f, 0f);
        beaker.linkToPropertys.Add(bottom);
        return beaker;
    }

    [Fact]
    public void ObjectsRegisterLinkWithinRangeKeepTheirLimitsAndAreFoundAgain()
    {
        TestLab.StartChemLab();
        LabObject stand = Stand();
        // At (0.02, 0.31, 0) the beaker is 0.02 to the side and 0.01 above the anchor, so it is
        // inside the window.
        LabObject beaker = Beaker("ShaoBei_1", new Vector3(0.02f, 0.31f, 0f));

        Lab3D.UpdateLinkTos(beaker);

        Lab3D.LinkedTo linkedTo = Assert.Single(beaker.linkedTos);
        Assert.Equal(stand.guid, linkedTo.guid);
        Assert.Equal("TieQuan", linkedTo.linkNameSW);
        Lab3D.LinkedBy linkedBy = Assert.Single(stand.linkedBys);
        Assert.Equal(beaker.guid, linkedBy.linkByGuid);
        Assert.Equal("ShaoBeiDi", linkedBy.linkByNameSW);
        // the bottom is pinned on the ring's anchor, 0.01 above it
        Assert.Equal(0f, linkedTo.relativePosition.x, 4);
        Assert.Equal(0.01f, linkedTo.relativePosition.y, 4);
        Assert.Equal(0f, linkedTo.relativePosition.z, 4);

        // Removing the link clears both sides: the beaker's linkedTos and the stand's linkedBys.
        Lab3D.RemoveLinkTos(beaker, true);
        Assert.Empty(beaker.linkedTos);
        Assert.Empty(stand.linkedBys);

        // x kept within -0.5..0.5, y fixed to 0, rotation about y fixed to 0
        beaker.limitPXType = 2;
        beaker.limitPYType = 1;
        beaker.limitEYType = 1;
        beaker.limitMinPosition = new Vector3(-0.5f, 0f, 0f);
        beaker.limitMaxPosition = new Vector3(0.5f, 0f, 0f);
        beaker.gmeObj.transform.position = new Vector3(2f, -1f, 0.3f);
        beaker.gmeObj.transform.rotation = Quaternion.Euler(0f, 45f, 0f);
        Lab3D.FixPosition(beaker);
        // Worked: x = 2 is clamped to the maximum 0.5 and y = -1 is forced to 0. z = 0.3 is left
        // alone because limitPZType is never set.
        Assert.Equal(new Vector3(0.5f, 0f, 0.3f), beaker.gmeObj.transform.position);
        Assert.Equal(0f, beaker.gmeObj.transform.eulerAngles.y, 3);

        Assert.Same(beaker, Lab3D.FindLabObjectByName("ShaoBei_1"));
        // The stand is found by the short name "TieJia" even though its full name is
        // "TieJiaTai_1".
        Assert.Same(stand, Lab3D.FindLabObjectByNameSW("TieJia"));
        Assert.Same(stand, Lab3D.FindLabObjectByGuid(stand.guid));
        Assert.Same(beaker, Lab3D.FindLabObjectByGameObject(beaker.gmeObj));
        GameObject liquid = Lab3D.GetChildGameObjectByName(beaker.gmeObj, "Liquid");
        Assert.NotNull(liquid);
        // From the grandchild Liquid (beaker → Body → Liquid), this call returns the beaker's root
        // object.
        Assert.Same(beaker.gmeObj, Lab3D.GetRootGameObjectFormChild(liquid, 1));
        Assert.Null(Lab3D.FindLabObjectByName("ShaoBei_2"));
    }

    [Fact]
    public void AFullLinkPointTakesNoFurtherObject()
    {
        TestLab.StartChemLab();
        LabObject stand = Stand();
        LabObject first = Beaker("ShaoBei_1", new Vector3(0.02f, 0.31f, 0f));
        LabObject second = Beaker("ShaoBei_2", new Vector3(-0.02f, 0.29f, 0f));

        Lab3D.AddLinkTos(first);
        // The second beaker at (-0.02, 0.29, 0) is also inside the window. It is refused only
        // because the ring already holds a vessel.
        Lab3D.AddLinkTos(second);

        Assert.Single(first.linkedTos);
        Assert.Empty(second.linkedTos);
        Assert.Single(stand.linkedBys);
    }

    [Fact]
    public void APointOutsideTheLinkWindowIsNotLinked()
    {
        TestLab.StartChemLab();
        LabObject stand = Stand();
        // 0.06 to the side of the ring: outside its -0.05..0.05 window
        LabObject beaker = Beaker("ShaoBei_1", new Vector3(0.06f, 0.3f, 0f));

        Lab3D.AddLinkTos(beaker);

        Assert.Empty(beaker.linkedTos);
        Assert.Empty(stand.linkedBys);
    }
}
