/*
 * Unity behaviour for a glass rod in the lab scene. Awake registers it in Lab3D.labObjs as a
 * LabObjectChem with a two-entry menu and desktop position limits, and Start applies the stored
 * transform and container settings, then runs Update once. Each frame Update marks a container as
 * stirred while the rod is dragged, pulls liquid from a container it is dipped in, sets the rod's
 * rigidbody by drag state and keeps link positions in step. The trigger handlers pass the rod's
 * liquid to a "kuang2" collider's parent, and tilt and pin the rod inside a boliguan1 tube.
 */
using UnityEngine;
using System;

public class garvetec_zenvano_006_BoLiBang : MonoBehaviour
{
	//基础属性
	private LabObjectChem labObj = null;
	private GameObject gmeBody = null;
	public GameObject gmeLiuShui = null;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Awake ()
	{
		
												labObj = new LabObjectChem ();
												labObj.gmeObj = this.gameObject;
												// ObjNameNO is post-incremented here, so showName
												// must subtract one to reuse the same number: with a
												// counter of 5 both names end in 5 and the counter
												// becomes 6.
												labObj.gmeObj.name = "garvetec_zenvano_006_BoLiBang" + Lab3D.ObjNameNO ++;
												labObj.name = this.gameObject.name;
												labObj.showName = "玻璃棒" + (Lab3D.ObjNameNO - 1);
												gmeBody = Lab3D.GetChildGameObjectStartsWith (gameObject, "body");
												Lab3D.AddTCBoxA (labObj, "Assets/Resources/4_kexue_prefabs/garvetec_zenvano_006_boli_bang.prefab");
												labObj.prefabName = "garvetec_zenvano_006_boli_bang";
												labObj.position0 = this.transform.position;
												labObj.eulerAngles0 = this.transform.eulerAngles;
												labObj.scale0 = this.transform.localScale;
												labObj.isMenuEnable = true;
												labObj.settingDialogName = "ToolHuaXueZenvano";
												labObj.isCastShadows = true;
												labObj.isRigidbody = false;
												labObj.parentName = "";
												labObj.isUseGravity = false;
												labObj.isKinematic = false;

												labObj.labMenu = new LabMenu ();
												labObj.labMenu.menuPosition = new Vector3 (30, 30, 0);
												// iCount must match the lengths of strMenu and
												// iMenuState; change all three together when adding
												// a menu entry.
												labObj.labMenu.iCount = 2;
												labObj.labMenu.strMenu = new string[2];
												labObj.labMenu.strMenu [0] = "搅拌";
												labObj.labMenu.strMenu [1] = "擦拭";
												labObj.labMenu.iMenuState = new int[2];
												labObj.labMenu.iMenuState [0] = 2;
												labObj.labMenu.iMenuState [1] = 2;
												Lab3D.labObjs.Add (labObj);

												labObj.limitEZType = 0;
												labObj.limitMinEulerAngles = new Vector3 (0, 0, 0);

												labObj.limitEXType = 0;
												// Limits are inset 0.005 from the desktop bounds on
												// x and z only; y uses the bounds unchanged.
												labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
												labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);

												labObj.limitEYType = 1;

												labObj.limitPXType = 2;
												labObj.limitPYType = 2;
												labObj.limitPZType = 2;

												// Index 0 of intDates must exist because
												// OnTriggerEnter writes intDates[0] on the object it
												// transfers liquid to.
												labObj.intDates.Add (0);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Start ()
	{
		
												labObj.gmeObj.transform.position = labObj.position0;
												// Rotation is reset to identity before applying
												// eulerAngles0, so the stored angles act as an
												// absolute orientation, not a delta.
												labObj.gmeObj.transform.rotation = Quaternion.identity;
												labObj.gmeObj.transform.Rotate (labObj.eulerAngles0);
												labObj.gmeObj.transform.localScale = labObj.scale0;

												// Awake sets isRigidbody to false, so this branch
												// only applies if it is set true before Start runs.
												if (labObj.isRigidbody) {
																labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
																labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
												}

												labObj.labRongQi.isQingDao = true;
												labObj.labRongQi.qingDaoPoint = Vector3.zero;
												labObj.labRongQi.speedXiShuQD = 10000;
												Lab3D.FixPosition (labObj);
												Lab3D.FixVelocity (labObj);
												UpdateLinkByPropertys ();
												UpdateLinkToPropertys ();

												// fMaxV is the divisor in Update's liquid volume
												// formula, so it must stay non-zero.
												labObj.chemContainer.fMaxV = 0.01f;
												labObj.chemContainer.isMiFeng = false;

												// Seeding the previous mouse position stops the
												// first Update from seeing a jump and flagging a
												// stir.
												oldMouseX = Lab3D.mouseX;
												oldMouseY = Lab3D.mouseY;

												// Calling Update here computes volume, links and
												// clamped position before the first rendered frame.
												Update ();
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Update ()
	{
		
												if (this.gameObject.layer == LayerMask.NameToLayer (Lab3D.LayerDaoJu) && Lab3D.mouseState == MouseState.DOWN) {
																// A stir counts only while the rod is held on the
																// DaoJu layer and the mouse moved more than 0.1 on
																// either axis since the last frame.
																if (Mathf.Abs (oldMouseX - Lab3D.mouseX) > 0.1f || Mathf.Abs (oldMouseY - Lab3D.mouseY) > 0.1f) {
																				LabObjectChem jiaoBanObj = LabRongQi.WorldPositionInWitchRongQiInWater (this.gameObject.transform.position);
																				if (jiaoBanObj != null) {
																								jiaoBanObj.labRongQi.isJiaoBan = true;
																				}
																}
												}
												// Stored every frame, held or not, so the delta
												// above always covers a single frame.
												oldMouseX = Lab3D.mouseX;
												oldMouseY = Lab3D.mouseY;

												labObj.labRongQi.MixYeTi (labObj.chemContainer);
												// Solids are scaled by the liquid fill ratio: with
												// 0.005 liquid, 0.001 solid and fMaxV 0.01 the
												// factor is 500000 and liquidV is 500.005; with no
												// liquid the solid term is zero.
												labObj.labRongQi.liquidV = labObj.chemContainer.all_yeti_tiji + labObj.chemContainer.all_guti_tiji * (labObj.chemContainer.all_yeti_tiji / labObj.chemContainer.fMaxV * 1000000f);
												labObj.chemContainer.liquidV = labObj.labRongQi.liquidV;

												if (labObj.labRongQi.liquidV < 0.0501) {
																// gmeLiuShui is public and must be assigned in the
																// scene, or this line throws once the volume drops
																// below 0.0501.
																gmeLiuShui.SetActive (false);
												}
												labObj.labRongQi.DealQingDao (labObj, 0.05f);

												// When the rod holds under 0.05 of liquid it draws
												// 0.05 from the container whose liquid surrounds its
												// position; the container order is the reverse of
												// OnTriggerEnter's call.
												if (labObj.chemContainer.all_yeti_tiji < 0.05f) {
																LabObjectChem rongQiObj = LabRongQi.WorldPositionInWitchRongQiInWater (this.transform.position);
																if (rongQiObj != null) {
																				LabRongQi.SendYaoPin ("jiaoban", rongQiObj.chemContainer, labObj.chemContainer, 0.05f);
																}
												}

												// While dragged the rod is held still and upright;
												// otherwise it gets back its gravity and kinematic
												// flags and keeps only vertical velocity.
												if (this.gameObject.layer == LayerMask.NameToLayer (Lab3D.LayerDaoJu) && Lab3D.mouseState == MouseState.DOWN) {
																//道具层
																if (labObj.gmeObj.GetComponent<Rigidbody> () != null) {
																				labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = false;
																				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = false;
																				labObj.gmeObj.GetComponent<Rigidbody> ().Sleep ();
																				labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0f, 0f, 0f);
																}

																if (this.transform.eulerAngles != Vector3.zero) {
																				this.transform.eulerAngles = Vector3.zero;
																}
												} else {
																//非道具层
																if (labObj.gmeObj.GetComponent<Rigidbody> () != null) {
																				labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
																				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
																				labObj.gmeObj.GetComponent<Rigidbody> ().WakeUp ();
																				labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0f, labObj.gmeObj.GetComponent<Rigidbody> ().velocity.y, 0f);
																}
												}

												// Link properties are refreshed, the rod is moved
												// onto its links and clamped, then refreshed again
												// so links see the final clamped position.
												UpdateLinkByPropertys ();
												UpdateLinkToPropertys ();
												Lab3D.UpdateLinkTos (labObj);
												UpdateTransFormForLink ();
												Lab3D.FixPosition (labObj);
												Lab3D.FixVelocity (labObj);
												UpdateLinkByPropertys ();
												UpdateLinkToPropertys ();
	}


	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void OnTriggerEnter (Collider other)
	{
		
												if (other.name == "kuang2") {
																// Only a rod holding more than 0.00001 liquid
																// transfers 0.05 to the object that owns the kuang2
																// collider, which is looked up through the
																// collider's parent.
																if (labObj.chemContainer.all_yeti_tiji > 0.00001) {
																				LabObjectChem targetObj = Lab3D.FindLabObjectByGameObject (other.transform.parent.gameObject) as LabObjectChem;
																				if (targetObj != null) {
																								LabRongQi.SendYaoPin ("jiaoban", labObj.chemContainer, targetObj.chemContainer, 0.05f);
																								targetObj.intDates [0] = 1;
																				}
																}
												}

												if (other.gameObject.name.StartsWith ("S_garvetec_10_01_boliguan1")) {
																// Requires at least two children; the second is
																// tilted to -86.5 on x inside the tube and set back
																// to -90 by OnTriggerExit.
																this.transform.GetChild (1).eulerAngles = new Vector3 (-86.5f, -90, 90);
												}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private void OnTriggerStay (Collider other)
	{
		
												//限制y
												if (this.transform.position.y < other.transform.position.y) {
																this.transform.position = new Vector3 (this.transform.position.x,
																				other.transform.position.y + 0.0001f, this.transform.position.z);
												}

												if (other.gameObject.name.StartsWith ("S_garvetec_10_01_boliguan1")) {
																// While dragged the user keeps control; otherwise
																// the rod is pinned at a fixed offset of (0.002,
																// 0.077, 0) from the tube.
																if (Lab3D.mouseState == MouseState.DOWN && this.gameObject.layer == LayerMask.NameToLayer (Lab3D.LayerDaoJu)) {
																				return;
																}
																this.transform.position = other.transform.position + new Vector3 (0.002f, 0.077f, 0);
												}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void OnTriggerExit (Collider other)
	{
		
												if (other.gameObject.name.StartsWith ("S_garvetec_10_01_boliguan1"))
																this.transform.GetChild (1).eulerAngles = new Vector3 (-90, -90, 90);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys ()
	{
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys ()
	{
		
												// Each outgoing link property takes the rod's
												// current world position so objects linked to it can
												// follow.
												foreach (Lab3D.LinkToProperty tmp in labObj.linkToPropertys) {
																tmp.position = labObj.gmeObj.transform.position;
												}
	}


	//更新位置方向
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink ()
	{
		// Dragging overrides links, so the rod is not pulled back while held.
		if (this.gameObject.layer == LayerMask.NameToLayer (Lab3D.LayerDaoJu) && Lab3D.mouseState == MouseState.DOWN) {
			return;
		}

		foreach (Lab3D.LinkedTo tmp in labObj.linkedTos) {
			// Links of any type but tuoNian make the rod kinematic and place it at the linked
			// property's position plus the stored offset; this needs a Rigidbody on the object.
			if (tmp.linkType != "tuoNian") {
				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = true;
				labObj.gmeObj.transform.position = tmp.linkByProperty.position + tmp.relativePosition;
				continue;
			}
			// A tuoNian link only applies while on the DaoJu layer or when it is the sole link,
			// and then copies only the target's z, keeping x and y.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer (Lab3D.LayerDaoJu) && labObj.linkedTos.Count != 1) {
				continue;
			}
			GameObject gmeTarget = Lab3D.FindLabObjectByGuid (tmp.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3 (labObj.gmeObj.transform.position.x,
				labObj.gmeObj.transform.position.y, gmeTarget.transform.position.z);
		}
	}

	/// <summary>
	/// Last frame's mouse coordinates, compared in Update to detect a stirring movement.
	/// </summary>
	float oldMouseX;
	float oldMouseY;
}
