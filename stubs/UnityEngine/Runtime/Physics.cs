// Stands in for the Unity engine: rigidbodies, colliders, raycasts and layers. Physics simulates nothing: bodies and
// colliders keep the values they are given and an overlap or linecast hits nothing; a raycast is plain geometry, the
// ray against the enabled colliders' bounds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126,
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public RigidbodyConstraints constraints { get; set; }
        public void Sleep() { }
        public void WakeUp() { }
        /// <summary>
        /// No force changes velocity here, unlike Unity, which applies it on the next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode) { }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        // The world box around the collider's shape (a point for kinds whose shape the stand-in doesn't know);
        // empty while the collider is off, as in Unity.
        public Bounds bounds => enabled && gameObject.activeInHierarchy ? WorldBounds() : new Bounds();
        internal virtual Bounds WorldBounds() => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds WorldBounds()
        {
            Vector3 e = Vector3.Scale(size * 0.5f, transform.lossyScale);
            Vector3 r = transform.right * e.x, u = transform.up * e.y, f = transform.forward * e.z;
            var ext = new Vector3(Mathf.Abs(r.x) + Mathf.Abs(u.x) + Mathf.Abs(f.x), Mathf.Abs(r.y) + Mathf.Abs(u.y) + Mathf.Abs(f.y), Mathf.Abs(r.z) + Mathf.Abs(u.z) + Mathf.Abs(f.z));
            return new Bounds(transform.position, ext * 2f);
        }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        internal override Bounds WorldBounds()
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            return new Bounds(transform.position, Vector3.one * (2f * r));
        }
    }

    public class CapsuleCollider : Collider { }

    public class MeshCollider : Collider { }

    public class Collision
    {
        /// <summary>Stand-in only: a collision with the given collider, for tests that raise OnCollision* themselves.</summary>
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; }
        public Transform transform => collider != null ? collider.transform : null;
        public GameObject gameObject => collider != null ? collider.gameObject : null;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        // Unity's default mask: every layer but "Ignore Raycast" (2).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, ~4); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, ~4); }

        // The nearest enabled collider on a layer of the mask whose bounds the ray enters within maxDistance; as in
        // Unity, a ray starting inside a collider does not hit it.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (Collider c in World.FindObjects(typeof(Collider), false))
            {
                // Unity has only layers 0 to 31, but here a layer may be higher. 1 << layer uses
                // only the layer's low five bits, so layer 40 tests mask bit 8.
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                float enter = 0f, exit = float.PositiveInfinity;
                int axis = -1;
                for (int i = 0; i < 3 && enter <= exit; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
                    if (d == 0f) { if (o < lo || o > hi) enter = float.PositiveInfinity; continue; }
                    float t0 = (lo - o) / d, t1 = (hi - o) / d;
                    if (t0 > t1) { float t = t0; t0 = t1; t1 = t; }
                    if (t0 > enter) { enter = t0; axis = i; }
                    exit = Mathf.Min(exit, t1);
                }
                if (axis < 0 || enter > exit || enter > nearest) continue;
                nearest = enter;
                Vector3 normal = Vector3.zero;
                normal[axis] = ray.direction[axis] > 0f ? -1f : 1f;
                hitInfo = new RaycastHit { point = ray.GetPoint(enter), normal = normal, distance = enter, collider = c };
            }
            return hitInfo.collider != null;
        }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) { hitInfo = default; return false; }
        public static Collider[] OverlapSphere(Vector3 position, float radius) => Array.Empty<Collider>();
    }

    public struct LayerMask
    {
        int m_Mask;
        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

        // Unity's built-in layers at their indices, then every layer name src/ passes, most used first. Unity has 32
        // layers; the names past index 31 get their own numbers all the same so that they stay distinct.
        static readonly string[] Names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "NoShowObj", "Water", "UI", "Player", "LAYERXXYZ", "Runtime",
            "ZhengTrigger", "lab_node", "Desktop", "Sel", "Selected", "default", "Hand", "Wall", "ColliderRigidbody",
            "LabObject", "ONGround", "Temporary", "Touched", "pickup", "rongqi", "test_HideInvisable",
            "BeforeSettingLayer", "Chemical", "Floor", "GrabLayer", "Haptic", "Hide", "I", "IgnoreRaycast3", "Jia",
            "Lab3D_Can_Swap", "LabObj_Drag", "LabSelected", "LinkBoxA", "MouseDragAble", "MouseGrab", "MouseOn",
            "MoveObj", "OBJ", "PartMar", "Pip", "Scene", "UIMenu", "VRIgnoreObsWP", "VarPart", "grabIgnore",
            "guiTypeInvisibleLab3D", "mCreate", "mouseCtrl", "nouse", "wu_hidden", "3Object", "Card",
            "DesktopMouseFilter", "Dish", "Drag3D", "DragObj", "Duang_Over", "Element", "GarbageBin", "Ghost",
            "Ground", "GuanChonggeShuChu", "HideInWorldLight", "HoldingLeft", "JiaoTou_Tui", "LDrag", "L_Card",
            "PeacefulObject", "PhysicsItem", "PropertyLiquid", "TempLayer", "UnHaptic/UnGrasHand", "handle",
            "moveobject", "obj_8", "player1", "support", "unUse", "xxxGrabTuoZhua", "物体保持静止", "不清理碰撞池", "AloneUI",
            "Beyond", "BlackBoard", "CanNotFuWei", "CanNotLink", "CanTouch", "DesktopAppLayer", "Dynamics",
            "EditControl", "ExternAnim", "GRAB", "Gem", "HandTouch", "HotLayer", "IgnorePick", "InCartWhenDrag",
            "InHand", "LabObjectChoice", "LabObjectLayer", "Lab刚体", "LinkToObj", "Liquid", "Object", "OnGround",
            "Outline", "Pipeline", "R_Card", "SFX_bizonghuaxue", "TCMove", "TCShuiJi", "TooltipEvent", "Trigger",
            "Wrap", "ZD1_UITouchLab", "cT", "mouse", "İzinsiz", "交互对象层", "交互层", "1", "BeRead", "Beaker", "CHADGO",
            "CanMoveObject", "ChemLabObjHeld", "Drag", "DragObjectInHandObject", "Drop", "DropObj", "ET_Freeze",
            "FallingOui", "Grabbable", "HandPick", "HiddenLabObject", "InsGrpb", "Interactable", "LAYERJHLD", "LLight",
            "L_Camera", "Lab3DNoCollider", "LabClone", "LabTools", "Layer_ShowInside", "LinkByCollider", "LinkLab",
            "LyingMode", "MYOutLineLayer", "Mask", "MiaoDian", "MouseInteract", "N_TCBox", "NoRayObj", "OTHER_LAYER",
            "Obj", "ObjTouchSmall", "PhysicsLayer", "PickUp", "Pro", "RB-Held", "Rigidbody2D", "RongQi", "TCBoxA",
            "TCBoxSC", "TCP", "TPM_Desk_Down_Part_1_Horizontal_1", "Telekinsis", "Tilt", "TooFarToReach", "UsedByRay",
            "UsedByRayChild", "cameraView", "center", "engage", "garvetec_hitSG", "lab_node_invalide",
            "objFreeSelected", "unreadable_layer", "内部零件", "646", "ActiveObject", "Block", "CH_label_RongQi",
            "C_DrayObject", "CantInteract", "CastShadow", "ChemCollider", "CtrOBJ", "DefaultCamp", "DefaultObj",
            "DrawingBoard", "End", "ForbiddenLayer", "Grab", "HuiRongQi", "IemGrabObj", "InstanceObjTri_1",
            "JiaoTou_Down", "JiaoTou_No", "LAYER_NAME", "LabBasePlane", "LabDesktop", "LabRongQi", "LayerName",
            "Map_Items", "Move", "Physical Bench", "Physics", "ProObj_TableArm_S", "RenderL_Card", "RenderR_Card",
            "RongQiLayer", "Shuiniu", "Transparent_2", "UIArea", "UNREADABLE_LAYER", "VRMouse", "XiaoCai", "YaoShao",
            "_WrapDaoGuan", "arModel", "high", "jiaoBan", "kp", "labShiWuChu", "labTouMing", "mutiaoZMG_123_BoLiPing",
            "tcPortable", "tongAllObjIgnoreLayer", "tongAllObjNormalLayer", "zuoye", "川金属口防碰撞",
        };
        static readonly Dictionary<string, int> Indices = BuildIndices();
        static Dictionary<string, int> BuildIndices()
        {
            var d = new Dictionary<string, int>(StringComparer.Ordinal);
            for (int i = 0; i < Names.Length; i++) if (Names[i].Length > 0) d[Names[i]] = i;
            return d;
        }
        // The project's layer table doesn't ship: a name not above gets the next index on first use.
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            // Unity returns -1 for a name missing from the project's layers; here any non-empty
            // name gets an index, the first unknown one getting Names.Length.
            if (!Indices.TryGetValue(layerName, out int i)) Indices[layerName] = i = s_Next++;
            return i;
        }
        static int s_Next = Names.Length;
    }
}
