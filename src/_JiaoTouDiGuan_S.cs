/*
 * Builds and drives a dispensing tool in the 3D lab. Awake registers a LabObjectChem for this
 * GameObject in Lab3D.labObjs, with placement limits, two link properties, a menu and a collision
 * box. Start gives its container a shape profile and a capacity. Each Update draws liquid from an
 * open container the tip sits in, turns presses on the child "jiaoTou" into timed OnDianDi calls
 * that spawn drop objects aimed at whatever lies below the selected object, drives the squeeze
 * animation, redraws the contents and follows links. After release, LateUpdate snaps its x onto a
 * nearby container.
 */
using UnityEngine;

public class _JiaoTouDiGuan_S : MonoBehaviour {

	GameObject gmeObjMain;
	MeshRenderer meshRenderJiaoTou;
	/// <summary>
	/// initMeshScale stays 1, so every "* initMeshScale" in Awake and Start leaves its value
	/// unchanged.
	/// </summary>
	GameObject gmeLiquidMesh;float initMeshScale;
	GameObject gmeGasMesh;
	GameObject gmeSolidMesh;
	GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Ten children whose names start with "chiLiKuaiYaoPin" followed by 0 to 9; Update passes them
	/// by ref to DrawAll with the other mesh references.
	/// </summary>
	GameObject[] gmeSolidMeshKeLi;
	
	LabObjectChem labObj;
	
	/// <summary>
	/// _InDianDi is true from OnPointDown until OnPointUp, and while it holds Update calls OnDianDi
	/// on a timer.
	/// </summary>
	Animator JiaoTouClip;bool _InDianDi;
	/// <summary>
	/// fDianDiTime holds the time of the last timed drop; fDianDiStep is the minimum gap in seconds
	/// between timed drops.
	/// </summary>
	float fDianDiTime = 0;float fDianDiStep = 0.5f;
	/// <summary>
	/// Time of the last press; the first timed drop waits 0.5 s after it.
	/// </summary>
	float startTime = 0f;
	
	/////////////////////////////////////////////
	//waterset
	public bool isXiQu;
	/// <summary>
	/// parentLab and fWater are the container around the tip and the out value from the last intake
	/// check in Update; only a negative fWater starts a transfer.
	/// </summary>
	LabObjectChem parentLab;
	float fWater;

	/// <summary>
	/// Root of the last object OnDianDi aimed at; Update clears an active message when the downward
	/// raycast target differs from it.
	/// </summary>
	GameObject GmeTmpYiqi;
	GameObject Tishi;
	GameObject Canvas;
	GameObject jiaoTou;
	/// <summary>
	/// Seconds left on a message shown by OnDianDi; it counts down in Update, and the clearing
	/// branches act only while it is above zero.
	/// </summary>
	float time_TiShi;
	int shiJian;
	/// <summary>
	/// Mouse state saved during each Update, so the next frame's press and release checks compare
	/// with the previous frame.
	/// </summary>
	int lastMouseState;
	/// <summary>
	/// Localized texts read in Start from Lab3D.languagesDic; OnDianDi picks one from the prefix of
	/// the hit object's name.
	/// </summary>
	string strYQ;
	string strZXP;
	string strLT;
	string strSB;
	string strSG;

	void Awake(){
				
		// This component's own object; the rename below gives it a unique name.
		gmeObjMain = this.gameObject;
		// ObjNameNO is post-incremented, so each instance gets a distinct name; labObj.name copies
		// it below, and lookups by name depend on it.
		gmeObjMain.name = "JiaoTouDiGuan_" + Lab3D.ObjNameNO++;
		jiaoTou = Lab3D.GetChildGameObjectByName (gmeObjMain, "jiaoTou");
		JiaoTouClip = GetComponentInChildren<Animator> ();
		initMeshScale = 1f;
		
		// Mesh children found by name prefix; Update passes these references by ref to DrawAll
		// each frame.
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "liquidMesh");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "fenMo");
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "chiLi");
		
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "FenMoYao");
		gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			gmeSolidMeshKeLi [i] = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "chiLiKuaiYaoPin"+i);
		}
		
		// position0, eulerAngles0 and scale0 snapshot the current transform so Start can re-apply
		// it.
		labObj = new LabObjectChem ();
		labObj.gmeObj = gmeObjMain;

		labObj.name = gmeObjMain.name;
		labObj.parentName = "";
		labObj.prefabName = "Linshi/JiaoTouDiGuan";
		labObj.type = GlobalDefineChem.LabJiaoTouDiGuanName;
		
		labObj.position0 = this.gameObject.transform.position;
		labObj.eulerAngles0 = this.gameObject.transform.eulerAngles;
		labObj.scale0 = this.gameObject.transform.localScale;
		
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		
		// Position is limited to the desktop bounds, inset by 0.005 on x and z and exact on y;
		// Start and Update call FixPosition after moving the object.
		labObj.limitPXType = GlobalDefineChem.GlobalLimit_Ranger;
		labObj.limitPYType = GlobalDefineChem.GlobalLimit_Ranger;
		labObj.limitPZType = GlobalDefineChem.GlobalLimit_Ranger;
		
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0, Lab3D.labScene.desktopMin.z + 0.005f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y - 0, Lab3D.labScene.desktopMax.z - 0.005f);
		
		labObj.limitEXType = GlobalDefineChem.GlobalLimit_Line;
		labObj.limitEYType = GlobalDefineChem.GlobalLimit_Line;
		labObj.limitEZType = GlobalDefineChem.GlobalLimit_Ranger;
		
		// The x and y Euler limits have both min and max at zero, while z spans 0 to 360.
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		labObj.limitMaxEulerAngles = new Vector3(0, 0, 360);
		
		labObj.limitVXType = GlobalDefineChem.GlobalLimit_Line;
		labObj.limitVYType = GlobalDefineChem.GlobalLimit_Line;
		labObj.limitVZType = GlobalDefineChem.GlobalLimit_Line;
		
		labObj.limitMinVelocity = new Vector3(0, 0, 0);
		
		// First of two link properties, of display type; UpdateLinkToPropertys rewrites its
		// position to the object's world position on every frame, so the zero set here is only a
		// start value.
		Lab3D.LinkToProperty _linkP = new Lab3D.LinkToProperty ();
		_linkP.linkType = GlobalDefineChem.labLinkType_Display;
		_linkP.linkNameSW = GlobalDefineChem.LabJiaoTouDiGuanName;
		_linkP.isStrong = true;
		_linkP.position = new Vector3 (0, 0, 0);
		_linkP.xRevType = GlobalDefineChem.revType_NoConstraint;
		_linkP.yRevType = GlobalDefineChem.revType_Positive;
		_linkP.zRevType = GlobalDefineChem.revType_NoConstraint;
		_linkP.rangeMax.y = 0f;
		_linkP.rangeMin.x = 0f;_linkP._rangeMin.y = -0.12f;
		_linkP.rangeMin.y = -0.12f;_linkP.rangeMin.z = 0f;_linkP._rangeMax.y = 0f;
		
		labObj.linkToPropertys.Add (_linkP);
		
		// Motion-type property; it matches the display one except for rangeMin.y, which is 0 here
		// instead of -0.12.
		_linkP = new Lab3D.LinkToProperty ();
		_linkP.linkType = GlobalDefineChem.labLinkType_Motion;
		_linkP.linkNameSW = GlobalDefineChem.LabJiaoTouDiGuanName;
		_linkP.isStrong = true;
		_linkP.position = new Vector3 (0, 0, 0);
		_linkP.xRevType = GlobalDefineChem.revType_NoConstraint;
		_linkP.yRevType = GlobalDefineChem.revType_Positive;
		_linkP.zRevType = GlobalDefineChem.revType_NoConstraint;
		_linkP.rangeMax.y = 0f;
		_linkP.rangeMin.x = 0f;_linkP._rangeMin.y = -0.12f;
		_linkP.rangeMin.y = 0f;_linkP.rangeMin.z = 0f;_linkP._rangeMax.y = 0f;
		
		labObj.linkToPropertys.Add (_linkP);
		
		Lab3D.AddTCBoxA (labObj, GlobalDefineChem.LabJiaoTouDiGuanName);
		
		labObj.isMenuEnable = true;
		
		// The menu is sized for 4 entries; entries 0 and 1 take labTishiString texts at indexes 20
		// and 16 for the current language.
		labObj.labMenu = new LabMenu ();
		labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0);
		labObj.labMenu.iCount = 4;
		labObj.labMenu.strMenu = new string[4];
		labObj.labMenu.iMenuState = new int[4];
		labObj.labMenu.strMenu[0] = GlobalDefineChem.labTishiString[GlobalChemistry.language, 20];
		labObj.labMenu.iMenuState[0] = -1;
		labObj.labMenu.strMenu[1] = GlobalDefineChem.labTishiString[GlobalChemistry.language, 16];
		labObj.labMenu.iMenuState[1] = -1;
		labObj.settingDialogName = "_Jiao_Tou_Di_Pao_ChangJian_S";
		
		// Registering in Lab3D.labObjs makes this object findable by FindLabObjectByName and
		// visible to the LateUpdate scan of other instances.
		Lab3D.labObjs.Add (labObj);
		
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
	}

	void Start () {

		// Tishi is the Canvas child "Messages" when one exists; otherwise Update creates it on the
		// first frame.
		Canvas = GameObject.Find ("Canvas");
		if (Canvas.transform.Find ("Messages") != null) {
			Tishi = Canvas.transform.Find ("Messages").gameObject;
		}
		
		// Six profile rows of two columns. Column 0 climbs from 0 to 0.12185, and OnDianDi reads a
		// target's last-row column 0 as its top height. Column 1 runs from 0.0007 to 0.0026.
		// CreatInitMesh is called only after all rows are set.
		labObj.labRongQi.HRCount = 6;
		labObj.labRongQi.degStep = 6;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep [0, 0] = 0f * initMeshScale;
		labObj.labRongQi.HRStep [0, 1] = 0.0007f * initMeshScale;
		labObj.labRongQi.HRStep [1, 0] = 0.0234f * initMeshScale;
		labObj.labRongQi.HRStep [1, 1] = 0.0007f * initMeshScale;
		labObj.labRongQi.HRStep [2, 0] = 0.02662f * initMeshScale;
		labObj.labRongQi.HRStep [2, 1] = 0.00116f * initMeshScale;
		labObj.labRongQi.HRStep [3, 0] = 0.03004f * initMeshScale;
		labObj.labRongQi.HRStep [3, 1] = 0.00195f * initMeshScale;
		labObj.labRongQi.HRStep [4, 0] = 0.03475f * initMeshScale;
		labObj.labRongQi.HRStep [4, 1] = 0.00258f * initMeshScale;
		labObj.labRongQi.HRStep [5, 0] = 0.12185f * initMeshScale;
		labObj.labRongQi.HRStep [5, 1] = 0.0026f * initMeshScale;
		labObj.labRongQi.CreatInitMesh (true, true, true);
		
		// Only the last volume step sets capacity: fMaxV = 3 * 0.000001 = 0.000003, which Update
		// scales back by 1000000 to 3.
		labObj.labRongQi.HVCount = 4;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep [0, 0] = 0f * initMeshScale;
		labObj.labRongQi.HVStep [0, 1] = 0f;
		labObj.labRongQi.HVStep [1, 0] = 0.03f * initMeshScale;
		labObj.labRongQi.HVStep [1, 1] = 0.1f;
		labObj.labRongQi.HVStep [2, 0] = 0.0553f * initMeshScale;
		labObj.labRongQi.HVStep [2, 1] = 1;
		labObj.labRongQi.HVStep [3, 0] = 0.11f * initMeshScale;
		labObj.labRongQi.HVStep [3, 1] = 3f;
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep [labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
		
		strYQ = Lab3D.languagesDic ["yuquan0"];
		strZXP = Lab3D.languagesDic ["zhiyouping0"];
		strLT = Lab3D.languagesDic ["laotou0"];strSB = Lab3D.languagesDic ["shuibeng0"];
		strSG = Lab3D.languagesDic ["shuiguan0"];
		
		// Re-applies the transform captured in Awake, clamps position and velocity, then runs
		// Update once so the contents are drawn before the first frame.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate (labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();UpdateLinkToPropertys ();
		Update ();
	}
	
	void Update () {
		// Intake runs only while the mouse is up and free capacity exceeds 0.05. With capacity
		// scaled to 3, a liquidV of 2.96 leaves 0.04 and blocks it.
		if (labObj.chemContainer.fMaxV * 1000000f - labObj.labRongQi.liquidV > 0.05f && Lab3D.mouseState == MouseState.UP) {
			parentLab = LabRongQi.WorldPositionInWitchRongQiByHRStep (labObj, this.transform.position, out fWater);
			// Sealed containers (isMiFeng) are skipped.
			if (parentLab != null && !parentLab.chemContainer.isMiFeng) {
				// Containers whose names start with LabRongQiName and that hold "FenMoRong" are
				// excluded; all others pass.
				if (!parentLab.name.StartsWith (GlobalDefineChem.LabRongQiName) || parentLab.chemContainer.GetYPIndex ("FenMoRong") == -1) {
					// The amount requested is capacity minus 0.0103 minus what is already held,
					// floored at zero. Holding 1 gives 3 - 0.0103 - 1 = 1.9897.
					float fXiQu = labObj.chemContainer.fMaxV * 1000000f - 0.0103f - labObj.chemContainer.all_yeti_tiji;
					if (fXiQu < 0)
						fXiQu = 0;
					// isXiQu makes the idle block below play the animation backwards; both
					// containers are flagged to redraw after the transfer.
					if (fWater < 0) {
						isXiQu = true;
						LabRongQi.SendYaoPin ("yeTi", parentLab.chemContainer, labObj.chemContainer, fXiQu);
						labObj.labRongQi.isReDrawAll = true;
						parentLab.labRongQi.isReDrawAll = true;
					}
				}
			}
		}
		
		// Presses count only while "jiaoTou" is on layer JiaoTou_Tui, and OnPointUp moves it off
		// that layer. lastMouseState is saved further down, so these tests see the previous
		// frame's state.
		if (jiaoTou.layer == LayerMask.NameToLayer ("JiaoTou_Tui")) {
			if (lastMouseState != 1 && Lab3D.mouseState == MouseState.DOWN) {
				OnPointDown ();
			} else if (lastMouseState != 0 && Lab3D.mouseState == MouseState.UP) {
				OnPointUp ();
			}
		}
		
		if (_InDianDi) {
			// The first drop waits 0.5 s after the press, and later drops come more than
			// fDianDiStep apart. A press at t=10 gives the first drop after 10.5, then one every
			// 0.5 s or more.
			if (Time.time - startTime > 0.5f && Time.time - fDianDiTime > fDianDiStep) {
				OnDianDi ();
				fDianDiTime = Time.time;
			}
			// A zero animator speed marks the animation parked at its start; pressing starts it
			// forward from 0.02.
			if (JiaoTouClip.speed == 0) {
				JiaoTouClip.speed = 1;
				JiaoTouClip.Play ("Base Layer.JiaoTouDiGuanShaoShaoShiQu", 0, 0.02f);
				JiaoTouClip.SetFloat ("Speed", 1.0f);
			}
		}
		
		if (time_TiShi > 0) {
			time_TiShi -= Time.deltaTime;
			if (time_TiShi <= 0)
				time_TiShi = 0;
		}
		
		// Creates the message panel from Resources when Canvas had none, parents it to Canvas and
		// calls ShowMessage with null.
		if (Tishi == null) {
			Tishi = Instantiate (Resources.Load ("Prefabs/Messages"), new Vector3 (0, 38.9f, 0), Quaternion.identity) as GameObject;
			Tishi.name = "Messages";
			Tishi.transform.parent = Canvas.transform;
			Tishi.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 38.9f);
			Tishi.transform.localPosition = new Vector3 (Tishi.transform.localPosition.x, Tishi.transform.localPosition.y, 0);
			Tishi.transform.localScale = new Vector3 (1, 1, 1);
			Tishi.GetComponent<_Message_S> ().ShowMessage (null, 0, 4);
		}
		lastMouseState = Lab3D.mouseState;
		
		// Each frame, casts up to 0.5 down from the selected object onto TCBoxA/TCBoxSC colliders.
		// It clears a pending message when the hit root differs from GmeTmpYiqi, or when the
		// selected object sits in another container while holding more than 0.01 liquid.
		if (Lab3D.FindLabObjectByName (Lab3D.lastSelectedGmeObjName) != null) {
			LabObjectChem chooseObj = (Lab3D.FindLabObjectByName (Lab3D.lastSelectedGmeObjName) as LabObjectChem);
			if (chooseObj == null)
				return;
			Vector3 startPos = chooseObj.gmeObj.transform.position;
			int layerMask = 1 << LayerMask.NameToLayer ("TCBoxA");
			layerMask |= 1 << LayerMask.NameToLayer ("TCBoxSC");
			RaycastHit hit;
			if (Physics.Raycast (new Ray (startPos, -Vector3.up), out hit, 0.5f, layerMask)) {
				GameObject g = (Lab3D.GetRootGameObjectFormChild (hit.transform.gameObject,1));
				LabObjectChem labFTObj = (Lab3D.FindLabObjectByGameObject (g) as LabObjectChem);
				if (labFTObj != null) {
					float fInLiquid = 0;
					LabObjectChem inObj = LabRongQi.WorldPositionInWitchRongQiByHRStep (chooseObj, startPos, out fInLiquid);
					if (GmeTmpYiqi != null && g != GmeTmpYiqi && Tishi != null && time_TiShi > 0) {
						Tishi.GetComponent<_Message_S> ().ShowMessage (null, 0, 4);
						time_TiShi = 0;
					}
					if (inObj != null) {
						GameObject tcBox = Lab3D.GetChildGameObjectByName (inObj.gmeObj, "TCBoxA");
						bool isOther;
						// In the scene named "Chemistry", two objects count as different when the
						// first 7 characters of their names differ; elsewhere, object identity
						// decides.
						if (Lab3D.currentSceneName == "Chemistry") {
							isOther = inObj.name.Substring (0, 7) != labFTObj.name.Substring (0, 7);
						} else {
							isOther = inObj != labFTObj;
						}
						if (isOther && tcBox.activeSelf && chooseObj.chemContainer.all_yeti_tiji > 0.01f && Tishi != null && time_TiShi > 0) {
							Tishi.GetComponent<_Message_S> ().ShowMessage (null, 0, 4);
							time_TiShi = 0;
						}
					}
				}
			}
		}
		
		// When idle after an intake, the animation restarts at its end and runs backwards;
		// Update(0f) applies the jump at once. Once normalizedTime falls to 0 or below, the
		// animation is parked at the start with speed 0, the state the press branch above waits
		// for.
		if (!_InDianDi) {
			if (isXiQu) {
				JiaoTouClip.speed = 1;
				JiaoTouClip.Play ("Base Layer.JiaoTouDiGuanShaoShaoShiQu", 0, 1.0f);
				JiaoTouClip.Update (0f);
				JiaoTouClip.SetFloat ("Speed", -1.0f);
				isXiQu = false;
			}
			AnimatorStateInfo _ainfo=JiaoTouClip.GetCurrentAnimatorStateInfo(0);
			if (_ainfo.normalizedTime <= 0) {
				JiaoTouClip.Play ("Base Layer.JiaoTouDiGuanShaoShaoShiQu", 0, 0f);
				JiaoTouClip.SetFloat ("Speed", 1.5f);
				JiaoTouClip.speed = 0;
			}
		}
		
		// With exactly one link, any rotation is cleared.
		if (labObj.linkedTos.Count == 1 && this.transform.eulerAngles != Vector3.zero) {
			this.transform.eulerAngles = Vector3.zero;
		}
		// Reset on each frame, so a true value set elsewhere lasts at most until the next Update.
		labObj.chemContainer.isMiFeng = false;
		labObj.labRongQi.DrawAll (labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DealYiChu (labObj);
		
		// While pressed on layer JiaoTou_Tui, the body is frozen in place. Otherwise gravity and
		// kinematic come back from labObj and horizontal velocity is zeroed, keeping only y.
		if (gmeObjMain.layer == LayerMask.NameToLayer ("JiaoTou_Tui") && Lab3D.mouseState == MouseState.DOWN) {
			if (labObj.gmeObj.GetComponent<Rigidbody> () != null) {
				labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().Sleep ();
				labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
			}
		} else if (labObj.gmeObj.GetComponent<Rigidbody> () != null) {
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody> ().WakeUp ();
			labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody> ().velocity.y, 0);
		}
		
		// Order matters: refresh link positions, let Lab3D update the links, move to the linked
		// spot, clamp, then refresh positions again so linked objects read the clamped position.
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		Lab3D.UpdateLinkTos (labObj);
		UpdateTransFormForLink ();
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
	}
	
	public void UpdateLinkByPropertys(){
	}

	/// <summary>
	/// Copies the current world position into every link property, so objects linked to this one
	/// see where it is now.
	/// </summary>
	public void UpdateLinkToPropertys(){
		foreach (Lab3D.LinkToProperty __linkp in  labObj.linkToPropertys) {
			__linkp.position = labObj.gmeObj.transform.position;
		}
	}

	#region 转移位置
	/// <summary>
	/// Skipped while pressed on layer JiaoTou_Tui. For non-display links, the object moves to the
	/// linker's position plus the stored offset plus 0.001 up, and a motion link on an unrotated
	/// object also picks a tilt. For display links, when on JiaoTou_Tui or with a single link, only
	/// z is taken from the linked object.
	/// </summary>
	public void UpdateTransFormForLink()
	{
		if (gmeObjMain.layer == LayerMask.NameToLayer ("JiaoTou_Tui") && Lab3D.mouseState == MouseState.DOWN ) {
			return;
		}
		foreach(var linkto in this.labObj.linkedTos) {
			
			if(linkto.linkType != GlobalDefineChem.labLinkType_Display)
			{
				labObj.gmeObj.transform.position = linkto.linkByProperty.position + linkto.relativePosition + new Vector3(0,0.001f,0);
				if(linkto.linkType != GlobalDefineChem.labLinkType_Motion || this.transform.eulerAngles!=Vector3.zero)
					continue;
				else{
					// Mirrors a same-type object within 0.01 by negating its Euler angles, so
					// (0,0,20) becomes (0,0,-20); with no such neighbor, the tilt is 20 degrees
					// about z. This runs only while the angles are zero, so the tilt is chosen
					// once.
					bool locinit = false;
					foreach(GameObject gmeObj in Lab3D.Players){
						if(gmeObj==this.labObj.gmeObj)continue;
						if(Mathf.Abs(Vector3.Distance(gmeObj.transform.position,this.transform.position))<0.01f
						   && gmeObj.name.StartsWith(GlobalDefineChem.LabJiaoTouDiGuanName)){
							labObj.gmeObj.transform.eulerAngles = gmeObj.transform.eulerAngles*-1;
							locinit = true;
							break;
						}
					}
					if(!locinit){
						labObj.gmeObj.transform.eulerAngles=new Vector3(0,0,20);
					}
				}
			} else if (labObj.gmeObj.layer == LayerMask.NameToLayer ("JiaoTou_Tui")||labObj.linkedTos.Count==1) {
				if (Lab3D.FindLabObjectByGuid (linkto.guid) != null) {
					GameObject link = Lab3D.FindLabObjectByGuid (linkto.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3 (labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, link.transform.position.z);
				}
			}
			
			
		}
	}
	#endregion

	/// <summary>
	/// Starts timed dispensing; Update calls OnDianDi while _InDianDi holds.
	/// </summary>
	public void OnPointDown(){
		startTime = Time.time;
		_InDianDi = true;
		Lab3D.isMouseCtrlButton=true;
	}
	
	/// <summary>
	/// Stops dispensing and releases one last drop, so a short click still gives one. jiaoTou moves
	/// to JiaoTou_No, which ends press handling in Update, or to JiaoTou_Down when
	/// ShowLine.lastUseObj is jiaoTou.
	/// </summary>
	public void OnPointUp(){
		_InDianDi = false;
		OnDianDi ();
		jiaoTou.layer = LayerMask.NameToLayer ("JiaoTou_No");
		
		// A forward-running animation restarts at its end with Speed -2 to play back; at
		// normalizedTime 0.05 or less, it is parked at the start with speed 0.
		if (JiaoTouClip != null && JiaoTouClip.speed != 0) {
			if(JiaoTouClip.GetFloat("Speed")>0){
				JiaoTouClip.Play("Base Layer.JiaoTouDiGuanShaoShaoShiQu",0,1.0f);
				JiaoTouClip.SetFloat("Speed",-2.0f);
			}
			AnimatorStateInfo _ainfo=JiaoTouClip.GetCurrentAnimatorStateInfo(0);
			if(_ainfo.normalizedTime<=0.05f){
				JiaoTouClip.Play("Base Layer.JiaoTouDiGuanShaoShaoShiQu",0,0f);
				JiaoTouClip.SetFloat("Speed",1.0f);
				JiaoTouClip.speed=0;
			}
		}
		
		if(ShowLine.lastUseObj==jiaoTou){
			jiaoTou.layer = LayerMask.NameToLayer ("JiaoTou_Down");
		}
	}

	/// <summary>
	/// No drop while a dialog is showing. startPos is the selected object's position, not this
	/// one's, and the target is found by casting 0.5 down from it.
	/// </summary>
	void OnDianDi(){
		if (Lab3D.isShowingDialog)
			return;
		Lab3D.isMouseCtrlButton = true;
		
		LabObjectChem chooseObj = (Lab3D.FindLabObjectByName (Lab3D.lastSelectedGmeObjName) as LabObjectChem);
		if(chooseObj==null)return;
		
		RaycastHit hitInfo;
		int layerMask = 1 << LayerMask.NameToLayer ("TCBoxA");
		layerMask |= 1 << LayerMask.NameToLayer ("TCBoxSC");
		
		Vector3 startPos = chooseObj.gmeObj.transform.position;
		if (!Physics.Raycast (new Ray (startPos, -Vector3.up), out hitInfo, 0.5f, layerMask))
			return;
		
		GameObject gmeHitRoot = Lab3D.GetRootGameObjectFormChild(hitInfo.transform.gameObject,1);
		LabObjectChem labFTObj = (Lab3D.FindLabObjectByGameObject (gmeHitRoot) as LabObjectChem);
		
		if (gmeHitRoot.name.StartsWith ("_Flask20") && labFTObj.chemContainer.isMiFeng)
			return;
		if(labFTObj==null)return;
		
		// fBottomY is the target's bottom in world y; fCutPlaneY is its cut plane in world y, used
		// as the landing height for targets that are not tilted.
		float fBottomY = gmeHitRoot.transform.TransformPoint (0, labFTObj.labRongQi.yBottomQD, 0).y;
		GmeTmpYiqi = gmeHitRoot;
		float fInLiquid = 0;
		LabObjectChem inObj = LabRongQi.WorldPositionInWitchRongQiByHRStep (chooseObj, startPos, out fInLiquid);
		float fCutPlaneY = labFTObj.gmeObj.transform.TransformPoint(labFTObj.labRongQi.cutPlanePosition).y;
		// Targets with names starting with LabRongQiName that are tilted, or names starting with
		// _FTGlass, make drops land exactly at the ray hit instead of at cut-plane height.
		bool isToPoint = (labFTObj.name.StartsWith (GlobalDefineChem.LabRongQiName) && labFTObj.gmeObj.transform.eulerAngles.z != 0)
			|| labFTObj.name.StartsWith ("_FTGlass");
		
		GameObject tmpyqOBJ;
		_ShuiDi_S tmpYQScript;
		// First case, only in the scene named "Chemistry": the tip is above the cut plane and
		// rises over the bottom by at least the target's top height times the cosine of its z
		// tilt. A top height of 0.12 at 60 degrees needs 0.06. The source must hold more than 0.01
		// liquid.
		if (Lab3D.currentSceneName == "Chemistry" && startPos.y > fCutPlaneY
		    && startPos.y - fBottomY >= labFTObj.labRongQi.HRStep[labFTObj.labRongQi.HRCount - 1, 0] * Mathf.Cos (labFTObj.gmeObj.transform.eulerAngles.z * Mathf.Deg2Rad)) {
			if (chooseObj.chemContainer.all_yeti_tiji <= 0.01f)
				return;
			// The drop prefab is placed at the tip and tinted with the source liquid color at
			// alpha 0.5; _ShuiDi_S gets start, end, source and target.
			tmpyqOBJ = Instantiate (Resources.Load ("Prefabs/Linshi/ShuiDi")
			                                     , startPos, Quaternion.identity) as GameObject;
			tmpyqOBJ.GetComponent<MeshRenderer>().material.color = new Color( chooseObj.labRongQi.liquidColor.r
			                                                                  , chooseObj.labRongQi.liquidColor.g
			                                                                  , chooseObj.labRongQi.liquidColor.b
			                                                                  ,0.5f);
			tmpYQScript= tmpyqOBJ.GetComponent<_ShuiDi_S>();
			tmpYQScript.startPosition = startPos;
			if (isToPoint)
				tmpYQScript.endPosition = hitInfo.point;
			else
				tmpYQScript.endPosition = new Vector3(hitInfo.point.x, fCutPlaneY, hitInfo.point.z);
			tmpYQScript.from = chooseObj;
			tmpYQScript.to = labFTObj;
			
			if (Tishi != null && time_TiShi > 0) {
				Tishi.GetComponent<_Message_S> ().ShowMessage (null, 0, 5);
				time_TiShi = 0;
			}
		} else if (inObj == labFTObj || Lab3D.currentSceneName == "Chemistry") {
			time_TiShi = shiJian;
			Tishi.GetComponent<_Message_S> ().ShowMessage (strYQ, 0, 4);
			
			string hitName = hitInfo.transform.name;
			if (hitName.Length > 14) {
				string strHead = hitName.Substring (0, 14);
				if (strHead == "_Flask11" || strHead == "_Flask12" || strHead == "_Flask13"
				    || strHead == "_Flask14" || strHead == "_Flask15" || strHead == "_Flask16") {
					if (Tishi != null && time_TiShi > 0) {
						Tishi.GetComponent<_Message_S> ().ShowMessage (null, 0, 4);
						time_TiShi = 0;
					}
					if (chooseObj.chemContainer.all_yeti_tiji > 0.01f) {
						tmpyqOBJ = Instantiate (Resources.Load ("Prefabs/Linshi/ShuiDi")
						                                     , startPos, Quaternion.identity) as GameObject;
						tmpyqOBJ.GetComponent<MeshRenderer>().material.color = new Color( chooseObj.labRongQi.liquidColor.r
						                                                                  , chooseObj.labRongQi.liquidColor.g
						                                                                  , chooseObj.labRongQi.liquidColor.b
						                                                                  ,0.5f);
						tmpYQScript= tmpyqOBJ.GetComponent<_ShuiDi_S>();
						tmpYQScript.startPosition = startPos;
						tmpYQScript.endPosition = new Vector3(hitInfo.point.x, fCutPlaneY, hitInfo.point.z);
						tmpYQScript.from = chooseObj;
						tmpYQScript.to = labFTObj;
					}
				}
			}
			
			if (hitName.Length > 5 && gmeHitRoot.name.Substring(0,6).StartsWith("_FTGlass")) {
				if (Tishi != null && time_TiShi > 0) {
					Tishi.GetComponent<_Message_S> ().ShowMessage (null, 0, 4);
					time_TiShi = 0;
				}
				if (chooseObj.chemContainer.all_yeti_tiji > 0.01f) {
					tmpyqOBJ = Instantiate (Resources.Load ("Prefabs/Linshi/ShuiDi")
					                                     , startPos, Quaternion.identity) as GameObject;
					tmpyqOBJ.GetComponent<MeshRenderer>().material.color = new Color( chooseObj.labRongQi.liquidColor.r
					                                                                  , chooseObj.labRongQi.liquidColor.g
					                                                                  , chooseObj.labRongQi.liquidColor.b
					                                                                  ,0.5f);
					tmpYQScript= tmpyqOBJ.GetComponent<_ShuiDi_S>();
					tmpYQScript.startPosition = startPos;
					// fLoc is the target profile's column-0 span over its column-1 span; the end
					// height is the absolute local x of the hit times fLoc, converted back to
					// world space.
					float fLoc = (labFTObj.labRongQi.HRStep[labFTObj.labRongQi.HRCount - 1, 0] - labFTObj.labRongQi.HRStep[0, 0]) 
						/(labFTObj.labRongQi.HRStep[labFTObj.labRongQi.HRCount - 1, 1] - labFTObj.labRongQi.HRStep[0, 1]);
					float _Y = Mathf.Abs((gmeHitRoot.transform.InverseTransformPoint(hitInfo.point).x))*fLoc;
					Vector3 _P = new Vector3((gmeHitRoot.transform.InverseTransformPoint(hitInfo.point).x),_Y,gmeHitRoot.transform.InverseTransformPoint(hitInfo.point).z);
					tmpYQScript.endPosition = gmeHitRoot.transform.TransformPoint(_P);
					tmpYQScript.from = chooseObj;
					tmpYQScript.to = labFTObj;
				}
			}
			
			if (hitName.Length > 12 && hitName.Substring (0, 12) == "_Flask10") {
				time_TiShi = shiJian;
				Tishi.GetComponent<_Message_S> ().ShowMessage (strZXP, 0, 4);
			}
			
			if (hitName.Length > 9 && hitName.Substring (0, 9) == "_Flask06") {
				time_TiShi = shiJian;
				Tishi.GetComponent<_Message_S> ().ShowMessage (strLT, 0, 4);
			}
			
			// A hit name whose first 7 characters equal labLinkType_Motion shows strSB and
			// returns; one equal to LabRongQiName shows strSG.
			if (hitName.Length > 7) {
				string strHead7 = hitName.Substring (0, 7);
				if (strHead7 == GlobalDefineChem.labLinkType_Motion) {
					time_TiShi = shiJian;
					Tishi.GetComponent<_Message_S> ().ShowMessage (strSB, 0, 4);
					return;
				}
				if (strHead7 == GlobalDefineChem.LabRongQiName) {
					time_TiShi = shiJian;
					Tishi.GetComponent<_Message_S> ().ShowMessage (strSG, 0, 4);
				}
			}
		} else {
			// Third case: any other scene when the tip is not inside the target.
			if (chooseObj.chemContainer.all_yeti_tiji <= 0.01f)
				return;
			tmpyqOBJ = Instantiate (Resources.Load ("Prefabs/Linshi/ShuiDi")
			                                     , startPos, Quaternion.identity) as GameObject;
			tmpyqOBJ.GetComponent<MeshRenderer>().material.color = new Color( chooseObj.labRongQi.liquidColor.r
			                                                                  , chooseObj.labRongQi.liquidColor.g
			                                                                  , chooseObj.labRongQi.liquidColor.b
			                                                                  ,0.5f);
			tmpYQScript= tmpyqOBJ.GetComponent<_ShuiDi_S>();
			tmpYQScript.startPosition = startPos;
			if (isToPoint) {
				tmpYQScript.endPosition = hitInfo.point;
			} else if (gmeHitRoot.name.StartsWith ("_Flask21")) {
				// For _Flask21 targets, the offset is the horizontal distance minus 0.002. The
				// local end height is 0.083 + offset / 0.0413 * 0.063, so an offset of 0.0413
				// gives 0.146. At zero or negative offset, the drop lands at cut-plane height.
				float fOffset = Mathf.Abs (startPos.x - gmeHitRoot.transform.position.x) - 0.002f;
				if (fOffset > 0) {
					float fHeight = 0.083f + fOffset / 0.0413f * 0.063f;
					tmpYQScript.endPosition = new Vector3(hitInfo.point.x
					                                      ,labFTObj.gmeObj.transform.TransformPoint(new Vector3(labFTObj.labRongQi.cutPlanePosition.x, fHeight, labFTObj.labRongQi.cutPlanePosition.z)).y
					                                      ,hitInfo.point.z);
				} else {
					tmpYQScript.endPosition = new Vector3(hitInfo.point.x, fCutPlaneY, hitInfo.point.z);
				}
			} else {
				tmpYQScript.endPosition = new Vector3(hitInfo.point.x, fCutPlaneY, hitInfo.point.z);
			}
			tmpYQScript.from = chooseObj;
			tmpYQScript.to = labFTObj;
			
			// A pending message is replaced by calling ShowMessage with null and 5, and the timer
			// is reset.
			if (Tishi != null && time_TiShi > 0) {
				Tishi.GetComponent<_Message_S> ().ShowMessage (null, 0, 5);
				time_TiShi = 0;
			}
		}
	}

	/// <summary>
	/// Runs only on layer index 8 with the mouse up. It snaps x to the first registered object
	/// within 0.015 whose name starts with LabRongQiName (except _Flask22) or with _Flask06. An x
	/// of 0.110 next to one at 0.100 becomes 0.100.
	/// </summary>
	void LateUpdate(){
		if (this.gameObject.layer != 8 || Lab3D.mouseState != MouseState.UP)
			return;
		for (int i = 0; i < Lab3D.labObjs.Count; i++) {
			string labName = Lab3D.labObjs [i].name;
			if ((labName.StartsWith (GlobalDefineChem.LabRongQiName) && !labName.StartsWith ("_Flask22")) || labName.StartsWith ("_Flask06")) {
				if (Mathf.Abs (this.gameObject.transform.position.x - Lab3D.labObjs [i].gmeObj.transform.position.x) < 0.015f) {
					this.gameObject.transform.position = new Vector3 (Lab3D.labObjs [i].gmeObj.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
					return;
				}
			}
		}
	}
}
