/*
 * Turns SteamVR controller input into pointing, grabbing, object placement and locomotion, keeping
 * its state in shared members of ShowLine and Lab3D across frames. Each Update first calls
 * PlayerInputTest, which refreshes the controller pose and the one-frame press and release flags.
 * Update then handles exactly one mode for the frame: the keyboard overlay, debug height
 * adjustment, creation placement, arc teleport or nudging, UI pointing, or holding and selecting
 * objects. Selection is made in ChooseUse through RayCastObj and the trigger-volume callbacks.
 * Once ShowLine.UseObj is set, CtrUse moves it each frame, and ReleasedUse restores its parent and
 * clears the grab state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using Valve.VR;

public partial class JD_VR_Ctr : MonoBehaviour
{

	/// <summary>
	/// Found by name in Update when unassigned. MoveGameObjectByVROperator reparents and turns it
	/// to serve as the constraint plane for constrained moves.
	/// </summary>
	public GameObject TCControlPlane;
    /// <summary>
    /// Set by ChooseUse when the grabbed object's lab entry has a "TCPlane" link. It makes CtrUse
    /// move the object through MoveGameObjectByVROperator, and ReleasedUse clears it.
    /// </summary>
    public bool isHasTCBoxA;
    /// <summary>
    /// VR 摇杆菜单
    /// </summary>

    public GameObject VRCanvasPos;
    /// <summary>
    /// Start replaces any inspector value with GameObject.Find("BezierSeg"), which is null when the
    /// scene has no such object.
    /// </summary>
    public GameObject VRCanvas;

    /// <summary>
    /// Supplies the controller pose read every frame in PlayerInputTest, and the start point and
    /// forward direction of the teleport arc.
    /// </summary>
    public GameObject HandModel;
    /// <summary>
    /// Colours written to handMater: colorStay while the ray rests on a selectable object or UI,
    /// colorExit when it points at nothing.
    /// </summary>
    private Color colorExit, colorStay;
    //射线指示器
    public GameObject RayOrigin;
    //点指示器
    public GameObject BiaoDian;
    /// <summary>
    /// Last ray hit, filled by RayCastObj and read by ChooseUse on the same frame for the grab
    /// point. RayCastObj can also return early and leave the previous hit in place.
    /// </summary>
    private RaycastHit hit;
    //画线
    private LineRenderer _stylusLine;
    /// <summary>
    /// Per-instance copy of the "LineMater" resource, so colour changes do not touch the loaded
    /// asset. The arc segments share it, so arc colours also tint the stylus line.
    /// </summary>
    private Material handMater;

    //摇杆键盘
    public GameObject MessageText;
    /// <summary>
    /// Filled from MessageText's parent in Update when empty.
    /// </summary>
    public Transform maskVR;
  
    //控制移动
    private float fTranslateSpeed, fTranslateSpeedOld;
    //抓取时物体在手柄下的局部位置
    private Vector3 localPosition;
    //初始位置
    private Vector3 pos0;
    /// <summary>
    /// Last touch sector (1 to 4) recorded while nudging. Update uses it together with
    /// fTranslateSpeedOld to keep sliding in that direction after the pad is released.
    /// </summary>
    private int iTouChIntOld;
   

    #region Line_Script_Variable
    //线的父物体
    public GameObject Line_Parent;
    /// <summary>
    /// Layers the teleport arc's segment linecasts can land on.
    /// </summary>
    public LayerMask HitLayer;
    /// <summary>
    /// Extra time gap between consecutive arc segments. At 0 the segments join end to end.
    /// </summary>
    [Range(0f, 1f)] private float segmentBreak = 0f;
    //初始速度
    [Range(0f, 10f)] private float startVelocity = 6f;
    //时间
    private float currentTime = 0;
    /// <summary>
    /// Scroll offset that shifts every segment's start time so the arc appears to flow. It wraps
    /// back to 0 in DrawArc.
    /// </summary>
    private float currentTimeOffset = 0f;
    /// <summary>
    /// Flight time at which the arc meets HitLayer, or float.MaxValue when it meets nothing within
    /// arcDuration.
    /// </summary>
    private float hitTime = 0;
    //总时间
    private float arcDuration = 3f;
    //初始速度向量
    private Vector3 arcSpeed;

    //时间偏移
    private float arcTimeOffset = 0f;
    //是否使用重力
    private bool IsUseGravity = true;
    //段数
    private int segmentCount = 60;
    //存储所有的segment
    private List<LineRenderer> LineRendererList;
    /// <summary>
    /// Hit result of the latest GetHitTime call.
    /// </summary>
    private RaycastHit hitInfo;
    //是否能够移动点
    bool _canMove;

    public float LMD;

    /// <summary>
    /// Read as the touchpad press: it drives isAxisPressed and its one-frame edges, and resets
    /// TouchInt when released.
    /// </summary>
    public SteamVR_Action_Boolean hapticAction;
    /// <summary>
    /// Trigger action: its press and release set the trigger flags and Lab3D.mouseState.
    /// </summary>
    public SteamVR_Action_Boolean uiInteractAction;  //UI 事件
    public SteamVR_Action_Vector2 touchPos;
    public SteamVR_Action_Boolean touch;
    public SteamVR_Action_Boolean menu;
    public SteamVR_Input_Sources handType;


    /// <summary>
    /// Touch angle from the previous frame. Its difference from the current angle gives the slide
    /// direction, and it is reset to 0 when the touch ends.
    /// </summary>
    private float LastFrameAngle, _moveAngle;
    #endregion



    #region 头盔更换
    /// <summary>
    /// Assigned from OpenVR.System in VRStart. GetStringProperty needs it, so the tracking-system
    /// name can only be read after VRStart.
    /// </summary>
    public CVRSystem hmd;
    /// <summary>
    /// World height treated as the floor by the debug height display and the root height
    /// correction.
    /// </summary>
    public float Ground_Height = 0.3f;
    /// <summary>
    /// Head height above Ground_Height, adjusted while debugging.
    /// </summary>
    private float view_h;  //摄像机到地面的高度
    public GameObject HeadCamer;
    #endregion

    //提示UI文本
    public GameObject Tips;
    /// <summary>
    /// Child 1 of Tips, showing the height value as text.
    /// </summary>
    TextMesh _tip_text;
    /// <summary>
    /// Child 0 of Tips, scaled on y to draw the height as a bar.
    /// </summary>
    Transform _tip_view;

    //调试
    double _decisionInDebugTime = 0;

    /// <summary>
    /// Runs before any Start. It resets the trigger and UI flags and registers a controller object
    /// and a ray origin, so ShowLine never sees them null. Without a HandModel, an empty object
    /// with the shared controller name stands in. The ray origin defaults to that controller
    /// object.
    /// </summary>
    void Awake() {
        ShowLine.TriggerPressedThisFrame = false;
        ShowLine.IsVRUI = false;
        if (HandModel != null)
        {
            ShowLine.VRcontroller_obj = HandModel;
            HandModel.name = ShowLine.VRcontroller_name;
        }
        else { ShowLine.VRcontroller_obj = new GameObject(ShowLine.VRcontroller_name); }
        if (RayOrigin == null) { RayOrigin = ShowLine.VRcontroller_obj; }
        ShowLine.RayOrigin = RayOrigin;

    }
    /// <summary>
    /// Setup order matters: the material must exist before CreateArc hands it to every arc segment,
    /// and VRStart then reads the headset type and binds the controller.
    /// </summary>
    void Start()
    {

        VRCanvas = GameObject.Find("BezierSeg");
        if (BiaoDian != null) BiaoDian.SetActive(false);
        // Two-point pointer line. Update rewrites both ends each frame, and collapsing both onto
        // the ray origin hides it.
        _stylusLine = gameObject.AddComponent<LineRenderer>();
        _stylusLine.startWidth = 0.003f;
        _stylusLine.endWidth = 0.001f;
        Material mmdd;
        _stylusLine.material = mmdd = (Material)Instantiate(Resources.Load("LineMater"));
        handMater = mmdd;
        // The keyboard anchor is shared only when a canvas position is assigned.
        if (VRCanvasPos) ShowLine.KeyBoardTra = VRCanvasPos.transform;

        CreateArc();
        VRStart();
    }


    /// <summary>
    /// Processing order each frame: lazy lookups, the keyboard overlay, then input, debug mode,
    /// creation, release, locomotion, UI pointing, and finally holding or selecting. Each of the
    /// early returns ends the frame's work at that stage.
    /// </summary>
    void Update()
    {
        // Prefers an object named "PenPosiJD" and otherwise falls back to "JD_TCPlane". It keeps
        // searching every frame while neither exists.
        if (TCControlPlane == null)
        {
            if (GameObject.Find("PenPosiJD"))
            {
                TCControlPlane = GameObject.Find("PenPosiJD");
            }
            else TCControlPlane = GameObject.Find("JD_TCPlane");
        }

        // Marker for the ray hit point. It is created on demand and parented to a grabbed object
        // during ray grabs.
        if (ShowLine.HitPos == null) ShowLine.HitPos = new GameObject("HitPos");

        //摇杆键盘
        if (MessageText != null)
        {
            if (!maskVR) maskVR = MessageText.transform.parent;
            // SoftState 1 or 2 shows the keyboard text, collapses the pointer line and skips
            // everything else, including reading controller input.
            if (ShowLine.SoftState == 1 || ShowLine.SoftState == 2)
            {
                if (!MessageText.activeSelf) MessageText.SetActive(true);
                _stylusLine.SetPosition(0, ShowLine.RayOrigin.transform.position);
                _stylusLine.SetPosition(1, ShowLine.RayOrigin.transform.position);
                return;
            }
            if (ShowLine.SoftState == 0 && MessageText.activeSelf) MessageText.SetActive(false);
        }

        // Must run before the rest of Update, since it sets the controller pose and resets the
        // one-frame trigger and pad flags that the following steps test.
        PlayerInputTest();
        _stylusLine.SetPosition(0, ShowLine.RayOrigin.transform.position);
        // In debug mode only the height adjustment done inside PlayerInputTest runs, and the
        // pointer is hidden.
        if (ShowLine.DeBugging)
        {
            _stylusLine.SetPosition(1, ShowLine.RayOrigin.transform.position);
            return;
        }

        if (ShowLine.IsCreating)
        {
            VRCreatOBJ(ShowLine.QJXState);
        }
        // Release happens on the trigger's release frame, or whenever IsResUse asks for one.
        if (ShowLine.TriggerReleasedThisFrame || ShowLine.IsResUse) { ReleasedUse(); }

        //移动
        if (ShowLine.Droping)
        {
            _stylusLine.SetPosition(1, ShowLine.RayOrigin.transform.position);
            PlayerMove(ShowLine.MoveState);
            return;
        }

        // Pointing at UI hides the hit marker and clears the ray target and selection, so no scene
        // object can be picked through a panel.
        if (ShowLine.IsVRUI)
        {
            if (ShowLine.IsShowUILine) _stylusLine.SetPosition(1, ShowLine.UIPoint);
            else _stylusLine.SetPosition(1, ShowLine.RayOrigin.transform.position);
            handMater.color = colorStay;
            ShowLine.ShotObj = null;
            ShowLine.ObjInSelecting = null;
            if (ShowLine.HitPos.activeSelf) ShowLine.HitPos.SetActive(false);
            return;
        }

        // Rebuilds the previous-object reference from the stored name, for example after that
        // object was recreated.
        if (ShowLine.lastUseObj == null && Lab3D.lastSelectedGmeObjName != "")
        {
            ShowLine.lastUseObj = GameObject.Find(Lab3D.lastSelectedGmeObjName);
        }

        if (ShowLine.UseObj != null)
        {
            CtrUse();
        }
        else
        {
            ChooseUse();
            // With IsRocker, set for "lighthouse" systems in VRStart, simply touching a sector
            // starts movement. Otherwise the pad must be pressed. A MoveState of -1 blocks both.
            if (ShowLine.IsRocker)
            {
                if (ShowLine.MoveState != -1 && ShowLine.TouchInt != 0) ShowLine.Droping = true;
            }
            else
            {
                if (ShowLine.MoveState != -1 && ShowLine.isAxisPressed) ShowLine.Droping = true;
            }
        }

        if (!ShowLine.HitPos.activeSelf) ShowLine.HitPos.SetActive(true);
        // Lastpos is stored at the end so the next frame's grab movement sees a one-frame
        // controller delta. Frames that returned earlier skip this, so Lastpos then keeps an older
        // pose.
        ShowLine.VRcontroller_Lastpos = ShowLine.VRcontroller_pos;

        //松开后按原方向减速滑行
        if (ShowLine.isAxisPressed || fTranslateSpeedOld == 0 || iTouChIntOld == 0) return;
        fTranslateSpeedOld *= 0.9f;
        if (iTouChIntOld == 1)
        {
            base.transform.root.Translate(ShowLine.VRcontroller_dir * fTranslateSpeedOld);
        }
        else if (iTouChIntOld == 2)
        {
            base.transform.root.Translate(-ShowLine.VRcontroller_dir * fTranslateSpeedOld);
        }
        else if (iTouChIntOld == 3)
        {
            base.transform.root.Translate(-ShowLine.VRcontroller_obj.transform.right * fTranslateSpeedOld);
        }
        else if (iTouChIntOld == 4)
        {
            base.transform.root.Translate(ShowLine.VRcontroller_obj.transform.right * fTranslateSpeedOld);
        }
        if (fTranslateSpeedOld < 0.0003f) { fTranslateSpeedOld = 0; }
    }
    void LateUpdate()
    {
        // LateUpdate runs after every Update, so a held object ends each frame on the Default
        // layer whatever layer was set on it during the frame.
        if (ShowLine.UseObj != null)
        {
            ShowLine.UseObj.layer = LayerMask.NameToLayer("Default");
        }
    }


    /// <summary>
    /// 创建物体
    /// </summary>
    void VRCreatOBJ(int i)
    {
        // Places the object in ShowLine.isCreatingObj, with its rotation reset every frame. Mode 1
        // follows the LabBasePlane surface under the ray, and mode 2 uses
        // ShowLine.Plane_Line_Point. Releasing the trigger or the pad finishes placement.
        int layerMask;

        LabObject labObject;
        if (ShowLine.isCreatingObj != null) ShowLine.isCreatingObj.transform.rotation = Quaternion.identity;
        switch (i)
        {
            case 1:
                Ray ray = new Ray(ShowLine.RayOrigin.transform.position, ShowLine.VRcontroller_dir);
                // Only LabBasePlane colliders within 10 units count, so the object stays where it
                // was while the ray misses the base plane.
                layerMask = 1 << LayerMask.NameToLayer("LabBasePlane");
                if (Physics.Raycast(ray, out RaycastHit hit, 10, layerMask))
                {
                    ShowLine.isCreatingObj.transform.position = hit.point;
                }
                if (ShowLine.TriggerReleasedThisFrame || ShowLine.AxisReleasedThisFrame)
                {
                    ShowLine.IsCreating = false;
                    ShowLine.HitPos.transform.SetParent(null);
                    // On release, the object is kept if the ray still meets the base plane.
                    // Otherwise the lab object named by lastSelectedGmeObjName is deleted.
                    if (Physics.Raycast(ray, out hit, 10, layerMask))
                    {
                        Destroy(ShowLine.isCreatingObj.GetComponent<VRGameObject>());
                        ShowLine.isCreatingObj.transform.position = hit.point;
                    }
                    else
                    {
                        labObject = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);
                        if (labObject == null) { print("创建物体时，参考物体为空，复制失败"); }
                        else Lab3D.DeleteLabObject(labObject.gmeObj.name);
                    }
                    // Clears any grab state left from before creation started.
                    ReleasedUse();
                }
                break;
            case 2:
                // Arguments are the vector (0,0,1), the origin, and the controller ray's direction
                // and position. The result is used directly as the new position.
                Vector3 hitPoint = ShowLine.Plane_Line_Point(new Vector3(0, 0, 1), Vector3.zero, ShowLine.VRcontroller_dir, ShowLine.VRcontroller_pos);
                ShowLine.isCreatingObj.transform.position = hitPoint;
                if (ShowLine.TriggerReleasedThisFrame || ShowLine.AxisReleasedThisFrame)
                {
                    Destroy(ShowLine.isCreatingObj.GetComponent<VRGameObject>());
                    ShowLine.IsCreating = false;
                    ShowLine.HitPos.transform.SetParent(null);
                    ReleasedUse();
                }
                break;

        }




    }

    /// <summary>
    /// 释放物体
    /// </summary>
    void ReleasedUse()
    {
        // The request flag is cleared first, so a requested release is consumed even when nothing
        // is held.
        ShowLine.IsResUse = false;
        if (ShowLine.UseObj == null) return;

        // Held objects with a VRGameObject, or any parented object without a TCControler, are
        // detached from the controller. Constraint-driven objects that were never reparented are
        // left where they are.
        if (ShowLine.UseObj.GetComponent<VRGameObject>() != null
            || (ShowLine.UseObj.GetComponent<TCControler>() == null && ShowLine.UseObj.transform.parent != null))
        {
            //脱离手柄，放回原来的父物体
            ShowLine.UseObj.transform.parent = null;
            // Unity moves only root objects between scenes, which is why the parent is cleared
            // first.
            SceneManager.MoveGameObjectToScene(ShowLine.UseObj, SceneManager.GetActiveScene());
            Vector3 position = ShowLine.UseObj.transform.position;
            if (ShowLine.HitParnet != null)
            {
                ShowLine.UseObj.transform.parent = ShowLine.HitParnet.transform;
                // Puts the object back under the parent and sibling slot recorded at grab time,
                // and marks that parent CHADGO so RayCastObj tries it right after CtrOBJ hits.
                ShowLine.UseObj.transform.SetSiblingIndex(ShowLine.ChildIndex);
                ShowLine.HitParnet.layer = LayerMask.NameToLayer("CHADGO");
            }
            else
            {
                ShowLine.UseObj.transform.parent = null;
            }
            ShowLine.UseObj.transform.position = position;
        }

        ShowLine.lastUseObj = ShowLine.UseObj;
        // Stores the root's name, which the lab object lookups use to find the last selection
        // again.
        Lab3D.lastSelectedGmeObjName = ShowLine.lastUseObj.transform.root.name;
        Lab3D.isMouseSelected = false;
        ShowLine.UseObj = null;
        ShowLine.HitParnet = null;
        ShowLine.ObjInHandforTrigger = null;
        ShowLine.HitPos.transform.SetParent(null);
        ShowLine.UsedByTrigger = false;
        ShowLine.UsedByRay = false;
        isHasTCBoxA = false;
    }

    /// <summary>
    /// 移动摄像头
    /// </summary>
    void PlayerMove(int i)
    {
        // Case 0 draws the arc and teleports when the gesture ends. Case 1 pushes the rig along a
        // touch sector with a speed that builds up. Any other state does nothing.
        switch (i)
        {
            case 0:
                {
                    //按弧线传送
                    DrawArc();
                    // The arc keeps updating while the pad is held in a sector. The jump happens
                    // on the pad's release frame, or once TouchInt drops to 0.
                    if (!ShowLine.AxisReleasedThisFrame && ShowLine.TouchInt != 0) break;
                    if (_canMove)
                    {
                        // Subtracts only the head's horizontal offset, so the head, not the rig
                        // centre, lands above Drop_point. For example, with Drop_point (2,0.1,3),
                        // head local (0.3,1.6,-0.2) and an unrotated, unscaled rig, the root goes
                        // to (1.7,0.1,3.2).
                        base.gameObject.transform.root.position = ShowLine.Drop_point - ShowLine.VR_Head.transform.localPosition + (new Vector3(0, ShowLine.VR_Head.transform.localPosition.y, 0));
                    }
                    Line_Parent.SetActive(false);
                    ShowLine.Droping = false;
                    break;
                }
            case 1:
                //按角度轻推
                {
                    // The speed grows each frame up to 0.01. When time is paused, a fixed 0.005/30
                    // step is used. Otherwise at 90 fps it gains about 0.000111 per frame and
                    // reaches the cap after about 90 frames.
                    float speed = 0;
                    if (Time.timeScale == 0)
                    {
                        speed = 0.005f / 30;
                    }
                    else
                    {
                        speed = Time.deltaTime * 0.01f;
                    }
                    fTranslateSpeed += speed;
                    if (fTranslateSpeed > 0.01f) fTranslateSpeed = 0.01f;
                    //前后左右
                    if (ShowLine.TouchInt == 1)
                    {
                        // Translate without a Space argument works in the root's local space, so
                        // these directions are taken relative to the rig's rotation.
                        base.transform.root.Translate(ShowLine.VRcontroller_dir * fTranslateSpeed);
                    }
                    else if (ShowLine.TouchInt == 2)
                    {
                        base.transform.root.Translate(-ShowLine.VRcontroller_dir * fTranslateSpeed);
                    }
                    else if (ShowLine.TouchInt == 3)
                    {
                        base.transform.root.Translate(-ShowLine.VRcontroller_obj.transform.right * fTranslateSpeed);
                    }
                    else if (ShowLine.TouchInt == 4)
                    {
                        base.transform.root.Translate(ShowLine.VRcontroller_obj.transform.right * fTranslateSpeed);
                    }
                    else
                    {
                        ShowLine.Droping = false;
                    }

                    // While the pad is held, the current sector and speed are saved for the
                    // coasting in Update. Releasing the pad ends the gesture.
                    if (!ShowLine.AxisReleasedThisFrame)
                    {
                        iTouChIntOld = ShowLine.TouchInt;
                        fTranslateSpeedOld = fTranslateSpeed;
                    }
                    else
                    {
                        ShowLine.Droping = false;
                    }
                    break;
                }
        }
        

    }


    //控制物体 左右移动、选择一个物体
    void CtrUse()
    {
        // Moves the held object every frame. Registered translate controls, TCControler objects
        // and TCPlane-linked objects go through MoveGameObjectByVROperator. Anything else is
        // parented to the controller and follows it rigidly.
        bool isTranslateControl = false;
        for (int i = 0; i < Lab3D.tranCtrls.Count; i++)
        {
            if (Lab3D.tranCtrls[i].gameObject == ShowLine.UseObj)
            {
                isTranslateControl = true;
                break;
            }
        }
        bool isMoveByControl = ShowLine.UseObj.GetComponent<VRGameObject>() == null
            && (ShowLine.UseObj.GetComponent<TCControler>() != null || isTranslateControl || isHasTCBoxA);

        if (ShowLine.UsedByRay)
        {
            // HitPos is a child of the held object, so the line stays fixed to the grabbed point
            // while the object moves.
            _stylusLine.SetPosition(1, ShowLine.HitPos.transform.position);
            if (isMoveByControl)
            {
                MoveGameObjectByVROperator(ShowLine.UseObj, ShowLine.VRcontroller_Lastpos, ShowLine.VRcontroller_pos);
                return;
            }
            // Reparents only once. localPosition keeps the offset under the controller at that
            // moment.
            if (ShowLine.UseObj.transform.parent != ShowLine.VRcontroller_obj.transform)
            {
                // The parent is re-recorded only when one was already remembered at grab time.
                if (ShowLine.HitParnet != null && ShowLine.UseObj.transform.parent != null)
                {
                    ShowLine.HitParnet = ShowLine.UseObj.transform.parent.gameObject;
                }
                ShowLine.UseObj.transform.parent = ShowLine.VRcontroller_obj.transform;
                localPosition = ShowLine.UseObj.transform.localPosition;
            }
            if (!ShowLine.IsCreating)
            {
                // Skipped during creation, because VRCreatOBJ is placing the object then.
                ShowLine.CtrOBJ();
            }
        }
        else if (ShowLine.UsedByTrigger)
        {
            if (isMoveByControl)
            {
                MoveGameObjectByVROperator(ShowLine.UseObj, ShowLine.VRcontroller_Lastpos, ShowLine.VRcontroller_pos);
            }
            else if (ShowLine.UseObj.transform.parent != ShowLine.VRcontroller_obj.transform)
            {
                ShowLine.UseObj.transform.parent = ShowLine.VRcontroller_obj.transform;
                localPosition = ShowLine.UseObj.transform.localPosition;
            }
            // During a touch grab the pointer line is collapsed.
            _stylusLine.SetPosition(1, ShowLine.RayOrigin.transform.position);
        }
    }

    //选择合适的物体或按钮状态
    void ChooseUse()
    {

        // An object touched by the controller's trigger volume takes priority over the ray target.
        // The pick happens only on the trigger's press frame. The original parent, sibling index
        // and grab offset are stored then, for ReleasedUse and MoveGameObjectByVROperator.
        LabObject labObject;
        if (ShowLine.ObjInHandforTrigger == null)
        {
            RayCastObj();
            if (ShowLine.ObjInHandforRay != null) ShowLine.ObjInSelecting = ShowLine.ObjInHandforRay;
            else ShowLine.ObjInSelecting = null;
        }
        else
        {
            ShowLine.ObjInHandforRay = null;
            ShowLine.ObjInSelecting = ShowLine.ObjInHandforTrigger;
            _stylusLine.SetPosition(1, ShowLine.RayOrigin.transform.position);
        }

        if (!ShowLine.TriggerPressedThisFrame) return;

        ShowLine.UseObj = ShowLine.ObjInSelecting;
        // Picks are made only when TriggerByVR is 0.
        if (ShowLine.ObjInHandforTrigger != null && ShowLine.TriggerByVR == 0)
        {
            //手柄碰到的物体
            if (ShowLine.ObjInHandforTrigger.transform.parent != null)
            {
                ShowLine.HitParnet = ShowLine.ObjInHandforTrigger.transform.parent.gameObject;
                ShowLine.ChildIndex = ShowLine.UseObj.transform.GetSiblingIndex();
            }
            ShowLine.UsedByTrigger = true;
        }
        else if (ShowLine.ObjInHandforRay != null && ShowLine.TriggerByVR == 0)
        {
            //射线选中的物体
            ShowLine.HitPos.transform.parent = ShowLine.UseObj.transform;
            // hit was filled by RayCastObj earlier in this call, so the marker lands exactly where
            // the ray met the object.
            ShowLine.HitPos.transform.position = hit.point;
            if (ShowLine.ObjInHandforRay.transform.parent != null)
            {
                ShowLine.HitParnet = ShowLine.ObjInHandforRay.transform.parent.gameObject;
                ShowLine.ChildIndex = ShowLine.UseObj.transform.GetSiblingIndex();
            }
            ShowLine.UsedByRay = true;
        }

        if (ShowLine.UseObj == null)
        {
            // A trigger press on empty space calls CheckChild on the previous object with 1.
            if (!ShowLine.IsVRUI && ShowLine.lastUseObj != null && Lab3D.mouseState == MouseState.DOWN)
            {
                ShowLine.CheckChild(ShowLine.lastUseObj, 1);
            }
            return;
        }

        //对选中的物体进行文件名定位 名字必须和场景中的GmeObjName一致
        Lab3D.lastSelectedGmeObjName = ShowLine.UseObj.transform.root.name;
        // The previous object gets CheckChild with 1, and a GObject-tagged pick has its root
        // passed with 2.
        if (ShowLine.lastUseObj) ShowLine.CheckChild(ShowLine.lastUseObj, 1);

        if (ShowLine.UseObj.tag == "GObject")
        {
            ShowLine.CheckChild(ShowLine.UseObj.transform.root.gameObject, 2);
        }
        else if (ShowLine.UseObj.tag == "DefaultDisabled")
        {
            ShowLine.UseObj.layer = LayerMask.NameToLayer("Default");
        }

        if (ShowLine.UsedByRay)
        {
            // Offset from the object's origin to the grab point. Constrained moves subtract it so
            // that point stays under the ray. For example, a hit at (1,2,0) on an object at
            // (0.5,2,0) gives (0.5,0,0).
            ShowLine.relativeVector3 = hit.point - ShowLine.UseObj.transform.position;
        }
        else if (ShowLine.UsedByTrigger)
        {
            ShowLine.relativeVector3 = ShowLine.VRcontroller_pos - ShowLine.UseObj.transform.position;
        }

        labObject = Lab3D.FindLabObjectByGameObject(ShowLine.UseObj);
        if (labObject != null)
        {
            foreach (Lab3D.LinkedTo item in labObject.linkedTos)
            {
                // A TCPlane link makes CtrUse route this object through the constrained move path.
                if (item.linkType == "TCPlane") { isHasTCBoxA = true; ShowLine.RayCastPoint = hit.point; break; }
            }
        }
        // Set on every pick. For touch grabs it holds the last ray hit, which may come from an
        // earlier frame.
        ShowLine.RayCastPoint = hit.point;
        Lab3D.FindLabObjectByName(ShowLine.UseObj.name);
    }

    //射线检测指向的物体
    void RayCastObj()
    {
        // Casts the controller ray and sets ShotObj, NormalTr, ObjInHandforRay, the hit marker and
        // the line end. The pointer colour reflects the previous frame's result.
        Ray ray;

        // While ShotObj is set without a ray object, the previous hit is reused and no cast is
        // made this frame.
        if (ShowLine.ObjInHandforRay != null)
        {
            handMater.color = colorStay;
        }
        else if (ShowLine.ShotObj != null)
        {
            _stylusLine.SetPosition(1, hit.point);
            return;
        }
        else
        {
            handMater.color = colorExit;
        }

        //手柄刚离开物体
        if (Time.time - ShowLine.fTimeTriggleExit < 0.2f && ShowLine.fTimeTriggleExit != 0)
        {
            _stylusLine.SetPosition(1, ShowLine.RayOrigin.transform.position);
            return;
        }

        if (ShowLine.TriggerByVR == 0)
        {
            ShowLine.ShotObj = null;
        }
        ShowLine.ObjInHandforRay = null;
        // TriggerByVR 2 keeps ShotObj from being replaced. It returns to 0 once the trigger is up.
        if (!ShowLine.isTriggerPressed && ShowLine.TriggerByVR == 2)
        {
            ShowLine.TriggerByVR = 0;
        }

        ray = new Ray(ShowLine.RayOrigin.transform.position, ShowLine.VRcontroller_dir);
        int layerMask;
        int layerMask2 = 1 << LayerMask.NameToLayer("BlackBoard");
        int layerMask3 = 1 << LayerMask.NameToLayer("VRMouse");
        int layerMask4 = 1 << LayerMask.NameToLayer("End");
        int layerMask5 = 1 << LayerMask.NameToLayer("CtrOBJ");
        //找寻子物体
        int layerMask6 = 1 << LayerMask.NameToLayer("CHADGO");
        // Layer priority: a CtrOBJ hit within 100 units wins, then CHADGO, and otherwise any layer
        // except BlackBoard, VRMouse and End. The chosen mask is then cast again to fill hit.
        if (Physics.Raycast(ray, out hit, 100f, layerMask5))
        {
            layerMask = layerMask5;
        }
        else if (Physics.Raycast(ray, out hit, 100f, layerMask6))
        {
            layerMask = layerMask6;
        }
        else
        {
            //层级随意 选择父物体
            layerMask = ~(layerMask2 | layerMask3 | layerMask4);
        }

        ShowLine.NormalTr = null;
        if (Physics.Raycast(ray, out hit, 100f, layerMask))
        {
            if (ShowLine.TriggerByVR != 2)
            {
                ShowLine.ShotObj = hit.collider.gameObject;
            }
            ShowLine.HitPos.transform.position = hit.point;
            // Objects tagged "Normal" are reported through NormalTr and are not offered for
            // grabbing.
            if (hit.collider.transform.tag == "Normal")
            {
                ShowLine.NormalTr = hit.collider.gameObject;
            }
            else
            {
                // The object offered for grabbing is whatever ShowLine.CheckParent returns for the
                // collider's transform.
                ShowLine.ObjInHandforRay = ShowLine.CheckParent(hit.collider.transform);
            }
            _stylusLine.SetPosition(1, hit.point);
            return;
        }

        if (ShowLine.ObjInHandforRay != null && ShowLine.ObjInHandforTrigger == null)
        {
            HandVibrate(1000, colorExit);
        }
        ShowLine.ObjInHandforRay = null;
        ShowLine.ShotObj = null;
        // On a miss, the line is drawn 6 units along the controller's forward direction.
        _stylusLine.SetPosition(1, ShowLine.VRcontroller_dir * 6f + ShowLine.RayOrigin.transform.position);
    }

    /// <summary>
    /// HandVibrate 震动
    ///i:毫秒数
    ///co:手柄颜色
    /// </summary>
    void HandVibrate(ushort i, Color co)
    {
        handMater.color = co;

    }

    /// <summary>
    /// 通过VR中手柄的移动来修改物体的位置和方向
    /// </summary>
    /// <param name="tmpGmeObj">移动的物体</param>
    /// <param name="oldPosition">原来的触发器位置</param>
    /// <param name="newPosotion">现在的触发器位置</param>
    void MoveGameObjectByVROperator(GameObject tmpGmeObj, Vector3 oldPosition, Vector3 newPosotion)
    {
        // Applies at most one rule. First comes the first Lab3D.tranCtrls entry for this object:
        // type 0 moves freely, and the other types use TCControlPlane with a min/max clamp for
        // type 1 or a line projection for types 2 and 3. Next comes the first TCPlane link of its
        // lab object. Otherwise the object follows the controller's one-frame delta. The parent is
        // then notified by object name.
        bool isMoved = false;
        LabObject labObject = Lab3D.FindLabObjectByName(tmpGmeObj.name);

        //按约束移动
        foreach (Lab3D.TranslateControl translateControl in Lab3D.tranCtrls)
        {
            if (translateControl.gameObject != tmpGmeObj) continue;

            if (translateControl.type == 0)
            {
                // Adds the controller's world movement since last frame.
                tmpGmeObj.transform.Translate(newPosotion - oldPosition, Space.World);
                print(newPosotion + " " + oldPosition);
            }
            else
            {
                // Puts the plane in the object's parent space at the control's stored position and
                // rotation before it is used for the move.
                TCControlPlane.transform.SetParent(tmpGmeObj.transform.parent);
                TCControlPlane.transform.localRotation = Quaternion.identity;
                TCControlPlane.transform.localPosition = translateControl.position;
                TCControlPlane.transform.Rotate(translateControl.rotate);

                if (ShowLine.UsedByRay)
                {
                    TCControlPlane.transform.position = ShowLine.RayCastPoint;
                    Ray ray = new Ray(ShowLine.RayOrigin.transform.position, ShowLine.VRcontroller_dir);
                    // Casts only against the BlackBoard layer, which RayCastObj's general cast
                    // excludes.
                    int layerMask = 1 << LayerMask.NameToLayer("BlackBoard");
                    if (Physics.Raycast(ray, out RaycastHit hit, 100f, layerMask))
                    {
                        tmpGmeObj.transform.position = hit.point - ShowLine.relativeVector3;
                    }
                }
                else if (ShowLine.UsedByTrigger)
                {
                    // Math3D.GetFootOfPlane3D is given the controller position, the plane's up
                    // axis in world space and a point derived from the control's position. The
                    // grab offset is then subtracted.
                    Vector3 oldPoint = Math3D.GetFootOfPlane3D(ShowLine.VRcontroller_pos, TCControlPlane.transform.TransformDirection(0, 1, 0), TCControlPlane.transform.TransformPoint(translateControl.position));
                    tmpGmeObj.transform.position = oldPoint - ShowLine.relativeVector3;
                }

                // Clamps each local axis separately. For example, min (0,0,0) and max (1,1,1) turn
                // (1.4,-0.2,0.5) into (1,0,0.5).
                if (translateControl.type == 1 && translateControl.isCheckMinMax)
                {
                    float x = tmpGmeObj.transform.localPosition.x;
                    float y = tmpGmeObj.transform.localPosition.y;
                    float z = tmpGmeObj.transform.localPosition.z;

                    if (x < translateControl.min.x) x = translateControl.min.x;
                    if (x > translateControl.max.x) x = translateControl.max.x;
                    if (y < translateControl.min.y) y = translateControl.min.y;
                    if (y > translateControl.max.y) y = translateControl.max.y;
                    if (z < translateControl.min.z) z = translateControl.min.z;
                    if (z > translateControl.max.z) z = translateControl.max.z;
                    tmpGmeObj.transform.localPosition = new Vector3(x, y, z);
                }
                else if (translateControl.type == 2 || translateControl.type == 3)
                {
                    //沿直线移动
                    Vector3 lineBegin = translateControl.lineBegin;
                    Vector3 lineEnd = translateControl.lineEnd;
                    // Projects the local position onto the line from lineBegin to lineEnd. Type 3
                    // passes true as the last argument.
                    tmpGmeObj.transform.localPosition = Math3D.GetFootOfLine3D(tmpGmeObj.transform.localPosition, lineBegin, lineEnd, translateControl.type == 3);
                }
            }
            isMoved = true;
            break;
        }

        //按关联的平面移动
        if (labObject != null && !isMoved)
        {
            foreach (Lab3D.LinkedTo item in labObject.linkedTos)
            {
                if (item.linkType != "TCPlane") continue;

                LabObject planeObject = Lab3D.FindLabObjectByGuid(item.guid);
                TCControlPlane.transform.position = planeObject.gmeObj.transform.position;
                TCControlPlane.transform.rotation = Quaternion.identity;
                TCControlPlane.transform.Rotate(90, 0, 0);
                TCControlPlane.transform.position = ShowLine.RayCastPoint;

                Ray ray = new Ray(ShowLine.RayOrigin.transform.position, ShowLine.VRcontroller_dir);
                int layerMask = 1 << LayerMask.NameToLayer("BlackBoard");
                if (Physics.Raycast(ray, out RaycastHit hit, 100f, layerMask))
                {
                    if (ShowLine.UsedByRay)
                    {
                        tmpGmeObj.transform.position = hit.point - ShowLine.relativeVector3;
                    }
                    else if (ShowLine.UsedByTrigger)
                    {
                        tmpGmeObj.transform.position = ShowLine.VRcontroller_pos - ShowLine.relativeVector3;
                    }
                }
                isMoved = true;
                // Locks z to the linked plane object's z. For example, an object at (1,2,5) with
                // the plane at z 0 ends at (1,2,0).
                tmpGmeObj.transform.position = new Vector3(tmpGmeObj.transform.position.x, tmpGmeObj.transform.position.y, Lab3D.FindLabObjectByGuid(item.guid).gmeObj.transform.position.z);
                break;
            }
        }

        // Fallback rigid follow using the one-frame controller delta.
        if (!isMoved)
        {
            tmpGmeObj.transform.Translate(newPosotion - oldPosition, Space.World);
        }

        Lab3D.FixPosition(labObject);
        ShowLine.oldPositionUsedByMove = tmpGmeObj.transform.position;
        ShowLine.isFirstMove = false;

        //通知父物体已移动
        switch (tmpGmeObj.name)
        {
            case "D_Formula":
                tmpGmeObj.transform.parent.gameObject.SendMessage("ChangeObject");
                break;
            case "LimitDirectorBar":
                tmpGmeObj.transform.parent.gameObject.SendMessage("ChangeObject02");
                break;
            case "PenBox":
                tmpGmeObj.transform.parent.gameObject.SendMessage("ChangeObject03");
                break;
            case "MoveObject04":
                tmpGmeObj.transform.parent.gameObject.SendMessage("ChangeObject04");
                break;
            case "MoveObject05":
                tmpGmeObj.transform.parent.gameObject.SendMessage("ChangeObject05");
                break;
            case "MoveObject06":
                tmpGmeObj.transform.parent.gameObject.SendMessage("ChangeObject06");
                break;
            case "MoveObject07":
                tmpGmeObj.transform.parent.gameObject.SendMessage("ChangeObject07");
                break;
            case "MoveObject08":
                tmpGmeObj.transform.parent.gameObject.SendMessage("ChangeObject08");
                break;
            case "MoveObject09":
                tmpGmeObj.transform.parent.gameObject.SendMessage("ChangeObject09");
                break;
            case "MoveObject10":
                tmpGmeObj.transform.parent.gameObject.SendMessage("ChangeObject10");
                break;
            case "MoveObject11":
                tmpGmeObj.transform.parent.gameObject.SendMessage("ChangeObject11");
                break;
            case "MoveObject12":
                tmpGmeObj.transform.parent.gameObject.SendMessage("ChangeObject12");
                break;
        }
    }



    void CreateArc()
    {
        // Without Line_Parent no arc segments are created.
        if (Line_Parent == null)
        {
            return;
        }
        // Builds 60 segment renderers once, all disabled and sharing handMater. DrawArc turns on
        // as many as the current arc needs.
        LineRendererList = new List<LineRenderer>(segmentCount);
        //创建segment
        for (int i = 0; i < segmentCount; i++)
        {
            GameObject Obj = new GameObject("Point" + i);

            Obj.transform.SetParent(Line_Parent.transform);
            LineRendererList.Add(Obj.AddComponent<LineRenderer>());

            //设置lineRender的初始状态
            LineRendererList[i].startWidth = 0.01f;
            LineRendererList[i].endWidth = 0.01f;
            //设置material
            LineRendererList[i].material = handMater;
            //设定材质、颜色和阴影投射选项
            LineRendererList[i].receiveShadows = false;
            //禁用生成反射
            LineRendererList[i].reflectionProbeUsage = ReflectionProbeUsage.Off;
            LineRendererList[i].shadowCastingMode = ShadowCastingMode.Off;
            LineRendererList[i].lightProbeUsage = LightProbeUsage.Off;
            LineRendererList[i].enabled = false;
        }
    }

    void DrawArc()
    {
        // With arcDuration 3 and 60 segments, each segment spans 0.05 s of flight. The scroll
        // offset grows at 0.2 × real time and wraps after 0.05, so the pattern restarts every 0.25
        // s.
        if (!Line_Parent.activeSelf) Line_Parent.SetActive(true);
        //每条线段的时间
        float segInterval = arcDuration / segmentCount;
        arcSpeed = HandModel.transform.forward * startVelocity;
        //线段随时间滚动
        currentTimeOffset = (Time.time - arcTimeOffset) * 0.2f;
        if (currentTimeOffset > segInterval + segmentBreak)
        {
            currentTimeOffset = 0;
            arcTimeOffset = Time.time;
        }
        //从头开始的时间
        currentTime = currentTimeOffset;
        //画线之前计算hitTime;
        hitTime = GetHitTime(out hitInfo);
        int i = 0;
        while (i < segmentCount)
        {
            //下一条线段的起始时间
            float segInterval1 = currentTime + segInterval;
            //计算线段的起始位置
            Vector3 currentLineStartPoint = GetTimePosition(currentTime);
            Vector3 currentLineEndPoint = GetTimePosition(segInterval1);
            //画线
            SetPostion(i, currentLineStartPoint, currentLineEndPoint);

            currentTime += segInterval + segmentBreak;
            // Breaking leaves i on the segment that crosses hitTime, and HideLine(i) hides it. For
            // example, with hitTime 0.12 and offset 0, segments 0–0.05 and 0.05–0.10 stay visible
            // and 0.10–0.15 is hidden. A miss draws all 60.
            if (currentTime > hitTime)
            {
                break;
            }
            i++;
        }
        HideLine(i);
    }

    /// <summary>
    /// 传入段数和段落长短，画线
    /// </summary>
    public void SetPostion(int index, Vector3 StartPostion, Vector3 endPostion)
    {
        // Enables the segment on every draw, because HideLine may have disabled it on an earlier
        // frame.
        LineRendererList[index].SetPosition(0, StartPostion);
        LineRendererList[index].SetPosition(1, endPostion);
        LineRendererList[index].enabled = true;

    }


    /// <summary>
    /// 根据时间求得世界坐标
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public Vector3 GetTimePosition(float time)
    {
        // Projectile formula p = p0 + v·t + ½·g·t². For example, with v = 6 m/s horizontal and g =
        // 9.81 down, t = 0.5 gives 3 m ahead and about 1.23 m down.
        Vector3 startPosition = HandModel.transform.position;
        Vector3 startSpeed = arcSpeed;
        Vector3 gravity = IsUseGravity ? Physics.gravity : Vector3.zero;
        return startPosition + time * startSpeed + 0.5f * time * time * gravity;
    }

    /// <summary>
    /// 击中时间
    /// </summary>
    /// <param name="hitInfo"></param>
    /// <returns></returns>
    public float GetHitTime(out RaycastHit hitInfo)
    {
        // Walks the same 0.05 s steps from t = 0 with linecasts against HitLayer. On a hit it
        // stores Drop_point 0.1 above the hit, shows the marker and turns the colour green. It
        // returns the step's start time plus the fraction of the step covered.
        float segInterval = arcDuration / segmentCount;
        float currentTime = 0f;
        Vector3 currentLineStartPoint = GetTimePosition(currentTime);
        Vector3 currentLineEndPoint;
        hitInfo = default(RaycastHit);
        for (int i = 0; i < segmentCount; i++)
        {
            float nextTime = segInterval + currentTime;
            //计算下一个点
            currentLineEndPoint = GetTimePosition(nextTime);
            //判断是否击中，击中即返回hitTime
            if (Physics.Linecast(currentLineStartPoint, currentLineEndPoint, out hitInfo, HitLayer))
            {
                _canMove = true;
                BiaoDian.transform.position = ShowLine.Drop_point = hitInfo.point + Vector3.up * .1f;
                BiaoDian.SetActive(true);
                handMater.color = Color.green;
                // For example, currentTime 0.4, a 0.3-long step and a hit 0.15 along it give 0.4 +
                // 0.5 × 0.05 = 0.425.
                return currentTime + hitInfo.distance / Vector3.Distance(currentLineStartPoint, currentLineEndPoint) * segInterval;
            }
            _canMove = false;
            handMater.color = Color.red;
            BiaoDian.SetActive(false);
            currentLineStartPoint = currentLineEndPoint;
            currentTime = nextTime;
        }

        // Reached after 3 s of flight with no hit. The colour is then red, the marker hidden and
        // teleporting disabled.
        return float.MaxValue;
    }
    public void HideLine(int Num)
    {
        // Disables segments from Num to the end, leaving lower indices as they are.
        for (int i = Num; i < segmentCount; i++)
        {
            LineRendererList[i].enabled = false;
        }
    }

    /// <summary>
    /// Queries OpenVR on every read, so it needs hmd from VRStart.
    /// </summary>
    public string hmd_TrackingSystemName
    {
        get { return GetStringProperty(ETrackedDeviceProperty.Prop_TrackingSystemName_String); }
    }
    /// <summary>
    /// 进入VR 模式执行的变量初始化
    /// </summary>
    void VRStart()
    {
        //移动,转动  锁定
        ShowLine.MoveState = 0;
        // Runs once from Start, after Awake. pos0 is the rig root's starting position, restored by
        // Alt+L in PlayerInputTest.
        pos0 = base.transform.root.position;

        //判断获取摄像头
        if (HeadCamer != null)
        {
            ShowLine.VR_Head = HeadCamer;
        }
        _decisionInDebugTime = Time.realtimeSinceStartup;

        //开启VR手柄功能
        hmd = OpenVR.System;
        // Headsets not reporting "oculus" move the rig back 0.5 on z. "lighthouse" switches
        // locomotion to touch-only, as tested in Update.
        if (hmd_TrackingSystemName != "oculus") base.transform.root.position += new Vector3(0, 0, -0.5f);
        if (hmd_TrackingSystemName == "lighthouse") ShowLine.IsRocker = true;

        //提示
        _tip_view = Tips.transform.GetChild(0);
        _tip_text = Tips.transform.GetChild(1).GetComponent<TextMesh>();

        // Replaces the controller registered in Awake with HandModel.
        ShowLine.VRcontroller_obj = HandModel;
        // Seeds Lastpos so the first grab delta is not measured from zero. The canvas move that
        // follows uses Lerp with t = 1, which gives exactly VRCanvasPos's position.
        ShowLine.VRcontroller_Lastpos = HandModel.transform.position;

        //调整布局到VR镜头前方看的方向
        if (VRCanvas != null && VRCanvasPos != null) VRCanvas.transform.position = Vector3.Lerp(VRCanvas.transform.position, VRCanvasPos.transform.position, 1);
    }

    /// <summary>
    /// 添加高亮显示脚本
    /// </summary>
    void AddHighLight()
    {
        // Called every frame. Each controller part is searched by path until found and then given
        // one VR_Hight, with StateObj 2 for the trigger and 3 for the trackpad.
        if (!ShowLine.Obj_trigger)
        {
            ShowLine.Obj_trigger = GameObject.Find("Controller (right)/Model/trigger");
            if (ShowLine.Obj_trigger && ShowLine.Obj_trigger.GetComponent<VR_Hight>() == null)
            {
                ShowLine.Obj_trigger.AddComponent<VR_Hight>();
                ShowLine.Obj_trigger.GetComponent<VR_Hight>().StateObj = 2;
            }
        }

        if (!ShowLine.Obj_trackpad)
        {
            ShowLine.Obj_trackpad = GameObject.Find("Controller (right)/Model/trackpad");
            if (ShowLine.Obj_trackpad && ShowLine.Obj_trackpad.GetComponent<VR_Hight>() == null)
            {
                ShowLine.Obj_trackpad.AddComponent<VR_Hight>();
                ShowLine.Obj_trackpad.GetComponent<VR_Hight>().StateObj = 3;
            }
        }

    }



    //读取手柄输入
    void PlayerInputTest()
    {
        if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
        {
            // Alt+L returns the rig root to where VRStart recorded it.
            if (Input.GetKeyDown(KeyCode.L)) { base.transform.root.position = pos0; }
        }

        AddHighLight();

        ShowLine.VRcontroller_pos = HandModel.transform.position;
        ShowLine.VRcontroller_rot = HandModel.transform.rotation;
        ShowLine.VRcontroller_dir = HandModel.transform.forward;

        // The edge flags last a single frame, so this call must happen once per frame, before
        // anything reads them.
        ShowLine.TriggerPressedThisFrame = false;
        ShowLine.TriggerReleasedThisFrame = false;
        ShowLine.AxisPressedThisFrame = false;
        ShowLine.AxisReleasedThisFrame = false;

        //扳机
        if (uiInteractAction.GetStateDown(handType))
        {
            // The press edge is raised only on a transition from released, so a repeated down
            // event cannot start a second grab.
            if (!ShowLine.isTriggerPressed) ShowLine.TriggerPressedThisFrame = true;
            ShowLine.isTriggerPressed = true;
            Lab3D.mouseState = MouseState.DOWN;
            // On the first trigger press, "Camera Rig"'s CameraMain_S.ChangeUiControl is called
            // once.
            if (!CameraMain_S.IsChange)
            {
                CameraMain_S.IsChange = true;
                GameObject.Find("Camera Rig").GetComponent<CameraMain_S>().ChangeUiControl();
            }
        }
        else if (uiInteractAction.GetStateUp(handType))
        {
            if (ShowLine.isTriggerPressed) ShowLine.TriggerReleasedThisFrame = true;
            ShowLine.isTriggerPressed = false;
            Lab3D.mouseState = MouseState.UP;
        }

        //判断是否有触摸
        if (touch.GetStateDown(handType))
        {
            ShowLine.isAxisTouch = true;
        }
        else if (touch.GetStateUp(handType))
        {
            ShowLine.isAxisTouch = false;
            LastFrameAngle = ShowLine.Touch_angel = 0;
        }

        //触摸板按下
        if (hapticAction.GetStateDown(handType))
        {
            if (!ShowLine.isAxisPressed) ShowLine.AxisPressedThisFrame = true;
            ShowLine.isAxisPressed = true;
        }
        else if (hapticAction.GetStateUp(handType))
        {
            if (ShowLine.isAxisPressed) ShowLine.AxisReleasedThisFrame = true;
            ShowLine.isAxisPressed = false;
            ShowLine.TouchInt = 0;
        }

        //菜单键 双击切换调试
        if (menu.GetStateDown(handType))
        {
            // Each menu press snaps every canvas child to VRCanvasPos. Two presses within 0.4 s
            // toggle debug mode. Because the timestamp updates on every press, presses at 10.0,
            // 10.3 and 10.5 s toggle twice.
            if (VRCanvas != null && VRCanvasPos != null)
            {
                for (int i = 0; i < VRCanvas.transform.childCount; i++)
                {
                    VRCanvas.transform.GetChild(i).position = VRCanvasPos.transform.position;
                }
            }
            if (Time.realtimeSinceStartup - _decisionInDebugTime < 0.4f)
            {
                ShowLine.DeBugging = !ShowLine.DeBugging;
                if (ShowLine.DeBugging) Tips.SetActive(true);
                else Tips.SetActive(false);
            }
            _decisionInDebugTime = Time.realtimeSinceStartup;
        }

        if (Input.GetKeyDown(KeyCode.P))
        {
            ShowLine.DeBugging = !ShowLine.DeBugging;
            if (ShowLine.DeBugging) Tips.SetActive(true);
            else Tips.SetActive(false);
        }

        if (ShowLine.isAxisTouch)
        {
            ShowLine.TouchPos = touchPos.GetAxis(handType);
            // The sector tests below compare this angle against ranges between 0 and 360 degrees.
            ShowLine.Touch_angel = ShowLine.Angle(new Vector2(1, 0), ShowLine.TouchPos);

            ShowLine.Touch_dif_angel = LastFrameAngle - ShowLine.Touch_angel;

            //滑动方向
            if (ShowLine.Touch_dif_angel > 1 && ShowLine.Touch_dif_angel < 20)
            {
                ShowLine.Sliding_Dir = 0;
            }
            else if (ShowLine.Touch_dif_angel < -1 && ShowLine.Touch_dif_angel > -20)
            {
                ShowLine.Sliding_Dir = 1;
            }

            //触摸区域
            if (ShowLine.Touch_angel > 45 && ShowLine.Touch_angel < 135)
            {
                ShowLine.TouchInt = 1;
            }
            else if (ShowLine.Touch_angel > 0 && ShowLine.Touch_angel < 45)
            {
                ShowLine.TouchInt = 4;
            }
            else if (ShowLine.Touch_angel > 315 && ShowLine.Touch_angel < 360)
            {
                ShowLine.TouchInt = 4;
            }
            else if (ShowLine.Touch_angel > 225 && ShowLine.Touch_angel < 315)
            {
                ShowLine.TouchInt = 2;
            }
            else if (ShowLine.Touch_angel > 135 && ShowLine.Touch_angel < 180)
            {
                ShowLine.TouchInt = 3;
            }
            else if (ShowLine.Touch_angel > 180 && ShowLine.Touch_angel < 225)
            {
                ShowLine.TouchInt = 3;
            }
            else
            {
                ShowLine.TouchInt = 0;
            }

            LastFrameAngle = ShowLine.Touch_angel;
        }
        else
        {
            ShowLine.TouchInt = 0;
        }

        //有移动
        if (ShowLine.UsedByRay && ShowLine.UseObj != null)
        {
            // Classifies ray-grab motion faster than 5 mm since Lastpos. Within 45 degrees of the
            // pointing direction sets Move_State 2, and 135 degrees or more sets 1. Anything in
            // between leaves it unchanged.
            if (Vector3.Distance(ShowLine.VRcontroller_Lastpos, ShowLine.VRcontroller_pos) > 0.005f)
            {
                ShowLine.Move_Dir = ShowLine.VRcontroller_pos - ShowLine.VRcontroller_Lastpos;

                ShowLine.Move_Angle = Vector3.Angle(ShowLine.Move_Dir, ShowLine.VRcontroller_dir);

                if (ShowLine.Move_Angle >= 0 && ShowLine.Move_Angle <= 45)
                {
                    ShowLine.Move_State = 2;
                }
                else if (ShowLine.Move_Angle >= 135 && ShowLine.Move_Angle <= 180)
                {
                    ShowLine.Move_State = 1;
                }
            }
        }

        if (ShowLine.DeBugging)
        {
            ChangeViewH();
            // Sets the root height so the head sits view_h above Ground_Height. For example,
            // Ground_Height 0.3, view_h 1.5 and head local y 1.2 give a root y of 0.6.
            base.transform.root.position = new Vector3(base.transform.root.position.x, _tip_view.transform.localScale.y + Ground_Height - HeadCamer.transform.localPosition.y, base.transform.root.position.z);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // Touch callbacks are passed on only while nothing is held, so the touch target cannot
        // change mid-grab.
        if (ShowLine.UseObj == null) ShowLine.HandEnterObj(other);
    }
    void OnTriggerStay(Collider other)
    {
        if (ShowLine.UseObj == null) ShowLine.HandStayObj(other);
    }
    void OnTriggerExit(Collider other)
    {
        if (ShowLine.UseObj == null) ShowLine.HandExitObj(other);
    }

    private string GetStringProperty(ETrackedDeviceProperty prop, uint deviceId = OpenVR.k_unTrackedDeviceIndex_Hmd)
    {
        // Uses the OpenVR two-call pattern. The first call, with no buffer, returns the needed
        // size including the terminator, and a size above 1 means a non-empty value. Otherwise the
        // error's name or "<unknown>" is returned.
        var error = ETrackedPropertyError.TrackedProp_Success;

        uint capactity = hmd.GetStringTrackedDeviceProperty(deviceId, prop, null, 0, ref error);
        if (capactity > 1)
        {
            var sb = new StringBuilder((int)capactity);
            hmd.GetStringTrackedDeviceProperty(deviceId, prop, sb, capactity, ref error);
            return sb.ToString();
        }

        return (error != ETrackedPropertyError.TrackedProp_Success) ? error.ToString() : "<unknown>";
    }



    //调整视角高度
    private void ChangeViewH()
    {
        //调高降低
        view_h = HeadCamer.transform.localPosition.y + base.transform.root.position.y - Ground_Height;

        // Called only in debug mode. view_h starts as the head's current height above
        // Ground_Height. Touch sector 1 or the up arrow raises it by 0.5 per second, about 0.0056
        // per frame at 90 fps, and sector 2 or the down arrow lowers it.
        if (ShowLine.TouchInt == 1 || Input.GetKey(KeyCode.UpArrow))
        {
            view_h += Time.deltaTime * 0.5f;
        }
        else if (ShowLine.TouchInt == 2 || Input.GetKey(KeyCode.DownArrow))
        {
            view_h -= Time.deltaTime * 0.5f;
        }

        //UI添加
        Tips.transform.position = new Vector3(base.transform.root.position.x, Ground_Height, base.transform.root.position.z + 0.2f);
        // The bar's y scale equals view_h, and PlayerInputTest reads it back to position the rig.
        _tip_view.transform.localScale = new Vector3(1f, view_h, 1f);
        // The value is shown with two decimals, so 1.5 reads 1.50.
        _tip_text.text = "高度" + view_h.ToString("f2") + "M";
        // Keeps the label 0.06 above the top of the bar.
        _tip_text.transform.localPosition = new Vector3(0f, view_h + 0.06f, 0f);
    }
}
