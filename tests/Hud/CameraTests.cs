using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class HudCameraTests
{
    static float DistanceToLookAt(CameraMain_S rig)
    {
        return Vector3.Distance(rig.transform.position, Lab3D.labScene.lookAtPositionNow1);
    }

    /// <summary>A left drag from the cursor at from, 30 pixels right in each of 5 frames.</summary>
    static void Drag(Vector3 from)
    {
        // The cursor is placed and a frame ticked before the press, so the press registers at from
        // and not at the previous position.
        InputState.MousePosition = from;
        PlayerLoop.Tick(0.02f);
        InputState.PressMouse(0);
        PlayerLoop.Tick(0.02f);
        // Five steps of 30 pixels leave the cursor 150 pixels right of from before the release.
        for (int i = 1; i <= 5; i++)
        {
            InputState.MousePosition = from + new Vector3(30f * i, 0f, 0f);
            PlayerLoop.Tick(0.02f);
        }
        InputState.ReleaseMouse(0);
        PlayerLoop.Tick(0.02f);
    }

    [Fact]
    public void ALeftDragOnAFlaskMovesThatFlaskAloneAndOneOverEmptySpaceOrbitsTheCamera()
    {
        TestLab.Reset();
        CameraMain_S rig = HudScene.CameraRig();
        GameObject flask = HudScene.Pickable(TestLab.Part("ShaoPing_1", new Vector3(0f, 0.5f, 0f)));
        GameObject other = HudScene.Pickable(TestLab.Part("ShaoPing_2", new Vector3(0.3f, 0.5f, 0f)));
        PlayerLoop.Tick(0.02f);

        // The drag starts on the flask's own screen point, so the pick lands on it.
        Drag(rig.cameraMain.WorldToScreenPoint(flask.transform.position));
        Assert.Equal(flask.name, Lab3D.lastSelectedGmeObjName);
        Assert.True(flask.transform.position.x > 0.05f, "the flask followed the cursor: " + flask.transform.position);
        Assert.Equal(new Vector3(0.3f, 0.5f, 0f), other.transform.position);
        // The camera stays at its starting point, (0, 1, -2), while a flask is dragged.
        Assert.Equal(new Vector3(0f, 1f, -2f), rig.transform.position);
        Vector3 dragged = flask.transform.position;
        float distance = DistanceToLookAt(rig);

        // Starts at (400, 300), a point taken to be over empty space, so this drag orbits instead
        // of picking.
        Drag(new Vector3(400f, 300f, 0f));
        Assert.True(rig.transform.position.x < -0.5f, "the camera swung round the table: " + rig.transform.position);
        // Orbiting keeps the distance to the look-at point, to 3 decimals.
        Assert.Equal(distance, DistanceToLookAt(rig), 3);
        Assert.Equal(dragged, flask.transform.position);
        Assert.Equal(new Vector3(0.3f, 0.5f, 0f), other.transform.position);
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

        // Twenty more seconds is long enough to reach the limit. The distance must stay above half
        // of cameraZ.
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
        // Walking keeps the height at 1.
        Assert.Equal(1f, rig.transform.position.y, 3);

        rig.OnCameraInit();
        // The glide back finishes within 3 seconds and clears isCameraInit.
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
        HudScene.Pickable(lamp);
        Vector3 cursor = HudScene.RightClick(lamp);

        Assert.True(rig.gmePanelPopMenu.activeSelf);
        Assert.Same(lamp, Lab3D.menuLabObject);
        Assert.True(lamp.labMenu.isShowing);
        // Three entries are listed, but only the two with state 1 are shown, and PMBDianRan comes
        // first.
        Assert.Equal(2, rig.gmePanelPopMenu.transform.childCount);
        Assert.NotNull(rig.gmePanelPopMenu.transform.GetChild(0).GetComponent<PMBDianRan_S>());
        // The menu opens 15 pixels right of the cursor.
        Assert.Equal(cursor + new Vector3(15f, 0f, 0f), rig.gmePanelPopMenu.transform.position);

        // Turning menus off globally closes the open menu on the next tick and clears its
        // isShowing flag.
        Lab3D.isMenuEnable = false;
        PlayerLoop.Tick(0.02f);
        Assert.False(rig.gmePanelPopMenu.activeSelf);
        Assert.False(lamp.labMenu.isShowing);
    }
}
