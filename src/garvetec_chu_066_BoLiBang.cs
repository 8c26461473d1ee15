/*
 * Sets up one draggable lab object and keeps it in step with its container and links each frame.
 * Awake builds a LabObjectChem with limits, a link entry and a one-item menu, and adds it to
 * Lab3D.labObjs; Start and Update read that record, so Awake must run first. While the object is
 * being dragged, mouse movement marks the container it sits in as stirred. Whenever its own liquid
 * is low it draws more from that container, and it passes liquid on when it touches an object
 * named garvetec_chu_011_XiaoYeDi. Each Update syncs link positions, applies incoming links,
 * clamps position and velocity, then syncs links again.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/**
* 实验对象上挂这个脚本，可以让实验对象具有物理属性，根据设定还可以设置坐标范围
*/

public class garvetec_chu_066_BoLiBang : MonoBehaviour {

	/// <summary>
	/// Built in Awake and shared with Lab3D through labObjs; chemContainer is read every frame but
	/// is not assigned in this file.
	/// </summary>
	LabObjectChem labObj;

    GameObject gmeBody;
    /// <summary>
    /// Mouse coordinates from the previous frame; Update compares them with the current ones to
    /// tell whether a drag actually moved.
    /// </summary>
    float oldMouseX = 0f;
    float oldMouseY = 0f;

    void Awake () {
        //---------------garvetec_chu_066_BoLiBang特有
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "garvetec_chu_066_BoLiBang");
        //---------------garvetec_chu_066_BoLiBang特有end

        gameObject.name = "garvetec_chu_066_BoLiBang" + Lab3D.ObjNameNO++; //本对象的名字，会在所有实验对象最后再标注上一个编号

        labObj = new LabObjectChem();

        labObj.gmeObj = this.gameObject; //!!!!!!给属性赋值必须通过属性名，这样才能对对象里的成员变量做出改变
        labObj.name = gameObject.name;//对象名称，在右键菜单等功能中会出现，所以一定要设置
        labObj.showName = "玻璃棒" + (Lab3D.ObjNameNO - 1); // 介绍界面用这个名字，因为是最后一个加的，所以要减1.
        labObj.parentName = ""; //存档和读档时可以支持父子关系的名称
        labObj.prefabName = "garvetec_chu_066_BoLiBang"; //预制体名称，也是存档名称，读档时按此名字查找Resources文件夹下面的预制体。

        labObj.position0 = transform.position;   //第一次初始位置
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false; //拖动此对象时是否将rigidbody设置为iskinamatic=true
        labObj.isUseGravity = false; //物体是否受重力影响
        labObj.isKinematic = false;

        // All three axes use type 2, so the object is held between limitMinPosition and
        // limitMaxPosition set below.
        labObj.limitPXType = 2; //拖动范围限制类型 0=X轴自由，1=X轴固定，2=X轴限制
        labObj.limitPYType = 2; //拖动范围限制类型 0=Y轴自由，1=Y轴固定，2=Y轴限制
        labObj.limitPZType = 2; //拖动范围限制类型 0=Z轴自由，1=Z轴固定，2=Z轴限制

        // X and Z are pulled 0.005 inside the desktop edges while Y uses the desktop bounds as
        // they are; for example, a desktopMin.x of -0.5 gives a limit of -0.495.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f); //拖动范围限制的最小坐标
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f); //拖动范围限制的最大坐标

        // Rotation can turn freely about X while Y and Z are fixed; only a minimum angle is given.
        labObj.limitEXType = 0; //拖动范围限制类型 0=X轴自由，1=X轴固定，2=X轴限制
        labObj.limitEYType = 1; //拖动范围限制类型 0=Y轴自由，1=Y轴固定，2=Y轴限制
        labObj.limitEZType = 1; //拖动范围限制类型 0=Z轴自由，1=Z轴固定，2=Z轴限制

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);  //拖动范围限制的最小角度

        //联动属性
        Lab3D.LinkToProperty lk;
        // One link entry; its position is overwritten with the object's position by
        // UpdateLinkToPropertys every frame.
        lk = new Lab3D.LinkToProperty();
        lk.linkType = "水瓶属性";
        lk.linkNameSW = "滴管";
        lk.position = gameObject.transform.position;
        lk.xRevType = 1;
        lk.yRevType = 1;
        lk.zRevType = 1;
        lk.rangeMin = new Vector3(0, 0, 0);
        lk.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(lk);

        Lab3D.AddTCBoxA(labObj, "滴管");

        labObj.isMenuEnable = true; //可以打开右键菜单
        labObj.labMenu = new LabMenu(); //可以调节右键菜单的菜单
        labObj.labMenu.menuPosition = new Vector3(30,  30,  0);
        // One menu item, so both arrays are sized 1 to match iCount.
        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new String[1];
        labObj.labMenu.iMenuState = new int[1];

        labObj.settingDialogName = "SettingDialog6"; //属性设置对话框名称

        Lab3D.labObjs.Add(labObj); //加入实验装置的列表
    }

    // Use this for initialization
	void Start () {
        // Seeding with the current mouse values keeps the first Update from seeing a jump and
        // marking a stir.
        oldMouseX = Lab3D.mouseX;
        oldMouseY = Lab3D.mouseY;

        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity before Rotate applies eulerAngles0 as an absolute rotation rather
        // than adding it to the prefab's rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity; //Quaternion.identity 生成角度为 (Vector3.zero) 的四元数
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        //以下属性是设置后再反映的
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one frame's logic at once, so links, stirring and refilling take effect from Start
        // onward.
        Update();
    }

	// Update is called once per frame
	void Update () {

        // A layer of RAYUSED together with mouse DOWN is treated as being dragged here and in the
        // later checks.
        if (gameObject.layer == LayerMask.NameToLayer(TCShare.RAYUSED) && Lab3D.mouseState == MouseState.DOWN)
        {
            // An empty, tilted object is set upright while dragged, which undoes the -90 tilt from
            // OnTriggerStay.
            if (labObj.chemContainer.all_yeti_tiji <= 0f && transform.eulerAngles != Vector3.zero)
            {
                transform.eulerAngles = Vector3.zero;
            }

            //拖动时移动超过一定距离，所在的容器进入搅拌状态
            if (Mathf.Abs(oldMouseX - Lab3D.mouseX) > 0.1f || Mathf.Abs(oldMouseY - Lab3D.mouseY) > 0.1f)
            {
                LabObjectChem rongQi = LabRongQi.WorldPositionInWitchRongQiInWater(gameObject.transform.position);
                if (rongQi != null)
                {
                    rongQi.labRongQi.isJiaoBan = true;
                }
            }
        }

        // Saved after the comparison, so the next frame measures movement from this frame.
        oldMouseX = Lab3D.mouseX;
        oldMouseY = Lab3D.mouseY;

        // On every frame the volume is below 0.05, another 0.05 is requested from the container
        // found at this position, under the first drug-position card.
        if (labObj.chemContainer.all_yeti_tiji < 0.05f) //玻璃棒上液体不足时，从所在容器中蘸取
        {
            LabObjectChem rongQiInWater = LabRongQi.WorldPositionInWitchRongQiInWater(transform.position);
            if (rongQiInWater != null)
            {
                LabRongQi.SendYaoPin(LabRongQi.strDrugPositionCards[0], rongQiInWater.chemContainer, labObj.chemContainer, 0.05f);
            }
        }

        if (gameObject.layer == LayerMask.NameToLayer(TCShare.RAYUSED) && Lab3D.mouseState == MouseState.DOWN)
        {
            // While dragged, gravity is off and velocity is zeroed so the body does not drift from
            // the cursor.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            //以下属性是设置后再反映的
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp(); //对于Sleep()后当外部撞击时需要唤醒的，用这个方法。
            // After release only vertical speed is kept, which removes sideways sliding.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        // Clamping comes after the link moves, so a link cannot push the object past the desktop
        // limits.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Run again so the link entries carry the clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "garvetec_chu_011_XiaoYeDi") //小液滴
        {
            // Liquid is passed on only when more than 0.00001 remains; the entry looked up is the
            // drop's parent, not the collider object itself.
            if (labObj.chemContainer.all_yeti_tiji > 0.00001f)
            {
                LabObjectChem otherLabObj = Lab3D.FindLabObjectByGameObject(other.transform.parent.gameObject) as LabObjectChem;
                if (otherLabObj != null)
                {
                    LabRongQi.SendYaoPin(LabRongQi.strDrugPositionCards[0], labObj.chemContainer, otherLabObj.chemContainer, 0.05f);
                    // Sets the first int slot of the receiving object to 1 after the transfer.
                    otherLabObj.intDates[0] = 1;
                }
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // Staying on a drop while x is negative tilts the object to -90 degrees about X.
        if (other.gameObject.name.Contains("garvetec_chu_011_XiaoYeDi") && transform.position.x < 0)
        {
            transform.eulerAngles = new Vector3(-90f, 0, 0);
        }
    }

    //当对象有联动属性时 对象发生联动
    public void UpdateLinkByPropertys()
    {

    }

    public void UpdateLinkToPropertys() //---只需要让linkToPropertys.position同步对象的位置
    {
        foreach (Lab3D.LinkToProperty lk in labObj.linkToPropertys)
        {
            lk.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Links are ignored while dragging, so they do not fight the cursor.
        if (gameObject.layer == LayerMask.NameToLayer(TCShare.RAYUSED) && Lab3D.mouseState == MouseState.DOWN) return;

        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            if (lt.linkType != "静止中被连接的")
            {
                // For link types other than the static one, the position becomes the linked
                // object's position plus the stored offset.
                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
                continue;
            }

            // A static link is applied only when the layer is RAYUSED or when it is the object's
            // only link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer(TCShare.RAYUSED) && labObj.linkedTos.Count != 1) continue;

            if (Lab3D.FindLabObjectByGuid(lt.guid) == null) continue;

            GameObject gmeOther = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
            // Only Z is copied from the other object; X and Y stay as they are.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeOther.transform.position.z);
        }

    }
}
