/*
 * At start the clamp registers itself with Lab3D as a LabObject, with position and rotation limits
 * and one strong sliding link property. Each frame it looks for a linked object whose name starts
 * with the clamp-centre prefix. It then refreshes its link property positions, lets Lab3D update
 * the links, snaps itself to what it is linked to, and runs the position and velocity fixes.
 * Finally it sets up its Rigidbody: frozen while grabbed, otherwise falling only vertically.
 */
using UnityEngine;

public class garvetec_zenvano_035_ZhiShuiJia : MonoBehaviour {

    //导管
    private GameObject gmeObjMain;
    //提取nsMainObjectMove中gmeObj，创建LabObject。
    LabObject labObj;
    //提取linkTo中的gameObject.
    private GameObject RuanDaoGuan;


    void Start()
    {
        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = base.gameObject;
        // Post-increment: if ObjNameNO is 3, the name becomes ZhiShuiJia3 and the counter becomes
        // 4.
        base.gameObject.name = "ZhiShuiJia" + Lab3D.ObjNameNO++;

        #region 体系内
        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.type = Lab3D.CStr.lnkSwidx支水夹底部;
        labObj.position0 = base.transform.position;
        labObj.eulerAngles0 = base.transform.eulerAngles;
        labObj.scale0 = base.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0.02f;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The allowed box is the desktop inset by 0.04 on x and z and raised 0.013 on the minimum
        // y, while the maximum y is the desktop top itself.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y + 0.013f, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y - 0f, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(90,270,90);

        #region 连接到
        Lab3D.LinkToProperty lnkToPro = new Lab3D.LinkToProperty();
        lnkToPro.linkType = Lab3D.CStr.lnkTyp滑动间接;
        lnkToPro.linkNameSW = Lab3D.CStr.lnkSwidx支水夹底部;
        lnkToPro.position = gmeObjMain.transform.position;
        lnkToPro.xRevType = 1;
        lnkToPro.yRevType = 2;
        lnkToPro.zRevType = 1;
        lnkToPro.rangeMin.x = 0;
        lnkToPro.rangeMin.y = 0;
        lnkToPro.rangeMax.y = 0;
        // The underscore-prefixed range lets y go from -0.12 to 0, while the plain range pins
        // rangeMin and rangeMax y at 0.
        lnkToPro._rangeMin.y = -0.12f;
        lnkToPro._rangeMax.y = 0;
        lnkToPro.rangeMin.z = 0;
        lnkToPro.isStrong = true;
        labObj.linkToPropertys.Add(lnkToPro);
        #endregion
        #endregion
        Lab3D.AddTCBoxA(labObj, Lab3D.CStr.lnkSwidx支水夹底部);
        //体系总
        Lab3D.labObjs.Add(labObj);
    }

    void Update()
    {
        #region 链接到的软导管
        for (int i = 0; i < labObj.linkedTos.Count; i++)
        {
            if (Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid) == null) { continue; }
            // Each linked guid is resolved again on every use; RuanDaoGuan ends up holding the
            // last match found.
            if (Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid).name.StartsWith(Lab3D.CStr.csLnk支水夹中心))
            {
                RuanDaoGuan = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid).gmeObj;
                Lab3D.GetChildGameObjectStartsWith(RuanDaoGuan, Lab3D.CStr.csLnkGeDu);
            }
        }
        #endregion

        #region 本体与链接到
        // Link properties are refreshed before Lab3D.UpdateLinkTos, so that call sees this frame's
        // position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        #endregion

        #region 本体
        //控制本体与连接物体的位置
        UpdateTransFormForLink();

        //修复旋转中位置的偏移
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // These run a second time, so the link properties carry the position after snapping and
        // FixPosition.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        #endregion

        //====================================================检查物理引擎====================================================
        if (gmeObjMain.layer == LayerMask.NameToLayer(Lab3D.CStr.lyerNm色杯与东西) && Lab3D.mouseState == Lab3D.csM.mu操作抓取)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() == null) { return; }
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
            labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            return;
        }

        if (labObj.gmeObj.GetComponent<Rigidbody>() == null) { return; }

        labObj.gmeObj.GetComponent<Rigidbody>().useGravity = true;

        labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;

        labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();

        // Out of the grab, only vertical velocity is kept, so the clamp drops straight down
        // without drifting sideways.
        labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
    }

    /// <summary>
    /// 使用labObj已经设置过的LinkToPropertys数据进行本体位置移动
    /// </summary>
    public void UpdateLinkByPropertys()
    {
    }

    //====================================================end====================================================

    //==========runtime创建connections==========
    /// <summary>
    /// 更新当前labobject的所有linktoPropertys属性
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        //更新所有linktoPropertys的position数据
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            // Every link property's position is overwritten with the clamp's current world
            // position.
            ltp.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// 按照linkProperty属性移动连接物体的位置
    /// </summary>
    public void UpdateTransFormForLink()
    {
        // A grabbed clamp is not snapped, so the mouse drag takes priority over its links.
        if (base.gameObject.layer == LayerMask.NameToLayer(Lab3D.CStr.lyerNm色杯与东西) && Lab3D.mouseState == Lab3D.csM.mu操作抓取) { return; }
        foreach (Lab3D.LinkedTo ltp in labObj.linkedTos)
        {
            if (ltp.linkType != Lab3D.CStr.lnkTyp实现物理碰撞)
            {
                // For any link that is not a physics-collision link, the body becomes kinematic
                // and is placed at the linker's position plus the stored offset. Later links in
                // the list overwrite earlier ones.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = ltp.linkByProperty.position + ltp.relativePosition;
                continue;
            }
            // Physics-collision links only move the clamp when it is on the grab layer or has
            // exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer(Lab3D.CStr.lyerNm色杯与东西) && labObj.linkedTos.Count != 1) { continue; }
            if (Lab3D.FindLabObjectByGuid(ltp.guid) != null)
            {
                GameObject RuanDaoGuan = Lab3D.FindLabObjectByGuid(ltp.guid).gmeObj;
                // Only z follows the linked object; x and y stay where physics left them.
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, RuanDaoGuan.transform.position.z);
            }
        }
    }

}
