/*
 * Sets up a draggable lab object with a single connection point, and each frame keeps its pose,
 * size and link data in step with whatever it is attached to. Awake gathers child objects by name
 * prefix, fills a LabObjectChem with movement limits, link properties and a one-entry menu, then
 * adds it to Lab3D.labObjs. Start restores the transform recorded in Awake. Update resizes the
 * object to match the linked object's name prefix, moves and rotates it along its links, clamps
 * it, and refreshes its link positions before and after those moves. intDates[0] carries a
 * rotation angle that is copied from the linked object and is read back into limitMinEulerAngles.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class garvetec_chu_SaiZi : MonoBehaviour
{
    GameObject linkByCenterDaoGuanLink1;
    GameObject gmeShape, gmeShapeH;
    MeshRenderer meshRenderShapeXiangPiSai;
    GameObject cylinder1, sphere1;
    LabObjectChem labObj;

    void Awake()
    {
        //通过名称规则获取游戏对象
        gmeShape = Lab3D.GetChildGameObjectStartsWith(gameObject, "shapeXiangPiSaiZi");
        linkByCenterDaoGuanLink1 = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeCenter");
        cylinder1 = Lab3D.GetChildGameObjectStartsWith(linkByCenterDaoGuanLink1, "Cylinder");
        sphere1 = Lab3D.GetChildGameObjectStartsWith(linkByCenterDaoGuanLink1, "Sphere");
        gmeShapeH = Lab3D.GetChildGameObjectStartsWith(gameObject, "shapeHXPS");

        //初始化对象信息
        labObj = new LabObjectChem();
        labObj.prefabName = "garvetec_chu_SaiZi/garvetec3_3_SaiZi_SaiZi";
        labObj.parentName = "";
        labObj.gmeObj = gameObject;
        labObj.type = LabObject.NAME_TYPE_TCBoxA;

        //必须特别注意的一些约束属性
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;//添加刚体进物理引擎控制时有设置
        meshRenderShapeXiangPiSai = gmeShape.GetComponent<MeshRenderer>();

        //允许移动范围
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y + 0.01f, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y - 0.0f, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        //自己所拥有的连接点属性
        Lab3D.LinkByProperty groupA = new Lab3D.LinkByProperty();
        groupA.linkType = HDDataType.GLinkA;
        groupA.linkNameSW = "gmeCenter";
        groupA.maxLinkCount = 1;

        // The link-by capture box is about 0.02 wide in x and y but only 0.0002 deep in z.
        groupA.rangeMin = new Vector3(-0.01f, -0.01F, -0.0001f);
        groupA.rangeMax = new Vector3(0.01f, 0.01F, 0.0001f);

        Lab3D.LinkToProperty groupB = new Lab3D.LinkToProperty();
        groupB.linkType = HDDataType.GLinkB;
        groupB.linkNameSW = "TCBoxA";

        groupB.xRevType = 1;
        groupB.yRevType = 1;
        groupB.zRevType = 1;
        groupB.position = gameObject.transform.position;
        groupB.rangeMin = new Vector3(0, 0, 0);

        groupB.isStrong = true;
        labObj.linkByPropertys.Add(groupA);
        labObj.linkToPropertys.Add(groupB);

        // The counter is read before it is incremented, so each object built here gets the next
        // "obj" number in turn.
        gameObject.name = "obj" + Lab3D.ObjNameNO++;
        labObj.name = gameObject.name;

        //常用的自己特色的配置一些属性
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.position0 = transform.position;

        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(10, 10, 0);

        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.strMenu[0] = "显示柱体";
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.iMenuState[0] = 0;
        labObj.isMenuEnable = true;

        // This seeds intDates[0] with 0, so the reads of intDates[0] in Start and Update have an
        // element to index.
        labObj.intDates.Add(0);
        labObj.limitEZType = 0;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        Lab3D.AddTCBoxA(labObj, "TCBoxA");  //专用来带动管链的方法

        Lab3D.labObjs.Add(labObj);//import important!!!!!!!!!!
    }

    void Start()
    {
        // 重设刚体的位置和姿态
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        //设置物理引擎约束属性
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // The minimum z Euler angle follows intDates[0], which is 0 until a link copies in another
        // angle.
        labObj.limitMinEulerAngles = new Vector3(0, 0, labObj.intDates[0]);
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    void Update()
    {
        labObj.limitMinEulerAngles = new Vector3(0, 0, labObj.intDates[0]);

        //根据所连接对象的名称调整大小
        for (int i = 0; i < labObj.linkedTos.Count; i++)
        {
            var linkedObj = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid);
            if (linkedObj == null)
            {
                continue;
            }
            string linkedName = linkedObj.name;
            if (linkedName.StartsWith("linkNamePrefix1"))
            {
                gameObject.transform.localScale = new Vector3(1, 1, 1);
                gmeShapeH.transform.localScale = new Vector3(5, 5, 1.522895f);
                cylinder1.transform.localScale = new Vector3(1, 1, 1);
                break;
            }
            else if (linkedName.StartsWith("linkNamePrefix2"))
            {
                // The child factors undo the parent's 0.78 on x and z: 0.78 × 6.410256 ≈ 5 and
                // 0.78 × 1.2820513 ≈ 1, which are the same results as the first case. The 0.72
                // case works the same way, with 0.72 × 6.944444 ≈ 5.
                gameObject.transform.localScale = new Vector3(0.78f, 1, 0.78f);
                gmeShapeH.transform.localScale = new Vector3(6.410256f, 6.410256f, 1.522895f);
                cylinder1.transform.localScale = new Vector3(1.2820513f, 1, 1.2820513f);
                break;
            }
            else if (linkedName.StartsWith("linkNamePrefix3"))
            {
                gameObject.transform.localScale = new Vector3(0.72f, 1, 0.72f);
                gmeShapeH.transform.localScale = new Vector3(6.944444f, 6.944444f, 1.522895f);
                cylinder1.transform.localScale = new Vector3(1.3888888f, 1, 1.3888888f);
                break;
            }
            else if (linkedName.StartsWith("linkNamePrefix4"))
            {
                gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                gmeShapeH.transform.localScale = new Vector3(5, 5, 1.522895f);
                cylinder1.transform.localScale = new Vector3(1.3888888f, 1, 1.3888888f);
                break;
            }
        }

        //在鼠标下一个操作是否起作用
        if (gameObject.layer == LayerMask.NameToLayer("Player") && Lab3D.mouseState == MouseState.DOWN)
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
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // The cylinder is shown only while something is linked through the "gmeCenter" point.
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "gmeCenter") != null)
        {
            cylinder1.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            cylinder1.GetComponent<Renderer>().enabled = false;
        }

        if (Lab3D.isAlwaysShowShadow || gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            meshRenderShapeXiangPiSai.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            meshRenderShapeXiangPiSai.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        // Link positions are refreshed before UpdateLinkTos so that it works from this frame's
        // pose. They are refreshed again after the move and clamp, so other objects read the final
        // position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);  //动态调整刚体的位置和大小
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // The menu's screen anchor is set to the object's world position after all of this frame's
        // moves.
        labObj.labMenu.screen2DCenterPosition = gameObject.transform.position;
    }

    //此段代码的目的是更新受力来源方对自己方位置及姿态的影响
    public void UpdateLinkByPropertys()
    {
        // Index 0 is groupA, the only link-by entry added in Awake. It follows the "gmeCenter"
        // child, so the connection point moves with the model.
        labObj.linkByPropertys[0].position = linkByCenterDaoGuanLink1.transform.position;
    }
    public void UpdateLinkToPropertys()
    {

        //修改作用方对自己方的链接面受力信息
        foreach (Lab3D.LinkToProperty item in labObj.linkToPropertys)
        {
            // Each link-to entry takes the object's own world position.
            item.position = labObj.gmeObj.transform.position;
        }
    }
    //实现受力点受力移动
    public void UpdateTransFormForLink()
    {
        // No link-driven moves happen while the user is holding the object, so dragging is not
        // overridden.
        if (gameObject.layer == LayerMask.NameToLayer("Player") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        //设置受力来源者受力作用在自己的链接属性
        foreach (Lab3D.LinkedTo item in labObj.linkedTos)
        {
            if (item.linkType != "Input")
            {
                // The position is set from the linking point plus its stored offset before the
                // guid check. Because of this order, the object still moves when the linked object
                // can no longer be found.
                labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;

                //受力来源于不存在的对象
                if (Lab3D.FindLabObjectByGuid(item.guid) == null)
                {
                    continue;
                }
                // The angle comes from the linked object and is applied about z. For example, 30
                // gives z = −30 through "gmeCenter", and −210 through any other link point.
                labObj.intDates[0] = Lab3D.FindLabObjectByGuid(item.guid).intDates[0];
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                if (item.linkByProperty.linkNameSW == "gmeCenter")
                {
                    labObj.gmeObj.transform.Rotate(0, 0, -1 * labObj.intDates[0]);
                }
                else
                {
                    labObj.gmeObj.transform.Rotate(0, 0, -1 * (180 + labObj.intDates[0]));
                }
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Player") || labObj.linkedTos.Count == 1)
            {
                //受力来源于不存在的对象
                if (Lab3D.FindLabObjectByGuid(item.guid) == null)
                {
                    continue;
                }
                GameObject linkedGme = Lab3D.FindLabObjectByGuid(item.guid).gmeObj;
                // Only the z coordinate is taken from the linked object, and x and y stay as they
                // are. This happens only while the object is on the "Player" layer or has exactly
                // one link.
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGme.transform.position.z);
            }
        }
    }
}
