using UnityEngine;
using UnityEngine.StandIn;
using Valve.VR;
using Xunit;

namespace Platform
{
    public class ControllerGrabTests
    {
        // JD_VR_Ctr.Start casts the untyped Resources.Load("LineMater") to Material; the stand-in's untyped load
        // gives a GameObject placeholder, so Start throws. Runs once an untyped load returns the asset already
        // loaded at that path under its own type (as in Unity, one asset per path).
        [Fact]
        public void TriggerGrabsTheTouchedObjectWhichFollowsTheHandUntilReleased()
        {
            TestLab.Reset();
            CameraMain_S.IsChange = true;
            // The controller's line material, a Material asset in the program's Resources.
            Resources.Load<Material>("LineMater");

            // The rig: a right controller whose model is the hand, and the height tips bar.
            var rigRoot = new GameObject("VRRig");
            var controller = new GameObject("Controller (right)");
            controller.SetActive(false);
            controller.transform.SetParent(rigRoot.transform);
            var hand = new GameObject("Model");
            hand.transform.SetParent(controller.transform);
            var tips = new GameObject("Tips");
            new GameObject("Bar").transform.SetParent(tips.transform);
            new GameObject("Text").AddComponent<TextMesh>().transform.SetParent(tips.transform);
            var ctr = controller.AddComponent<JD_VR_Ctr>();
            ctr.HandModel = hand;
            ctr.Tips = tips;
            var trigger = new SteamVR_Action_Boolean();
            ctr.uiInteractAction = trigger;
            ctr.hapticAction = new SteamVR_Action_Boolean();
            ctr.touch = new SteamVR_Action_Boolean();
            ctr.menu = new SteamVR_Action_Boolean();
            ctr.touchPos = new SteamVR_Action_Vector2();
            ctr.handType = SteamVR_Input_Sources.RightHand;
            controller.SetActive(true);

            var flask = new GameObject("Flask");
            flask.tag = "transformer";
            flask.transform.position = new Vector3(0f, 0f, 0.1f);
            var flaskCollider = flask.AddComponent<BoxCollider>();
            PlayerLoop.Tick(0.02f);

            // The hand touches the flask (the physics engine's trigger message), then the trigger
            // is pulled.
            controller.SendMessage("OnTriggerEnter", flaskCollider);
            trigger.SetStandInState(true);
            PlayerLoop.Tick(0.02f);
            PlayerLoop.Tick(0.02f);

            Assert.Same(flask, ShowLine.UseObj);
            Assert.True(ShowLine.UsedByTrigger);
            Assert.Same(hand.transform, flask.transform.parent);
            Assert.Equal("Flask", Lab3D.lastSelectedGmeObjName);

            Vector3 offset = flask.transform.position - hand.transform.position;
            hand.transform.position += new Vector3(0.3f, 0.2f, 0f);
            PlayerLoop.Tick(0.02f);
            Assert.True(Vector3.Distance(hand.transform.position + offset, flask.transform.position) < 1e-4f);

            trigger.SetStandInState(false);
            PlayerLoop.Tick(0.02f);

            Assert.Null(ShowLine.UseObj);
            Assert.Null(flask.transform.parent);
            Assert.Same(flask, ShowLine.lastUseObj);
            Vector3 dropped = flask.transform.position;
            hand.transform.position += new Vector3(-0.5f, 0f, 0f);
            PlayerLoop.Tick(0.02f);
            Assert.Equal(dropped, flask.transform.position);
            TestLab.NoErrors();
        }
    }
}
