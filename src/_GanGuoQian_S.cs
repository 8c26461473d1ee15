/*
 * Registers a static lab object with the shared Lab3D scene when it wakes: it gives the GameObject
 * a numbered name, records its starting transform, and sets up a one-entry menu, desktop position
 * limits and a collision box before adding the record to Lab3D.labObjs. Start restores that
 * transform and clamps it. Each frame, Update switches rigidbody settings depending on whether the
 * object is held, copies its position into linked properties, follows the objects it is linked to,
 * and clamps again.
 */
using UnityEngine;

public class _GanGuoQian_S : MonoBehaviour
{
    LabObject labObj;

    void Awake()
    {
        labObj = new LabObject();

        labObj.prefabName = string.Empty;
        labObj.parentName = string.Empty;
        // The counter is read before it is incremented. For example, if it is 5, the name becomes
        // "_GanGuoQian_S5" and the counter becomes 6, which is why showName below uses ObjNameNO -
        // 1 to show the same 5.
        base.gameObject.name = "_GanGuoQian_S" + (Lab3D.ObjNameNO++);

        labObj.name = gameObject.name;

        labObj.gmeObj = gameObject;

        labObj.position0 = transform.position;
        labObj.scale0 = transform.localScale;
        labObj.eulerAngles0 = transform.eulerAngles;

        //静态物体
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.isMenuEnable = true;

        labObj.isCastShadows = true;

        labObj.labMenu = new LabMenu();
        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new string[] { "属性菜单" };
        labObj.labMenu.iMenuState = new int[] { 0 };
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.showName = "干果 0203-06-4s - " +  (Lab3D.ObjNameNO - 1);
        labObj.settingDialogName = "";
        // Overwrites the 0 set a few lines above, so the only menu entry ends up with state 2.
        labObj.labMenu.iMenuState[0] = 2;

        //限制坐标
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        // Together with the minimum above, this makes the allowed box the desktop bounds shrunk by
        // 0.08 on each x side and 0.04 on each z side, with y left at the desktop's own range.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
        //限制的创建
        labObj.limitPXType = 2; labObj.limitPYType = 2; labObj.limitPZType = 2;

        //限制欧拉角
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        //限制的创建
        labObj.limitEXType = 1; labObj.limitEYType = 1; labObj.limitEZType = 0;

        labObj.limitMinVelocity = new Vector3(0, 0, 0);
        labObj.limitVXType = 1; labObj.limitVYType = 1; labObj.limitVZType = 1;

        Lab3D.AddTCBoxA(labObj, "-0.05373001,-0.2233001,0.1287,0.03973999,0.183,0.1291");

        Lab3D.labObjs.Add(labObj);
    }

    // Start is called before the first frame update
    void Start()
    {
        {
            labObj.gmeObj.transform.position = labObj.position0;
            labObj.gmeObj.transform.localScale = labObj.scale0;

            labObj.gmeObj.transform.rotation = Quaternion.identity;
            // Rotate is relative, so the rotation is reset to identity first; without that reset,
            // the saved angles would be added to whatever rotation the object already had.
            labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        }

        if(labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Calling Update directly runs the linking and clamping once at start instead of waiting
        // for the first frame.
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        // Being on the Outline layer while the mouse is down counts as holding the object, so
        // physics is stilled with gravity off and velocity zeroed.
        if(gameObject.layer == LayerMask.NameToLayer("Outline") && Lab3D.mouseState == MouseState.DOWN)
        {
            //拖住物体
            if(labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if(labObj.gmeObj.GetComponent<Rigidbody>()                           != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                // Keeps only vertical velocity, so the object can still fall while its sideways
                // motion is cancelled.
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);
        // Lab3D refreshes this object's links first, and the object then moves to follow them.
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Repeated after clamping, so linked properties receive the clamped position rather than
        // the one before it.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {
    }
    //模型驱动数据改变
    public void UpdateLinkToPropertys()
    {
        foreach(Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            //同步数据
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // While held, links are ignored, so dragging overrides following.
        if(gameObject.layer == LayerMask.NameToLayer("Outline") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        foreach(Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if(linkedTo.linkType                                                  != "冲压孔")
            {
                // Made kinematic so physics does not pull it away from the snapped position, which
                // is the linked property's position plus the stored offset.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if(labObj.gmeObj.layer == LayerMask.NameToLayer("Outline") || labObj.linkedTos.Count == 1)
            {
                // For "冲压孔" links, only z is taken from the linked object, while x and y stay
                // where they are.
                GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
            }
        }
    }
}
