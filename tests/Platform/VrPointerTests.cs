using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Platform
{
    /// <summary>Records the pointer events a UI element receives.</summary>
    public class PointerProbe : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler,
        IPointerUpHandler, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Events are kept in arrival order, and the tests compare whole sequences.
        /// </summary>
        public readonly List<string> Events = new List<string>();
        public void OnPointerEnter(PointerEventData e) { Events.Add("enter"); }
        public void OnPointerExit(PointerEventData e) { Events.Add("exit"); }
        public void OnPointerDown(PointerEventData e) { Events.Add("down"); }
        public void OnPointerUp(PointerEventData e) { Events.Add("up"); }
        public void OnPointerClick(PointerEventData e) { Events.Add("click"); }
        public void OnBeginDrag(PointerEventData e) { Events.Add("begin-drag"); }
        public void OnDrag(PointerEventData e) { Events.Add("drag"); }
        public void OnEndDrag(PointerEventData e) { Events.Add("end-drag"); }
    }

    public class VrPointerTests
    {
        VrRig rig;

        /// <summary>
        /// A world-space canvas 2 units ahead of the hand with one 1x1 key on it, and a second canvas
        /// off to the side, whose raycaster runs after the key's.
        /// </summary>
        PointerProbe BuildScene()
        {
            rig = new VrRig();
            GameObject canvas = VrRig.WorldCanvas("Canvas", new Vector3(0, 0, 2));
            // This canvas is never in the ray's path: at yaw 40 the ray crosses z = 2 at x ≈ 1.68.
            // It makes sure a later raycaster that misses runs every frame alongside the key's
            // hit.
            VrRig.WorldCanvas("Side", new Vector3(10, 0, 2));
            // The key spans x -0.5..0.5 at z = 2. Yaw 5 hits x ≈ 0.17 and yaw 10 hits x ≈ 0.35,
            // both on the key. Yaw 40 misses it.
            return VrRig.Element(canvas.transform, "Key", new Vector2(1, 1), Vector3.zero).AddComponent<PointerProbe>();
        }

        void Aim(float yawDegrees) { rig.Aim(yawDegrees); }

        [Fact]
        public void ControllerRayOnAWorldCanvasKeyGivesEnterDownDragUpClickAndExit()
        {
            PointerProbe key = BuildScene();

            Aim(0);
            Assert.Equal(new[] { "enter" }, key.Events);
            Assert.True(ShowLine.IsVRUI);
            Assert.Same(key.gameObject, ShowLine.UIHitObj);
            Assert.True(Vector3.Distance(new Vector3(0, 0, 2), ShowLine.UIPoint) < 1e-3f);

            ShowLine.isTriggerPressed = true;
            Aim(0);
            Aim(5);
            Aim(10);
            ShowLine.isTriggerPressed = false;
            Aim(10);
            // On release, click comes before up, and end-drag comes after both.
            Assert.Equal(new[] { "enter", "down", "begin-drag", "drag", "drag", "click", "up", "end-drag" }, key.Events);

            Aim(40);
            Assert.Equal("exit", key.Events[key.Events.Count - 1]);
            Assert.False(ShowLine.IsVRUI);
        }

        [Fact]
        public void LeavingThePressedKeyWhileHoldingReleasesItWithoutAClick()
        {
            PointerProbe key = BuildScene();

            Aim(0);
            ShowLine.isTriggerPressed = true;
            Aim(0);
            // The ray leaves the key while the trigger is held, so exit comes before up.
            Aim(40);
            Assert.Equal(new[] { "enter", "down", "exit", "up" }, key.Events);

            ShowLine.isTriggerPressed = false;
            Aim(40);
            Assert.DoesNotContain("click", key.Events);
        }

        [Fact]
        public void HoldingStillInADragKeepsTheDragGoing()
        {
            PointerProbe key = BuildScene();

            Aim(0);
            ShowLine.isTriggerPressed = true;
            Aim(0);
            Aim(5);
            // held still for a frame: no end-drag, and moving on needs no second begin-drag
            Aim(5);
            Aim(10);
            Assert.Equal(new[] { "enter", "down", "begin-drag", "drag", "drag", "drag" }, key.Events);
        }
    }
}
