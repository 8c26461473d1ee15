using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

public class HudCameraTests
{
    static float DistanceToLookAt(CameraMain_S rig)
    {
        return Vector3.Distance(rig.transform.position, Lab3D.labScene.lookAtPositionNow1);
    }

    [Fact]
    public void ALeftDragOverEmptySpaceOrbitsTheCameraAroundTheLookAtPoint()
    {
        TestLab.Reset();
        CameraMain_S rig = HudScene.CameraRig();
        InputState.MousePosition = new Vector3(400f, 300f, 0f);
        PlayerLoop.Tick(0.02f);
        Assert.Equal(new Vector3(0f, 1f, -2f), rig.transform.position);
        float distance = DistanceToLookAt(rig);

        InputState.PressMouse(0);
        PlayerLoop.Tick(0.02f);
        for (int i = 1; i <= 5; i++)
        {
            InputState.MousePosition = new Vector3(400f + 30f * i, 300f, 0f);
            PlayerLoop.Tick(0.02f);
        }
        InputState.ReleaseMouse(0);
        PlayerLoop.Tick(0.02f);

        Assert.True(rig.transform.position.x < -0.5f, "the camera swung round the table: " + rig.transform.position);
        Assert.Equal(distance, DistanceToLookAt(rig), 3);
        Assert.Equal(0, Lab3D.mouseState);
    }

    [Fact]
    public void HoldingTheZoomKeyMovesTheCameraTowardsTheLookAtPointButNotCloserThanTheLimit()
    {
        TestLab.Reset();
        CameraMain_S rig = HudScene.CameraRig();
        PlayerLoop.Tick(0.02f);
        float start = DistanceToLookAt(rig);

        InputState.PressKey(KeyCode.I);
        TestLab.Run(0.5f, 0.02f);
        float zoomed = DistanceToLookAt(rig);
        Assert.True(zoomed < start - 0.1f, start + " -> " + zoomed);

        TestLab.Run(20f, 0.02f);
        InputState.ReleaseKey(KeyCode.I);
        Assert.True(DistanceToLookAt(rig) > Lab3D.cameraZ * 0.5f);
        Assert.True(DistanceToLookAt(rig) < zoomed);
    }

    [Fact]
    public void TheWKeyWalksTheCameraForwardAndTheResetGlidesBackToTheStartingView()
    {
        TestLab.Reset();
        CameraMain_S rig = HudScene.CameraRig();
        InputState.MousePosition = new Vector3(400f, 300f, 0f);
        PlayerLoop.Tick(0.02f);

        InputState.PressKey(KeyCode.W);
        TestLab.Run(1f, 0.02f);
        InputState.ReleaseKey(KeyCode.W);
        TestLab.Run(0.5f, 0.02f);
        Assert.True(rig.transform.position.z > -1.8f, "walked forward: " + rig.transform.position);
        Assert.Equal(1f, rig.transform.position.y, 3);

        rig.OnCameraInit();
        TestLab.Run(3f, 0.02f);
        Assert.False(Lab3D.isCameraInit);
        Assert.Equal(new Vector3(0f, 1f, -2f), rig.transform.position);
        Assert.Equal(new Vector3(0f, 0.5f, 0f), Lab3D.labScene.lookAtPositionNow1);
    }

    [Fact]
    public void ALockedCameraDoesNotOrbit()
    {
        TestLab.Reset();
        CameraMain_S rig = HudScene.CameraRig();
        PlayerLoop.Tick(0.02f);
        Lab3D.isCameraLocked = true;

        InputState.PressMouse(0);
        PlayerLoop.Tick(0.02f);
        InputState.MousePosition = new Vector3(300f, 0f, 0f);
        TestLab.Run(0.2f, 0.02f);

        Assert.Equal(new Vector3(0f, 1f, -2f), rig.transform.position);
    }

    [Fact]
    public void AfterAPickedObjectIsReleasedItsPopUpMenuOpensBesideTheCursorWithItsEntries()
    {
        TestLab.Reset();
        CameraMain_S rig = HudScene.CameraRig();
        TestLab.Prefab("Menu/PMBDianRan").AddComponent<PMBDianRan_S>();
        TestLab.Prefab("Menu/PMBXiMie").AddComponent<PMBXiMie_S>();
        TestLab.Prefab("Menu/PMBDaoZhi").AddComponent<PMBDaoZhi_S>();
        LabObject lamp = TestLab.Part("_JiuJingDeng_1");
        lamp.isMenuEnable = true;
        lamp.labMenu = new LabMenu
        {
            iCount = 3,
            strMenu = new[] { "Menu/PMBDianRan", "Menu/PMBXiMie", "Menu/PMBDaoZhi" },
            iMenuState = new[] { 1, 1, 0 },
        };
        PlayerLoop.Tick(0.02f);

        // what a right-click pick leaves behind: the object on the selection layer, the button up
        lamp.gmeObj.layer = LayerMask.NameToLayer(KX0HrYNeb(588));
        Lab3D.isMouseSelected = true;
        Lab3D.lastSelectedGmeObjName = lamp.name;
        Lab3D.mouseState = 3;
        InputState.MousePosition = new Vector3(200f, 100f, 0f);
        PlayerLoop.Tick(0.02f);

        Assert.True(rig.gmePanelPopMenu.activeSelf);
        Assert.Same(lamp, Lab3D.menuLabObject);
        Assert.True(lamp.labMenu.isShowing);
        Assert.Equal(2, rig.gmePanelPopMenu.transform.childCount);
        Assert.NotNull(rig.gmePanelPopMenu.transform.GetChild(0).GetComponent<PMBDianRan_S>());
        Assert.Equal(new Vector3(215f, 100f, 0f), rig.gmePanelPopMenu.transform.position);

        Lab3D.isMenuEnable = false;
        PlayerLoop.Tick(0.02f);
        Assert.False(rig.gmePanelPopMenu.activeSelf);
        Assert.False(lamp.labMenu.isShowing);
    }
}
