/*
 * Sets up one lab object as a chemistry container, registers it in the global Lab3D.labObjs list,
 * and each frame redraws its contents, recomputes its mass and physics state, and keeps its links
 * in place. Awake finds the named child objects, gives the object a unique name and fills a
 * LabObjectChem with position limits, link properties, a collision box and a menu. Start must
 * follow Awake, because it reads that LabObjectChem; it fills the container's step tables, binds
 * the particle systems, restores the saved transform and runs one Update at once. LateUpdate then
 * adjusts the four particle systems after the frame's movement.
 */
using UnityEngine;
using static Lab3D;

public class _TiePian_S : MonoBehaviour {
    /// <summary>
    /// Number taken from Lab3D.ObjNameNO in Awake and appended to the localized display name in
    /// Start.
    /// </summary>
    int iNameNO;
    private GameObject gmeObjMain;
    private GameObject gmeBody;
    private GameObject gmeJiaChi;
    /// <summary>
    /// Scale factor applied to every container length in Start and to the menu position; at 0.8 a
    /// table entry of 0.05 becomes 0.04.
    /// </summary>
    private float initMeshScale;

    private GameObject gmeQingDaoPoint;
    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    private GameObject[] gmeSolidMeshKeLi;
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Public and not assigned in this class, so it has to be set from outside; Update passes it to
    /// DrawZhengQi.
    /// </summary>
    public ParticleSystem psParticleSteam;
    private GameObject gmePSChenDianTypeA;
    private GameObject gmePSChenDianTypeB;
    private LabObjectChem labObj;
    /// <summary>
    /// Read as a number in Start, where each volume entry is multiplied by mlType / 75; with "75"
    /// that factor is 1.
    /// </summary>
    private string mlType;
    private float halfR;

    void Awake() {
        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = gameObject;
        // Children are looked up by name prefix, so the prefab must contain children whose names
        // start with these strings.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PS_QP_TypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PS_QP_TypeB");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PS_CD_TypeA");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PS_CD_TypeB");
        mlType = "75";
        // The counter is read and then incremented here; the number is kept for the display name
        // set in Start.
        gmeObjMain.name = "TiePian" + Lab3D.ObjNameNO++;
        // Example: if ObjNameNO was 3, the object is named TiePian3, the counter becomes 4 and
        // iNameNO is 4 - 1 = 3.
        iNameNO = Lab3D.ObjNameNO - 1;
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PSQP_liquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PSQP_gas");
        initMeshScale = 0.8f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PSQP_solidA");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PSQP_solidB");
        // Ten slots are filled from children named PSQP_glass0 to PSQP_glass9; the array is later
        // handed to DrawAll by reference.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++) {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PSQP_glass" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = this.gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = "";
        labObj.prefabName = "_TieGui_S";
        labObj.chemContainer.labObj = labObj;
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // Reads the Rigidbody without a null check, so this object needs a Rigidbody when Awake
        // runs.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Keeps the object 0.04 inside the desktop bounds on X and Z; the upper Y limit lies 3
        // above the desktop.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y + 3, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        //Link
        LinkByProperty linkByProperty = new LinkByProperty();
        // This object accepts up to 30 links of this type, inside a box 0.5 wide on each side in X
        // and Z and from 0 to 0.01 in Y.
        linkByProperty.linkType = "TaoGuo";
        linkByProperty.linkNameSW = "TaoGuo";
        linkByProperty.maxLinkCount = 30;
        linkByProperty.rangeMin = new Vector3(-0.5f, 0f, -0.5f);
        linkByProperty.rangeMax = new Vector3(0.5f, 0.01f, 0.5f);
        labObj.linkByPropertys.Add(linkByProperty);

        // These link-to entries store a fixed position here, but UpdateLinkToPropertys overwrites
        // it with the object's world position on every pass.
        LinkToProperty linkToProperty = new LinkToProperty();
        linkToProperty.linkType = "LinkVScrew";
        linkToProperty.linkNameSW = "TaoGuo";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new LinkToProperty();
        linkToProperty.linkType = "LinkObj";
        linkToProperty.linkNameSW = "TaoGuo";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = -0.001f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0.0001f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new LinkToProperty();
        linkToProperty.linkType = "LinkObj";
        linkToProperty.linkNameSW = "TaoGuo";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = -0.001f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0.0001f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new LinkToProperty();
        linkToProperty.linkType = "LinkObj";
        linkToProperty.linkNameSW = "TaoGuo";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0.0001f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "Body");

        // The menu starts disabled, so the auto-control block in Update is skipped until other
        // code sets isMenuEnable.
        labObj.isMenuEnable = false;
        labObj.labMenu = new LabMenu();
        // Offset scales with initMeshScale: 30 * 0.8 gives (24, 24, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        // iCount, strMenu and iMenuState must all keep the same length of six; entries 2 and 3
        // start in state 2, all others in state 0.
        labObj.labMenu.iCount = 6;
        labObj.labMenu.strMenu = new string[6];
        labObj.labMenu.iMenuState = new int[6];
        labObj.labMenu.strMenu[0] = "FuCaoMenu.SettingMenu";// "设置";
        labObj.labMenu.iMenuState[0] = 0;
        labObj.labMenu.strMenu[1] = "FuCaoMenu.ResetMenu";// "重置";
        labObj.labMenu.iMenuState[1] = 0;
        labObj.labMenu.strMenu[2] = "FuCaoMenu.BuQiMenu";// "补气";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "FuCaoMenu.LianJieMenu";// "连接";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "FuCaoMenu.QingLiMenu";// "清理";
        labObj.labMenu.iMenuState[4] = 0;
        labObj.labMenu.strMenu[5] = "FuCaoMenu.DestoryMenu";// "删除";
        labObj.labMenu.iMenuState[5] = 0;
        labObj.settingDialogName = "_TiePian_S";

        // Once added to the shared list, this object can be found by other objects through the
        // global lookup.
        Lab3D.labObjs.Add(labObj);
    }
    void Start() {
        //Rongqi inits begin
        labObj.labRongQi.HRCount = 8;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.00332f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.05f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.00575f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.05f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.01205f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.05f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.01579f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.05f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.02325f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.05f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.02839f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.05f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.0332f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.05f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.0355f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.05f * initMeshScale;

        // The HR table is complete when CreatInitMesh runs; HVStep and the later tables are filled
        // only after it.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Column 0 is a height scaled by initMeshScale and column 1 a volume scaled by mlType;
        // with "75" the rows give 0, 4, 25, 50 and 75.
        labObj.labRongQi.HVCount = 5;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0 * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.005f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 4 * float.Parse(mlType) / 75;
        labObj.labRongQi.HVStep[2, 0] = 0.0118f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 25 * float.Parse(mlType) / 75;
        labObj.labRongQi.HVStep[3, 0] = 0.0235f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 50 * float.Parse(mlType) / 75;
        labObj.labRongQi.HVStep[4, 0] = 0.0354f * initMeshScale;
        labObj.labRongQi.HVStep[4, 1] = 75 * float.Parse(mlType) / 75;

        labObj.labRongQi.QDCount = 6;
        // Three columns per row: the first falls from 33 to 5, the second rises from 0 to 250 when
        // mlType is "75", and the third is always 0.
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 33;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 25;
        labObj.labRongQi.QDStep[1, 1] = 5 * float.Parse(mlType) / 75;
        labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 20;
        labObj.labRongQi.QDStep[2, 1] = 30 * float.Parse(mlType) / 75;
        labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 15;
        labObj.labRongQi.QDStep[3, 1] = 80 * float.Parse(mlType) / 75;
        labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 10;
        labObj.labRongQi.QDStep[4, 1] = 150 * float.Parse(mlType) / 75;
        labObj.labRongQi.QDStep[4, 2] = 0;
        labObj.labRongQi.QDStep[5, 0] = 5;
        labObj.labRongQi.QDStep[5, 1] = 250 * float.Parse(mlType) / 75;
        labObj.labRongQi.QDStep[5, 2] = 0;

        labObj.labRongQi.QDSolidCount = 3;
        // Symmetric table: -33 maps to 0.024, 0 to 0 and 33 to -0.024 after scaling by 0.8.
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -33;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.03f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 33;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.03f * initMeshScale;

        // The last HVStep volume becomes the capacity; 75 * 0.000001 gives 7.5e-5. initGasDX runs
        // after fMaxV is set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        // For each particle system the emission and shape modules are cached and the system is
        // stopped, so it emits nothing until the drawing code starts it; ChenDianTypeB gets no
        // position offset.
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.psSolidQiPao.Stop();
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;

        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.psLiquidQiPao.Stop();
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;

        labObj.labRongQi.psChenDianTypeA = gmePSChenDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);
        labObj.labRongQi.emChenDianTypeA = labObj.labRongQi.psChenDianTypeA.emission;
        labObj.labRongQi.psChenDianTypeA.Stop();
        labObj.labRongQi.shapeChenDianTypeA = labObj.labRongQi.psChenDianTypeA.shape;
        labObj.labRongQi.psChenDianTypeB = gmePSChenDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emChenDianTypeB = labObj.labRongQi.psChenDianTypeB.emission;
        labObj.labRongQi.psChenDianTypeB.Stop();
        labObj.labRongQi.shapeChenDianTypeB = labObj.labRongQi.psChenDianTypeB.shape;
        //Rongqi inits end

        labObj.gmeObj.transform.position = labObj.position0;
        // Rotating the identity by the saved Euler angles gives a rotation equal to those angles,
        // whatever the rotation was before.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // Gravity and kinematic flags are applied only to an object marked as a rigid body.
        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        labObj.showName = Lab3D.languagesDic["ObjName.TiePian"] + iNameNO;
        FixPosition(labObj);
        FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Running Update once here draws the contents and places the links before the first frame.
        Update();
    }
    void Update() {
        // Both flags are reset on every frame, so DrawZhengQi below is reached on each call.
        labObj.chemContainer.isMiFeng = false;
        labObj.chemContainer.isDissolving = true;

        if (labObj.isMenuEnable && labObj.isMenuAutoControl) {
            // Entries set to -1 are left alone; any other state is reset to 0 on every frame.
            if (labObj.labMenu.iMenuState[0] != -1) {
                labObj.labMenu.iMenuState[0] = 0;
                if (labObj.chemContainer.isMiFeng) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isQingDao) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isDaoZhi) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedBys.Count > 0) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }
            if (labObj.labMenu.iMenuState[1] != -1) {
                labObj.labMenu.iMenuState[1] = 0;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao) {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }

        // Drawing runs before DealQingDao and DealYiChu, so those calls see this frame's drawn
        // state.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
        if (!labObj.chemContainer.isMiFeng) {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        //update mass
        labObj.mass = 0;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null) {
            labObj.mass = rigidbody.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (LinkedBy linkedBy in labObj.linkedBys) {
            LabObject linkedByObj = FindLabObjectByGuid(linkedBy.linkByGuid);
            // A linked object that is on the grab layer while the mouse is down is left out of the
            // sum.
            if (mouseState == MouseState.DOWN && linkedByObj.gmeObj.layer == LayerMask.NameToLayer("GrabLayer")) {
                continue;
            }
            labObj.mass += linkedByObj.mass;
        }

        // While the object is dragged or isQingDao is set, gravity is turned off and the body is
        // put to sleep with zero velocity, so physics does not fight the movement.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("GrabLayer") && mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao) {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        } else {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                // Horizontal velocity is cleared and vertical velocity kept, so the object can
                // fall but does not slide.
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Shadows are cast always when isAlwaysShowShadow is set, otherwise only while the object
        // is on the grab layer.
        if (isAlwaysShowShadow) {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        } else {
            if (gmeObjMain.layer == LayerMask.NameToLayer("GrabLayer")) {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            } else {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
        }

        // Link positions are refreshed before and after the link and position fixes, so the stored
        // positions match the transform after any move by UpdateTransFormForLink, FixPosition or
        // FixVelocity.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        FixPosition(labObj);
        FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    void LateUpdate() {
        // Each particle system is corrected from its child's local position; the two bubble
        // systems pass 0, and the two ChenDian systems pass 1 and 2.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
    }
    public void UpdateLinkByPropertys() {
    }
    /// <summary>
    /// Sets every link-to position to this object's current world position, so other objects
    /// linking here read where it is now.
    /// </summary>
    public void UpdateLinkToPropertys() {
        foreach (LinkToProperty curLinkToProperty in labObj.linkToPropertys) {
            curLinkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink() {
        // A dragged object is not moved by its links; the drag takes priority.
        if (gmeObjMain.layer == LayerMask.NameToLayer("GrabLayer") && mouseState == MouseState.DOWN) return;

        foreach (LinkedTo lTS in labObj.linkedTos) {
            // Links other than LinkObj make the body kinematic and place it at the link source's
            // position plus the stored relative offset.
            if (lTS.linkType != "LinkObj") {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lTS.linkByProperty.position + lTS.relativePosition;
            } else if (labObj.gmeObj.layer == LayerMask.NameToLayer("GrabLayer") || labObj.linkedTos.Count == 1) {
                if (FindLabObjectByGuid(lTS.guid) != null) {
                    GameObject linkObj = FindLabObjectByGuid(lTS.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkObj.transform.position.z);
                }
            }
        }
    }
}
