/*
 * Sets up a lab container object and keeps it in step with the shared Lab3D registry. Awake finds
 * child parts by name prefix, renames this object to a numbered "_Head" name, builds a
 * LabObjectChem with transform, physics limits, link slots and a menu, and registers it in
 * Lab3D.labObjs. Start fills the labRongQi profile tables, caches and stops the four particle
 * systems, restores the saved transform and runs Update once. Each Update recomputes the isMiFeng
 * flag and the total mass, switches physics while dragged or while isQingDao is set, drives a
 * timed shake by reparenting under a temporary object, and re-syncs the link positions.
 */
using System.Collections.Generic;
using UnityEngine;
public partial class _Bottle_S : MonoBehaviour
{
    GameObject gmeObjMain;
    GameObject gmeBody;
    /// <summary>
    /// The world position of this child is copied into linkByPropertys[0] on every
    /// UpdateLinkByPropertys call.
    /// </summary>
    GameObject gmeLinkByCenter;
    GameObject gmeTextNoraml;
    GameObject gmePointText;
    GameObject gmeShake;
    /// <summary>
    /// The world position and euler angles are captured when a shake starts and written back when
    /// it ends.
    /// </summary>
    Vector3 backupPosition;
    Vector3 backupeulerAngles;
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Set to 1 in Awake and multiplied into the menu position and most profile values, so with 1
    /// those values apply exactly as written.
    /// </summary>
    float initMeshScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten children found by the prefixes "_SolidMeshKeLi0" to "_SolidMeshKeLi9" and passed by ref
    /// to DrawAll each frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    GameObject gmePSChenDianTypeA;
    GameObject gmePSChenDianTypeB;
    #region LabObj
    LabObjectChem labObj;
    #endregion
    /// <summary>
    /// Time.time when the current shake began; Update ends the shake once Time.time minus this
    /// exceeds lifeTimeZD.
    /// </summary>
    float startTimeZD;
    /// <summary>
    /// Kept separately from labRongQi.isZhenDang, so a frame where isZhenDang is true and this is
    /// still false marks the start of a shake.
    /// </summary>
    bool isShaking;
    /// <summary>
    /// 生成对象属性,备用
    /// </summary>
    void Awake()
    {
        #region Calculate the dependency gameobject(head)
        // During loading, the first child whose name contains "_Head" is removed from
        // Lab3D.labObjs and destroyed at once. The break ends the enumeration right after that
        // child is destroyed, so at most one such child goes.
        if (Lab3D.isLoading)
        {
            foreach (Transform t in this.transform)
            {
                if (t.gameObject.name.IndexOf("_Head") == -1) continue;
                Lab3D.labObjs.Remove(Lab3D.FindLabObjectByGameObject(t.gameObject));
                DestroyImmediate(t.gameObject);
                break;
            }
        }
        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = this.gameObject;
        #endregion
        #region Get Component 
        // These lookups use the children's names, so renaming this object at the next steps does
        // not affect them.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_Body");
        gmeLinkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_LinkBy");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "_PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "_PSQiPaoTypeB");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "_PSChenDianTypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "_PSChenDianTypeB");
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_PointText");
        // The counter is post-incremented, so showName below uses ObjNameNO - 1 to get the same
        // number: with the counter at 7 the name becomes "_Head7", the counter becomes 8 and
        // showName is "Bottle7".
        gmeObjMain.name = "_Head" + (Lab3D.ObjNameNO++);//此命名不甚严谨
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_GasMesh");
        initMeshScale = 1;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_SolidMeshFenMo");
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_SolidMeshKeLi" + i);
        }
        #endregion
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        #region Init base prop
        labObj.name = gmeObjMain.name;
        labObj.showName = "Bottle" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.prefabName = "";
        labObj.position0 = this.transform.position;//备份初始位置
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // This is only the starting value; Update recomputes mass every frame from the Rigidbody,
        // the container contents and linked objects.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        labObj.limitPXType = (byte)2;
        labObj.limitPYType = (byte)2;
        labObj.limitPZType = (byte)2;

        // Position bounds are the desktop box, with the lower y bound lifted 0.003 above
        // desktopMin.y.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.003f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        labObj.limitEXType = (byte)1;
        labObj.limitEYType = (byte)1;
        labObj.limitEZType = (byte)0;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        {
            // UpdateLinkByPropertys writes only index 0, so this must stay the first link-by
            // entry. It allows one link, matched by the "_LinkBy" prefix, inside a box of ±0.04 in
            // x and z and -0.12 to +0.03 in y.
            Lab3D.LinkByProperty tLp = new Lab3D.LinkByProperty();
            tLp.linkNameSW = "_LinkBy";
            tLp.maxLinkCount = 1;
            tLp.linkType = "_LinkByCenter";
            tLp.rangeMin.x = -0.04f;
            tLp.rangeMax.x = +0.04f;
            tLp.rangeMin.y = -0.12f;
            tLp.rangeMax.y = +0.03f;
            tLp.rangeMin.z = -0.04f;
            tLp.rangeMax.z = +0.04f;
            labObj.linkByPropertys.Add(tLp);

            // The four link-to entries share linkNameSW "_LinkBty" and differ in linkType; only
            // "_LinkBtxR" sets ryRevType and ry = 0.015. Their positions are overwritten with the
            // object's position on every UpdateLinkToPropertys call, so the zero vectors here are
            // only initial values.
            Lab3D.LinkToProperty tLt = new Lab3D.LinkToProperty();
            tLt.linkType = "_LinkBtx";
            tLt.linkNameSW = "_LinkBty";
            tLt.position = new Vector3(0, 0, 0);
            tLt.xRevType = 1;
            tLt.rangeMin.x = 0;
            tLt.yRevType = 1;
            tLt.rangeMin.y = 0;
            tLt.zRevType = 1;
            tLt.rangeMin.z = 0;
            labObj.linkToPropertys.Add(tLt);
            tLt = new Lab3D.LinkToProperty();
            tLt.linkType = "_LinkBtxR";
            tLt.linkNameSW = "_LinkBty";
            tLt.position = new Vector3(0, 0, 0);
            tLt.yRevType = 1;
            tLt.ryRevType = 1;
            tLt.rangeMin.y = 0;
            tLt.ry = 0.015f;
            labObj.linkToPropertys.Add(tLt);
            tLt = new Lab3D.LinkToProperty();
            tLt.linkType = "_LinkBtxL";
            tLt.linkNameSW = "_LinkBty";
            tLt.position = new Vector3(0, 0, 0);
            tLt.yRevType = 1;
            tLt.rangeMin.y = 0;
            labObj.linkToPropertys.Add(tLt);
            tLt = new Lab3D.LinkToProperty();
            tLt.linkType = "_LinkBtxM";
            tLt.linkNameSW = "_LinkBty";
            tLt.position = new Vector3(0, 0, 0);
            tLt.yRevType = 1;
            tLt.rangeMin.y = 0;
            labObj.linkToPropertys.Add(tLt);
        }
        #endregion

        #region Init other prop
        Lab3D.AddTCBoxA(labObj, "Setting");

        #region menu flags lists
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // With initMeshScale at 1 this gives a menu position of (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        labObj.labMenu.iCount = 5;
        labObj.labMenu.strMenu = new string[5];
        labObj.labMenu.strMenu[0] = "倾倒";
        labObj.labMenu.strMenu[1] = "开启震荡";
        labObj.labMenu.strMenu[2] = "编辑时长";
        labObj.labMenu.strMenu[3] = "编辑x轴";
        labObj.labMenu.iMenuState = new int[5];
        labObj.labMenu.iMenuState[0] = -1;
        // Index 1 is the only state that starts at 1; when auto control is on, Update resets it to
        // 1 each frame unless it has been set to -1.
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.iMenuState[3] = -1;
        #endregion
        labObj.settingDialogName = "RongQiSter_1";
        #endregion

        // Registration comes last, so the entry added to Lab3D.labObjs already has every field set
        // above.
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        // When the object is created rather than loaded, the first "_Head" child is moved up to
        // this object's parent. Its registry entry's parentName records this object's name, so the
        // relation is kept as data instead of as transform hierarchy. This relies on the child
        // having registered itself during its own Awake, which Unity runs before any Start.
        if (!Lab3D.isLoading)
        {
            foreach (Transform t in this.transform)
            {
                if (t.gameObject.name.IndexOf("_Head") == -1) continue;
                t.SetParent(this.gameObject.transform.parent);
                Lab3D.FindLabObjectByGameObject(t.gameObject).parentName = labObj.name;
                break;
            }
        }

        // Seven rows of two values, with the first column rising from 0.002 to 0.426. The table
        // must be complete before CreatInitMesh reads it below.
        labObj.labRongQi.HRCount = 7;
        labObj.labRongQi.degStep = 6;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.03f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.013f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.061f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.3569f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.061f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.3699f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.0594f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.3871f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.0521f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.409f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.037f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.426f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.025f * initMeshScale;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        //faced z+
        labObj.labRongQi.HVCount = 3;
        // Three rows whose second column rises 0, 150, 650. The last row feeds fMaxV below: 650 ×
        // 0.000001 = 0.00065.
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.1345f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 150;
        labObj.labRongQi.HVStep[2, 0] = 0.163f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 650f;

        labObj.labRongQi.QDCount = 2;
        // Two rows of three values each, sized from QDCount so the count and the array stay in
        // step.
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 28;
        labObj.labRongQi.QDStep[1, 1] = +70;
        labObj.labRongQi.QDStep[1, 2] = 0;

        labObj.labRongQi.QDSolidCount = 3;
        // Symmetric rows: -90 maps to 0.018, 0 maps to 0 and 90 maps to -0.018, each scaled by
        // initMeshScale.
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.018f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = +0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 90;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.018f * initMeshScale;

        // These points get an extra factor of 0.6: with scale 1, qingDaoPoint is (-0.0138, 0.2796)
        // and the daoGuan axis runs from y 0.0012 to 0.0978. yBottomQD and maxHeightQD are not
        // scaled.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.023f * initMeshScale * 0.6f, 0.466f * initMeshScale * 0.6f);
        labObj.labRongQi.yBottomQD = 0.0012f;
        labObj.labRongQi.maxHeightQD = 0.291f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale * 0.6f, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.163f * initMeshScale * 0.6f, 0);
        labObj.labRongQi.daoGuanAxisR = 0.01f * initMeshScale;
        // fMaxV is read from the last HVStep row, so it has to follow that table and precede
        // passing the container to initGasDX.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // For each particle child, the ParticleSystem and its emission and shape modules are
        // cached in labRongQi and the system is stopped. Update then hands the same child objects
        // to DrawQiPao and DrawChenDian.
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.psSolidQiPao.Stop();

        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.psLiquidQiPao.Stop();

        labObj.labRongQi.psChenDianTypeA = gmePSChenDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emChenDianTypeA = labObj.labRongQi.psChenDianTypeA.emission;
        labObj.labRongQi.shapeChenDianTypeA = labObj.labRongQi.psChenDianTypeA.shape;
        labObj.labRongQi.psChenDianTypeA.Stop();
        labObj.labRongQi.psChenDianTypeB = gmePSChenDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emChenDianTypeB = labObj.labRongQi.psChenDianTypeB.emission;
        labObj.labRongQi.shapeChenDianTypeB = labObj.labRongQi.psChenDianTypeB.shape;
        labObj.labRongQi.psChenDianTypeB.Stop();

        // The transform is reset from the values captured in Awake. The rotation is cleared before
        // Rotate applies eulerAngles0, so the angles are not added to a leftover rotation.
        gmeObjMain.transform.position = labObj.position0;
        gmeObjMain.transform.rotation = Quaternion.identity;
        gmeObjMain.transform.Rotate(labObj.eulerAngles0);
        gmeObjMain.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody) gmeObjMain.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
        if (labObj.isRigidbody) gmeObjMain.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calling Update here runs the per-frame logic once at once; Unity still calls Update
        // itself in the same frame after Start.
        Update();
    }
    // Update is called once per frame
    void Update()
    {
        // isMiFeng is false unless some linked-by object still exists and its name starts with
        // "_Head". The loop stops at the first match.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject tLinked = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (tLinked == null) continue;
            if (!tLinked.name.StartsWith("_Head")) continue;
            labObj.chemContainer.isMiFeng = true;
            break;
        }
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[1] != -1) labObj.labMenu.iMenuState[1] = 1;
        }
        // The child objects are passed by ref to the labRongQi draw and handling calls, which run
        // before the mass and physics steps below.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is the Rigidbody mass plus all_zhi_liang × 0.001 minus all_fuli, plus the mass of
        // every linked-by object that still exists. For example, 0.2 + 50 × 0.001 - 0.01 = 0.24
        // before linked objects are added. A linked object's mass is its own field, so whether it
        // holds this frame's or last frame's value depends on update order.
        labObj.mass = 0;
        Rigidbody tRb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (tRb != null) labObj.mass = tRb.mass;
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy t in labObj.linkedBys)
        {
            if (Lab3D.FindLabObjectByGuid(t.linkByGuid) == null) continue;
            LabObject tLo = Lab3D.FindLabObjectByGuid(t.linkByGuid);
            // A linked object being dragged (mouse down and on the Lab3D_Can_Swap layer) is left
            // out of the total.
            if (Lab3D.mouseState == MouseState.DOWN && tLo.gmeObj.layer == LayerMask.NameToLayer("Lab3D_Can_Swap")) continue;
            labObj.mass += tLo.mass;
        }
        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While this object is dragged or isQingDao is set, gravity is turned off, the body is put
        // to sleep and its velocity zeroed, so it does not fall. The text object is destroyed
        // unless the control-button flag is set.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Lab3D_Can_Swap") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
        {
            if (tRb != null)
            {
                tRb.useGravity = false;
                tRb.isKinematic = false;
                tRb.Sleep();
                tRb.velocity = new Vector3(0, 0, 0);
            }
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                Object.Destroy(gmeTextNoraml);
            }
        }
        else if (tRb != null)
        {
            // Otherwise the physics flags are restored from labObj and only vertical velocity is
            // kept: (0.3, -1, 0.2) becomes (0, -1, 0).
            tRb.useGravity = labObj.isUseGravity;
            tRb.isKinematic = labObj.isKinematic;
            tRb.WakeUp();
            tRb.velocity = new Vector3(0, tRb.velocity.y, 0);
        }

        #region Toggle震荡功能 震荡时要固定容器
        if (labObj.labRongQi.isZhenDang == true && isShaking == false)
        {
            // A shake can start only when nothing is linked, or when the single link is
            // "_LinkBtxZ"; any other case clears the request at once. The shake prefab is loaded
            // from Resources at the current position and this object becomes its child.
            if (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "_LinkBtxZ"))
            {
                backupPosition = this.gameObject.transform.position;
                backupeulerAngles = this.gameObject.transform.eulerAngles;
                gmeShake = Instantiate(Resources.Load("GameObjects/_GmeObjects/GmeChemicals/_BottleStand/ShakeRongQi"), this.gameObject.transform.position, Quaternion.identity) as GameObject;
                this.gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }
        #endregion
        #region 震荡与晃动功能
        if (isShaking == true)
        {
            // When time is up, the saved position and angles are restored, the shake object is
            // destroyed and isZhenDang is cleared. The object was already unparented at the end of
            // the previous frame.
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)//还原震荡
            {
                isShaking = false;
                this.gameObject.transform.position = backupPosition;
                this.gameObject.transform.eulerAngles = backupeulerAngles;
                Object.Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
            }
            else
            {
                // The object is reparented every frame because it is detached again at the end of
                // this branch.
                this.gameObject.transform.parent = gmeShake.transform;
                if (labObj.labRongQi.boolZD == true)
                {
                    // A value over 180 is negated before the bound checks.
                    if (labObj.labRongQi.currentRadZD > 180) labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    // currentRadZD moves between minRadZD and maxRadZD by speedZD × deltaTime,
                    // with boolZD giving the direction. At speed 90 and a 0.02 s frame it moves
                    // 1.8 per frame. On reaching a bound the direction flips and the same frame
                    // steps back.
                    if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
                    {
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = false;
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                else
                {
                    if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
                    {
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = true;
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                // The parent is rotated about z and the child's local rotation is zeroed so it
                // takes the parent's pose. Setting transform.parent to null keeps the world pose,
                // so the object stays where the rotated parent put it.
                gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                this.gameObject.transform.parent = null;
            }
        }
        #endregion

        // While pouring or shaking, every link-by slot is disabled, and every link-to slot except
        // "_LinkBtxZ"; otherwise all slots are enabled again.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty t in labObj.linkByPropertys)
            {
                t.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty t in labObj.linkToPropertys)
            {
                if (t.linkType != "_LinkBtxZ") t.isEnable = false;
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty t in labObj.linkByPropertys)
            {
                t.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty t in labObj.linkToPropertys)
            {
                t.isEnable = true;
            }
        }

        #region shadow
        // Body shadows are cast when the global always-show flag is set or while the object is on
        // the Lab3D_Can_Swap layer.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Lab3D_Can_Swap"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        #endregion

        // Link positions are refreshed, links are updated and followed, position and velocity are
        // clamped, and then the link positions are refreshed again so they match the clamped
        // transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    void LateUpdate()
    {
        // Only three of the four particle systems are passed here; the last argument is 0 for the
        // two QiPao systems and 1 for ChenDianTypeA.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
    }
    /// <summary>
    /// 更新linkByProperty,联结位置改变
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        // Only the first link-by slot is kept in sync, matching the single entry Awake adds.
        labObj.linkByPropertys[0].position = gmeLinkByCenter.transform.position;
    }
    /// <summary>
    /// 更新linkToProperty,联结位置改变
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty t in labObj.linkToPropertys)
        {
            // Every link-to slot gets the object's pivot position, so all four share one point.
            t.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // Links are ignored while this object is being dragged.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Lab3D_Can_Swap") && Lab3D.mouseState == MouseState.DOWN) return;
        foreach (Lab3D.LinkedTo t in labObj.linkedTos)
        {
            if (t.linkType != "_LinkBtxZ")
            {
                // For any link other than "_LinkBtxZ", the body is made kinematic and snapped to
                // the linked slot's position plus the stored offset.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = t.linkByProperty.position + t.relativePosition;
                continue;
            }
            // A "_LinkBtxZ" link is applied only when the object is on the Lab3D_Can_Swap layer or
            // this is its only link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Lab3D_Can_Swap") && labObj.linkedTos.Count != 1) continue;
            if (Lab3D.FindLabObjectByGuid(t.guid) == null) continue;
            GameObject tGme = Lab3D.FindLabObjectByGuid(t.guid).gmeObj;
            // Only z is copied from the other object: own position (0.1, 0.8, 0.2) with the
            // other's z at 0.5 gives (0.1, 0.8, 0.5).
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, tGme.transform.position.z);
        }
    }
}
