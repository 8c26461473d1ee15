using UnityEngine;
using UnityEngine.StandIn;
using Valve.VR;
using Xunit;

namespace Platform
{
    public class ControllerGrabTests
    {
        /// <summary>The rig: a right controller whose model is the hand, and the height tips bar.</summary>
        static JD_VR_Ctr Rig()
        {
            TestLab.Reset();
            // Reset leaves IsChange false; this rig sets it to true.
            CameraMain_S.IsChange = true;

            var rigRoot = new GameObject("VRRig");
            var controller = new GameObject("Controller (right)");
            // Kept inactive while being wired, so the controller's Awake runs only at
            // SetActive(true), after every field is set.
            controller.SetActive(false);
            controller.transform.SetParent(rigRoot.transform);
            var hand = new GameObject("Model");
            hand.transform.SetParent(controller.transform);
            var tips = new GameObject("Tips");
            // The tips bar holds a Bar child and a Text child carrying a TextMesh.
            new GameObject("Bar").transform.SetParent(tips.transform);
            new GameObject("Text").AddComponent<TextMesh>().transform.SetParent(tips.transform);
            var ctr = controller.AddComponent<JD_VR_Ctr>();
            ctr.HandModel = hand;
            ctr.Tips = tips;
            // The trigger is uiInteractAction; the pad test later drives hapticAction.
            var trigger = new SteamVR_Action_Boolean();
            ctr.uiInteractAction = trigger;
            ctr.hapticAction = new SteamVR_Action_Boolean();
            ctr.touch = new SteamVR_Action_Boolean();
            ctr.menu = new SteamVR_Action_Boolean();
            ctr.touchPos = new SteamVR_Action_Vector2();
            ctr.handType = SteamVR_Input_Sources.RightHand;
            controller.SetActive(true);
            return ctr;
        }

        [Fact]
        public void TriggerGrabsTheTouchedObjectWhichFollowsTheHandUntilReleased()
        {
            JD_VR_Ctr ctr = Rig();
            GameObject controller = ctr.gameObject, hand = ctr.HandModel;
            var trigger = (SteamVR_Action_Boolean)ctr.uiInteractAction;

            var flask = new GameObject("Flask");
            // Tagged "transformer" and placed 0.1 in front of the hand, with a collider for the
            // touch message.
            flask.tag = "transformer";
            flask.transform.position = new Vector3(0f, 0f, 0.1f);
            var flaskCollider = flask.AddComponent<BoxCollider>();
            PlayerLoop.Tick(0.02f);

            // The hand touches the flask (the physics engine's trigger message), then the trigger
            // is pulled.
            controller.SendMessage("OnTriggerEnter", flaskCollider);
            trigger.SetStandInState(true);
            // Two frames pass after the trigger is pulled before the grab is checked.
            PlayerLoop.Tick(0.02f);
            PlayerLoop.Tick(0.02f);

            Assert.Same(flask, ShowLine.UseObj);
            Assert.True(ShowLine.UsedByTrigger);
            // Grabbing parents the flask to the hand and makes it the last selected object.
            Assert.Same(hand.transform, flask.transform.parent);
            Assert.Equal("Flask", Lab3D.lastSelectedGmeObjName);

            // The flask keeps its offset to the hand, within 1e-4, as the hand moves.
            Vector3 offset = flask.transform.position - hand.transform.position;
            hand.transform.position += new Vector3(0.3f, 0.2f, 0f);
            PlayerLoop.Tick(0.02f);
            Assert.True(Vector3.Distance(hand.transform.position + offset, flask.transform.position) < 1e-4f);

            trigger.SetStandInState(false);
            PlayerLoop.Tick(0.02f);

            // Release clears UseObj, unparents the flask and keeps it as lastUseObj; later hand
            // moves leave it where it was dropped.
            Assert.Null(ShowLine.UseObj);
            Assert.Null(flask.transform.parent);
            Assert.Same(flask, ShowLine.lastUseObj);
            Vector3 dropped = flask.transform.position;
            hand.transform.position += new Vector3(-0.5f, 0f, 0f);
            PlayerLoop.Tick(0.02f);
            Assert.Equal(dropped, flask.transform.position);
            TestLab.NoErrors();
        }

        [Fact]
        public void PadPressDrawsTheTeleportArcFromTheHand()
        {
            JD_VR_Ctr ctr = Rig();
            // The line parent and the landing point object are assigned after Rig has activated
            // the controller.
            ctr.Line_Parent = new GameObject("Line");
            ctr.BiaoDian = new GameObject("Point");
            PlayerLoop.Tick(0.02f);

            // Move state 0 (teleport): a pad press draws the arc from the hand and tries its landing
            // point.
            var pad = (SteamVR_Action_Boolean)ctr.hapticAction;
            pad.SetStandInState(true);
            PlayerLoop.Tick(0.02f);
            PlayerLoop.Tick(0.02f);

            // The true argument includes inactive segments, so every segment found is also checked
            // to be enabled.
            LineRenderer[] segments = ctr.Line_Parent.GetComponentsInChildren<LineRenderer>(true);
            Assert.NotEmpty(segments);
            Assert.All(segments, s => Assert.True(s.enabled));
            TestLab.NoErrors();
        }
    }
}
