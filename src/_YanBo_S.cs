/*
 * Registers this GameObject with Lab3D as a LabObjectChem record and keeps that record and the
 * Unity object in step every frame. Awake finds the child objects, renames the object, fills the
 * record's placement limits, seven link properties and a six-entry menu, and adds the record to
 * Lab3D.labObjs. Start then fills labObj.labRongQi's step tables and particle handles, writes the
 * stored transform back and runs one Update pass. Each Update refreshes two menu states, passes
 * drawing and the DealQingDao and DealYiChu steps to labRongQi, switches the Rigidbody between a
 * held and a free state, sets body shadows and reconciles the position with its links. LateUpdate
 * then passes particle positions to LabRongQi.PSXiuZheng.
 */
using UnityEngine;
using vJiGl01UUJfXfNWas3;


public class _YanBo_S : MonoBehaviour
{
    GameObject gmeObjMain;
    GameObject gmeBody;
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Set to 1 in Awake, and every length in Start and the menu position is multiplied by it. With
    /// 1 the literals pass through unchanged, e.g. HRStep[1,1] = 0.03 * 1 = 0.03.
    /// </summary>
    float initMeshScale;
    /// <summary>
    /// Read through float.Parse in Start to scale the volume columns of HVStep and QDStep by mlType
    /// / 250. float.Parse throws a FormatException if the string is not a number in the current
    /// culture, which would stop Start partway.
    /// </summary>
    string mlType;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake in index order and handed by ref to DrawAll every frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    GameObject gmePSChenDianTypeA;
    GameObject gmePSChenDianTypeB;
    /// <summary>
    /// The record that every method here reads and writes; it is created in Awake, so Start and
    /// Update depend on Awake having run first.
    /// </summary>
    LabObjectChem labObj;
    void Awake()
    {
        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DyyVDbaRvM1YfIq9il.KX0HrYNeb(34256));
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(32798));
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(32838));
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(32878));
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, DyyVDbaRvM1YfIq9il.KX0HrYNeb(32924));
        // Post-increment: the name takes the current Lab3D.ObjNameNO and the counter then
        // advances, so each instance set up this way gets a different suffix.
        gmeObjMain.name = DyyVDbaRvM1YfIq9il.KX0HrYNeb(58106) + Lab3D.ObjNameNO++;
        //
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DyyVDbaRvM1YfIq9il.KX0HrYNeb(32998));
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DyyVDbaRvM1YfIq9il.KX0HrYNeb(33022));
        //
        initMeshScale = 1f;

        mlType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(36514);

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DyyVDbaRvM1YfIq9il.KX0HrYNeb(33040));
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DyyVDbaRvM1YfIq9il.KX0HrYNeb(33062));
        for (int i = 0; i < 10; i++)
        {
            // String concatenation appends i as text, so the ten lookups use the key followed by 0
            // through 9.
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, DyyVDbaRvM1YfIq9il.KX0HrYNeb(33094) + i);
        }
        //
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        // Must come after the rename above, or the record would hold the prefab's name instead of
        // the numbered one.
        labObj.name = gmeObjMain.name;
        // ObjNameNO - 1 recovers the number used in the rename, because the counter has already
        // advanced. For example, with a counter of 5 the object name ends in 5, the counter
        // becomes 6, and showName ends in 6 - 1 = 5. This holds only if nothing advances the
        // counter in between.
        labObj.showName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(58122) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.prefabName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(58130);
        labObj.type = DyyVDbaRvM1YfIq9il.KX0HrYNeb(58196);

        // Captures the spawn transform; Start writes these same values back onto the transform.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        //
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // Reads the mass from this object's own Rigidbody, so Awake needs one present; the read
        // fails without it.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The allowed box is the Lab3D.labScene desk bounds inset by 0.04 on x and z, with y
        // running from desktopMin.y up to 3 above desktopMax.y. For example, desktopMin.x = -1 and
        // desktopMax.x = 1 give x limits of -0.96 and 0.96.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y + 3f, Lab3D.labScene.desktopMax.z - 0.04f);

        // The X and Y rotation limits use type 1 and Z uses type 0; the minimum angles below are
        // all zero and no maximum is set here.
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        // Seven link properties follow. Each is a fresh instance with the same linkNameSW key as
        // labObj.type and a zero position, which UpdateLinkToPropertys replaces with the world
        // position every frame.
        Lab3D.LinkToProperty linkToPro;

        linkToPro = new Lab3D.LinkToProperty();
        linkToPro.linkType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20788);
        linkToPro.linkNameSW = DyyVDbaRvM1YfIq9il.KX0HrYNeb(58196);
        linkToPro.position = new Vector3(0f, 0, 0);
        linkToPro.xRevType = 1;
        linkToPro.rangeMin.x = 0;
        linkToPro.yRevType = 1;
        linkToPro.rangeMin.y = 0;
        linkToPro.zRevType = 1;
        linkToPro.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToPro);

        linkToPro = new Lab3D.LinkToProperty();
        linkToPro.linkType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20142);
        linkToPro.linkNameSW = DyyVDbaRvM1YfIq9il.KX0HrYNeb(58196);
        linkToPro.position = new Vector3(0f, 0, 0);
        linkToPro.yRevType = 1;
        linkToPro.ryRevType = 1;
        linkToPro.rangeMin.y = 0;
        // The only entry here that sets ryRevType and ry, giving ry a value of 0.01.
        linkToPro.ry = 0.01f;
        labObj.linkToPropertys.Add(linkToPro);

        linkToPro = new Lab3D.LinkToProperty();
        linkToPro.linkType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20750);
        linkToPro.linkNameSW = DyyVDbaRvM1YfIq9il.KX0HrYNeb(58196);
        linkToPro.position = new Vector3(0f, 0, 0);
        linkToPro.yRevType = 1;
        linkToPro.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToPro);

        linkToPro = new Lab3D.LinkToProperty();
        linkToPro.linkType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(21938);
        linkToPro.linkNameSW = DyyVDbaRvM1YfIq9il.KX0HrYNeb(58196);
        linkToPro.position = new Vector3(0f, 0, 0);
        linkToPro.xRevType = 1;
        linkToPro.rangeMin.x = 0;
        linkToPro.yRevType = 1;
        // The entries differ mainly in linkType and rangeMin.y. This one uses -0.0018, the next
        // two use -0.007 and -0.013, and the rest use 0.
        linkToPro.rangeMin.y = -0.0018f;
        linkToPro.zRevType = 1;
        linkToPro.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToPro);

        linkToPro = new Lab3D.LinkToProperty();
        linkToPro.linkType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(21970);
        linkToPro.linkNameSW = DyyVDbaRvM1YfIq9il.KX0HrYNeb(58196);
        linkToPro.position = new Vector3(0f, 0, 0);
        linkToPro.xRevType = 1;
        linkToPro.rangeMin.x = 0;
        linkToPro.yRevType = 1;
        linkToPro.rangeMin.y = -0.007f;
        linkToPro.zRevType = 1;
        linkToPro.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToPro);

        linkToPro = new Lab3D.LinkToProperty();
        linkToPro.linkType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(21362);
        linkToPro.linkNameSW = DyyVDbaRvM1YfIq9il.KX0HrYNeb(58196);
        linkToPro.position = new Vector3(0f, 0, 0);
        linkToPro.xRevType = 1;
        linkToPro.rangeMin.x = 0;
        linkToPro.yRevType = 1;
        linkToPro.rangeMin.y = -0.013f;
        linkToPro.zRevType = 1;
        linkToPro.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToPro);

        linkToPro = new Lab3D.LinkToProperty();
        linkToPro.linkType = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20772);
        linkToPro.linkNameSW = DyyVDbaRvM1YfIq9il.KX0HrYNeb(58196);
        linkToPro.position = new Vector3(0f, 0, 0);
        linkToPro.yRevType = 1;
        linkToPro.rangeMin.y = 0;
        labObj.linkToPropertys.Add(linkToPro);

        Lab3D.AddTCBoxA(labObj, DyyVDbaRvM1YfIq9il.KX0HrYNeb(32074));
        //
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // With initMeshScale at 1, this places the menu at (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
        // iCount matches the lengths of strMenu and iMenuState, which are both six, so all three
        // must change together when an entry is added.
        labObj.labMenu.iCount = 6;
        labObj.labMenu.strMenu = new string[6];
        labObj.labMenu.strMenu[0] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33238);
        labObj.labMenu.strMenu[1] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33346);
        labObj.labMenu.strMenu[2] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33456);
        labObj.labMenu.strMenu[3] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33560);
        labObj.labMenu.strMenu[4] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(22446);
        labObj.labMenu.strMenu[5] = DyyVDbaRvM1YfIq9il.KX0HrYNeb(20510);
        //
        labObj.labMenu.iMenuState = new int[6];
        // The starting states are 1 for entry 0, 2 for entry 1 and 0 for the rest. When
        // isMenuAutoControl is on, Update rewrites entries 0 and 1 each frame unless they hold -1.
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 0;
        labObj.labMenu.iMenuState[3] = 0;
        labObj.labMenu.iMenuState[4] = 0;
        labObj.labMenu.iMenuState[5] = 0;
        //
        labObj.settingDialogName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(33774);
        Lab3D.labObjs.Add(labObj);
    }
    /// <summary>
    /// Runs after this object's Awake, so labObj exists and is already listed in Lab3D.labObjs when
    /// these tables are filled.
    /// </summary>
    void Start()
    {
        // Ten rows of two values each: the first column rises from 0 to 0.0355 and the second from
        // 0.02 to 0.07, all scaled by initMeshScale.
        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.degStep = 3f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.02f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.0014f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.03f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.00332f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.03524f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.00575f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.04001f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.01205f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.05002f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.01579f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.05427f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.02325f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.05973f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.02839f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.06258f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.0332f * initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.0699f * initMeshScale;
        labObj.labRongQi.HRStep[9, 0] = 0.0355f * initMeshScale;
        labObj.labRongQi.HRStep[9, 1] = 0.07f * initMeshScale;
        // Called once all ten HRStep rows are set, and before the HV, QD and other tables below
        // are filled.
        labObj.labRongQi.CreatInitMesh(true, true, true);
        //
        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.0131f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 80f * float.Parse(mlType) / 250f;
        labObj.labRongQi.HVStep[2, 0] = 0.0267f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 200f * float.Parse(mlType) / 250f;
        labObj.labRongQi.HVStep[3, 0] = 0.0353f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 250f * float.Parse(mlType) / 250f;
        //
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 33f;
        labObj.labRongQi.QDStep[0, 1] = 0f;
        labObj.labRongQi.QDStep[0, 2] = 0f;
        labObj.labRongQi.QDStep[1, 0] = 25f;
        labObj.labRongQi.QDStep[1, 1] = 5f * float.Parse(mlType) / 250f;
        labObj.labRongQi.QDStep[1, 2] = 0f;
        labObj.labRongQi.QDStep[2, 0] = 20f;
        labObj.labRongQi.QDStep[2, 1] = 30f * float.Parse(mlType) / 250f;
        labObj.labRongQi.QDStep[2, 2] = 0f;
        labObj.labRongQi.QDStep[3, 0] = 15f;
        labObj.labRongQi.QDStep[3, 1] = 80f * float.Parse(mlType) / 250f;
        labObj.labRongQi.QDStep[3, 2] = 0f;
        labObj.labRongQi.QDStep[4, 0] = 10f;
        labObj.labRongQi.QDStep[4, 1] = 150f * float.Parse(mlType) / 250f;
        labObj.labRongQi.QDStep[4, 2] = 0f;
        labObj.labRongQi.QDStep[5, 0] = 5f;
        labObj.labRongQi.QDStep[5, 1] = 250f * float.Parse(mlType) / 250f;
        labObj.labRongQi.QDStep[5, 2] = 0f;
        //
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -33f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.03f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 33f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.03f * initMeshScale;
        //
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.07937f * initMeshScale, 0.04208f * initMeshScale);
        labObj.labRongQi.yBottomQD = 0.00672f * initMeshScale;
        // Only the first term is scaled by initMeshScale; at 1 this gives 0.0355 + 0.09 = 0.1255.
        labObj.labRongQi.maxHeightQD = 0.0355f * initMeshScale + 0.09f;
        //
        labObj.labRongQi.SQXb2 = 4f;
        //
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.00672f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.0355f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.03f * initMeshScale;
        //
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        // Called after fMaxV is set on the same chemContainer it receives.
        LabRongQi.initGasDX(labObj.chemContainer);
        //
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0f, 0.05f, 0f);
        //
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
        //
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // With the values set in Awake, this turns gravity on and kinematic off.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // The clamp and velocity fix run once before the first frame. The direct Update call then
        // draws the object and reconciles its links, and Unity still calls Update itself
        // afterwards.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        //
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    /// <summary>
    /// Runs after the frame's Update calls, so it sees the particle state that DrawQiPao and
    /// DrawChenDian left. The two QiPao systems pass 0, and psChenDianTypeA passes 1, each with its
    /// child's local position.
    /// </summary>
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
    }

    void Update()
    {
        // Cleared at the start of every Update, before the menu checks and the labRongQi calls
        // below.
        labObj.chemContainer.isMiFeng = false;
        //
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // An entry holding -1 is left untouched. Otherwise entry 0 starts at 1 and drops to 0
            // when isQingDao or isDaoZhi is set, or when the object has exactly one linkedTo whose
            // linkType differs from the key compared here.
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isDaoZhi)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedTos.Count == 1)
                {
                    if (labObj.linkedTos[0].linkType != DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
                    {
                        labObj.labMenu.iMenuState[0] = 0;
                    }
                }
            }
            // Entry 1 is 1 only while isDaoZhi or isQingDao is set. For example, isQingDao true
            // gives entry 0 = 0 and entry 1 = 1.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }
        //
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);
        //
        if (
            (gmeObjMain.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN) ||
            labObj.labRongQi.isQingDao
           )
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
            // Otherwise the stored flags are restored and the body is woken. Horizontal velocity
            // is dropped and vertical velocity kept, so (0.2, -1, 0.1) becomes (0, -1, 0).
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }
        //
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        //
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

    /// <summary>
    /// Each entry gets the same world position, overwriting the zero set in Awake.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Does nothing while the object is on the layer checked in Update with the mouse down, so a
    /// drag is not overridden by links.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        //
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (
                labObj.gmeObj.layer == LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) ||
                labObj.linkedTos.Count == 1
               )
            {
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
                {
                    continue;
                }
                GameObject target = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, target.transform.position.z);
            }
        }
    }
}
