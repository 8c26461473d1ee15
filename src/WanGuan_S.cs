/*
 * Registers this object with Lab3D as a lab object on wake, with desk bounds, limit settings and
 * two link points, then each frame keeps it placed on whatever it is linked to. Awake builds the
 * LabObject and its link properties, and Start restores the saved transform and runs one Update by
 * hand. Update refreshes the link point positions, lets Lab3D resolve links, moves the object to
 * its link, clamps it, and then refreshes the positions again so other objects read where it ended
 * up.
 */
using UnityEngine;
using static Lab3D;

/// <summary>
/// 脚本 - 碗罐_S - 卡扣
/// </summary>
public class WanGuan_S : MonoBehaviour
{
    //==============   按照 组件 声明好组件（变量）下同
    GameObject              gmeObjMain;
    /// <summary>
    /// Child whose world position becomes the position of the link-by and link-to property at index
    /// 0, and whose local position the bubble particle copies each frame.
    /// </summary>
    GameObject              linkToCenter1;
    GameObject              cylinder1;
    GameObject              sphere1;
    GameObject              linkToCenter2;
    GameObject              cylinder2;
    GameObject              sphere2;
    GameObject              gmeParticleQiPaoTypeC1;
    ParticleSystem          psQiPaoTypeC1;
    ParticleSystem.EmissionModule emQiPaoTypeC1;
    //==============
        
    LabObject               labObj;
    string                  mlType;
    bool                    isHV;
    /// <summary>
    /// 第一次运行标记
    /// </summary>
    bool isFirstUpdate = true;

    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        // Adding to the shared labObjs list and giving a numbered name lets Lab3D find this
        // instance; ObjNameNO increments per object, so two copies get names such as WanGuan_S3
        // and WanGuan_S4.
        labObj = new LabObject();
        labObjs.Add(labObj);
        gmeObjMain = gameObject;
        gmeObjMain.name = "WanGuan_S" + ObjNameNO++;
        
        #region 主物件
        
        labObj.type = "TlBoxA";
        labObj.name = gmeObjMain.name;
        labObj.gmeObj = gmeObjMain;
        labObj.parentName = "";
        // The starting transform is saved so Start can restore it.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        // Keeps the object 0.03 inside the desk edges in x and z and 0.005 above its lowest y; for
        // example, a desktopMin.x of -0.5 gives a minimum x of -0.47.
        labObj.limitMinPosition = new Vector3(labScene.desktopMin.x+0.03f, labScene.desktopMin.y + 0.005f, labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(labScene.desktopMax.x-0.03f, labScene.desktopMax.y, labScene.desktopMax.z-0.03f);
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitMinVelocity = new Vector3(0, 0, 0);

        // Per-axis limit types are handed to Lab3D through labObj: position axes use type 0, while
        // rotation y and z and all velocity axes use type 1.
        labObj.limitPXType = 0;
        labObj.limitPYType = 0;
        labObj.limitPZType = 0;
        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;

        // Reserves one int slot and four float slots in the object's data lists.
        labObj.intDates.Add(0);
        labObj.floatDates.Add(0f);
        labObj.floatDates.Add(0f);
        labObj.floatDates.Add(0f);
        labObj.floatDates.Add(0f);

        labObj.isRigidbody = false;
        labObj.mass = 0f;

        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isCastShadows = true;

        labObj.prefabName = "WanGuan_S"; 
        #endregion

        #region 找到物件 并 添加附加条件
        linkToCenter1 = GetChildGameObjectStartsWith(gmeObjMain, "LinkToCenter");
        cylinder1 = GetChildGameObjectStartsWith(gmeObjMain, "Cylinder");
        sphere1 = GetChildGameObjectStartsWith(gmeObjMain, "Sphere");

        linkToCenter2 = GetChildGameObjectStartsWith(gmeObjMain, "LinkToCenter");
        cylinder2 = GetChildGameObjectStartsWith(gmeObjMain, "Cylinder");
        sphere2 = GetChildGameObjectStartsWith(gmeObjMain, "Sphere");

        gmeParticleQiPaoTypeC1 = GetChildGameObjectStartsWith(gmeObjMain, "ParticleQiPaoTypeC1");
        psQiPaoTypeC1 = gmeParticleQiPaoTypeC1.GetComponent<ParticleSystem>();

        // Link-by property that accepts one LinkFix_S link at a LinkToCenter point, with a range
        // of ±0.01 in x and y but only ±0.0001 in z.
        LinkByProperty linkByPropertyC0100 = new LinkByProperty();
        linkByPropertyC0100.linkType = "LinkFix_S";
        linkByPropertyC0100.linkNameSW = "LinkToCenter";
        linkByPropertyC0100.maxLinkCount = 1;
        linkByPropertyC0100.rangeMin.x = -0.01f;
        linkByPropertyC0100.rangeMin.y = -0.01f;
        linkByPropertyC0100.rangeMin.z = -0.0001f;
        linkByPropertyC0100.rangeMax.x = 0.01f;
        linkByPropertyC0100.rangeMax.y = 0.01f;
        linkByPropertyC0100.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(linkByPropertyC0100);
        
        // Link-to property through which this object attaches to another object's LinkFix_S point;
        // UpdateLinkToPropertys moves it to linkToCenter1 every frame.
        LinkToProperty linkToPropertyP0100 = new LinkToProperty();
        linkToPropertyP0100.linkType = "LinkFix_S";
        linkToPropertyP0100.linkNameSW = "LinkToCenter";
        linkToPropertyP0100.xRevType = 1;
        linkToPropertyP0100.yRevType = 1;
        linkToPropertyP0100.zRevType = 1;
        linkToPropertyP0100.rangeMin.x = 0;
        linkToPropertyP0100.rangeMin.y = 0;
        linkToPropertyP0100.rangeMin.z = 0;
        linkToPropertyP0100.position = new Vector3(0, 0, 0);
        labObj.linkToPropertys.Add(linkToPropertyP0100);
        AddTCBoxA(labObj, "TlBoxA");
        #endregion

        #region 杂项
        emQiPaoTypeC1 = psQiPaoTypeC1.emission;
        #endregion
    }

    /// <summary>
    /// 启动
    /// </summary>
    void Start()
    {
        // Rotation is reset to identity before Rotate, so the saved Euler angles are applied from
        // zero rather than on top of the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        FixPosition(labObj);
        FixVelocity(labObj);
        // Link positions are set before the manual Update so the first link pass sees current
        // points.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    /// <summary>
    /// 物理更新
    /// </summary>
    void Update()
    {
        // Positions are refreshed before UpdateLinkTos so link matching uses this frame's points,
        // and again after the move and clamps so other objects read the final location.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        FixPosition(labObj);
        FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Keeps the bubble particle at the same local offset as linkToCenter1.
        gmeParticleQiPaoTypeC1.transform.localPosition = linkToCenter1.transform.localPosition;

        isFirstUpdate = false;

    }

    /// <summary>
    /// 更改 labObj.linkByPropertys[0].position 中的坐标字段，该坐标用于设置 连接对象 的 位置。
    /// 另外，还可以通过 labObj.linkByPropertys[0].isEnable = false 的方式关闭 连接对象 的连接状态。
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = linkToCenter1.transform.position;
        // The flag is set to true on every call and cleared below, so it turns back on as soon as
        // the object is no longer attached through its LinkToCenter point.
        labObj.linkByPropertys[0].isEnable = true;

        foreach (LinkedTo linkedTo in labObj.linkedTos)
        {
            // While this object hangs on another through LinkToCenter, it stops offering its own
            // link point.
            if (linkedTo.linkToProperty.linkNameSW == "LinkToCenter")
            {
                labObj.linkByPropertys[0].isEnable = false;
            }
        }
    }

    /// <summary>
    /// 更改 labObj.LinkToPropertys[0].position 中的坐标字段，该坐标用于设置 可被连接物体 的位置
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = linkToCenter1.transform.position;
        // Index 1 tracks the object's own origin rather than its center point.
        labObj.linkToPropertys[1].position = gmeObjMain.transform.position;
        
        labObj.linkToPropertys[0].isEnable = true;
        
        foreach (LinkedBy linkedBy in labObj.linkedBys)
        {
            // When something is attached to this object's LinkToCenter, existing links made
            // through index 1 are removed and that property is disabled.
            if (linkedBy.linkNameSW == "LinkToCenter")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[1]);
                labObj.linkToPropertys[1].isEnable = false;
            }
        }
    }

    /// <summary>
    /// 在接受 连接对象 时 更改 物体 的位置
    /// </summary>
    public void UpdateTransFormForLink()
    {
        // No link repositioning takes place while the mouse is down on an object in the Telekinsis
        // layer.
        if (Lab3D.mouseState == MouseState.DOWN && gmeObjMain.layer == LayerMask.NameToLayer("Telekinsis"))
        {
            return;
        }
        foreach (LinkedTo linkedTo in labObj.linkedTos)
        {
            // Ordinary links snap the object to the link point plus its stored offset; with
            // several such links, the last one in the list wins.
            if (linkedTo.linkType != "SwitchBut1")
            {
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // SwitchBut1 links apply only on the Telekinsis layer or when this is the only link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Telekinsis") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            LabObject linkByLabObject = Lab3D.FindLabObjectByGuid(linkedTo.guid);
            if (linkByLabObject == null)
            {
                continue;
            }

            // Only z follows the linked object, so the piece moves along that axis with it while x
            // and y stay where they are.
            labObj.gmeObj.transform.position = new Vector3(
                labObj.gmeObj.transform.position.x,
                labObj.gmeObj.transform.position.y,
                linkByLabObject.gmeObj.transform.position.z);
        }
    }
}
