/*
 * Registers its object with Lab3D as a rigid lab item in Awake and restores the saved transform
 * and physics flags in Start. Each frame, Update plays a squeeze-and-refill animation on two child
 * parts, switches physics while the object is grabbed, and places it relative to the objects it is
 * linked to. LateUpdate then drags a chain of hose children so each one follows its neighbours.
 * The public isDaQi flag starts the squeeze, and the code clears it once the squeeze is applied.
 */
using UnityEngine;



public class _DaQiTong_S : MonoBehaviour
{
    GameObject gmeObjMain;
    GameObject gmeQiTongDing;
    GameObject gmeQiTongDi;
    GameObject gmeQiTongShen;
    public GameObject gmeQiTongZui;
    GameObject gmeBody;
    
    /// <summary>
    /// Created in Awake and added to Lab3D.labObjs, so every later method assumes Awake has already
    /// run.
    /// </summary>
    LabObject labObj = null;

    GameObject gmeQiGuanTou;
    GameObject gmeQiGuanWei;
    GameObject gmeQiGuanMiddle;
    GameObject gmeQiGuanNext;
    GameObject gmeQiGuanSecond;

    GameObject gmeQiGuan;
    GameObject gmeDiZuoKou;
    public bool isDaQi;
    void Awake()
    {
        gmeObjMain = this.gameObject;

        labObj = new LabObject();



        labObj.gmeObj = gmeObjMain;
        labObj.parentName = "";
        
        
        // ObjNameNO is post-incremented, so each instance gets a distinct suffix; with a counter
        // of 3 the name ends in 3 and the counter becomes 4.
        gmeObjMain.name = "大气筒" + (Lab3D.ObjNameNO++);
        labObj.name = gmeObjMain.name;
        // These saved values are applied again in Start.
        labObj.scale0 = transform.localScale;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.position0 = transform.position;
        labObj.isRigidbody = true;
        labObj.isKinematic = false;
        labObj.isUseGravity = true;
		// LateUpdate and Update use these children every frame without null checks, so each name
		// must match a child.
		gmeQiGuan = Lab3D.GetChildGameObjectByName(gameObject, "后壳体");
        gmeQiGuanTou = Lab3D.GetChildGameObjectByName(gameObject, "气管头");
        gmeQiTongDing = Lab3D.GetChildGameObjectByName(gameObject, "气筒顶");
        gmeQiTongDi = Lab3D.GetChildGameObjectByName(gameObject, "气筒底");
        gmeQiTongShen = Lab3D.GetChildGameObjectByName(gameObject, "气筒身");
        gmeBody = Lab3D.GetChildGameObjectByName(gameObject, "Body");
        gmeDiZuoKou = Lab3D.GetChildGameObjectByName(gameObject, "底座孔");
        gmeQiGuanWei = Lab3D.GetChildGameObjectByName(gameObject, "气管尾");
        gmeQiGuanNext = Lab3D.GetChildGameObjectByName(gameObject, "气管下头");
        gmeQiGuanMiddle = Lab3D.GetChildGameObjectByName(gameObject, "气管中");
        gmeQiGuanSecond = Lab3D.GetChildGameObjectByName(gameObject, "气管二");
        // A one-entry menu: iCount matches the array length of 1, and that entry's state is 1.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.strMenu[0] = "数字萤光板";
        labObj.labMenu.iCount = 1;
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.isMenuEnable = true;

        labObj.settingDialogName = "三维标注设置";
        labObj.limitEXType = 1;
        // The scene's desktop bounds are copied here, but Update overwrites both limits every
        // frame.
        labObj.limitMinPosition = new UnityEngine.Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new UnityEngine.Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        labObj.isCastShadows = false;
        labObj.type = "刚物体模型";


        //添加交互盒子
        Lab3D.AddTCBoxA(labObj, labObj.type);

        // Registered only after every field is set, so Lab3D sees a complete record.
        Lab3D.labObjs.Add(labObj);
    }
    void Start()
    {
        // Rotation is reset to identity before rotating by the saved Euler angles, so the result
        // matches the angles read in Awake rather than adding to the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        
        
        // Awake sets isRigidbody to true, so this branch always runs and expects a Rigidbody on
        // the object.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs one Update pass by hand so links and limits are set before the first regular frame.
        Update();
    }
    void LateUpdate()
    {
        

            // The hose tail sits 0.001 left of the nozzle.
            gmeQiGuanWei.transform.position = gmeQiTongZui.transform.position - new Vector3(0.001f, 0, 0);
            // Moves to the x,y midpoint of the tail and the lower head, keeping its own z; with
            // tail x 0 and lower head x 0.2 it lands at 0.1. The lower head's value is from before
            // the next line moves it.
            gmeQiGuanMiddle.transform.position = new Vector3((gmeQiGuanWei.transform.position.x + gmeQiGuanNext.transform.position.x) / 2,
                (gmeQiGuanWei.transform.position.y + gmeQiGuanNext.transform.position.y) / 2, gmeQiGuanMiddle.transform.position.z);
            // Uses the middle piece just moved: with middle x 0.1 and second x 0.3 it lands at
            // 0.2.
            gmeQiGuanNext.transform.position = new Vector3((gmeQiGuanMiddle.transform.position.x + gmeQiGuanSecond.transform.position.x) / 2,
                (gmeQiGuanMiddle.transform.position.y + gmeQiGuanSecond.transform.position.y) / 2,
                gmeQiGuanNext.transform.position.z);

        // Places the hose head where the base hole would be if it were a child of Body.
        gmeQiGuanTou.transform.position = gmeBody.transform.TransformPoint(gmeDiZuoKou.transform.localPosition);
    }
    void Update()
    {
        // Minimum and maximum position limits are both set to (0.4, 0, 0) every frame.
        labObj.limitMinPosition = new UnityEngine.Vector3(0.4f, 0, 0);
        labObj.limitMaxPosition = new UnityEngine.Vector3(0.4f, 0, 0);

        if (isDaQi)
        {
            // The squeeze happens in one frame. If the scale is already at or below 0.1, the flag
            // stays set.
            if (gmeQiTongShen.transform.localScale.y > 0.1f)
            {
                gmeQiTongShen.transform.localScale = new Vector3(1, 0.1f, 1);
                gmeQiTongDing.transform.localPosition = new Vector3(gmeQiTongDing.transform.localPosition.x, 0.08f, gmeQiTongDing.transform.localPosition.z);
                isDaQi = false;
            }
        }
        else
        {
            // While the flag is clear, this looks up the MyCamera-tagged object every frame and
            // clears its isChongQi.
            GameObject.FindGameObjectWithTag("MyCamera").GetComponent<garvetec_chu_043_S>().isChongQi = false;
            // Refill grows the scale 0.9 per second while the top rises 0.068 per second, so going
            // from 0.1 to 1 takes about one second; the last step can overshoot 1.
            if (gmeQiTongShen.transform.localScale.y < 1)
            {
                gmeQiTongShen.transform.localScale = new Vector3(1, gmeQiTongShen.transform.localScale.y + 0.9f * Time.deltaTime, 1);
                gmeQiTongDing.transform.position = new Vector3(gmeQiTongDing.transform.position.x, gmeQiTongDing.transform.position.y + 0.068f * Time.deltaTime, gmeQiTongDing.transform.position.z);
            }
        }

        // While the object is grabbed and the mouse is down, gravity is off and the body is zeroed
        // and put to sleep.
        if (gmeObjMain.layer == LayerMask.NameToLayer("GRAB") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                // Keeps only the vertical speed, so horizontal drift stops when the object is
                // released.
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Runs the local properties, then Lab3D link propagation, then link placement, then
        // clamping. It refreshes the properties again so linked objects read the final nozzle
        // position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }



    public void UpdateLinkByPropertys()
    {
    }


    //传播交互信息
    public void UpdateLinkToPropertys()
    {
        
        // Each link target receives the nozzle's world position.
        foreach (Lab3D.LinkToProperty lp in labObj.linkToPropertys)
        {
            lp.position = gmeQiTongZui.transform.position;
        }


    }


    //传播fft物体相对于约束物体的位移变化
    public void UpdateTransFormForLink()
    {
        // No link placement while the object is dragged.
        if (gmeObjMain.layer == LayerMask.NameToLayer("GRAB") && Lab3D.mouseState == MouseState.DOWN) return;
        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            // For any link type other than "infinite", the object becomes kinematic and sits 0.6
            // in x from the linked property's position.
            if (lt.linkType != "infinite")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lt.linkByProperty.position + new Vector3(0.6f, 0, 0);
                continue;
            }

            // An infinite link only aligns z while the object is grabbed or when it has exactly
            // one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("GRAB") && labObj.linkedTos.Count != 1) continue;
            if (Lab3D.FindLabObjectByGuid(lt.guid) == null) continue;
            GameObject gmeLinked = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
            // Copies only z from the linked object and keeps x and y.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
        }
    }


}
