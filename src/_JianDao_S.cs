/*
 * Registers this scissors object with Lab3D as a lab object limited to the desktop, then each
 * frame waits for a mouse press followed by a release while it is on the Element layer. On that
 * release it gathers the lvZhi objects just below its cutting point, snaps to their right and
 * tweens left across them with the blades opening. A coroutine then closes the blades, gives each
 * gathered object the new mesh, marks it cut, unlinks the scissors and moves them to (100, 100,
 * 100). Link and position fixes run every frame, in Start and in Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class _JianDao_S :

MonoBehaviour {
	public Mesh newlvzhiRender;
	public List<GameObject> lvZhi = new List<GameObject>();
	List<GameObject> lvzhiCJ = new List<GameObject>();
	/// <summary>
	/// Child whose position is the reference point for deciding which lvZhi objects lie under the
	/// blades.
	/// </summary>
	GameObject CaiJianPos;



	LabObject labObj;
	/// <summary>
	/// Set on mouse down and cleared after the next release scan, so only one scan runs per press
	/// and release.
	/// </summary>
	bool isFirst;

	void Awake() {
		CaiJianPos = transform.Find("CaiJianCCWZ").gameObject;
		labObj = new LabObjectChem();
		{
			labObj.gmeObj = gameObject;
			// ObjNameNO is incremented here, so showName subtracts one to reuse the same number as
			// the name.
			gameObject.name = this.name + Lab3D.ObjNameNO++;
			labObj.name = gameObject.name;
			labObj.showName = "LabObject_" + (Lab3D.ObjNameNO - 1);

			labObj.parentName = "";
			labObj.prefabName = "_JianDao_S";

			labObj.position0 = transform.position;
			labObj.eulerAngles0 = transform.eulerAngles;
			labObj.scale0 = transform.localScale;

			labObj.isKinematic = false;
			labObj.isRigidbody = false;
			labObj.isUseGravity = false;
			labObj.isCastShadows = true;

			// The x and z limits sit 0.005 inside the desktop bounds; y uses the bounds as they
			// are.
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
			labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
			labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
			labObj.limitPXType = 2;
			labObj.limitPYType = 2;
			labObj.limitPZType = 2;
			labObj.limitEXType = 1;
			labObj.limitEYType = 0;
			labObj.limitEZType = 1;

			Lab3D.AddTCBoxA(labObj, Lab3D.guideBookChem); //挂接操作手册
			labObj.isMenuEnable = true;
			labObj.labMenu = new LabMenu();
			labObj.labMenu.iCount = 2;
			labObj.labMenu.iMenuState = new int[2];
			labObj.labMenu.iMenuState[0] = 0;
			labObj.labMenu.strMenu = new string[2];
			labObj.labMenu.strMenu[0] = "吸附1";
			labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
			Lab3D.labObjs.Add(labObj);
		}
	}

	// Use this for initialization
	void Start() {
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Calling Update once here applies link and position fixes before the first frame.
		Update();
	}

	private void Update() {
		// While any iTween runs the layer is set to 0, which turns off the Element-layer checks
		// below, so no scan or press reset happens mid-animation.
		if (GetComponent<iTween>() != null) {
			gameObject.layer = 0;
		}

		if (gameObject.layer == LayerMask.NameToLayer("Element") && Lab3D.mouseState == MouseState.UP && isFirst) {
			for (int i = 0; i < lvZhi.Count; i++) {
				if (lvZhi[i] == null) continue;
				float dy = CaiJianPos.transform.position.y - lvZhi[i].transform.position.y;
				// An object qualifies only if it is 0 to 0.04 below the cutting point and within
				// 0.05 in x; for example a point at y 0.10 and an object at 0.08 gives dy 0.02,
				// which is accepted.
				if (!(dy > 0f) || !(dy < 0.04f)) continue;
				if (!(Mathf.Abs(CaiJianPos.transform.position.x - lvZhi[i].transform.position.x) < 0.05f)) continue;
				// Objects already cut are skipped, so each can be cut only once.
				if (lvZhi[i].GetComponent<garvetec_zenvano_058_isCJ>().isCaiJian) continue; // 如果已经执行过就返回;
				lvzhiCJ.Add(lvZhi[i]);
			}
			isFirst = false;

			if (lvzhiCJ.Count > 0) {
				float length = 0f;
				// With exactly two targets the scissors start 0.135 right of the one with larger x
				// and travel their x gap plus 0.04, e.g. x 0.2 and 0.1 gives 0.14; any other count
				// uses only the first target and travels 0.02.
				if (lvzhiCJ.Count == 2) {
					if (lvzhiCJ[0].transform.position.x - lvzhiCJ[1].transform.position.x >= 0f) {
						transform.position = new Vector3(lvzhiCJ[0].transform.position.x + 0.135f, lvzhiCJ[0].transform.position.y + 0.003f, 0f);
					} else {
						transform.position = new Vector3(lvzhiCJ[1].transform.position.x + 0.135f, lvzhiCJ[0].transform.position.y + 0.003f, 0f);
					}
					length = Mathf.Abs(lvzhiCJ[0].transform.position.x - lvzhiCJ[1].transform.position.x) + 0.04f;
				} else {
					transform.position = new Vector3(lvzhiCJ[0].transform.position.x + 0.135f, lvzhiCJ[0].transform.position.y + 0.003f, 0f);
					length = 0.02f;
				}

				Hashtable ht = new Hashtable();
				ht.Add("easeType", iTween.EaseType.easeInOutQuint);
				ht.Add("speed", 1.2f);
				ht.Add("y", 0.2f);
				ht.Add("looptype", "none");
				ht.Add("position", transform.position + new Vector3(-length, 0f, 0f));
				iTween.MoveTo(gameObject, ht);

				iTween.RotateTo(transform.GetChild(0).gameObject, iTween.Hash(
					"rotation", -100,
					"speed", 1.0f,
					"easeType", iTween.EaseType.easeInOutQuint));
				iTween.RotateTo(transform.GetChild(1).gameObject, iTween.Hash(
						"rotation", -80,
						"speed", 1.0f,
						"easeType", iTween.EaseType.easeInOutQuint));
				// The travel length is passed on so the coroutine moves the scissors back right by
				// the same amount.
				StartCoroutine(MoveEnd(length));
			}
		}

		if (gameObject.layer == LayerMask.NameToLayer("Element") && Lab3D.mouseState == MouseState.DOWN) {
			isFirst = true;
			transform.localRotation = Quaternion.identity;
		}

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	IEnumerator MoveEnd(float distance) {
		yield return new WaitForSeconds(1.2f);

		iTween.RotateTo(transform.GetChild(0).gameObject, iTween.Hash(
				"rotation", -105,
			"speed", 1.0f,
			"easeType", iTween.EaseType.easeInOutQuint));
		iTween.RotateTo(transform.GetChild(1).gameObject, iTween.Hash(
				"rotation", -75,
			"speed", 1.0f,
			"easeType", iTween.EaseType.easeInOutQuint));
		yield return new WaitForSeconds(1.0f);

		for (int i = 0; i < lvzhiCJ.Count; i++) {
			// The mesh swap is on each target's first child, and isCaiJian stops later scans from
			// picking it again.
			lvzhiCJ[i].transform.GetChild(0).GetComponent<MeshFilter>().mesh = newlvzhiRender;
			lvzhiCJ[i].GetComponent<garvetec_zenvano_058_isCJ>().isCaiJian = true;
		}
		iTween.MoveTo(gameObject, iTween.Hash(
		 "x", transform.position.x + distance,
		 "speed", 1.0f,
		 "easeType", iTween.EaseType.easeInOutQuint));
		lvzhiCJ.Clear();
		iTween.Stop(gameObject);
		yield return new WaitForSeconds(0.3f);

		// After the final pause the links are removed before the object is moved off to (100, 100,
		// 100).
		Lab3D.RemoveLinkTos(labObj, true);
		labObj.gmeObj.transform.position = new Vector3(100, 100, 100);
	}

	public void UpdateLinkByPropertys() {
	}

	public void UpdateLinkToPropertys() {
		// Copies the current position into every outgoing link so objects linked to the scissors
		// can follow it.
		foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys) {
			ltp.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink() {
		// While the user is dragging (Element layer with mouse down) link positioning is skipped
		// so the drag is not overridden.
		if (gameObject.layer == LayerMask.NameToLayer("Element") &&
				Lab3D.mouseState == MouseState.DOWN)
			return;
		foreach (Lab3D.LinkedTo lt in labObj.linkedTos) {
			// Links of any type other than linkedType1 make the body kinematic and pin it at the
			// linked position plus its stored offset.
			if (lt.linkType != LabK.linkedType1) {
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position =
						lt.linkByProperty.position + lt.relativePosition;
				continue;
			}
			// A linkedType1 link only aligns z to the linked object, and only while on the Element
			// layer or when it is the sole link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("Element") &&
					labObj.linkedTos.Count != 1)           //是否已经吸附完成
				continue;
			GameObject gme = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3(
					labObj.gmeObj.transform.position.x,
					labObj.gmeObj.transform.position.y,
					gme.transform.position.z);
		}
	}
}
