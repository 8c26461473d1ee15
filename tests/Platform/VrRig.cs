using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Platform
{
    /// <summary>
    /// The VR pointer as the program joins it: a hand at the origin whose pose Pico feeds to ShowLine, a
    /// head camera, and an EventSystem run by VRInputModule/VRPointer; world canvases carry
    /// WorldCanvasRaycast. The trigger is ShowLine's state, which the controller script sets.
    /// </summary>
    public class VrRig
    {
        public readonly GameObject Hand;

        public VrRig()
        {
            TestLab.Reset();
            ShowLine.VR_Head = TestLab.Camera("Head").gameObject;

            Hand = new GameObject("Hand");
            ShowLine.RayOrigin = Hand;
            new GameObject("Pico").AddComponent<Pico>().HandModel = Hand;

            var es = new GameObject("EventSystem");
            es.AddComponent<EventSystem>();
            es.AddComponent<VRInputModule>();
            es.AddComponent<VRPointer>();
        }

        public static GameObject WorldCanvas(string name, Vector3 position, bool active = true)
        {
            GameObject go = TestLab.UI(name);
            go.SetActive(active);
            go.transform.position = position;
            go.AddComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            go.AddComponent<WorldCanvasRaycast>();
            return go;
        }

        /// <summary>A child UI element with an Image, size in world units, at a local position.</summary>
        public static GameObject Element(Transform parent, string name, Vector2 size, Vector3 localPosition)
        {
            GameObject go = TestLab.UI(name, parent);
            go.transform.localPosition = localPosition;
            go.GetComponent<RectTransform>().sizeDelta = size;
            go.AddComponent<Image>();
            return go;
        }

        public void Aim(float yawDegrees)
        {
            Hand.transform.rotation = Quaternion.Euler(0, yawDegrees, 0);
            PlayerLoop.Tick(0.02f);
        }

        public void AimAt(Vector3 point)
        {
            Hand.transform.rotation = Quaternion.LookRotation(point - Hand.transform.position);
            PlayerLoop.Tick(0.02f);
        }

        /// <summary>Points at the element, then pulls the trigger, holds it a second frame and releases it.</summary>
        public void Click(GameObject element)
        {
            AimAt(element.transform.position);
            ShowLine.isTriggerPressed = true;
            PlayerLoop.Tick(0.02f);
            PlayerLoop.Tick(0.02f);
            ShowLine.isTriggerPressed = false;
            PlayerLoop.Tick(0.02f);
        }
    }
}
