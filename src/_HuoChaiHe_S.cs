/*
 * Registers this GameObject as a lab object whose position is limited to the desktop bounds, then
 * keeps its link data and a named child object in step every frame. Awake builds the LabObject
 * record from the starting transform and adds it to Lab3D.labObjs. Start relies on that record to
 * restore the pose and finds the Dot anchor child. Each Update publishes the current position to
 * link-to entries, follows linked objects unless the mouse is down or the object is on the DragObj
 * layer, and applies FixVelocity or FixPosition depending on isRigidbody. When the child loses its
 * parent, a clone is made at Dot.
 */
using UnityEngine;
using UnityEngine.UI;

public class _HuoChaiHe_S : MonoBehaviour
{
    private GameObject gmeObjMain;
    private LabObject labObj;
    private GameObject GmeHuoChai;
    private GameObject Dot;

    void Awake()
    {
        // The object is given a name with a running number, so every matchbox instance has a
        // unique name in the lab object list.
        gmeObjMain = gameObject;
        // ObjNameNO is post-incremented, so the name uses the current value and the next instance
        // gets a number one higher.
        gmeObjMain.name = "\u706B\u67f4_" + Lab3D.ObjNameNO++;  

        labObj = new LabObject();
        labObj.name = gmeObjMain.name;
        labObj.gmeObj = gmeObjMain;
        // The starting pose is saved here so that Start can reapply it.
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.position0 = transform.position;

        labObj.scale0 = transform.localScale;

        labObj.parentName = "";

        labObj.isSeparateXZ = true;  //与许愿池不要连动回正
        // The x and y limits match the desktop bounds, and z is widened by 0.025 on each side; for
        // example, a desktopMin.z of 0 gives a minimum z of -0.025.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z - 0.025f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z + 0.025f);

        labObj.isKinematic = false;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.mass = 0;
        labObj.isCastShadows = true;

        // The type field and the AddTCBoxA key are the same text: the enum member's integer value
        // written as a string.
        labObj.type = ((int)UniversalObjectAux.universalObjectType.HuoChainHe).ToString(); //火柴盒
        Lab3D.AddTCBoxA(labObj, ((int)UniversalObjectAux.universalObjectType.HuoChainHe).ToString());

        labObj.limitPXType = 2;  //位置限制类型
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;       
        Lab3D.labObjs.Add(labObj);
        // The child is found by name prefix, and Update resets its name each frame so that the
        // prefix keeps matching after cloning.
        GmeHuoChai = Lab3D.GetChildGameObjectStartsWith(gameObject, "huoChaiCP"); //取得火柴磕的子物体


        return;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Resetting to identity before Rotate makes the final rotation equal eulerAngles0 instead
        // of adding it to the current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        Dot = Lab3D.GetChildGameObjectStartsWith(gameObject, "Dot"); //火柴盒的锚点
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // With isRigidbody set to false in Awake, the FixPosition branch runs.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            Lab3D.FixVelocity(labObj);
        }
        else
        {
            Lab3D.FixPosition(labObj);
        }
        return;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        UpdateTransFormForLink();

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
            Lab3D.FixVelocity(labObj);
        }
        else
        {
            Lab3D.FixPosition(labObj);
        }

        //============火火柴盒的特殊功能
        GmeHuoChai.transform.name = "huoChaiCP";  //克隆时的名称：后面的#去掉
        GmeHuoChai.layer = LayerMask.NameToLayer("DragObj"); //解决克隆时与pole相交的问题
        Lab3D.UpdatePlayerAndPlayerControl(); //可以允许碰火柴，不允许碰火柴盒（被卡死）

        // The clone replaces the field's reference, so the detached original is no longer handled
        // by this component.
        if (GmeHuoChai.transform.parent == null)
        {
            GmeHuoChai = Instantiate(GmeHuoChai, Dot.transform.position, Quaternion.identity);
            GmeHuoChai.transform.parent = this.gameObject.transform;
        }


        // On the DragObj layer, a mouse-down returns early and skips the Sleep call; otherwise the
        // body is put to sleep. Off that layer, the body is woken and its gravity flag is
        // restored.
        if (Lab3D.isAlwaysShowShadow == false)
        {
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("DragObj"))
            {
                if (Lab3D.mouseState == MouseState.DOWN)
                {
                    // Only vertical motion is kept; for example, a velocity of (1,-2,3) becomes
                    // (0,-2,0).
                    labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
                    return;
                }
                else
                {
                    labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                }
            }
            else
            {
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                Lab3D.FixVelocity(labObj);
            }
        }
    }

    //将实体参数写入道具的参数中
    public void UpdateLinkByPropertys()
    {
        //如果有关联对象，那么道具的位置参数无效，由关联对象的位置参数确定
    }

    //将实体位置写入Link对象的参数中，便于被绑定的实体跟随连动
    public void UpdateLinkToPropertys()
    {
        // Each entry receives the current world position for followers to read.
        foreach (Lab3D.LinkToProperty o in labObj.linkToPropertys)
        {
            o.position = labObj.gmeObj.transform.position;
        }
    }

    //作为LinkedTo链接对象后更新道具位置
    public void UpdateTransFormForLink()
    {
        // Both guards return before any linked-to entry is read.
        if (Lab3D.mouseState == MouseState.DOWN)
        {
            return; //自己静止时不受贴贴对象的影响
        }
        if (gmeObjMain.layer == LayerMask.NameToLayer("DragObj"))  //自己为active贴附状态时，不响应位移（比如吸盘），拖到桌面时才脱离
        {
            return;
        }

        foreach (Lab3D.LinkedTo o in labObj.linkedTos)
        {
            // A hide-type link copies only z from the linked object and keeps x and y. It makes
            // the body kinematic, and break ignores later entries.
            if (o.linkType == "径向绑定_hide隐藏物体附属")//隐藏类型的绑定的情况
            {

                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true; //静止
                LabObject linkObj = Lab3D.FindLabObjectByGuid(o.guid);
                GameObject gmeObjLink = linkObj.gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjLink.transform.position.z);
                break;
            }

            // Other link types apply only when there is exactly one linked-to entry.
            if (labObj.linkedTos.Count != 1)
            {
                continue;
            }
            if (Lab3D.FindLabObjectByGuid(o.guid) == null)
            {
                continue;
            }
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("DragObj"))
            {
                continue;
            }

            // For example, a linkByProperty position of (1,0,2) plus a relativePosition of
            // (0,0.1,0) places the object at (1,0.1,2).
            labObj.gmeObj.transform.position = o.linkByProperty.position + o.relativePosition;
        }
    }
}
