/*
 * Sets up and runs one draggable lab container with physics. Awake builds its LabObjectChem
 * record: drag limits, a menu, a unique name, child meshes and particle systems, and four attach
 * points. It then registers the record in Lab3D.labObjs. Start fills the LabRongQi shape tables,
 * builds the meshes and stops every particle system. Each frame, Update runs the spray valve,
 * redraws contents, recomputes mass, switches physics between frozen and free, and runs the link
 * pipeline. LateUpdate then corrects three particle systems. All of these share the labObj record,
 * so Awake must finish before Start or Update touch it.
 */
using UnityEngine;

public class _XiaoPenPing_S : MonoBehaviour
{
    private GameObject gmeObjMain;
    private GameObject gmeBody;
    private GameObject gmeTextNoraml;
    private GameObject gmePointText;
    private GameObject gmeLiquidMesh;
    private float initMeshScale;
    private GameObject gmeGasMesh;

    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// One slot per child found by the prefix "solidQD_keli" plus a digit 0 to 9, filled in Awake
    /// and passed by reference to DrawAll.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    private GameObject gmePSChenDianTypeA;
    private GameObject gmePSChenDianTypeB;
    /// <summary>
    /// The shared record that every method reads and writes; other objects reach this container
    /// through it once it is added to Lab3D.labObjs.
    /// </summary>
    private LabObjectChem labObj;
    private GameObject gmePenShui;
    private ParticleSystem psPenShui;

    private void Awake()
    {
        int i = 0;

        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = gameObject;
        labObj = new LabObjectChem();
        initMeshScale = 1;
        labObj.isMenuEnable = true;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;

        // The body's Rigidbody mass is copied here, so the prefab must carry a Rigidbody or this
        // line throws.
        labObj.mass = gmeObjMain.GetComponent<Rigidbody>().mass;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        labObj.labMenu.iCount = 5;
        labObj.labMenu.strMenu = new string[5];
        labObj.labMenu.iMenuState = new int[5];
        labObj.labMenu.strMenu[0] = "删除";  // 删除
        labObj.labMenu.strMenu[1] = "调速度";// 调速度
        labObj.labMenu.strMenu[2] = "调角度";// 调角度
        labObj.labMenu.strMenu[3] = "调质量";// 调质量
        labObj.labMenu.iMenuState[0] = -1;   // 删除
        labObj.labMenu.iMenuState[1] = 1;    // 调速度
        labObj.labMenu.iMenuState[2] = -1;   // 调角度
        labObj.labMenu.iMenuState[3] = -1;   // 调质量
        labObj.settingDialogName = "StgSetPenPing";

        // The post-increment gives the name and the display name the same number: with ObjNameNO
        // at 3 the name is "XiaoPenPing3", the counter becomes 4, and showName uses 4 - 1 = 3.
        gmeObjMain.name = "XiaoPenPing" + (Lab3D.ObjNameNO++);
        labObj.name = gmeObjMain.name;
        labObj.showName = "烧瓶" + (Lab3D.ObjNameNO - 1);
        labObj.prefabName = "LabRongQi/LabRongQi_S";
        // Snapshot of the spawn transform, which Start writes back onto the object.
        labObj.scale0 = transform.localScale;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.gmeObj = gmeObjMain;
        labObj.parentName = "";
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "XiaoPenPingBody");

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidQD");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasQD");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "solidQD");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "solidQD_fenmo");
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "pointQD");

        // Looks up ten children, solidQD_keli0 through solidQD_keli9, by prefix.
        for (i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "solidQD_keli" + i);
        }

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Ps_SolidQiPao");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Ps_LiquidQiPao");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Ps_ChengDianTypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Ps_ChenDianTypeB");
        // Unlike the other lookups this one matches the exact name; the spray particle system and
        // the raycast origin in Update both come from this child.
        gmePenShui = Lab3D.GetChildGameObjectByName(this.gameObject, "ps_PenShuiKou");
        psPenShui = gmePenShui.GetComponent<ParticleSystem>();
        // Four attach points are registered, all named "InSolution" and each with a different link
        // type. UpdateLinkToPropertys moves every one of them to the object's world position each
        // frame, so the zero positions set here are only placeholders until then.
        Lab3D.LinkToProperty linkProperty;
        linkProperty = new Lab3D.LinkToProperty();
        linkProperty.position = new Vector3(0, 0, 0);
        linkProperty.xRevType = 1;
        linkProperty.yRevType = 1;
        linkProperty.zRevType = 1;
        linkProperty.rangeMin.x = 0; linkProperty.rangeMin.y = 0; linkProperty.rangeMin.z = 0;
        linkProperty.linkNameSW = "InSolution"; linkProperty.linkType = LinkButton.TYPE_SOLUTION;
        labObj.linkToPropertys.Add(linkProperty);

        linkProperty = new Lab3D.LinkToProperty();
        linkProperty.position = new Vector3(0, 0, 0);
        linkProperty.yRevType = 1;
        linkProperty.ryRevType = 1;
        linkProperty.rangeMin.y = 0; linkProperty.ry = 0.015f;
        linkProperty.linkNameSW = "InSolution"; linkProperty.linkType = LinkButton.TYPE_TIANPINGNEI_INA;
        labObj.linkToPropertys.Add(linkProperty);

        linkProperty = new Lab3D.LinkToProperty();
        linkProperty.position = new Vector3(0, 0, 0);
        linkProperty.yRevType = 1;
        linkProperty.rangeMin.y = 0;
        linkProperty.linkNameSW = "InSolution"; linkProperty.linkType = LinkButton.TYPE_TIANPINGNEI_INB;
        labObj.linkToPropertys.Add(linkProperty);

        linkProperty = new Lab3D.LinkToProperty();
        linkProperty.position = new Vector3(0, 0, 0);
        linkProperty.yRevType = 1;
        linkProperty.rangeMin.y = 0;
        linkProperty.linkNameSW = "InSolution"; linkProperty.linkType = LinkButton.TYPE_TAN_HUANG_JIN;
        labObj.linkToPropertys.Add(linkProperty);

        // The record is added to the global list only after every field above is set, so other
        // objects never see a half-built container.
        Lab3D.AddTCBoxA(labObj, "IDC_TCBoxA1");
        Lab3D.labObjs.Add(labObj);
    }
    private void Start()
    {
        // Restores the transform saved in Awake: the rotation is reset to identity first, so
        // Rotate applies eulerAngles0 as an absolute rotation rather than on top of the current
        // one.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Eight rows of start height and difference for the container profile, scaled by
        // initMeshScale (1 here, so the values are used as written). The table must be filled
        // before CreatInitMesh reads it.
        labObj.labRongQi.HRCount = 8;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.0020f * initMeshScale;    //  h1起点
        labObj.labRongQi.HRStep[0, 1] = 0.0300f * initMeshScale;    //  h1差值
        labObj.labRongQi.HRStep[1, 0] = 0.0130f * initMeshScale;    //  h2起点
        labObj.labRongQi.HRStep[1, 1] = 0.0358f * initMeshScale;    //  h2差值
        labObj.labRongQi.HRStep[2, 0] = 0.1345f * initMeshScale;    //  h3起点
        labObj.labRongQi.HRStep[2, 1] = 0.0358f * initMeshScale;    //  h3差值
        labObj.labRongQi.HRStep[3, 0] = 0.1472f * initMeshScale;    //  h4起点
        labObj.labRongQi.HRStep[3, 1] = 0.0322f * initMeshScale;    //  h4差值
        labObj.labRongQi.HRStep[4, 0] = 0.1539f * initMeshScale;    //  h5起点
        labObj.labRongQi.HRStep[4, 1] = 0.0274f * initMeshScale;    //  h5差值
        labObj.labRongQi.HRStep[5, 0] = 0.1552f * initMeshScale;    //  h6起点
        labObj.labRongQi.HRStep[5, 1] = 0.0263f * initMeshScale;    //  h6差值
        labObj.labRongQi.HRStep[6, 0] = 0.1602f * initMeshScale;    //  h7起点
        labObj.labRongQi.HRStep[6, 1] = 0.0196f * initMeshScale;    //  h7差值
        labObj.labRongQi.HRStep[7, 0] = 0.1630f * initMeshScale;    //  h8起点
        labObj.labRongQi.HRStep[7, 1] = 0.0163f * initMeshScale;    //  h8差值
        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90f;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 28.0f;
        labObj.labRongQi.QDStep[1, 1] = 70f;
        labObj.labRongQi.QDStep[1, 2] = 0;

        // The height and volume table; the volume column of its last row also sets the container's
        // maximum volume further down.
        labObj.labRongQi.HVCount = 3;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.0020f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0.0000f;
        labObj.labRongQi.HVStep[1, 0] = 0.1345f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 600f;
        labObj.labRongQi.HVStep[2, 0] = 0.1630f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 650;

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.018f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 90;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.018f * initMeshScale;


        labObj.labRongQi.yBottomQD = 0.002f;    // 液面瓶底距离（第一液面的距离）
        labObj.labRongQi.maxHeightQD = 0.1934f * initMeshScale + 0.05f;// 液面瓶口距离（第二液面的距离）
        labObj.labRongQi.degStep = 6;// 液面倾斜角度的步长
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0548f * initMeshScale, 0.1802f * initMeshScale);
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.163f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.010f * initMeshScale;

        // Each particle system is stopped at start. Its shape and emission modules are cached on
        // labRongQi for the draw methods to use.
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.psSolidQiPao.Stop();
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;

        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.psLiquidQiPao.Stop();
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);

        labObj.labRongQi.psChenDianTypeA = gmePSChenDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.psChenDianTypeA.Stop();
        labObj.labRongQi.shapeChenDianTypeA = labObj.labRongQi.psChenDianTypeA.shape;
        labObj.labRongQi.emChenDianTypeA = labObj.labRongQi.psChenDianTypeA.emission;
        labObj.labRongQi.psChenDianTypeB = gmePSChenDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.psChenDianTypeB.Stop();
        labObj.labRongQi.shapeChenDianTypeB = labObj.labRongQi.psChenDianTypeB.shape;
        labObj.labRongQi.emChenDianTypeB = labObj.labRongQi.psChenDianTypeB.emission;
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);

        psPenShui.Stop();


        // Maximum volume comes from the last HVStep row: 650 * 0.000001 = 0.00065, in litres per
        // the trailing note. Changing HVCount or that row changes the capacity.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f; // L

        LabRongQi.initGasDX(labObj.chemContainer);// 计算气体的初始点的位置和方向

        // Applies the configured gravity and kinematic flags once; Update later switches them
        // between frozen and free states.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calls Update directly so the meshes, mass and links are correct before the first
        // rendered frame.
        Update();

    }
    /// <summary>
    /// Runs after Update so the corrections see the object's final position for the frame. The last
    /// argument is 0 for the two bubble systems and 1 for the first precipitate system. The second
    /// precipitate system gets no correction here.
    /// </summary>
    private void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
    }
    // Update is called once per frame
    private void Update()
    {
        Rigidbody rb;
        RaycastHit hit = new RaycastHit();
        LabObjectChem labObjPK = null;

        // Cleared at the start of every frame, so anything that sets it must do so again each
        // frame.
        labObj.chemContainer.isMiFeng = false;
        // The valve flag is consumed once per frame: it is reset to false below, so the spray only
        // runs while something sets it every frame.
        if (labObj.labRongQi.isFaMenOpen)
        {
            psPenShui.Play();
            // Casts a ray from the nozzle along a fixed local-space-independent direction. If it
            // hits nothing, no liquid is sent even though the spray plays.
            if (Physics.Raycast(new Ray(gmePenShui.transform.position, new Vector3(-0.0395f, -0.021f, 0)), out hit))
            {
                // A hit on an object whose name starts with "LabYaoPin" sends the liquid into that
                // object's container. Any other hit sends it with a null target. The amount is 3
                // in both cases.
                if (hit.collider.gameObject.name.StartsWith("LabYaoPin"))
                {
                    labObjPK = Lab3D.FindLabObjectByGameObject(hit.collider.gameObject) as LabObjectChem;
                    if (labObjPK != null)
                        LabRongQi.SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, labObj.chemContainer, labObjPK.chemContainer, 3);
                }
                else
                {
                    LabRongQi.SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, labObj.chemContainer, null, 3);
                }
            }
        }
        labObj.labRongQi.isFaMenOpen = false;

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from scratch each frame: Rigidbody mass plus contents times 0.001, minus
        // all_fuli, plus every linked-by object. Example: 0.2 + 100 * 0.001 - 0.01 = 0.29 before
        // linked objects are added.
        labObj.mass = 0;
        rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null) labObj.mass = rb.mass;
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedByTmp in labObj.linkedBys)
        {
            LabObject labObjTmp = Lab3D.FindLabObjectByGuid(linkedByTmp.linkByGuid);
            // While the mouse is down, linked objects on the Wall layer are not counted.
            if (Lab3D.mouseState == MouseState.DOWN && labObjTmp.gmeObj.layer == LayerMask.NameToLayer("Wall")) continue;
            labObj.mass += labObjTmp.mass;
        }

        // When the label exists, it is moved to the screen position of the pointQD child each
        // frame.
        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // On the Wall layer with the mouse down, or while pouring, the body is frozen: gravity
        // off, put to sleep, velocity zeroed. In that state the label is destroyed unless the
        // control button is held.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Wall") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else
        {
            // Otherwise the configured physics flags come back and the body is woken. Horizontal
            // velocity is dropped, so only vertical velocity (falling) survives each frame.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Shadows are cast when the global setting is on or while the object is on the Wall layer,
        // and are switched off otherwise.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Wall"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Link pipeline order: refresh attach points, let Lab3D update links to this object, snap
        // to whatever this object is linked to, then clamp position and velocity. The attach
        // points are refreshed again at the end so linked objects read the final position.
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
    public void UpdateLinkToPropertys()
    {
        // Every attach point follows the object's world position; their types differ but their
        // positions are the same.
        foreach (Lab3D.LinkToProperty linkToPropertyTmp in labObj.linkToPropertys)
        {

            {
                linkToPropertyTmp.position = labObj.gmeObj.transform.position;
            }

        }
    }
    public void UpdateTransFormForLink()
    {
        GameObject gmeLinkByObj;
        // Skipped while the object is on the Wall layer with the mouse down, so the user's drag is
        // not overridden by the link.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Wall") && Lab3D.mouseState == MouseState.DOWN) return;
        foreach (Lab3D.LinkedTo linkedToTmp in labObj.linkedTos)
        {
            // For any link other than the solution type, the object becomes kinematic and is
            // placed at the linked point plus the stored offset, so it rides along with what it is
            // attached to.
            if (linkedToTmp.linkType != LinkButton.TYPE_SOLUTION)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedToTmp.linkByProperty.position + linkedToTmp.relativePosition;
                continue;
            }
            // A solution link only aligns depth: when the object is on the Wall layer or has
            // exactly one link, its z is set to the linked object's z and x and y stay the same.
            // The link is skipped if the linked object can no longer be found.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Wall") || labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(linkedToTmp.guid) == null) continue;
                gmeLinkByObj = Lab3D.FindLabObjectByGuid(linkedToTmp.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkByObj.transform.position.z);
            }
        }
    }

}
