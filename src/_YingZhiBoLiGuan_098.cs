/*
 * Sets up a lab container object and keeps its state and links current every frame. Awake finds
 * the named child anchors and builds a LabObjectChem that holds movement limits, link points, a
 * menu and a settings dialog name, then registers it in Lab3D.labObjs. Start fills the container's
 * height tables and volume and restores the saved transform. Each Update then refreshes the
 * contents and their drawing, sets rigidbody and shadow state, and moves the object to follow
 * whatever it is linked to. Link positions are pushed to the shared labObj both before and after
 * that move.
 */
using UnityEngine;
using strUtil = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

public class _YingZhiBoLiGuan_098 : MonoBehaviour {
	GameObject gmeBody;

	LabObjectChem labObj;
	GameObject linkByCenter1;
	GameObject linkByCenter2;
	GameObject linkByCenterMH1;
	GameObject linkByCenterMH2;
	GameObject linkToCenter;
	GameObject gmeLiquidMesh;
	/// <summary>
	/// Multiplies the heights in the Start tables; it is set to 1 in Awake, so the tables keep
	/// their literal values.
	/// </summary>
	float initMeshScale; //mesh缩放基础值
	GameObject gmeGasMesh;

	GameObject gmeSolidMesh; //特殊Mesh

	GameObject gmeSolidMeshFenMo; //固体的粉末状长包
	/// <summary>
	/// Filled in Awake by looking up ten children whose names share one prefix followed by an index
	/// from 0 to 9.
	/// </summary>
	GameObject[] gmeSolidMeshKeLi = new GameObject[10]; //固体的颗粒状长圆

	void Awake() {
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, strUtil.KX0HrYNeb(59230));
		// ObjNameNO is read before it is incremented, so the name gets the old counter value. For
		// example, with a counter of 3 the name ends in 3 and the counter becomes 4.
		gameObject.name = strUtil.KX0HrYNeb(59248) + Lab3D.ObjNameNO++;
		linkByCenter1 = Lab3D.GetChildGameObjectStartsWith(gameObject, strUtil.KX0HrYNeb(21466));
		linkByCenter2 = Lab3D.GetChildGameObjectStartsWith(gameObject, strUtil.KX0HrYNeb(46896));
		linkByCenterMH1 = Lab3D.GetChildGameObjectStartsWith(gameObject, strUtil.KX0HrYNeb(94864));
		linkByCenterMH2 = Lab3D.GetChildGameObjectStartsWith(gameObject, strUtil.KX0HrYNeb(94896));
		linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, strUtil.KX0HrYNeb(23376));

		// Starts null; only DrawAll can replace it, because the field is passed to it by ref.
		gmeLiquidMesh = null;
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, strUtil.KX0HrYNeb(33022));
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, strUtil.KX0HrYNeb(33040));
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, strUtil.KX0HrYNeb(33062));

		for (int i = 0; i < 10; i++)
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, strUtil.KX0HrYNeb(33094) + i);

		initMeshScale = 1.00f; //Mesh缩放系数

		labObj = new LabObjectChem();

		labObj.gmeObj = this.gameObject;

		labObj.name = gameObject.name;
		// ObjNameNO - 1 is the same value that was appended to the object name above, so the shown
		// name and the object name share one number.
		labObj.showName = strUtil.KX0HrYNeb(59284) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.prefabName = strUtil.KX0HrYNeb(59298);
		labObj.type = strUtil.KX0HrYNeb(22920);

		labObj.position0 = transform.position; // 初始位置
		labObj.eulerAngles0 = transform.eulerAngles; // 初始角度
		labObj.scale0 = transform.localScale; //初始化缩放

		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		// Needs a Rigidbody on this object; GetComponent returns null without one, and reading
		// mass would then throw.
		labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Keeps the object inside the desktop bounds. The x range is pulled in by 0.06 and the z
		// range by 0.03 on each side. The minimum y is raised by 0.0222, and the maximum y is left
		// at the desktop value.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.06f, Lab3D.labScene.desktopMin.y + 0.0222f, Lab3D.labScene.desktopMin.z + 0.03f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.06f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;

		{
			// This and the next three entries are the points other objects link onto, each taking
			// at most one link. They allow ±0.04 of offset in x and y but only ±0.0001 in z. Their
			// positions are written by UpdateLinkByPropertys in this order, so the list order must
			// match indices 0 to 3.
			Lab3D.LinkByProperty lbp = new Lab3D.LinkByProperty();
			lbp.linkType = strUtil.KX0HrYNeb(21680);
			lbp.linkNameSW = strUtil.KX0HrYNeb(21466);
			lbp.maxLinkCount = 1;
			lbp.rangeMin.x = -0.04f;
			lbp.rangeMax.x = 0.04f;
			lbp.rangeMin.y = -0.04f;
			lbp.rangeMax.y = 0.04f;
			lbp.rangeMin.z = -0.0001f;
			lbp.rangeMax.z = 0.0001f;

			labObj.linkByPropertys.Add(lbp);
		}
		{
			Lab3D.LinkByProperty lbp = new Lab3D.LinkByProperty();
			lbp.linkType = strUtil.KX0HrYNeb(21680);
			lbp.linkNameSW = strUtil.KX0HrYNeb(46896);
			lbp.maxLinkCount = 1;
			lbp.rangeMin.x = -0.04f;
			lbp.rangeMax.x = 0.04f;
			lbp.rangeMin.y = -0.04f;
			lbp.rangeMax.y = 0.04f;
			lbp.rangeMin.z = -0.0001f;
			lbp.rangeMax.z = 0.0001f;

			labObj.linkByPropertys.Add(lbp);
		}
		{
			Lab3D.LinkByProperty lbp = new Lab3D.LinkByProperty();
			lbp.linkType = strUtil.KX0HrYNeb(94838);
			lbp.linkNameSW = strUtil.KX0HrYNeb(94864);
			lbp.maxLinkCount = 1;
			lbp.rangeMin.x = -0.04f;
			lbp.rangeMax.x = 0.04f;
			lbp.rangeMin.y = -0.04f;
			lbp.rangeMax.y = 0.04f;
			lbp.rangeMin.z = -0.0001f;
			lbp.rangeMax.z = 0.0001f;

			labObj.linkByPropertys.Add(lbp);
		}
		{
			Lab3D.LinkByProperty lbp = new Lab3D.LinkByProperty();
			lbp.linkType = strUtil.KX0HrYNeb(94838);
			lbp.linkNameSW = strUtil.KX0HrYNeb(94896);
			lbp.maxLinkCount = 1;
			lbp.rangeMin.x = -0.04f;
			lbp.rangeMax.x = 0.04f;
			lbp.rangeMin.y = -0.04f;
			lbp.rangeMax.y = 0.04f;
			lbp.rangeMin.z = -0.0001f;
			lbp.rangeMax.z = 0.0001f;

			labObj.linkByPropertys.Add(lbp);
		}
		{
			// Describes how this object links onto others; its position is refreshed from the
			// linkToCenter child each frame.
			Lab3D.LinkToProperty ltp = new Lab3D.LinkToProperty();
			ltp.linkType = strUtil.KX0HrYNeb(22902);
			ltp.linkNameSW = strUtil.KX0HrYNeb(23376);
			ltp.position = gameObject.transform.position;
			ltp.xRevType = 2;
			ltp.rangeMin.x = -0.1f;
			ltp.rangeMax.x = 0.1f;
			ltp.yRevType = 1;
			ltp.rangeMin.y = 0.00f;
			ltp._rangeMin = new Vector3(-0.09f, -0.03f, -0.03f);
			ltp._rangeMax = new Vector3(0.09f, 0.03f, 0.03f);
			labObj.linkToPropertys.Add(ltp);
		}
		{
			Lab3D.AddTCBoxA(labObj, strUtil.KX0HrYNeb(22920));
		}

		labObj.isMenuEnable = false; //@界面上建的选项组是否可用

		{
			labObj.labMenu = new LabMenu();
			// All five menu entries start with state 1, and the array lengths must equal iCount.
			labObj.labMenu.iCount = 5;
			labObj.labMenu.strMenu = new string[5];
			labObj.labMenu.strMenu[0] = strUtil.KX0HrYNeb(33456);
			labObj.labMenu.strMenu[1] = strUtil.KX0HrYNeb(33238);
			labObj.labMenu.strMenu[2] = strUtil.KX0HrYNeb(33560);
			labObj.labMenu.strMenu[3] = strUtil.KX0HrYNeb(22446);
			labObj.labMenu.strMenu[4] = strUtil.KX0HrYNeb(20510);
			labObj.labMenu.iMenuState = new int[5];
			labObj.labMenu.iMenuState[0] = 1;
			labObj.labMenu.iMenuState[1] = 1;
			labObj.labMenu.iMenuState[2] = 1;
			labObj.labMenu.iMenuState[3] = 1;
			labObj.labMenu.iMenuState[4] = 1;
		}

		labObj.settingDialogName = strUtil.KX0HrYNeb(33774); // @界面上建的设置对话框名称

		Lab3D.labObjs.Add(labObj);
	}

	void Start() {
		// Two rows of height and value. The first table gives value 1 at both 0 and 0.027. The
		// second rises from 0 at height 0 to 60 at 0.027.
		labObj.labRongQi.HRCount = 2;
		labObj.labRongQi.degStep = 3f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[0, 0] = 0.000f * initMeshScale;
		labObj.labRongQi.HRStep[0, 1] = 1.000f;
		labObj.labRongQi.HRStep[1, 0] = 0.027f * initMeshScale;
		labObj.labRongQi.HRStep[1, 1] = 1.000f;

		labObj.labRongQi.HVCount = 2;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0.000f * initMeshScale;
		labObj.labRongQi.HVStep[0, 1] = 0.000f;
		labObj.labRongQi.HVStep[1, 0] = 0.027f;
		labObj.labRongQi.HVStep[1, 1] = 60.000f;

		labObj.labRongQi.SQXb2 = 1.5f;

		// 0.00013 cubic metres is 130 millilitres.
		labObj.chemContainer.fMaxV = 0.00013f; //立方米

		LabRongQi.initGasDX(labObj.chemContainer);
		{
			// Restores the transform captured in Awake. The rotation is rebuilt from identity so
			// that the saved Euler angles are applied exactly once.
			this.transform.position = labObj.position0; //重置其位置
			this.transform.rotation = Quaternion.identity; //重置其旋转角度
			this.transform.Rotate(labObj.eulerAngles0);
			this.transform.localScale = labObj.scale0; //重置其缩放
			if (labObj.isRigidbody) {
				this.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				this.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			}
			Lab3D.FixPosition(labObj);
			Lab3D.FixVelocity(labObj); //只用于刚体
		}

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		// Runs one frame of logic at once, so contents, drawing and links are valid before the
		// first regular Update.
		Update();
	}

	void Update() {
		LabRongQi.UpdateChemContainer(labObj.chemContainer, 0);

		labObj.chemContainer.isMiFeng = false;
		// The container counts as sealed only when exactly two objects are linked onto it, for
		// example when both link points hold something.
		if (labObj.linkedBys.Count == 2)
			labObj.chemContainer.isMiFeng = true;

		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

		labObj.labRongQi.DealQingDao(labObj, 0);

		labObj.labRongQi.DealYiChu(labObj);

		// While the mouse is down and the object is on that named layer, gravity and motion are
		// suspended and velocity is zeroed. In every other frame the stored flags are restored and
		// only the vertical velocity is kept.
		if (this.gameObject.layer == LayerMask.NameToLayer(strUtil.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN) {
			if (this.GetComponent<Rigidbody>() != null) {
				this.GetComponent<Rigidbody>().useGravity = false;
				this.GetComponent<Rigidbody>().isKinematic = false;
				this.GetComponent<Rigidbody>().Sleep();
				this.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		} else if (this.GetComponent<Rigidbody>() != null) {
			this.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			this.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			this.GetComponent<Rigidbody>().WakeUp();
			this.GetComponent<Rigidbody>().velocity = new Vector3(0, this.GetComponent<Rigidbody>().velocity.y, 0);
		}

		if (Lab3D.isAlwaysShowShadow) {
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		} else {
			if (this.gameObject.layer == LayerMask.NameToLayer(strUtil.KX0HrYNeb(588)))
				gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
			else
				gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// Anchors are refreshed before UpdateLinkTos so that links are matched against this
		// frame's positions. They are refreshed again after the move and clamping so that other
		// objects read positions that match the final transform.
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
		labObj.linkByPropertys[0].position = linkByCenter1.transform.position;
		labObj.linkByPropertys[1].position = linkByCenter2.transform.position;
		labObj.linkByPropertys[2].position = linkByCenterMH1.transform.position;
		labObj.linkByPropertys[3].position = linkByCenterMH2.transform.position;
	}

	public void UpdateLinkToPropertys() {
		// Both entries follow the same child, so linkToPropertys must hold at least two items or
		// this indexing throws.
		labObj.linkToPropertys[0].position = linkToCenter.transform.position;
		labObj.linkToPropertys[1].position = linkToCenter.transform.position;
	}

	public void UpdateTransFormForLink() {

		// Does nothing while the object is held under a pressed mouse on the named layer, so
		// dragging is not overridden by links.
		if (Lab3D.mouseState != MouseState.DOWN || this.gameObject.layer != LayerMask.NameToLayer(strUtil.KX0HrYNeb(588))) {
			foreach (var lapi in labObj.linkedTos) {
				// For most link types the object becomes kinematic and snaps to the host's link
				// point plus the stored offset.
				if (lapi.linkType != strUtil.KX0HrYNeb(716)) {
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
					labObj.gmeObj.transform.position = lapi.linkByProperty.position + lapi.relativePosition;

				} else if (labObj.gmeObj.layer == LayerMask.NameToLayer(strUtil.KX0HrYNeb(588)) || labObj.linkedTos.Count == 1) {
					var labt = Lab3D.FindLabObjectByGuid(lapi.guid);

					GameObject gmePool = labt.gmeObj;

					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmePool.transform.position.z);
				}
			}
		}

	}
}
