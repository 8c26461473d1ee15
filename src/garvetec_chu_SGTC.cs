/*
 * Lets the user tilt an object about its local z axis by dragging the mouse, and keeps its x
 * position on one of six slot children of ShiGuanZhiJia while it is inside that holder's trigger.
 * Each frame Update tracks the mouse, decides with a raycast and the distance limit _H whether a
 * press grabs the object for rotation (its tag becomes "Untagged"), and while grabbed calls Angle.
 * Angle uses MouseXiangXian and FanXiang to choose a turn direction, limits and snaps the angle,
 * shows a degree label and writes the tilt into the matching Lab3D record. OnTriggerStay and
 * OnTriggerExit set _InZhiJia and _tc, which switch Update between letting x move freely and
 * snapping it through LinkByCenter and Compare.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class garvetec_chu_SGTC : MonoBehaviour
{

    /// <summary>
    /// Holder whose children named ShiGuanJian0 to ShiGuanJian5 give the slot positions; its name
    /// is also what the trigger callbacks match against.
    /// </summary>
    public GameObject ShiGuanZhiJia;
    /// <summary>
    /// Lab record for this object, looked up again on each Angle call.
    /// </summary>
    private LabObjectChem LabShiGuan;
    private Camera _camera;
    private GameObject _Text;
    private GameObject _hitPoint;
    private GameObject ShapeShiGuan;

    /// <summary>
    /// Only while true does Update handle the mouse: grabbing, rotating and cursor changes.
    /// </summary>
    public bool _CanXuanZhuan;
    /// <summary>
    /// Distance from the pivot that splits a click: hits farther away grab the object for rotation,
    /// nearer hits restore its normal tag.
    /// </summary>
    public float _H;

    /// <summary>
    /// Child counter for Start; it is a field, so it is not reset between calls.
    /// </summary>
    private int n = 0;


    private Texture2D _cursorTexture;
    private CursorMode cursorMode = CursorMode.Auto;
    private Vector2 hotSpot = Vector2.zero;
    /// <summary>
    /// Set true on leaving the holder trigger so x may move freely, false while inside so x is held
    /// on a slot.
    /// </summary>
    private bool _tc = false;
    public bool _InZhiJia = false;
    private RaycastHit hit;
    private int _CanRotation;
    private int _Xstate;
    /// <summary>
    /// Scratch arrays for Compare, one entry per slot.
    /// </summary>
    private float[] _Distance = new float[6];
    /// <summary>
    /// Limits used by Angle when IsLianXu is 1 or 2; any other value applies neither.
    /// </summary>
    public int minRotation;
    public int maxRotation;
    public int IsLianXu;
    private Vector3 _hit;
    private Vector3 _my;
    /// <summary>
    /// Mouse position last frame and its change since; Update skips the delta while the old
    /// position is still the zero vector, so the first frame keeps a zero delta and FanXiang
    /// returns 0.
    /// </summary>
    private Vector3 _oldMousePosition;
    private Vector3 _chaMousePosition;
    /// <summary>
    /// Holder position last frame and its change, used to notice when the holder moves and slot
    /// positions must be re-read.
    /// </summary>
    private Vector3 _old;
    private Vector3 _cha;
    /// <summary>
    /// Slot positions in child order; Update indexes entries 0 to 5, so it must hold at least six.
    /// </summary>
    private List<Vector3> LinkByCenter = new List<Vector3>();
    private Vector3[] _LinkByCenter = new Vector3[6];
    void Start()
    {
        ShapeShiGuan = Lab3D.GetChildGameObjectStartsWith(gameObject, "Shape");
        // A child is added only when its name equals ShiGuanJian plus its own sibling index, so
        // other children are skipped but still advance the count.
        foreach (Transform item in ShiGuanZhiJia.transform)
        {
            n = n + 1;
            if (item.transform.name == "ShiGuanJian" + (n - 1))
            {
                LinkByCenter.Add(item.transform.position);
            }
        }
        _camera = Camera.main;
        _my = transform.position;

        // Cursor image shown while the mouse is over the grab area or rotating.
        _cursorTexture = Resources.Load("xz") as Texture2D;

        if (Lab3D.GetChildGameObjectStartsWith(gameObject, "HitPoint") != null)
        {
            _hitPoint = Lab3D.GetChildGameObjectStartsWith(gameObject, "HitPoint").gameObject;
        }
    }
    void Update()
    {

        Vector3 mouse = Input.mousePosition;
        if (_CanXuanZhuan)
        {
            //判断夹具是否有重力，有重力的话设置其为运动学状态（因为没有重力的话夹具移动了也不会掉下来）
            if (ShapeShiGuan.GetComponent<Rigidbody>() != null)
            {
                ShapeShiGuan.GetComponent<Rigidbody>().isKinematic = true;
            }
            if (_oldMousePosition != Vector3.zero)
            {
                _chaMousePosition = mouse - _oldMousePosition;
            }
            _oldMousePosition = mouse;

            #region       判断鼠标是否在范围内，再进行改变夹具角度
            // A press on this layer decides grabbing; the check is skipped while the object sits
            // in the holder.
            if (gameObject.layer == LayerMask.NameToLayer("LAYER_NAME") && Lab3D.mouseState == MouseState.DOWN)
            {
                if (Physics.Raycast(_camera.ScreenPointToRay(Input.mousePosition), out hit) && !_InZhiJia)
                {
                    // Grab: clearing the tag makes the rotation branch below run on later frames
                    // while the button stays down.
                    if (Vector3.Distance(hit.point, transform.position) > _H)
                    {
                        transform.tag = "Untagged";
                        Lab3D.UpdatePlayerAndPlayerControl();
                        Lab3D.isMouseCtrlButton = true;
                    }
                    else
                    {
                        transform.tag = "XiuZhengLunKuoChuangJian";
                        Lab3D.UpdatePlayerAndPlayerControl();
                    }
                }
            }
            // Releasing over empty space restores the tag; releasing over any collider leaves the
            // grab state as it is.
            if (Lab3D.mouseState == MouseState.UP && !Physics.Raycast(_camera.ScreenPointToRay(Input.mousePosition), out hit))
            {
                transform.tag = "XiuZhengLunKuoChuangJian";
                Lab3D.UpdatePlayerAndPlayerControl();
            }
            // No new raycast here, so rotation keeps running while the button is held even after
            // the cursor leaves the object.
            if (transform.tag == "Untagged" && Lab3D.mouseState == MouseState.DOWN)
            {
                // Angle replaces the first argument with the HitPoint child's position, so the
                // value passed in is not used.
                Angle(_hit, transform.position, Input.mousePosition);
                Cursor.SetCursor(_cursorTexture, hotSpot, cursorMode);
            }
            else if (GameObject.Find(transform.name + "_1") != null)
            {
                // _Text is only assigned in Angle, which creates the label found here.
                _Text.GetComponent<Text>().text = "";
            }
            #endregion

            Ray ray = _camera.ScreenPointToRay(Input.mousePosition);
            #region    限定鼠标方向为箭头状态
            if (Physics.Raycast(ray, out hit) && !_InZhiJia)
            {
                // The rotate cursor appears only when the ray hits an object with this name at
                // more than _H from the pivot.
                if (Vector3.Distance(hit.point, transform.position) > _H && hit.transform.name == name)
                {
                    Cursor.SetCursor(_cursorTexture, hotSpot, cursorMode);
                }
                else
                    Cursor.SetCursor(null, hotSpot, cursorMode);
            }
            #endregion
            if (!Physics.Raycast(ray, out hit))
            {
                Cursor.SetCursor(null, hotSpot, cursorMode);
            }
        }

        //计算支架的位置，并且算出差距
        Vector3 _now = ShiGuanZhiJia.transform.position;
        if (_old != Vector3.zero)
        {
            _cha = _now - _old;
        }
        _old = _now;
        // Only a change in the holder's x triggers a rebuild; motion in y or z alone keeps the old
        // slot positions.
        if (_cha.x != 0)
        {
            LinkByCenter.Clear();
            int c = 0;
            foreach (Transform item in ShiGuanZhiJia.transform)
            {
                c = c + 1;
                if (item.transform.name == "ShiGuanJian" + (c - 1))
                {
                    LinkByCenter.Add(item.transform.position);
                }
            }
        }

        #region 判断是否装夹
        if (_tc == true)
        {
            _my = transform.position;
        }
        else
        {
            // An exact float match of x with a slot moves _my onto that slot; otherwise _my keeps
            // its last value, so the next line pulls x back to the last known slot or free
            // position.
            for (int i = 0; i <= 5; i++)
            {
                if (transform.position.x == LinkByCenter[i].x)
                {
                    _my = LinkByCenter[i];
                }
            }
            transform.position = new Vector3(_my.x, transform.position.y, transform.position.z);
            // After the pull-back, Compare snaps x to the slot nearest in full 3D distance.
            Compare();
        }
        #endregion
    }

    /// <summary>
    /// Matching is by name, so any collider named like the holder counts.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.transform.name == ShiGuanZhiJia.transform.name)
        {
            _InZhiJia = true;
            _tc = false;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.transform.name == ShiGuanZhiJia.transform.name)
        {

            _InZhiJia = false;
            _tc = true;
        }
    }

    #region 计算差距
    /// <summary>
    /// Moves the tube to the x of the nearest of the six rack slots. Here the slots are looked up
    /// as ShiGuanJian0 to ShiGuanJian5.
    /// </summary>
    private void Compare()
    {
        Vector3 v3shiguanjian = transform.position;
        for (int i = 0; i < 6; i++)
        {

            // Slot positions are looked up by name prefix on every call instead of read from
            // LinkByCenter.
            _LinkByCenter[i] = Lab3D.GetChildGameObjectStartsWith(ShiGuanZhiJia, "ShiGuanJian" + i).transform.position;
        }
        for (int i = 0; i < 6; i++)
        {
            _Distance[i] = Vector3.Distance(v3shiguanjian, _LinkByCenter[i]);
        }
        float _minVal = _Distance[0];
        // Uses >=, so on equal distances the later index is kept as the minimum.
        for (int i = 0; i < 6; i++)
        {
            if (_minVal >= _Distance[i])
            {
                _minVal = _Distance[i];
            }
        }

        #region  将夹具回归到最近的空外壳中心
        // Every slot at the minimum distance sets x, so on a tie the highest index wins; at 0.01
        // or less no move is made. Example: distances 0.3, 0.2, 0.5, 0.4, 0.6, 0.7 snap x to slot
        // 1.
        for (int i = 0; i < 6; i++)
        {
            if (_minVal == _Distance[i] && _Distance[i] > 0.01f)
            {
                transform.position = new Vector3(_LinkByCenter[i].x, transform.position.y, transform.position.z);
            }
        }
        #endregion
    }
    #endregion

    #region 判断夹具所旋转的方向
    /// <summary>
    /// Returns 1 or 2 for the two turn directions from the mouse's quadrant and drag direction, and
    /// 0 when the drag is still, on a quadrant boundary, or along a diagonal not listed for that
    /// quadrant.
    /// </summary>
    private int FanXiang()
    {
        int _a = 0;
        int _fx = MouseXiangXian();
        #region       检测夹具在不同象限内旋转的方向
        if (_fx == 1)
        {
            if (_chaMousePosition.x > 0 && _chaMousePosition.y < 0)
            {
                _a = 1;//绕Y轴顺时针
            }
            if (_chaMousePosition.x < 0 && _chaMousePosition.y > 0)
            {
                _a = 2;//绕y轴逆时针
            }
        }
        if (_fx == 2)
        {
            if (_chaMousePosition.x > 0 && _chaMousePosition.y > 0)
            {
                _a = 1;//绕X轴顺时针
            }
            if (_chaMousePosition.x < 0 && _chaMousePosition.y < 0)
            {
                _a = 2;//绕X轴逆时针
            }
        }
        if (_fx == 3)
        {
            if (_chaMousePosition.x < 0 && _chaMousePosition.y > 0)
            {
                _a = 1;//绕z轴逆时针方向旋转（右手螺旋定理a）
            }
            if (_chaMousePosition.x > 0 && _chaMousePosition.y < 0)
            {
                _a = 2;//绕z轴顺时针方向旋转（右手螺旋定理b）
            }
        }
        if (_fx == 4)
        {
            if (_chaMousePosition.x < 0 && _chaMousePosition.y < 0)
            {
                _a = 1;
            }
            if (_chaMousePosition.x > 0 && _chaMousePosition.y > 0)
            {
                _a = 2;
            }
        }
        // Checked last, so a still mouse returns 0 whatever the quadrant set.
        if (_chaMousePosition.x == 0 && _chaMousePosition.y == 0)
        {
            return 0;
        }

        return _a;
        #endregion
    }
    #endregion

    #region   判断鼠标所在象限
    /// <summary>
    /// Quadrant of the mouse relative to the object's screen position: 1 upper right, 2 upper left,
    /// 3 lower left, 4 lower right, 0 when on either axis.
    /// </summary>
    private int MouseXiangXian()
    {
        int _a = 0;
        Vector3 _mouse = Input.mousePosition;
        Vector3 _shiguanTransformVector = _camera.WorldToScreenPoint(transform.position);

        if (_mouse.y > _shiguanTransformVector.y && _mouse.x > _shiguanTransformVector.x)
        {
            _a = 1;
        }

        if (_mouse.y > _shiguanTransformVector.y && _mouse.x < _shiguanTransformVector.x)
        {
            _a = 2;
        }
        if (_mouse.y < _shiguanTransformVector.y && _mouse.x < _shiguanTransformVector.x)
        {
            _a = 3;
        }
        if (_mouse.y < _shiguanTransformVector.y && _mouse.x > _shiguanTransformVector.x)
        {
            _a = 4;
        }
        return _a;
    }
    #endregion

    #region  根据鼠标位置改变夹具的角度
    /// <summary>
    /// Rotates about local z toward the mouse and refreshes the label and lab data; called every
    /// frame while grabbed.
    /// </summary>
    private void Angle(Vector3 hit, Vector3 ShiGuan, Vector3 MousePosition)
    {
        #region 生成文本
        // The label is found by the name this object's name plus "_1", so one label is created per
        // object and reused.
        if (GameObject.Find(transform.name + "_1") == null)
        {
            _Text = Instantiate(Resources.Load("AngleText"), Vector3.zero, Quaternion.identity) as GameObject;
            _Text.name = (transform.name + "_1");
            _Text.transform.parent = GameObject.Find("CanZhao").transform;
        }
        #endregion

        hit = _hitPoint.transform.position;
        //根据坐标找到鼠标指向向量
        Vector3 _shiguan2d = _camera.WorldToScreenPoint(ShiGuan);
        Vector3 _hiit2d = _camera.WorldToScreenPoint(hit);
        // Direction from the pivot to the HitPoint child on screen; its z keeps the depth
        // difference, and Vector3.Angle includes it.
        Vector3 _mouseXiangLiang = _hiit2d - _shiguan2d;
        // Unsigned angle between the pivot-to-mouse and pivot-to-HitPoint directions; FanXiang
        // supplies the sign, and the whole angle is applied in one frame.
        float _angle = Vector3.Angle(MousePosition - new Vector3(_shiguan2d.x, _shiguan2d.y, 0), _mouseXiangLiang);
        print("_angle = " + _angle);

        #region 判断是否旋转
        // FanXiang 1 maps to _Xstate 2 (subtract) and 2 to _Xstate 1 (add); 0 leaves the angle
        // untouched.
        if (FanXiang() == 0)
        {
            _Xstate = 0;
        }
        if (FanXiang() == 1)
        {
            _Xstate = 2;
        }
        if (FanXiang() == 2)
        {
            _Xstate = 1;
        }
        #endregion

        #region 改变其数值并进行数值约束
        if (_Xstate == 1 || _Xstate == 2)
        {
            float z;
            if (_Xstate == 1)
            {
                z = transform.localEulerAngles.z + _angle;
            }
            else
            {
                z = transform.localEulerAngles.z - _angle;
            }

            // Mode 1 clamps to the range. Example with min 0, max 90: z 120 becomes 90, z -10
            // becomes 0.
            if (IsLianXu == 1)
            {
                if (z <= minRotation)
                {
                    z = minRotation;
                }
                else if (z >= maxRotation)
                {
                    z = maxRotation;
                }
            }
            // Mode 2 pushes values inside the range to the nearer end and leaves values outside it
            // alone. Example with min 90, max 270: midpoint 180, z 100 becomes 90, z 200 becomes
            // 270, z 30 stays 30.
            if (IsLianXu == 2)
            {
                float _duofenshu1 = (minRotation + maxRotation) * 0.5f;

                if (z >= 0 && z <= _duofenshu1 && z >= minRotation)
                {
                    z = minRotation;
                }
                if (z > _duofenshu1 && z <= 360 && z <= maxRotation)
                {
                    z = maxRotation;
                }
            }

            // Snaps within 3 degrees of each right angle, also catching small negatives, so z -2
            // becomes 0 and z 88.5 becomes 90.
            if (Mathf.Abs(z - 0) < 3)
            {
                z = 0;

            }
            if (Mathf.Abs(z - 90) < 3)
            {
                z = 90;

            }
            if (Mathf.Abs(z - 180) < 3)
            {
                z = 180;

            }
            if (Mathf.Abs(z - 270) < 3)
            {
                z = 270;

            }
            // 360 is folded to 0 so the stored angle stays in the 0 to 359 range.
            if (Mathf.Abs(z - 360) < 3)
            {
                z = 0;

            }

            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, z);
        }
        #endregion

        #region 应用文本
        // Label degrees are measured from the other end of the z axis: z 0 shows 90, z 90 shows 0,
        // z 180 shows 270, z 270 shows 180.
        float labelDeg = 0;
        Vector3 localAngles = transform.localEulerAngles;
        if (localAngles.z >= 0 && localAngles.z <= 90)
        {
            labelDeg = 90 - localAngles.z;
        }
        if (localAngles.z > 90 && localAngles.z <= 360)
        {
            labelDeg = 450 - localAngles.z;
        }
        if (labelDeg == 360)
        {
            labelDeg = 0;
        }
        if (GameObject.Find(transform.name + "_1") != null)
        {
            _Text.GetComponent<Text>().text = labelDeg.ToString("f0") + "°";
            float xPos = _hiit2d.x;
            float yPos = _hiit2d.y;
            // The label sits 60 screen pixels to the right of the HitPoint child.
            _Text.transform.position = new Vector3(xPos + 60, yPos, 0f);
        }
        #endregion

        #region 更新试管数据
        // If several lab entries use this game object, the last one is kept.
        foreach (LabObject item in Lab3D.labObjs)
        {
            if (item.gmeObj == gameObject)
            {
                LabShiGuan = item as LabObjectChem;
            }
        }
        LabShiGuan.labRongQi.isQingDao = false;
        int tiltDeg = 0;
        // Tilt stored as signed degrees: z 45 gives 45, z 300 gives -60, and z between 90 and 270
        // gives 0.
        if (localAngles.z >= 0 && localAngles.z <= 90.00001f)
        {
            tiltDeg = (int)Mathf.Round(localAngles.z);
        }
        if (localAngles.z > 270 && localAngles.z <= 360)
        {
            tiltDeg = (int)Mathf.Round(localAngles.z - 360);
        }
        // At horizontal, that is exactly 90.00001 or around 270, the liquid is emptied as
        // poured out.
        if (Mathf.Abs(localAngles.z - 270) < 1 || localAngles.z == 90.00001f)
        {
            LabShiGuan.chemContainer.ClearLiquid();
        }
        // intDates slot 0 carries the tilt, and isReDrawAll asks for the container to be drawn
        // again.
        LabShiGuan.intDates[0] = tiltDeg;
        LabShiGuan.labRongQi.isReDrawAll = true;
        #endregion
    }
    #endregion
}
