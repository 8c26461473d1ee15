/*
 * Keeps a tube on a rack and lets the user tilt it around its local z axis by dragging. Start
 * records the positions of the rack's _WrapN children, and Update pins the tube's x to one of them
 * while the tube touches the rack. A click on the tube sets its tag by how far the hit lies from
 * the tube's centre. While the tag is Untagged and the button is down, Angle tilts the tube. Angle
 * gets the quadrant from MouseXiangXian and the turn direction from FanXiang, clamps and snaps the
 * angle, shows a label, and writes the tilt into the container record found in Lab3D.labObjs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
public partial class _ShiGuan_TC : MonoBehaviour
{
    Camera _camera;
    LabObjectChem labObj;
    LabObjectChem LabShiGuan;
    public GameObject ShiGuanZhiJia;
    public bool _CanXuanZhuan = false;
    //做容器上可转动部件
    GameObject _Text;//显示玻璃管转过角度
    GameObject _hitPoint;//鼠标位置
    /// <summary>
    /// Counts children only for Start and is never reset.
    /// </summary>
    int n = 0;
    Texture2D _cursorTexture;
    CursorMode cursorMode = CursorMode.Auto;
    Vector2 hotSpot = Vector2.zero;

    public float _H = 0.5f;//水平方向上玻璃管与容器边缘之间的距离
    bool _tc = false;//玻璃管是否已脱离支架
    public bool _InZhiJia;
    RaycastHit hit;
    Vector3 _hit;
    Vector3 _my;//玻璃管所在连接点
    Vector3 _oldMousePosition;
    Vector3 _chaMousePosition;
    Vector3 _old;
    Vector3 _cha;
    /// <summary>
    /// Update reads entries 0 to 5 while the tube is on the rack, so the rack must give at least
    /// six matching children.
    /// </summary>
    List<Vector3> LinkByCenter = new List<Vector3>();//支架上各连接点坐标
    // Use this for initialization
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {

        #region 对支架上的吸管口做编号
        foreach (Transform tranWrap in ShiGuanZhiJia.transform)
        {
            n++;
            // A child is kept only if its name matches its position among the children, so the
            // first must be _Wrap0 and the second _Wrap1; a child that doesn't match is skipped
            // but still advances n.
            if (tranWrap.transform.name == "_Wrap" + (n - 1))
            {
                LinkByCenter.Add(tranWrap.transform.position);
            }
        }
        #endregion
        _camera = Camera.main;
        _my = transform.position;//玻璃管自身位置
        // Angle sets flags on this record's labRongQi, but the tilt value goes to LabShiGuan, the
        // matching entry found in Lab3D.labObjs.
        labObj = new LabObjectChem();
        labObj.intDates.Add(0);//0度，角度,默认
        labObj.gmeObj = this.gameObject;
        labObj.chemContainer.labObj = labObj;
        // If no such child exists, _hitPoint stays null, and Angle reads _hitPoint.transform, so
        // tilting needs this child.
        if (Lab3D.GetChildGameObjectStartsWith(gameObject, "_MouseControl") != null)
        {
            _hitPoint = Lab3D.GetChildGameObjectStartsWith(gameObject, "_MouseControl").gameObject;
        }
        _cursorTexture = Resources.Load("WebObj/位置2") as Texture2D;
    }
    int _CanRotation;//能否转动
    /// <summary>
    /// Angle sets this from FanXiang: 1 gives 2, which subtracts the angle, and 2 gives 1, which
    /// adds it.
    /// </summary>
    int _Xstate;//0,转动状态为动中不动,1,顺时针,2,逆时针
    public int minRotation;
    public int maxRotation;
    /// <summary>
    /// 1 clamps to [minRotation, maxRotation]. 2 pushes angles inside that range out to its nearer
    /// half's end: with 30 and 330, 100 becomes 30 and 200 becomes 330, while 10 and 340 stay.
    /// </summary>
    public int IsLianXu;
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        #region 获取鼠标前后两帧偏差
        Vector3 _newMousePosition = Input.mousePosition;
        // A zero previous position skips the delta, which covers the first frame;
        // _chaMousePosition then keeps its last value.
        if (_oldMousePosition != Vector3.zero)
        {
            _chaMousePosition = _newMousePosition - _oldMousePosition;
        }
        _oldMousePosition = _newMousePosition;//更新鼠标位置
        #endregion

        #region 单击选中
        // Only objects on the _WrapDaoGuan layer react to clicks, and the collider is made solid
        // first.
        if (gameObject.layer == LayerMask.NameToLayer("_WrapDaoGuan") && Lab3D.mouseState == MouseState.DOWN)
        {
            GetComponent<CapsuleCollider>().isTrigger = false;
            // The ray may hit any collider, and a tube resting on the rack (_InZhiJia) cannot be
            // selected this way.
            if (Physics.Raycast(_camera.ScreenPointToRay(Input.mousePosition), out hit) && !_InZhiJia)
            {
                //球心坐标和球面鼠标点击点坐标之间距离大于设定值
                if (Vector3.Distance(hit.point, transform.position) > _H)
                {
                    tag = "Untagged";
                    Lab3D.UpdatePlayerAndPlayerControl();
                    labObj.isMenuEnable = false;
                    Lab3D.isMouseCtrlButton = true;
                }//不可选择,相距太近
                else
                {
                    tag = "Xuanze";
                    Lab3D.UpdatePlayerAndPlayerControl();
                }
            }
        }
        if (Lab3D.mouseState == MouseState.UP)
        {
            // Releasing over empty space restores Xuanze and ends tilting; releasing over any
            // collider keeps the current tag.
            if (!Physics.Raycast(_camera.ScreenPointToRay(Input.mousePosition), out hit))
            {
                tag = "Xuanze";
                Lab3D.UpdatePlayerAndPlayerControl();
            }
        }
        #endregion

        //选中后控制管件转动
        if (tag == "Untagged" && Lab3D.mouseState == MouseState.DOWN && _CanXuanZhuan)
        {
            // Angle replaces the first argument with the position of _hitPoint.
            Angle(_hit, transform.position, Input.mousePosition);
        }

        #region 获取支架前后两帧偏差
        Vector3 _newZhiJiaPosition = ShiGuanZhiJia.transform.position;
        if (_old != Vector3.zero)
        {
            _cha = _newZhiJiaPosition - _old;
        }
        _old = _newZhiJiaPosition;
        #endregion

        //支架移动后重新接收连接处坐标信息至数组
        if (_cha.x != 0)
        {
            //清除连接的物体集合
            LinkByCenter.Clear();
            _my.x += _cha.x;
            int c = 0;
            foreach (Transform tranWrap in ShiGuanZhiJia.transform)
            {
                c++;
                if (tranWrap.transform.name == "_Wrap" + (c - 1))
                {
                    LinkByCenter.Add(tranWrap.transform.position);
                }
            }
        }

        //玻璃管脱离支架
        if (_tc)
        {
            _my = transform.position;
        }
        else
        {
            // The x values must match exactly. If none matches, _my keeps its last value, so the
            // tube stays at the last matched point, shifted with the rack.
            for (int i = 0; i <= 5; i++)//每次循环比较球心坐标与连接点坐标X坐标
            {
                if (transform.position.x == LinkByCenter[i].x)
                {
                    _my = LinkByCenter[i];
                }
            }
            // Only x is pinned; y and z stay free.
            transform.position = new Vector3(_my.x, transform.position.y, transform.position.z);
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    int FanXiang()//鼠标在Y轴方向翻向
    {
        // Moving clockwise around the tube on screen gives 1 and counter-clockwise gives 2. In
        // quadrant 1, a move right and down (x > 0, y < 0) gives 1. A purely horizontal or
        // vertical move, or quadrant 0, gives 0.
        int FanXiang = 0;
        int XiangXian = MouseXiangXian();
        if (XiangXian == 1)
        {
            if (_chaMousePosition.x > 0 && _chaMousePosition.y < 0)
            {
                FanXiang = 1;
            }
            if (_chaMousePosition.x < 0 && _chaMousePosition.y > 0)
            {
                FanXiang = 2;
            }
        }
        if (XiangXian == 2)
        {
            if (_chaMousePosition.x > 0 && _chaMousePosition.y > 0)
            {
                FanXiang = 1;
            }
            if (_chaMousePosition.x < 0 && _chaMousePosition.y < 0)
            {
                FanXiang = 2;
            }
        }
        if (XiangXian == 3)
        {
            if (_chaMousePosition.x < 0 && _chaMousePosition.y > 0)
            {
                FanXiang = 1;
            }
            if (_chaMousePosition.x > 0 && _chaMousePosition.y < 0)
            {
                FanXiang = 2;
            }
        }
        if (XiangXian == 4)
        {
            if (_chaMousePosition.x < 0 && _chaMousePosition.y < 0)
            {
                FanXiang = 1;
            }
            if (_chaMousePosition.x > 0 && _chaMousePosition.y > 0)
            {
                FanXiang = 2;
            }
        }
        return FanXiang;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    int MouseXiangXian()//鼠标对目标物体的方位
    {
        // Quadrants run counter-clockwise from upper right, as on a math plot. A mouse exactly
        // level with or above/below the tube's screen point gives 0.
        int FanXiangXiangXian = 0;

        Vector3 _MousePosition = Input.mousePosition;
        Vector3 _ShiGuanPosition = _camera.WorldToScreenPoint(transform.position);

        if (_MousePosition.x > _ShiGuanPosition.x && _MousePosition.y > _ShiGuanPosition.y)
        {
            FanXiangXiangXian = 1;
        }
        if (_MousePosition.x < _ShiGuanPosition.x && _MousePosition.y > _ShiGuanPosition.y)
        {
            FanXiangXiangXian = 2;
        }
        if (_MousePosition.x < _ShiGuanPosition.x && _MousePosition.y < _ShiGuanPosition.y)
        {
            FanXiangXiangXian = 3;
        }
        if (_MousePosition.x > _ShiGuanPosition.x && _MousePosition.y < _ShiGuanPosition.y)
        {
            FanXiangXiangXian = 4;
        }
        return FanXiangXiangXian;
    }
    //玻璃管竖直轴转动
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Angle(Vector3 hit, Vector3 ShiGuan, Vector3 MousePosition)
    {
        // One label per tube, found by name and parented under the object named by
        // LabObject.Texts.
        if (GameObject.Find(transform.name + "Text") == null)
        {
            _Text = Instantiate(Resources.Load("WebObj/弹窗容器"), Vector3.zero, Quaternion.identity) as GameObject;
            _Text.name = transform.name + "Text";
            _Text.transform.parent = GameObject.Find(LabObject.Texts).transform;//将找到的对象转换为容器父对象
        }
        hit = _hitPoint.transform.position;
        //============================UI示数		将球心转换至屏幕坐标下(目标物体屋里坐标转换为UI平面坐标)
        Vector3 _screenPosition = _camera.WorldToScreenPoint(hit);
        Vector3 _screenShiGuanPosition = _camera.WorldToScreenPoint(ShiGuan);
        #region 鼠标与球心之间的距离
        // Screen vector from the tube centre to the _MouseControl child, meaning the tube's
        // current pointing direction; its z is the depth difference of the two points.
        Vector3 _chaOfXAndY = _screenPosition - _screenShiGuanPosition;
        #endregion

        float arctan;
        // Unsigned gap in degrees, 0 to 180, between the mouse direction and the pointing
        // direction. FanXiang picks the sign, and the whole gap is applied in one call: with z =
        // 10, a gap of 40 and _Xstate 1, zAngle becomes 50.
        arctan = Vector3.Angle(MousePosition - new Vector3(_screenShiGuanPosition.x, _screenShiGuanPosition.y, 0), _chaOfXAndY);

        #region 转动方向
        // Each call recomputes from the same mouse position and delta in this frame, so all three
        // agree.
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

        if (_Xstate == 1 || _Xstate == 2)
        {
            float zAngle;
            if (_Xstate == 1)
            {
                zAngle = transform.localEulerAngles.z + arctan;
            }
            else
            {
                zAngle = transform.localEulerAngles.z - arctan;
            }

            #region 角度范围限制
            // zAngle here can be below 0 or above 360, since it is z plus or minus up to 180.
            if (IsLianXu == 1)
            {
                if (zAngle <= minRotation)
                {
                    zAngle = minRotation;
                }
                else if (zAngle >= maxRotation)
                {
                    zAngle = maxRotation;
                }
            }
            if (IsLianXu == 2)
            {
                float midRotation = (minRotation + maxRotation) * 0.5f;
                if (zAngle >= 0 && zAngle <= midRotation && zAngle >= minRotation)
                {
                    zAngle = minRotation;
                }
                if (zAngle > midRotation && zAngle <= 360 && zAngle <= maxRotation)
                {
                    zAngle = maxRotation;
                }
            }
            #endregion

            #region 靠近整角度时吸附
            // Snaps within 3 degrees: 88 becomes 90, and 358 becomes 0 through the 360 branch.
            if (Mathf.Abs(zAngle - 0) < 3)
            {
                zAngle = 0;
            }
            else if (Mathf.Abs(zAngle - 90) < 3)
            {
                zAngle = 90;
            }
            else if (Mathf.Abs(zAngle - 180) < 3)
            {
                zAngle = 180;
            }
            else if (Mathf.Abs(zAngle - 270) < 3)
            {
                zAngle = 270;
            }
            else if (Mathf.Abs(zAngle - 360) < 3)
            {
                zAngle = 0;
            }
            #endregion

            //角度刷新设置
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,
                transform.localEulerAngles.y,
                zAngle);
        }

        labObj.labRongQi.isQingDao = false;
        labObj.labRongQi.isForceDeg = true;
        labObj.labRongQi.isReDrawAll = true;

        #region 显示角度
        Vector3 _eulerAngles = transform.localEulerAngles;
        float yAngle = 0;
        // Shown value: 90 − z up to 90, else 450 − z; z = 30 shows 60, z = 180 shows 270, z = 0
        // shows 90.
        if (_eulerAngles.z >= 0 && _eulerAngles.z <= 90)
        {
            yAngle = 90 - _eulerAngles.z;
        }
        if (_eulerAngles.z > 90 && _eulerAngles.z <= 360)
        {
            yAngle = 450 - _eulerAngles.z;
        }
        if (yAngle == 360)
        {
            yAngle = 0;
        }
        if (GameObject.Find(transform.name + "Text") != null)
        {
            _Text.GetComponent<Text>().text = yAngle.ToString("0.00") + "°";
            Vector3 _textScreenPosition = _camera.WorldToScreenPoint(hit);
            // The label sits 60 pixels right of the _MouseControl point.
            _Text.transform.position = new Vector3(_textScreenPosition.x + 60, _textScreenPosition.y, 0);//旋转文字
        }
        #endregion

        #region 寻找遍历中的容器
        // The last match wins; without one, LabShiGuan keeps its earlier value and may still be
        // null.
        foreach (LabObject labElement in Lab3D.labObjs)
        {
            if (labElement.gmeObj == gameObject)
            {
                LabShiGuan = labElement as LabObjectChem;
            }
        }
        #endregion

        #region 上传角度值至容器
        int intDate = 0;
        LabShiGuan.labRongQi.isQingDao = false;
        // Maps tilt to −90 to 90: z = 40 gives 40, and z = 315 gives −45; z between 90 and 270
        // leaves 0.
        if (_eulerAngles.z >= 0 && _eulerAngles.z <= 90.00001f)
        {
            intDate = (int)Mathf.Round(_eulerAngles.z);
        }
        if (_eulerAngles.z > 270 && _eulerAngles.z <= 360)
        {
            intDate = (int)Mathf.Round(_eulerAngles.z - 360);
        }
        // The liquid is emptied only in a narrow window around 270, or at exactly 90.00001, so
        // a tilt that jumps past these values in one frame does not empty the tube.
        if (Mathf.Abs(_eulerAngles.z - 270) < 1 || _eulerAngles.z == 90.00001f)
        {
            LabShiGuan.chemContainer.ClearLiquid();
        }
        // Overwrites slot 0 on each call, so intDates must already have an entry.
        LabShiGuan.intDates[0] = intDate;
        LabShiGuan.labRongQi.isReDrawAll = true;
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnTriggerStay(Collider other)
    {
        //放在支架上
        if (other.transform.name == ShiGuanZhiJia.transform.name)
        {
            _tc = false;
            _InZhiJia = true;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnTriggerExit(Collider other)
    {
        //脱离支架
        if (other.transform.name == ShiGuanZhiJia.transform.name)
        {
            // Leaving the rack stops x pinning; Update then lets _my follow the transform.
            _tc = true;
            _InZhiJia = false;
        }
    }
}
