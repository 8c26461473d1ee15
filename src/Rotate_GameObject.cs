/*
 * Drives a rotatable lab part: each frame the angle from linkToCenter2 to the draggable
 * linkToCenter1 sets the rotation of shapesH, clamped by minRotation, maxRotation and IsLianXu.
 * Start has to run first, because it builds labObj and finds LabShiGuan, the Lab3D entry for this
 * object, which Update reads every frame. Update also places an optional angle label over Dot, and
 * ShowDeg writes the signed angle into LabShiGuan's data. Trigger callbacks set IsinZhiJia, and a
 * LinkType_A link sets a local flag. Either one stops the drag and parks linkToCenter1 far away.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;



public partial class Rotate_GameObject : MonoBehaviour
{
    public GameObject Dot;
    // 当前物体的2个连接物体
    public GameObject linkToCenter1;
    public GameObject linkToCenter2;
    // 本物体有1个子级
    public GameObject shapesH;

    GameObject gmeObjMain;
    LabObjectChem labObj;
    LabObjectChem LabShiGuan; //试管物体
    GameObject _Text;
    Camera _camera;
    public int minRotation; // 旋转下限
    public int maxRotation; // 旋转上限
    public int IsLianXu; //是否连续，1反范围为下限，2反范围为上限
    float deg = 0;
    public GameObject GmeShiGuanZhiJia;
    Texture2D _cursorTexture;
    CursorMode cursorMode = CursorMode.ForceSoftware;
    Vector2 hotSpot = Vector2.zero;

    RaycastHit hit;
    Texture2D MouseTexture;
    public float _H;
    public float _MaxH;
    GameObject L_UI;
    Camera L_E;
    GameObject Mouse3D;
    GameObject gmeCanvas;
    bool IsinZhiJia;
    Vector3 LocalLinkToCenter1;
    Vector3 LocalLinkToCenter2;

    void Start()
    {
        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = gameObject;
        // A fresh local record with no parent; ShowDeg writes its labRongQi flags, and the two
        // linked-name lookups in Update use it.
        labObj = new LabObjectChem();
        labObj.name = gmeObjMain.name;
        labObj.gmeObj = gmeObjMain;
        labObj.parentName = "";

        _camera = Camera.main;
        LocalLinkToCenter1 = linkToCenter1.transform.localPosition;
        LocalLinkToCenter2 = linkToCenter2.transform.localPosition;
        Lab3D.FindLabObjectByGameObject(linkToCenter1);
        _cursorTexture = Resources.Load("箭头") as Texture2D;
        // Scans every registered object, so if several share this gameObject the last one wins.
        foreach (LabObject labobj in Lab3D.labObjs)
        {
            if (labobj.gmeObj == this.gameObject)
            {
                LabShiGuan = labobj as LabObjectChem;
            }
        }
        gmeCanvas = GameObject.Find("Canvas");
        MouseTexture = Resources.Load("箭头") as Texture2D;
    }
	void Update()
	{
        if (Lab3D.showModel == "ShowModel_A" || CameraMain_S.Is3D)
        {
            // The UI objects are looked up lazily, and only in modes where the label is projected
            // through the L_E and L_UI cameras.
            if (L_UI == null)
            {
                L_UI = GameObject.Find("L_UI").gameObject;
            }
            if (L_E == null)
            {
                L_E = GameObject.Find("L_E").GetComponent<Camera>();
            }
            if (Mouse3D == null)
            {
                Mouse3D = GameObject.Find("Mouse3D");
            }
        }
        XiuZhenInZhiJia();
        if (_Text != null)
        {
            if (Lab3D.showModel == "3压强Pa")
            {
                Vector3 v2 = _camera.WorldToScreenPoint(Dot.transform.position);
                _Text.GetComponent<Text>().fontSize = 15;
                // Reads the angle back from the label text, e.g. "45°" gives 45, which is under
                // 90, so the label goes 30 px left of Dot instead of 60 px right.
                float f = float.Parse(_Text.GetComponent<Text>().text.ToString().Replace("°", ""));
                _Text.transform.position = new Vector3(v2.x + 60, v2.y, 0);
                if (f < 90)
                {
                    _Text.transform.position = new Vector3(v2.x - 30, v2.y, 0);
                }
            }
            else if (Lab3D.showModel == "ShowModel_A")
            {
                Vector3 post1 = L_E.WorldToScreenPoint(Dot.transform.position);
                // Maps Dot from the L_E screen into the L_UI camera's world by removing the offset
                // between the two cameras, then keeps the projected depth.
                Vector3 offset1 = L_E.transform.position - L_UI.transform.position;
                Vector3 screen1 = post1 - offset1;
                _Text.transform.position = L_UI.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(screen1.x, screen1.y, post1.z));
                // The scale is the label's distance from L_UI over the canvas distance, so a label
                // twice as far as the canvas is drawn at scale 2 and keeps its apparent size.
                float _scale = 1 * Vector3.Distance(L_UI.transform.position, _Text.transform.position) / Vector3.Distance(L_UI.transform.position, gmeCanvas.transform.position);
                _Text.transform.localScale = new Vector3(_scale, _scale, 1);
            }
            if (CameraMain_S.Is3D && Lab3D.showModel == "ShowModel_B")
            {
                Vector3 post2 = L_E.WorldToScreenPoint(Dot.transform.position);
                Vector3 offset2 = L_E.transform.position - L_UI.transform.position;
                Vector3 screen2 = post2 - offset2;
                _Text.transform.position = L_UI.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(screen2.x, screen2.y, post2.z));
                float _scale = 1 * Vector3.Distance(L_UI.transform.position, _Text.transform.position) / Vector3.Distance(L_UI.transform.position, gmeCanvas.transform.position);
                _Text.transform.localScale = new Vector3(_scale, _scale, 1);
            }
            if (CameraMain_S.Is3D == false && Lab3D.showModel == "ShowModel_B")
            {
                Vector3 v3 = _camera.WorldToScreenPoint(Dot.transform.position);
                _Text.transform.position = new Vector3(v3.x + 60, v3.y, 0);
            }
        }

        bool isYiDong = false;
        // A link of type LinkType_A only counts when its guid still resolves to an object.
        foreach (Lab3D.LinkedTo ob in LabShiGuan.linkedTos)
        {
            if (ob.linkType == "LinkType_A" && Lab3D.FindLabObjectByGuid(ob.guid) != null)
            {
                Lab3D.GetChildGameObjectStartsWith(Lab3D.FindLabObjectByGuid(ob.guid).gmeObj, "Child_A");
                isYiDong = true;
            }
        }

        if (isYiDong)
        {
            if (_Text != null)
            {
                _Text.SetActive(false);
            }
        }
        else
        {
            float  distance = Vector3.Distance(linkToCenter1.transform.position, linkToCenter2.transform.position);
            // The radius is floored at 0.03 so linkToCenter1 is never snapped onto linkToCenter2
            // below.
            if (distance < 0.03f)
            {
                distance = 0.03f;
            }
            float radius = Math3D.XYToRad(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x, linkToCenter1.transform.position.y - linkToCenter2.transform.position.y);
            // Radians to degrees, since 57.295776 is 180/π.
            deg = 57.295776f * radius;
            // Snapping happens only while either named link is missing. Within 2° of an axis the
            // angle locks to it, e.g. 88.5 becomes 90, and near 360 the angle wraps to 0.
            if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter1") == null
                || Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter2") == null)
            {
                if (Mathf.Abs(deg - 0) < 2f)
                {
                    deg = 0;
                }
                else if (Mathf.Abs(deg - 90) < 2f)//第一象限
                {
                    deg = 90;
                }
                else if (Mathf.Abs(deg - 180) < 2f) //第二象限
                {
                    deg = 180;
                }
                else if (Mathf.Abs(deg - 270) < 2f) //第三象限
                {
                    deg = 270;
                }
                else if (Mathf.Abs(deg - 360) < 2f)
                {
                    deg = 0;
                }
            }

            if (IsinZhiJia == false && linkToCenter1.gameObject.layer == LayerMask.NameToLayer("3Object"))
            {
                ShowDeg();
            }
            // Runs after snapping so the clamp sees the final deg and can overwrite it.
            IsXuanZhuan(minRotation, maxRotation, IsLianXu);
            if (linkToCenter1.gameObject.layer == LayerMask.NameToLayer("3Object") && Lab3D.mouseState == MouseState.DOWN)
            {
                radius = deg / 180 * Mathf.PI;
                // Resetting before Rotate makes the rotation absolute, deg − 90, rather than
                // adding to the previous frame's value.
                shapesH.transform.rotation = Quaternion.identity;
                if (IsinZhiJia == false)
                {
                    shapesH.transform.Rotate(0, 0, deg - 90);
                    if (_Text != null)
                    {
                        _Text.SetActive(true);
                    }
                }
                float z = shapesH.transform.localEulerAngles.z;
                // At an exact limit, radius is taken from the clamped deg, so linkToCenter1 is
                // moved back onto the circle of the given distance around linkToCenter2 and keeps
                // its own z.
                if (z == minRotation || z == maxRotation)
                {
                    linkToCenter1.transform.position = new Vector3(linkToCenter2.transform.position.x + distance * Mathf.Cos(radius),
                        linkToCenter2.transform.position.y + distance * Mathf.Sin(radius), linkToCenter1.transform.position.z);
                }
            }
            else if (Lab3D.mouseState == MouseState.UP)
            {
                // On release the handle goes back to Dot.
                linkToCenter1.transform.position = Dot.transform.position;
                if (_Text != null)
                {
                    _Text.SetActive(false);
                }
            }
        }

        if (IsinZhiJia || isYiDong)
        {
            // Moves the handle far away so it can't be grabbed while the object is on the holder
            // or linked.
            linkToCenter1.transform.position = new Vector3(100, 100, 100);
        }
    }

    /// <summary>
    /// 放在尺子物体相邻的连接物体上,是也能跟随移动入口
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter(Collider other)
    {
        // The match is by name only, so any collider with the same name as GmeShiGuanZhiJia
        // counts.
        if (other.name == GmeShiGuanZhiJia.name)
        {
            IsinZhiJia = true;
        }
    }
    /// <summary>
    /// Re-asserting the flag each physics step keeps it true while the overlap lasts.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.name == GmeShiGuanZhiJia.name)
        {
            IsinZhiJia = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.name == GmeShiGuanZhiJia.name)
        {
            IsinZhiJia = false;
        }
    }

    //展示角度数值
    void ShowDeg()
    {
        labObj.labRongQi.isQingDao = false;
        labObj.labRongQi.isForceDeg = true;
        labObj.labRongQi.isReDrawAll = true;
        // Unity gives local euler z in [0, 360), which the branches below turn into a signed
        // angle.
        Vector3 _rotation = this.transform.localEulerAngles;
        int angle1 = 0;

        LabRongQi tmpLabObj = LabShiGuan.labRongQi;
        tmpLabObj.isQingDao = false;
        tmpLabObj.isForceDeg = true;
        if (_rotation.z >= 0 && _rotation.z <= 95)
        {
            angle1 = (int)Mathf.Round(_rotation.z);
        }
        // For example, z = 300 gives −60, and z = 360 gives 0.
        if (_rotation.z >= 265 && _rotation.z <= 360)
        {
            angle1 = (int)Mathf.Round(_rotation.z - 360);
        }
        if (_rotation.z > 95 && _rotation.z < 180)
        {
            angle1 = (int)Mathf.Round(_rotation.z);
            // The liquid is cleared only when tilted past 120° on this side.
            if (_rotation.z > 120 && _rotation.z < 180)
            {
                LabShiGuan.chemContainer.ClearLiquid();
            }
        }
        if (_rotation.z >= 180 && _rotation.z < 265)
        {
            // For example, z = 200 gives −160. From 180 up to 240 the liquid is cleared, so
            // together with the branch above, clearing covers angles past ±120°.
            angle1 = (int)Mathf.Round(_rotation.z - 360);
            if (_rotation.z >= 180 && _rotation.z < 240)
            {
                LabShiGuan.chemContainer.ClearLiquid();
            }
        }
        // The same signed angle goes to slot 0 of intDates and to forceDeg, and then a full redraw
        // is requested.
        LabShiGuan.intDates[0] = angle1;
        tmpLabObj.forceDeg = angle1;
        LabShiGuan.labRongQi.isReDrawAll = true;
    }
    /// <summary>
    /// Works on shapesH's current z and changes only deg (and with mode 2 during a drag, the z
    /// itself). Each deg it sets is a limit plus 90, to undo the deg − 90 applied in Update.
    /// </summary>
    void IsXuanZhuan(float _min, float _max, int Connect)
    {
        float z = shapesH.transform.localEulerAngles.z;
        if (Connect == 1)
        {
            // Mode 1 keeps z inside [_min, _max]. Above _max, deg + 89.9999 makes the next
            // rotation land just under _max.
            if (z > _max)
            {
                deg = _max + 89.9999f;
            }
            if (z < _min)
            {
                deg = _min + 90;
            }
        }
        else if (Connect == 2)
        {
            // Mode 2 forbids the open interval (_min, _max) and pushes z to the nearer edge. With
            // min 30 and max 150, z = 100 is past the midpoint 90, so z becomes 151 and deg 240.
            if (z > _min && z < _max)
            {
                if (z > (_min + _max) / 2)
                {
                    deg = _max + 90;
                    if (linkToCenter1.gameObject.layer == LayerMask.NameToLayer("3Object") && Lab3D.mouseState == MouseState.DOWN)
                    {
                        shapesH.transform.localEulerAngles = new Vector3(shapesH.transform.localEulerAngles.x, shapesH.transform.localEulerAngles.y, _max + 1);
                        // Forcing the mouse state to UP ends the drag, so on the next frame the
                        // handle returns to Dot.
                        Lab3D.mouseState = MouseState.UP;
                    }
                }
                else
                {
                    deg = _min + 90;
                    if (linkToCenter1.gameObject.layer == LayerMask.NameToLayer("3Object") && Lab3D.mouseState == MouseState.DOWN)
                    {
                        Lab3D.mouseState = MouseState.UP;
                        // Below the midpoint, z goes one degree under _min. Here the drag is ended
                        // before z is written, the opposite order from the branch above.
                        shapesH.transform.localEulerAngles = new Vector3(shapesH.transform.localEulerAngles.x, shapesH.transform.localEulerAngles.y, _min - 1);
                    }
                }
            }
        }
    }

    void XiuZhenInZhiJia()
    {
        // A Y3DScaleChild link locks this object's local rotation at zero, checked every frame.
        foreach (Lab3D.LinkedTo ob in LabShiGuan.linkedTos)
        {
            if (ob.linkType == "Y3DScaleChild")
            {
                if (base.transform.localEulerAngles.z != 0)
                {
                    base.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
            }
        }
    }
}
