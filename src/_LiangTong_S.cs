/*
 * Turns a GameObject into a measurable liquid container for the Lab3D scene, with its capacity
 * taken from the name prefix. Awake picks the capacity, computes two scale factors and builds and
 * registers a LabObjectChem with its limits, link points and menu. Start then uses those scale
 * factors to fill the labRongQi geometry, volume and pouring tables and the particle systems, so
 * Awake must run first. Each frame, Update draws contents, updates menu state and mass, controls
 * the Rigidbody, drives a liquid-level readout and follows links, and LateUpdate adjusts the four
 * particle systems afterwards.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using static Lab3D;


public class _LiangTong_S : MonoBehaviour
{
	GameObject gmeBody;
	GameObject gmeQingDaoPoint;
	GameObject gmeLiquidMesh;
	GameObject gmeGasMesh;
	GameObject gmeSolidMesh;
	GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Holds the ten children found by the prefixes SolidMeshKeLi0 to SolidMeshKeLi9, passed
	/// together to DrawAll by reference each frame.
	/// </summary>
	GameObject[] gmeSolidMeshKeLi = new GameObject[10];
	GameObject gmePSQiPaoTypeA;
	GameObject gmePSQiPaoTypeB;
	GameObject gmePSChenDianTypeA;
	GameObject gmePSChenDianTypeB;

	LabObjectChem labObj;
	string mlType;
	/// <summary>
	/// Half-footprint margin chosen per capacity in Awake, used to pull the allowed desktop area in
	/// on x and z.
	/// </summary>
	float halfR;
	float initMeshScale;  //公共
	float initmlScale;  //本仪器
	GameObject gmeCamera;
	GameObject gmeShow;
	GameObject gmeLiquidSign;
	/// <summary>
	/// gapTime, temp and isDisPlay form the blink timer for gmeLiquidSign: temp collects frame time
	/// and the sign flips state each time it reaches gapTime.
	/// </summary>
	float gapTime = 0.1f;
	float temp;
	bool isDisPlay;
	/// <summary>
	/// Per-instance copy of the camera's target texture, so each container's readout camera draws
	/// into its own image.
	/// </summary>
	RenderTexture renderTexture;
	// Use this for initialization
	void Awake()
    {
		gmeCamera = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Camera");
		gmeShow = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Show");
		gmeLiquidSign = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "LiquidSign");
		//创建RenderTexture对象
		if (gmeCamera != null)
		{
			// Copying the texture before assigning it back means two containers from the same
			// prefab do not render into one shared texture asset.
			renderTexture = Instantiate(gmeCamera.GetComponent<Camera>().targetTexture);
			gmeCamera.GetComponent<Camera>().targetTexture = renderTexture;
		}
		if (gmeShow != null)
		{
			if (renderTexture != null)
				Lab3D.GetChildGameObjectStartsWith(gmeShow, "RawImage").GetComponent<RawImage>().texture = renderTexture;
			// The readout panel starts hidden and is shown by Update only while there is liquid
			// and no pouring.
			gmeShow.SetActive(false);
		}
		gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Body");
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSQiPaoTypeA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSQiPaoTypeB");
		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSChenDianTypeA");
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSChenDianTypeB");
		// The name must start with one of the six prefixes; each sets the capacity string in mL
		// and renames the object with the next ObjNameNO, which the post-increment advances for
		// the next object.
		if (base.gameObject.name.StartsWith("LiangTongA"))
		{
			mlType = "10";
			base.gameObject.name = "LiangTongA_" + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith("LiangTongB"))
		{
			mlType = "25";
			base.gameObject.name = "LiangTongB_" + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith("LiangTongC"))
		{
			mlType = "50";
			base.gameObject.name = "LiangTongC_" + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith("LiangTongD"))
		{
			mlType = "100";
			base.gameObject.name = "LiangTongD_" + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith("LiangTongE"))
		{
			mlType = "250";
			base.gameObject.name = "LiangTongE_" + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith("LiangTongF"))
		{
			mlType = "500";
			base.gameObject.name = "LiangTongF_" + Lab3D.ObjNameNO++;
		}
		// Ratio of the body's x scale to 0.4343; a body scaled 0.8686 gives 2, doubling every
		// height and radius in Start.
		initMeshScale = gmeBody.transform.localScale.x / 0.4343f;
		// Capacity relative to 500; "10" gives 0.02 and "500" gives 1, so the 500 and 550 volume
		// entries in Start become the real capacity and 110% of it.
		initmlScale = float.Parse(mlType) / 500f;
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "LiquidMesh");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "GasMesh");
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "SolidMesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "SolidMeshFenMo");
		for (int i = 0; i < 10; i++)
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "SolidMeshKeLi" + i);
		//obj******************************************************************************
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		// ObjNameNO - 1 is the number just used in the rename above, so showName and name share
		// the same index.
		labObj.showName = "LiangTong" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		// Back-reference lets the chemistry container reach its owning lab object.
		labObj.chemContainer.labObj = labObj;
		// Each capacity gets its own prefab name, type string and halfR; an unmatched value only
		// logs an error and leaves halfR at 0.
		switch (mlType)
		{
			case "10":
				labObj.prefabName = "LiangTongPrefabA";
				labObj.type = "liangTongTypeA";
				halfR = 0.01f;
				break;
			case "25":
				labObj.prefabName = "LiangTongPrefabB";
				labObj.type = "liangTongTypeB";
				halfR = 0.015f;
				break;
			case "50":
				labObj.prefabName = "LiangTongPrefabC";
				labObj.type = "liangTongTypeC";
				halfR = 0.02f;
				break;
			case "100":
				labObj.prefabName = "LiangTongPrefabD";
				labObj.type = "liangTongTypeD";
				halfR = 0.03f;
				break;
			case "250":
				labObj.prefabName = "LiangTongPrefabE";
				labObj.type = "liangTongTypeE";
				halfR = 0.04f;
				break;
			case "500":
				labObj.prefabName = "LiangTongPrefabF";
				labObj.type = "liangTongTypeF";
				halfR = 0.05f;
				break;
			default:
				Debug.LogError("unknown mlType");
				break;
		}
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isSeparateXZ = false;
		// Physics flags are captured from the Rigidbody so Update can restore them after the
		// object is released; without one, defaults with mass 1 are stored.
		Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rb != null)
		{
			labObj.isRigidbody = true;
			labObj.isUseGravity = rb.useGravity;
			labObj.isKinematic = rb.isKinematic;
			labObj.mass = rb.mass;
		}
		else
		{
			labObj.isRigidbody = false;
			labObj.isUseGravity = false;
			labObj.isKinematic = false;
			labObj.mass = 1f;
		}
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Desktop bounds are shrunk by halfR on x and z only, so the container's footprint stays
		// on the desk while y keeps the full range.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 2;//0 normal 1 free 2 limited value to 0
		labObj.limitVZType = 1;
		// Together with the types above, only downward speed up to 10 is allowed on y; the zero
		// maximum blocks upward velocity.
		labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
		labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);
		// Four link points, all anchored to Body and all kept at the object's world position by
		// UpdateLinkToPropertys.
		LinkToProperty b = new LinkToProperty();
		b.linkType = "linkType1";
		b.linkNameSW = "Body";
		b.position = new Vector3(0f, 0f, 0f);
		b.xRevType = 1;
		b.rangeMin.x = 0f;
		b.yRevType = 1;
		b.rangeMin.y = 0f;
		b.zRevType = 1;
		b.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(b);
		b = new LinkToProperty();
		b.linkType = "linkType2";
		b.linkNameSW = "Body";
		b.position = new Vector3(0f, 0f, 0f);
		b.yRevType = 1;
		b.ryRevType = 1;
		b.rangeMin.y = 0f;
		// Capacities of 100 mL and below get an ry of 0.02; the 250 and 500 mL sizes get 0.01.
		if (mlType == "100" || mlType == "25" || mlType == "50" || mlType == "10")
			b.ry = 0.02f;
		else
			b.ry = 0.01f;
		labObj.linkToPropertys.Add(b);
		b = new LinkToProperty();
		b.linkType = "linkType3";
		b.linkNameSW = "Body";
		b.position = new Vector3(0f, 0f, 0f);
		b.yRevType = 1;
		b.rangeMin.y = 0f;
		labObj.linkToPropertys.Add(b);
		b = new LinkToProperty();
		b.linkType = "linkType4";
		b.linkNameSW = "Body";
		b.position = new Vector3(0f, 0f, 0f);
		b.yRevType = 1;
		b.rangeMin.y = 0f;
		labObj.linkToPropertys.Add(b);
		Lab3D.AddTCBoxA(labObj, "Body");
		labObj.isMenuEnable = true;
		//maintenance***********************************************************************
		labObj.labMenu = new LabMenu();
		// Menu offset grows with the body scale, so larger bodies place the menu further out.
		labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
		labObj.labMenu.iCount = 7;
		labObj.labMenu.strMenu = new string[7];
		labObj.labMenu.iMenuState = new int[7];
		labObj.labMenu.strMenu[0] = "menu0";
		// Initial states; entries 0 and 1 are recomputed each frame in Update when menu auto
		// control is on.
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu[1] = "menu1";
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.strMenu[2] = "menu2";
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.strMenu[3] = "menu3";
		labObj.labMenu.iMenuState[3] = 0;
		labObj.labMenu.strMenu[4] = "menu4";
		labObj.labMenu.iMenuState[4] = 0;
		labObj.labMenu.strMenu[5] = "menu5";
		labObj.labMenu.iMenuState[5] = 0;
		labObj.labMenu.strMenu[6] = "menu6";
		labObj.labMenu.iMenuState[6] = 0;
		labObj.settingDialogName = "LiangTongSetting";
		Lab3D.labObjs.Add(labObj);
    }
	// Use this for initialization
	void Start()
    {
        // HRCount, HVCount, QDCount and QDSolidCount must equal the row counts of their tables,
        // since LabRongQi reads that many rows.
        labObj.labRongQi.HRCount = 3;
        labObj.labRongQi.degStep = 3f;
        // Rows pair a height with a radius, both scaled by initMeshScale; they are set before
        // CreatInitMesh, which builds the mesh from them.
        labObj.labRongQi.HRStep = new float[,]
        {
            {0.0287f * initMeshScale,0.021f* initMeshScale},
            {0.15f * initMeshScale,0.021f* initMeshScale},
            {0.3893f * initMeshScale,0.021f * initMeshScale}
        };
        labObj.labRongQi.CreatInitMesh(true, true, true);
        labObj.labRongQi.HVCount=3;
        // Height-to-volume table: the bottom at 0.0287 holds 0, height 0.3539 holds the full
        // capacity and 0.3883 holds 110%; for a 100 mL size that is 0, 100 and 110 mL.
        labObj.labRongQi.HVStep = new float[,]
        {
            {0.0287f* initMeshScale,0f},
            {0.3539f* initMeshScale,500f* initmlScale},
            {0.3883f* initMeshScale,550f* initmlScale}
        };
        labObj.labRongQi.QDCount = 7;
        // Each row pairs a first value, falling from 90 to 28, with a volume that scales with
        // capacity like HVStep.
        labObj.labRongQi.QDStep = new float[,]
        {
            { 90f,0f,0f},
            { 85f,150f* initmlScale,0f},
            { 80f,300f* initmlScale,0f},
            { 75f,400f* initmlScale,0f},
            { 70f,450f* initmlScale,0f},
            { 30f,500f* initmlScale,0f},
            { 28f,550f* initmlScale,0f}
        };
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[,]
        {
            {-95.1f,0.0115f * initMeshScale},
            {0f,0f},
            {95.1f,-0.0115f * initMeshScale}
        };
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.025f * initMeshScale, 0.38998f * initMeshScale);
        labObj.labRongQi.yBottomQD = 0.0287f * initMeshScale;
        labObj.labRongQi.maxHeightQD = 0.38998f * initMeshScale +0.05f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.0287f * initMeshScale, 0f);

        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.38998f * initMeshScale, 0f);

		labObj.labRongQi.daoGuanAxisR = 0.016f * initMeshScale;
        // Maximum volume is the last HVStep volume converted from mL to cubic metres; for the 100
        // mL size 110 × 0.000001 gives 0.00011.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0, 0.01f, 0);
        // Each particle system's emission and shape modules are cached on labRongQi and the system
        // is stopped until the drawing code starts it.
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

        // Reapplies the transform recorded in Awake; rotation is reset before Rotate because
        // Rotate adds to the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
	    labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
		    labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
		    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Running Update once here draws the contents and applies limits and links before the
        // first rendered frame.
        Update();
    }
    void LateUpdate()
    {
        // Runs after every Update so the particle corrections see this frame's final transform;
        // the last argument is 0 for both bubble systems and 1 or 2 for the sediment systems.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
    }
	// Update is called once per frame  
	void Update()
    {
        // Cleared every frame, so this container never counts as sealed.
        labObj.chemContainer.isMiFeng = false;
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // A state of -1 is left untouched; otherwise item 0 is enabled only when neither
            // isQingDao nor isDaoZhi is set and nothing is linked to this object.
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isDaoZhi)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedBys.Count > 0)
                    labObj.labMenu.iMenuState[0] = 0;
            }
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                // Item 1 is enabled only while isDaoZhi or isQingDao is set.
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[1] = 0;
            }
        }
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);
        labObj.mass = 0;
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
            labObj.mass = rb.mass;
        // Mass is the Rigidbody mass plus all_zhi_liang scaled by 0.001 minus all_fuli; with a
        // mass of 0.2 and all_zhi_liang of 50 that is 0.25 before subtracting all_fuli.
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (LinkedBy v in labObj.linkedBys)
        {
            LabObject labObject = Lab3D.FindLabObjectByGuid(v.linkByGuid);
            // Linked objects on the OBJ layer are left out of the total while the mouse is down.
            if (Lab3D.mouseState == MouseState.DOWN && labObject.gmeObj.layer == LayerMask.NameToLayer("OBJ"))
                continue;
            labObj.mass += labObject.mass;
        }
        // Held means this object is on the OBJ layer while the mouse is down; then, and during
        // pouring, physics is paused and its velocity zeroed.
        bool isHold = base.gameObject.layer == LayerMask.NameToLayer("OBJ") && Lab3D.mouseState == MouseState.DOWN;
        if (isHold || labObj.labRongQi.isQingDao)
        {
            if (rb != null)
            {
                rb.useGravity = false;
                rb.isKinematic = false;
                rb.Sleep();
                rb.velocity = new Vector3(0, 0, 0);
            }
        }
        else if (rb != null)
        {
            rb.useGravity = labObj.isUseGravity;
            rb.isKinematic = labObj.isKinematic;
            rb.WakeUp();
            // On release the stored gravity and kinematic flags return, and horizontal velocity is
            // cleared so only vertical motion remains.
            rb.velocity = new Vector3(0, rb.velocity.y, 0);
        }
        if (Lab3D.isAlwaysShowShadow)
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        else if (base.gameObject.layer == LayerMask.NameToLayer("OBJ"))
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        else
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        // The readout panel, camera and sign follow the liquid height, cutPlanePosition.y above
        // the object's origin, only while there is liquid and no pouring.
        if (labObj.labRongQi.liquidV > 0f && !labObj.labRongQi.isQingDao)
        {
            if (gmeShow != null)
            {
                if (!gmeShow.activeSelf)
                    gmeShow.SetActive(true);
                gmeShow.transform.position = new Vector3(gmeShow.transform.position.x, base.gameObject.transform.position.y + labObj.labRongQi.cutPlanePosition.y, base.gameObject.transform.position.z);
            }
            if (gmeCamera != null)
            {
                gmeCamera.transform.position = new Vector3(gmeCamera.transform.position.x, base.gameObject.transform.position.y + labObj.labRongQi.cutPlanePosition.y, base.gameObject.transform.position.z + gmeCamera.transform.localPosition.z);
            }
            if (gmeLiquidSign != null)
            {
                gmeLiquidSign.transform.position = new Vector3(base.gameObject.transform.position.x, base.gameObject.transform.position.y + labObj.labRongQi.cutPlanePosition.y, base.gameObject.transform.position.z);
                temp += Time.deltaTime;
                // With gapTime 0.1 the sign flips every 0.1 s, a 0.2 s on-off cycle; temp resets
                // to 0, so any overshoot past gapTime is dropped.
                if (temp >= gapTime)
                {
                    if (isDisPlay)
                    {
                        gmeLiquidSign.SetActive(false);
                        isDisPlay = false;
                    }
                    else
                    {
                        gmeLiquidSign.SetActive(true);
                        isDisPlay = true;
                    }
                    temp = 0f;
                }
            }
        }
        else if (gmeShow != null && gmeShow.activeSelf)
        {
            gmeShow.SetActive(false);
        }
        // Link properties are refreshed both before and after the link transform and position
        // fixes, so objects reading them see this frame's final position.
        UpdateLinkByPropertys();
        //link position update
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    /// <summary>
    /// Left empty; it is called in Start and Update with no effect.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
    }
    //将更新自己的属性到外部的property
    public void UpdateLinkToPropertys()
    {
        foreach (LinkToProperty v in labObj.linkToPropertys)
        {
            // Every link point takes the object's world position and ignores its own offset.
            v.position = base.gameObject.transform.position;
        }
    }
    //根据连接表来做对象的变换（位置）
    public void UpdateTransFormForLink()
    {
        // While this object is being dragged, links do not move it.
        if (base.gameObject.layer == LayerMask.NameToLayer("OBJ"))
        {
            //x,z不受空格控制
            if (Lab3D.mouseState == MouseState.DOWN)
                return;
        }
        foreach (LinkedTo v in labObj.linkedTos)
        {
            //other type
            if (v.linkType != "linkType0")
            {
                // Links of any type other than linkType0 make the body kinematic and snap it to
                // the linking property's position plus the stored offset.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = v.linkByProperty.position + v.relativePosition;
                continue;
            }
            //只连接一个物体
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("OBJ") && labObj.linkedTos.Count != 1)
                continue;
            GameObject obj;
            LabObject labObj_linkto = Lab3D.FindLabObjectByGuid(v.guid);
            if (labObj_linkto == null)
                continue;
            obj = labObj_linkto.gmeObj;
            // A linkType0 link copies only the target's z coordinate, keeping this object's x and
            // y.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, obj.transform.position.z);
        }
    }
}
