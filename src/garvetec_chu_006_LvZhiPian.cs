/*
 * Sets up one container-style lab object and runs it each frame. Awake finds the child meshes and
 * particle systems, builds a LabObjectChem record with movement limits, link points and a
 * seven-entry menu, and adds it to Lab3D.labObjs. Start fills the labRongQi lookup tables, builds
 * the initial mesh, stops the particle systems, restores the saved transform and runs one Update
 * by hand. Each Update redraws the contents, handles pouring and overflow, rebuilds the mass,
 * switches the rigidbody between held and free, and resolves links. Start and the per-frame
 * methods read labObj, so they depend on Awake having run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class garvetec_chu_006_LvZhiPian : MonoBehaviour {

	/// <summary>
	/// Set to 1 in Awake. Every size in Start and the menu position is multiplied by it, so
	/// changing it scales them all together.
	/// </summary>
	float initMeshScale;

	private GameObject gmeQingDaoPoint;
	private GameObject gmeLiquidMesh, gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
	/// <summary>
	/// Ten granule meshes, indices 0 to 9, filled in the loop in Awake.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi;

	private GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB, gmePSChenDianTypeA, gmePSChenDianTypeB;

	private LabObjectChem labObj;
	private string mlType;
	/// <summary>
	/// Inset from the desktop edges in x and z, so the object's centre stays this far inside the
	/// desktop.
	/// </summary>
	private float halfR;
    GameObject gmeMainBody, gmeWQBody;
    void Awake () {

		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ps_qi_pao_type_a");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ps_qi_pao_type_b");
		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ps_chen_dian_type_a");
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ps_chen_dian_type_b");

        gmeMainBody = Lab3D.GetChildGameObjectByName(this.gameObject, "MainBody");
        gmeWQBody = Lab3D.GetChildGameObjectByName(this.gameObject, "WQBody");
        // The WQBody child starts hidden.
        gmeWQBody.SetActive(false);

		// ObjNameNO is read and then incremented. If it is 5, the name ends in 5 and the counter
		// becomes 6. The showName below subtracts 1, so it reuses the same number.
		gameObject.name = "garvetec_chu_006_LvZhiPian" + Lab3D.ObjNameNO++;

		initMeshScale = 1f;

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "liquid_mesh");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "gas_mesh");
		// The prefix "solid_mesh" is also the start of the names searched at 37 and 40. Which
		// child comes back depends on how Lab3D chooses among matches, and only the fen_mo and
		// ke_li meshes are passed to DrawAll.
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "solid_mesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "solid_mesh_fen_mo");
		gmeSolidMeshKeLi = new GameObject[10];
		for(int i = 0; i < 10; i++) {
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "solid_mesh_ke_li_" + i);
		}

        labObj = new LabObjectChem();
		labObj.gmeObj = this.gameObject;
		labObj.name = gameObject.name;
		labObj.showName = "滤纸片" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.chemContainer.labObj = labObj;
		labObj.prefabName = "garvetec_chu_006_LvZhiPian";
		labObj.type = "garvetec_chu_006_LvZhiPian";
		halfR = 0.05f;
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isSeparateXZ = true;

		// 配置刚体参数
		Rigidbody rgd = labObj.gmeObj.GetComponent<Rigidbody>();
		if(rgd != null) {
			labObj.isRigidbody = true;
			labObj.isUseGravity = rgd.useGravity;
			labObj.isKinematic = rgd.isKinematic;
			labObj.mass = rgd.mass;
		} else {
			labObj.isRigidbody = false;
			labObj.isUseGravity = false;
			labObj.isKinematic = false;
			labObj.mass = 1.0f;
		}
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The position limits are the desktop bounds pulled in by halfR on x and z. With
		// desktopMin.x = -1, the minimum x becomes -0.95. The y limits use the desktop bounds
		// unchanged.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x+halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z+halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x-halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z-halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;
		// Only y has velocity type 2 here, with a range from -10 up to 0.
		labObj.limitMinVelocity = new Vector3(0f, -10, 0f);
		labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);

        // Lets at most two objects link onto this one, inside a box of ±0.09 in x, -0.05 to 0.03
        // in y and ±0.02 in z. Its position is reset every frame by UpdateLinkByPropertys.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "garvetec_chu_006_LvZhiPian";
        linkByProperty.linkNameSW = "vj";
        linkByProperty.maxLinkCount = 2;
        linkByProperty.rangeMin.x = -0.09f;
        linkByProperty.rangeMax.x = 0.09f;
        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkByProperty);

        // Five link-to entries follow, for the "液体", "粉末", "气体" and "固体" link types, with "液体"
        // used twice. Their zero positions are overwritten with the object's position every frame
        // by UpdateLinkToPropertys.
        Lab3D.LinkToProperty onProperty = new Lab3D.LinkToProperty();
        onProperty.linkType = "液体";
        onProperty.linkNameSW = "garvetec_chu_006_LvZhiPian";
        onProperty.position = new Vector3(0.0f, 0.0f, 0.0f);
        onProperty.xRevType = 1;
        onProperty.rangeMin.x = 0.0f;
        onProperty.yRevType = 1;
        onProperty.rangeMin.y = 0f;
        onProperty.zRevType = 1;
        onProperty.rangeMin.z = 0.0f;
        labObj.linkToPropertys.Add(onProperty);

        // This second "液体" entry differs from the first: it sets only yRevType and ryRevType, with
        // a y minimum of 0.002.
        Lab3D.LinkToProperty onProperty1 = new Lab3D.LinkToProperty();
        onProperty1.linkType = "液体";
        onProperty1.linkNameSW = "garvetec_chu_006_LvZhiPian";
        onProperty1.position = new Vector3(0.0f, 0.0f, 0.0f);
        onProperty1.yRevType = 1;
        onProperty1.ryRevType = 1;
        onProperty1.rangeMin.y = 0.002f;
        labObj.linkToPropertys.Add(onProperty1);

        Lab3D.LinkToProperty onProperty2 = new Lab3D.LinkToProperty();
        onProperty2.linkType = "粉末";
        onProperty2.linkNameSW = "garvetec_chu_006_LvZhiPian";
        onProperty2.position = new Vector3(0.0f, 0.0f, 0.0f);
        onProperty2.yRevType = 1;
        onProperty2.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(onProperty2);

        Lab3D.LinkToProperty onProperty3 = new Lab3D.LinkToProperty();
        onProperty3.linkType = "气体";
        onProperty3.linkNameSW = "garvetec_chu_006_LvZhiPian";
        onProperty3.position = new Vector3(0.0f, 0.0f, 0.0f);
        onProperty3.xRevType = 1;
        onProperty3.rangeMin.x = 0f;
        onProperty3.yRevType = 1;
        onProperty3.rangeMin.y = 0.0005f;
        onProperty3.zRevType = 1;
        onProperty3.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(onProperty3);

        Lab3D.LinkToProperty onProperty4 = new Lab3D.LinkToProperty();
        onProperty4.linkType = "固体";
        onProperty4.linkNameSW = "garvetec_chu_006_LvZhiPian";
        onProperty4.position = new Vector3(0.0f, 0.0f, 0.0f);
        onProperty4.yRevType = 1;
        onProperty4.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(onProperty4);

        Lab3D.AddTCBoxA(labObj, "garvetec_chu_006_LvZhiPian");
		labObj.isMenuEnable = false;

        // 初始化menu
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30.0f*initMeshScale, 30.0f * initMeshScale, 0f);
		// iCount must match the length of both arrays. Entry i of strMenu pairs with
		// iMenuState[i]; the first two entries get state 1 and the other five get state 2.
		labObj.labMenu.iCount = 7;
		labObj.labMenu.strMenu = new string[7];
		labObj.labMenu.iMenuState = new int[7];
		labObj.labMenu.strMenu[0] = "冰水";
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu[1] = "加热";
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.strMenu[2] = "倾倒";
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.strMenu[3] = "搅拌";
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = "冷却";
		labObj.labMenu.iMenuState[4] = 2;
		labObj.labMenu.strMenu[5] = "清洗";
		labObj.labMenu.iMenuState[5] = 2;
		labObj.labMenu.strMenu[6] = "复位";
		labObj.labMenu.iMenuState[6] = 2;

		labObj.settingDialogName = "garvetec_chu_002_LvZhiPian";

        // 添加到labObjs
        Lab3D.labObjs.Add(labObj);
    }

	void Start () {

		// HRCount sets the number of two-column rows in HRStep. These rows must be filled before
		// CreatInitMesh below reads them.
		labObj.labRongQi.HRCount = 3;
		labObj.labRongQi.degStep = 3f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[0, 0] = 5e-05f * initMeshScale;
		labObj.labRongQi.HRStep[0, 1] = 0.04f * initMeshScale;
		labObj.labRongQi.HRStep[1, 0] = 6e-05f * initMeshScale;
		labObj.labRongQi.HRStep[1, 1] = 0.04f * initMeshScale;
		labObj.labRongQi.HRStep[2, 0] = 7e-05f * initMeshScale;
		labObj.labRongQi.HRStep[2, 1] = 0.04f * initMeshScale;

		labObj.labRongQi.CreatInitMesh(true, true, true); 

		labObj.labRongQi.qingDaoPoint = new Vector3(-0.04f * initMeshScale, 0.00005f * initMeshScale, 0.0f);

		// Three rows, symmetric about zero: -30 pairs with 0.02, 0 with 0, and 30 with -0.02.
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -30f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.02f * initMeshScale;
		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		labObj.labRongQi.QDSolidStep[2, 0] = 30f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.02f * initMeshScale;

		labObj.labRongQi.yBottomQD = 0.00105f * initMeshScale;
		// 0.00105 + 0.05 = 0.05105, so the range for this setting starts at yBottomQD.
		labObj.labRongQi.maxHeightQD = 0.00105f * initMeshScale + 0.05f;

		labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f); 
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.007185f * initMeshScale, 0f);
		labObj.labRongQi.daoGuanAxisR = 0.04f * initMeshScale;

		// Eight two-column rows with both columns increasing. The first row's height equals
		// yBottomQD and pairs with 0. Row 6's height equals daoGuanAxisMax.y (0.007185) and pairs
		// with 15.05. The last row reaches 0.05 and 200.
		labObj.labRongQi.HVCount = 8;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0.00105f * initMeshScale;
		labObj.labRongQi.HVStep[0, 1] = 0f;
		labObj.labRongQi.HVStep[1, 0] = 0.002f * initMeshScale;
		labObj.labRongQi.HVStep[1, 1] = 1f;
		labObj.labRongQi.HVStep[2, 0] = 0.003f * initMeshScale;
		labObj.labRongQi.HVStep[2, 1] = 2f;
		labObj.labRongQi.HVStep[3, 0] = 0.004f * initMeshScale;
		labObj.labRongQi.HVStep[3, 1] = 5f;
		labObj.labRongQi.HVStep[4, 0] = 0.005f * initMeshScale;
		labObj.labRongQi.HVStep[4, 1] = 8f;
		labObj.labRongQi.HVStep[5, 0] = 0.006f * initMeshScale;
		labObj.labRongQi.HVStep[5, 1] = 10f;
		labObj.labRongQi.HVStep[6, 0] = 0.007185f * initMeshScale;
		labObj.labRongQi.HVStep[6, 1] = 15.05f;
		labObj.labRongQi.HVStep[7, 0] = 0.05f * initMeshScale;
		labObj.labRongQi.HVStep[7, 1] = 200f;

		// Five three-column rows. The first column falls from 30 to 6 in steps of 6, the second
		// rises from 0.02 to 0.1 in steps of 0.02, and the third is always 0.
		labObj.labRongQi.QDCount = 5;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep[0, 0] = 30f;
		labObj.labRongQi.QDStep[0, 1] = 0.02f;
		labObj.labRongQi.QDStep[0, 2] = 0f;
		labObj.labRongQi.QDStep[1, 0] = 24f;
		labObj.labRongQi.QDStep[1, 1] = 0.04f;
		labObj.labRongQi.QDStep[1, 2] = 0f;
		labObj.labRongQi.QDStep[2, 0] = 18f;
		labObj.labRongQi.QDStep[2, 1] = 0.06f;
		labObj.labRongQi.QDStep[2, 2] = 0f;
		labObj.labRongQi.QDStep[3, 0] = 12f;
		labObj.labRongQi.QDStep[3, 1] = 0.08f;
		labObj.labRongQi.QDStep[3, 2] = 0f;
		labObj.labRongQi.QDStep[4, 0] = 6f;
		labObj.labRongQi.QDStep[4, 1] = 0.1f;
		labObj.labRongQi.QDStep[4, 2] = 0f;

		labObj.chemContainer.fMaxV = 0.0000001f; // 设置气体最大流速米每秒；
		labObj.chemContainer.fMaxSolidV = 0.00005f; // 设置固体最大流速米每秒；

		// Runs after fMaxV and fMaxSolidV are set on the same container.
		LabRongQi.initGasDX(labObj.chemContainer);

		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.004f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.004f, 0f);
		labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psChenDianTypeBPosition = new Vector3(0f, 0.005f, 0f);

		// Caches the emission and shape modules of each particle system and stops each one, so
		// nothing is emitted until the Draw methods in Update act.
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

		// Restores the transform captured in Awake. Rotation is reset to identity first, so Rotate
		// applies eulerAngles0 from zero rather than adding to the current rotation.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		// Only reapplied when Awake found a rigidbody.
		if(labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		// Update is called directly so that link positions, contents and mass are set before the
		// first regular frame.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Update();
	}

	void LateUpdate () {
		// The four particle systems are passed with their local offsets. The last argument is 0
		// for both bubble systems, 1 for the type A sediment and 2 for type B.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
	}

	// Update is called once per frame
	void Update () {

		// Cleared every frame, so isMiFeng is always false when the draw and pour calls below run.
		labObj.chemContainer.isMiFeng = false;

		//------------刷新状态
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		// The draw calls run before DealQingDao and DealYiChu, in this order each frame.
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
		labObj.labRongQi.DealQingDao(labObj, 0f);
		labObj.labRongQi.DealYiChu(labObj);

		//------------计算质量及相关物体
		labObj.mass = 0.0f;
		// Mass is rebuilt from zero every frame. It is the rigidbody mass plus all_zhi_liang times
		// 0.001, minus all_fuli. For example, 0.01 + 5 × 0.001 - 0 = 0.015.
		Rigidbody rgd = labObj.gmeObj.GetComponent<Rigidbody>();
		if(rgd != null) {
			labObj.mass = rgd.mass;
		}
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
		// Adds the mass of each object linked onto this one, except support-layer objects while
		// the mouse is down.
		foreach(var label in labObj.linkedBys) {
			LabObject otherObj = Lab3D.FindLabObjectByGuid(label.linkByGuid);
			if(Lab3D.mouseState != MouseState.DOWN || otherObj.gmeObj.layer != LayerMask.NameToLayer("support")) {
				labObj.mass += otherObj.mass;
			}
		}

		// While this object is on the support layer with the mouse down, or while it is pouring,
		// it floats: no gravity, not kinematic, asleep and not moving. Otherwise the saved
		// settings come back, and only the vertical velocity is kept.
		if((gameObject.layer == LayerMask.NameToLayer("support") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao) {
			if(labObj.gmeObj.GetComponent<Rigidbody>() != null) {
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		} else {
			if(labObj.gmeObj.GetComponent<Rigidbody>() != null) {
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
			}
		}

		// Link points are refreshed, links are updated, the object is moved and clamped, and then
		// the points are refreshed again. This way other objects read positions that match where
		// this one ended the frame.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
    }

	public void UpdateLinkByPropertys() {
		// Index 0 is the only link-by entry added in Awake. Its anchor sits 0.0038 above the
		// object's origin.
		labObj.linkByPropertys[0].position = transform.position + (new Vector3(0f, 0.0038f, 0f));
	}

	public void UpdateLinkToPropertys() {
		foreach(Lab3D.LinkToProperty onProperty in labObj.linkToPropertys) {
			// Every link-to entry follows the object's current position.
			onProperty.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink(){
		// Links are ignored while this object is on the support layer with the mouse down.
		if(this.gameObject.layer == LayerMask.NameToLayer("support") && Lab3D.mouseState == MouseState.DOWN) {
			return;
		}
		foreach (Lab3D.LinkedTo onLinkedTo in labObj.linkedTos) {
			// For any link type other than LINKTYPE_WS, the object becomes kinematic and snaps to
			// the linked point plus its stored offset. With several such links, the last one wins.
			if (onLinkedTo.linkType != LabObject.LINKTYPE_WS) {
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = onLinkedTo.linkByProperty.position + onLinkedTo.relativePosition;
			} else {
				// For a WS link, only z is copied from the parent. This happens when the object is
				// on the support layer or has exactly one link, and x and y are left unchanged.
				if(labObj.gmeObj.layer == LayerMask.NameToLayer("support") || labObj.linkedTos.Count == 1) {
					if(Lab3D.FindLabObjectByGuid(onLinkedTo.guid) != null) {
						GameObject gmeParent = Lab3D.FindLabObjectByGuid(onLinkedTo.guid).gmeObj;
						labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeParent.transform.position.z);
					}
				}
			}
		}
	}
}
