/*
 * Holds the shared static state of a VR controller interaction: button and touchpad flags,
 * controller pose, the objects under the hand or ray, and helper routines that act on them. Hand
 * trigger callbacks record the object the hand touches, reduced to a tagged ancestor by
 * CheckParent. PassChose records a ray-picked object as UseObj and pins the HitPos marker to it.
 * CtrOBJ then moves or rotates UseObj on each call from TouchInt or Move_State, measured between
 * VRcontroller_pos and HitPos, so HitPos must be assigned before either of those two methods runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class ShowLine : MonoBehaviour
{
    /* Action Setting Start */
    public static int ProModel;
    public static int HandState;

    public static int MoveState;

    public static int QJXState;

    public static bool isFirstMove = true;

    public static bool isTriggerPressed;
    public static bool isAxisPressed;
    public static bool isAxisTouch;
    public static bool isApplication;
    public static bool TriggerPressedThisFrame;
    public static bool TriggerReleasedThisFrame;
    public static bool AxisPressedThisFrame;
    public static bool AxisReleasedThisFrame;
    public static bool Btn2Pressed;
    public static bool Btn2PressThisFrame;
    public static bool Btn2ReleaseThisFrame;
    public static bool Btn3Pressed;
    public static bool Btn3PressThisFrame;
    public static bool Btn3ReleaseThisFrame;


    public static GameObject NormalTr;

    public static GameObject ObjInHandforTrigger;
    public static GameObject ObjInHandforRay;
    public static GameObject ShotObj;
    public static GameObject lastUseObj;
    public static GameObject UseObj;
    public static GameObject ObjInSelecting;
    public static GameObject HandRay;
    /// <summary>
    /// Marker placed at the ray hit; once PassChose parents it to UseObj it travels with that
    /// object, which is what lets CtrOBJ measure the current gap to the controller.
    /// </summary>
    public static GameObject HitPos;
    public static GameObject HitParnet;
    public static int ChildIndex;
    public static int TriggerByVR;
    public static int SoftState;

    public static GameObject VRKeyBoard;
    public static Transform KeyBoardTra;

    public static Vector3 VRcontroller_pos;
    public static Vector3 VRcontroller_Lastpos;
    public static Vector3 VRcontroller_dir;
    public static Quaternion VRcontroller_rot;
    public static GameObject RayOrigin;
    public static GameObject VRcontroller_obj;
    public static string VRcontroller_name;
    public static GameObject Obj_trigger;
    public static GameObject Obj_trackpad;
    public static GameObject Obj_button;
    public static GameObject VR_Head;

    public static bool IsRocker;
    public static Vector2 TouchPos = new Vector2();
    /// <summary>
    /// Touchpad zone read by CtrOBJ while isAxisTouch is set: 4 and 2 rotate, 3 pulls toward the
    /// controller, 1 pushes away; other values do nothing.
    /// </summary>
    public static int TouchInt;
    public static float Touch_angel;
    public static float Touch_dif_angel;
    public static int Sliding_Dir;
    /// <summary>
    /// Fallback motion mode for CtrOBJ when the touchpad is not touched: 1 pulls, 2 pushes, and any
    /// other value is reset to 0.
    /// </summary>
    public static int Move_State;
    public static float Move_Angle;
    public static Vector3 Move_Dir;
    /* Action Setting End */

    /* hit or using obj setting Start */
    public static float fTimeTriggleExit;
    /// <summary>
    /// Ancestor resolved on trigger enter, reused by HandStayObj so the hierarchy is not walked
    /// again on every stay event.
    /// </summary>
    public static GameObject TriggerObjStay;
    public static bool UsedByRay;
    public static bool UsedByTrigger;
    public static bool IsResUse;
    public static bool IsTriggerStay;
    public static bool IsTriggerEnter;
    public static bool IsTriggerExit;
    public static Vector3 relativeVector3;
    public static Vector3 RayCastPoint;
    public static Vector3 oldPositionUsedByMove;
    /* hit or using obj setting End */

    public static int CtrModel;
    public static Quaternion viewRot;
    public static int ViewScale = 1;
    public static Vector3 viewpos;
    public static Vector3 viewrot;
    public static Vector3 initCameraPos_Space;

    //分子模型样式
    public const string QIU = "QIU";
    public const string BILI = "BILI";
    public const string BANGZHUANG = "BANGZHUANG";

    public static bool IsVRUI;
    public static bool IsShowUIPoint;
    public static bool IsShowUILine = true;

    public static bool IsCreating;
    public static GameObject isCreatingObj;

    public static GameObject UIHit_Sign;
    public static GameObject UIHitObj;
    public static Vector3 UIPoint;

    public static bool Droping;
    public static Vector3 Drop_point;

    public static bool DeBugging;
    /// <summary>
    /// Carries the CheckParent result through its recursion; the recursive call's return value is
    /// ignored and this field holds the answer.
    /// </summary>
    public static GameObject JL;
    /// <summary>
    /// Distance limit for the touchpad push in CtrOBJ; pulling has no limit.
    /// </summary>
    static float ObjMaxDis = 2.5f;
    public static InputField InstanceInputField;
    public static bool PassCheckUsing;

    //Using Obj Top-most 

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static GameObject CheckParent(Transform obj)
    {
        // Climbs from obj toward the root and stops at the first ancestor tagged "transformer". If
        // it reaches a root without finding one, the result is the root when the root is tagged
        // "IEMUI", otherwise null. Example: a collider C under A tagged "transformer" sets JL to
        // A, recurses into A, matches, and returns A.
        if (obj.tag == "transformer")
        {
            JL = obj.gameObject;
        }
        else if (obj.parent != null)
        {
            JL = obj.parent.gameObject;
            CheckParent(obj.parent);
        }
        else if (obj.tag != "IEMUI")
            JL = null;
        else
            JL = obj.gameObject;

        return JL;
    }

    /// <summary>
    /// Selects a ray-picked object: HitPos is moved to the world hit point first and then parented,
    /// because the Transform.parent setter keeps the world position, so the marker stays on the hit
    /// spot in the object's local space. Both useobj and HitPos must be non-null.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void PassChose(GameObject useobj, Vector3 hitpos)
    {
        UseObj = useobj;

        HitPos.transform.position = hitpos;

        HitPos.transform.parent = useobj.transform;

        UsedByRay = true;

        IsVRUI = false;

        PassCheckUsing = true;
    }

    /// <summary>
    /// With i == 1, sets obj's layer from its tag and recurses only into children tagged "IEMUI" or
    /// "transformer"; untagged children and their whole subtrees are left untouched. Any other i
    /// handles only "IEMUI" nodes and gives them "UsedByRayChild".
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void CheckChild(GameObject obj, int i = 1)
    {
        if (i == 1)
        {
            if (obj.tag == "IEMUI")
                obj.layer = LayerMask.NameToLayer("UsedByRay");
            else if (obj.tag == "transformer")
                obj.layer = LayerMask.NameToLayer("Pro");

            foreach (Transform child in obj.transform)
            {
                if (child.gameObject.tag == "IEMUI")
                {
                    child.gameObject.layer = LayerMask.NameToLayer("UsedByRay");
                    CheckChild(child.gameObject, 1);
                }
                else if (child.gameObject.tag == "transformer")
                {
                    child.gameObject.layer = LayerMask.NameToLayer("Pro");
                    CheckChild(child.gameObject, 1);
                }
            }

        }
        else
        {
            if (obj.tag == "IEMUI")
                obj.layer = LayerMask.NameToLayer("UsedByRayChild");

            foreach (Transform child in obj.transform)
            {
                if (child.gameObject.tag == "IEMUI")
                {
                    child.gameObject.layer = LayerMask.NameToLayer("UsedByRayChild");
                    CheckChild(child.gameObject, 2);
                }
            }
        }

    }

    /// <summary>
    /// Returns the angle from a to b, measured counterclockwise, in the range (0, 360]. The Vector2
    /// arguments widen to Vector3 with z = 0, so cross.z equals a.x*b.y − a.y*b.x. Example:
    /// a=(1,0), b=(0,1) gives 90, b=(0,−1) gives 270, and b=(2,0) gives 360 because Vector2.Angle
    /// never returns 360.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static float Angle(Vector2 a, Vector2 b)
    {
        Vector3 cross = Vector3.Cross(a, b);
        float angle = Vector2.Angle(a, b);
        return cross.z > 0.0 ? angle : (360 - angle == 0.0f ? 0 : 360 - angle);
    }
    //Main CTR API

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void CtrOBJ()
    {
        // Touch input takes priority over Move_State. Rotation is a fixed 2 degrees per call, so
        // its speed follows the frame rate.
        if (UseObj == null)
            return;


        if (isAxisTouch)
        {

            if (TouchInt == 4)
            {

                UseObj.transform.RotateAround(UseObj.transform.position, Vector3.up, 2);
            }
            else if (TouchInt == 3)
            {

                // The pull is scaled by the current controller–HitPos gap, and HitPos moves with
                // the object, so each step shrinks; at 5 × deltaTime with deltaTime 0.02 the
                // object closes 10% of the gap per frame.
                UseObj.transform.position += (VRcontroller_pos - HitPos.transform.position) * Time.deltaTime * 5;
            }
            else if (TouchInt == 1)
            {
                // A push is applied only while the object is closer than ObjMaxDis (2.5) to the
                // controller.
                if (Vector3.Distance(UseObj.transform.position, VRcontroller_pos) < ObjMaxDis)
                    UseObj.transform.position += (HitPos.transform.position - VRcontroller_pos) * Time.deltaTime * 5;
            }
            else if (TouchInt == 2)
            {

                UseObj.transform.RotateAround(UseObj.transform.position, Vector3.up, -2);
            }

        }
        else if (Move_State == 1)
        {

            // Same pull as touch zone 3 but at factor 2, so about 4% of the gap per frame at
            // deltaTime 0.02.
            UseObj.transform.position += (VRcontroller_pos - HitPos.transform.position) * Time.deltaTime * 2;

        }
        else if (Move_State == 2)
        {
            // The push grows with the gap and has no ObjMaxDis check, unlike touch zone 1.
            UseObj.transform.position += (HitPos.transform.position - VRcontroller_pos) * Time.deltaTime * 2;
        }
        else
        {
            Move_State = 0;
        }






    }

    //get Nearest intersection (point)

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static Vector3 Plane_Line_Point(Vector3 planeVector, Vector3 planePoint, Vector3 lineVector, Vector3 linePoint)
    {
        // Solves N·(L + t·d − P0) = 0 for t, giving t = N·(P0 − L) / (N·d), then returns L + t·d.
        // Example: normal (0,1,0) through the origin, line through (0,5,0) with direction
        // (0,−1,0): t = (−5)/(−1) = 5, so the result is (0,0,0). If d is parallel to the plane the
        // divisor is 0, and float division yields infinite or NaN components.
        float[] intersection = new float[3];

        //平面的三个系数
        float A = planeVector.x;
        float B = planeVector.y;
        float C = planeVector.z;

        //平面上的一点
        float x1 = planePoint.x;
        float y1 = planePoint.y;
        float z1 = planePoint.z;

        //直线方向矢量
        float m = lineVector.x;
        float n = lineVector.y;
        float p = lineVector.z;

        //直线上一点
        float x2 = linePoint.x;
        float y2 = linePoint.y;
        float z2 = linePoint.z;

        float t = ((x1 - x2) * A + (y1 - y2) * B + (z1 - z2) * C) / (m * A + n * B + p * C);

        intersection[0] = x2 + m * t;
        intersection[1] = y2 + n * t;
        intersection[2] = z2 + p * t;

        return new Vector3(intersection[0], intersection[1], intersection[2]);
    }

    /* Using Obj API START */
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void HandEnterObj(Collider other)
    {
        // Only "IEMUI" or "transformer" colliders set the hand target, and CheckParent may return
        // null for them. Colliders on the Trigger, TooltipEvent or AloneUI layers return before
        // the timestamp. Any other collider not named "Area_Jel" updates fTimeTriggleExit.
        if (other.tag == "IEMUI" || other.tag == "transformer")
        {
            ObjInHandforTrigger = CheckParent(other.gameObject.transform);

            TriggerObjStay = ObjInHandforTrigger;
        }

        if (other.transform.gameObject.layer == LayerMask.NameToLayer("Trigger"))
        {
            return;
        }

        if (other.transform.gameObject.layer == LayerMask.NameToLayer("TooltipEvent"))
        {
            return;
        }

        if (other.transform.gameObject.layer == LayerMask.NameToLayer("AloneUI"))
        {
            return;
        }

        if (other.transform.gameObject.name != "Area_Jel")
        {
            fTimeTriggleExit = Time.time;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void HandStayObj(Collider other)
    {
        if (other.tag == "IEMUI" || other.tag == "transformer")
        {
            // Restores the target cached on enter, in case an exit from another tagged collider
            // cleared it while the hand is still inside this one.
            ObjInHandforTrigger = TriggerObjStay;
        }

        if (other.transform.gameObject.layer == LayerMask.NameToLayer("Trigger"))
        {
            return;
        }

        if (other.transform.gameObject.layer == LayerMask.NameToLayer("TooltipEvent"))
        {
            return;
        }

        if (other.transform.gameObject.layer == LayerMask.NameToLayer("AloneUI"))
        {
            return;
        }


        if (other.transform.gameObject.name != "Area_Jel")
        {
            fTimeTriggleExit = Time.time;
        }

    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void HandExitObj(Collider other)
    {
        if (other.tag == "IEMUI" || other.tag == "transformer")
        {
            // Clears the hand target on any tagged exit, even while another tagged collider is
            // still being touched. TriggerObjStay is kept, so the next stay event restores it.
            ObjInHandforTrigger = null;
        }

        if (other.transform.gameObject.layer == LayerMask.NameToLayer("Trigger"))
        {
            return;
        }

        if (other.transform.gameObject.layer == LayerMask.NameToLayer("TooltipEvent"))
        {
            return;
        }

        if (other.transform.gameObject.layer == LayerMask.NameToLayer("AloneUI"))
        {
            return;
        }

        if (other.transform.gameObject.name != "Area_Jel")
        {
            fTimeTriggleExit = Time.time;
        }

    }
    /* Using Obj API END */
}
