/*
 * Sets up and runs one stand object in a Lab3D scene. Awake builds its LabObject record (a menu,
 * position limits, four attachment points and saved state) and registers it in Lab3D's shared
 * lists, along with four TranslateControls. Start applies the transform, part visibility and child
 * offsets held in that record. Each Update shows or hides three optional parts from
 * labObj.intDates and rebuilds links for every lab object when one changes. It then fits gmeJiaZi
 * to the object held at the LinkByStay point, follows links and clamps the position. LateUpdate
 * ties Z to a LinkByLead partner and writes part visibility and offsets back into labObj.
 */
using System;
using UnityEngine;

/// <summary>
/// Awake fills every field below by searching child names by prefix, and the rest of the class uses
/// them without checks, so the prefab's children must keep those name prefixes.
/// </summary>
public class _TieJiaTaiV_S : MonoBehaviour {
	/// <summary>
	/// Optional part. It is shown when intDates[0] is 1 and slides along a vertical line through
	/// its type 3 TranslateControl.
	/// </summary>
	GameObject gmeShapeTieJia;
	GameObject gmeShapeTieQuanSmall;
	GameObject gmeShapeTieQuanBig;
	/// <summary>
	/// Update scales this on X and rotates it about Z to suit whatever object is attached at the
	/// LinkByStay point.
	/// </summary>
	GameObject gmeJiaZi;
	/// <summary>
	/// LateUpdate keeps these three in line with the root on X and Z and with their matching part
	/// on Y. Only gmeCubeTieJia is switched on and off, and only in Start.
	/// </summary>
	GameObject gmeCubeTieJia;
	GameObject gmeCubeS;
	GameObject gmeCubeB;
	/// <summary>
	/// Anchors whose world positions are copied into linkByPropertys entries 3, 0, 1 and 2 on each
	/// refresh.
	/// </summary>
	GameObject tieJiaLinkByCenter;
	GameObject linkByCenter;
	GameObject linkByTieJiaTaiQuanS;
	GameObject linkByTieJiaTaiQuanB;
	/// <summary>
	/// Record shared through Lab3D.labObjs. intDates[0..2] hold the visibility flags of the part,
	/// the small ring and the big ring (1 means shown), and vector3Dates[0..2] hold their local
	/// positions.
	/// </summary>
	LabObject labObj;

	void Awake()
	{
		// The shared counter goes up once per instance, so each stand gets its own name such as
		// "_TieJiaTaiV_7".
		gameObject.name = "_TieJiaTaiV_" + Lab3D.ObjNameNO++;
		gmeShapeTieJia = Lab3D.GetChildGameObjectStartsWith(gameObject, "TieJiaMesh");
		gmeShapeTieQuanSmall = Lab3D.GetChildGameObjectStartsWith(gameObject, "QuanSmall");
		gmeShapeTieQuanBig = Lab3D.GetChildGameObjectStartsWith(gameObject, "QuanBig");
		gmeJiaZi = Lab3D.GetChildGameObjectStartsWith(gameObject, "ZhuanKuai");
		gmeCubeTieJia = Lab3D.GetChildGameObjectStartsWith(gameObject, "GmrTieJia");
		gmeCubeS = Lab3D.GetChildGameObjectStartsWith(gameObject, "GmrQuanSmall");
		gmeCubeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "GmrQuanBig");

		labObj = new LabObject();
		labObj.name = gameObject.name;
		labObj.type = "_TieJiaTaiV_S";
		labObj.parentName = "";
		labObj.prefabName = "Shapes/_TieJiaTaiV_S";
		labObj.gmeObj = gameObject;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(0, 0, 0);
		// Two menu entries, and both start with menu state -1.
		labObj.labMenu.iCount = 2;
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.strMenu[0] = "锁住台子";
		labObj.labMenu.strMenu[1] = "打开设置对话框";
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState[0] = -1;
		labObj.labMenu.iMenuState[1] = -1;
		labObj.isMenuEnable = true;
		labObj.settingDialogName = "TieJiaTaiSettingDialog";
		// Start applies position0, eulerAngles0 and scale0 again, so these capture the prefab's
		// spawn pose.
		labObj.position0 = transform.position;
		// X is kept 0.058 in from each desktop edge, and Y is pinned to desktopMin.y at both ends.
		// Z is kept 0.055 in at the front and 0.115 in at the back, so a desktop Z range of
		// -0.5..0.5 gives -0.445..0.385.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f,
			Lab3D.labScene.desktopMin.y + 0,
			Lab3D.labScene.desktopMin.z + 0.055f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.058f,
			Lab3D.labScene.desktopMin.y + 0,
			Lab3D.labScene.desktopMax.z - 0.115f);
		labObj.limitPXType = 2; 
		labObj.limitPYType = 1; 
		labObj.limitPZType = 2; 
		labObj.isRigidbody = false;
		labObj.isKinematic = false;
		labObj.isUseGravity = false;
		labObj.isCastShadows = true;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		labObj.limitEXType = 1; 
		labObj.limitEYType = 1; 
		labObj.limitEZType = 1; 
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		// The order of the adds below fixes the indexes: 0 LinkByCenter, 1 LinkByQuanSmall, 2
		// LinkByQuanBig, 3 TieJiaLinkByCenter. UpdateLinkByPropertys writes by these indexes, so
		// the order must stay.
		tieJiaLinkByCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "TieJiaLinkByCenter");
		linkByCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkByCenter");
		linkByTieJiaTaiQuanS = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkByQuanSmall");
		linkByTieJiaTaiQuanB = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkByQuanBig");
		Lab3D.LinkByProperty linkByProperty;
		linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkNameSW = "LinkByCenter";
		linkByProperty.linkType = "LinkByHold";
		// Catch box around the centre anchor: ±0.055 across and -0.02 to +0.03 in height. Up to
		// five objects can hold here.
		linkByProperty.rangeMin.x = -0.055f;
		linkByProperty.rangeMin.y = -0.02f;
		linkByProperty.rangeMin.z = -0.055f;
		linkByProperty.rangeMax.x = 0.055f;
		linkByProperty.rangeMax.y = 0.03f;
		linkByProperty.rangeMax.z = 0.055f;
		linkByProperty.maxLinkCount = 5;
		labObj.linkByPropertys.Add(linkByProperty);

		// Each ring slot takes one object. The small ring catches within ±0.0375 and the big ring
		// within ±0.045.
		linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkNameSW = "LinkByQuanSmall";
		linkByProperty.linkType = "XTCircle";
		linkByProperty.rangeMin.x = -0.0375f;
		linkByProperty.rangeMin.y = -0.02f;
		linkByProperty.rangeMin.z = -0.0375f;
		linkByProperty.rangeMax.x = 0.0375f;
		linkByProperty.rangeMax.y = 0.03f;
		linkByProperty.rangeMax.z = 0.0375f;
		linkByProperty.maxLinkCount = 1;
		labObj.linkByPropertys.Add(linkByProperty);

		linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkNameSW = "LinkByQuanBig";
		linkByProperty.linkType = "XTCircle";
		linkByProperty.rangeMin.x = -0.045f;
		linkByProperty.rangeMin.y = -0.02f;
		linkByProperty.rangeMin.z = -0.045f;
		linkByProperty.rangeMax.x = 0.045f;
		linkByProperty.rangeMax.y = 0.03f;
		linkByProperty.rangeMax.z = 0.045f;
		linkByProperty.maxLinkCount = 1;
		labObj.linkByPropertys.Add(linkByProperty);

		// This LinkByStay point has zero vertical range. Update turns it on and off with
		// gmeShapeTieJia, and the gmeJiaZi sizing reads its attached objects.
		linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkNameSW = "TieJiaLinkByCenter";
		linkByProperty.linkType = "LinkByStay";
		linkByProperty.rangeMin.x = -0.03f;
		linkByProperty.rangeMin.y = 0f;
		linkByProperty.rangeMin.z = -0.03f;
		linkByProperty.rangeMax.x = 0.03f;
		linkByProperty.rangeMax.y = 0f;
		linkByProperty.rangeMax.z = 0.03f;
		linkByProperty.maxLinkCount = 1;
		labObj.linkByPropertys.Add(linkByProperty);

		Lab3D.AddTCBoxA(labObj, "_TieJiaTaiV_S");

		// Default state: the part is shown and both rings are hidden. Start, Update and LateUpdate
		// all read and write these three indexes.
		labObj.intDates.Add(1); 
		labObj.intDates.Add(0); 
		labObj.intDates.Add(0);
		// Start reads these as the saved child offsets, and LateUpdate overwrites them each frame.
		labObj.vector3Dates.Add(gmeShapeTieJia.transform.localPosition);
		labObj.vector3Dates.Add(gmeShapeTieQuanSmall.transform.localPosition);
		labObj.vector3Dates.Add(gmeShapeTieQuanBig.transform.localPosition);

		Lab3D.TranslateControl tranCtrl;
		// Type 1 control for the whole stand. Update sets its rotate to (90,0,0) while a
		// LinkByLead link exists and to zero otherwise.
		tranCtrl = new Lab3D.TranslateControl();
		tranCtrl.gameObject = gameObject;
		tranCtrl.type = 1;
		tranCtrl.position = new Vector3(0, 0, 0);
		tranCtrl.rotate = new Vector3(90, 0, 0);
		tranCtrl.isCheckMinMax = false;
		Lab3D.tranCtrls.Add(tranCtrl);

		// Type 3 controls move each child along a line from height 0.58 down to 0.06 for the part,
		// or 0.03 for the rings below.
		tranCtrl = new Lab3D.TranslateControl();
		tranCtrl.gameObject = gmeShapeTieJia;
		tranCtrl.type = 3;
		tranCtrl.position = new Vector3(0, 0, 0);
		tranCtrl.rotate = new Vector3(90, 0, 0);
		tranCtrl.lineBegin = new Vector3(0, 0.58f, 0);
		tranCtrl.lineEnd = new Vector3(0, 0.06f, 0);
		tranCtrl.isCheckMinMax = false;
		Lab3D.tranCtrls.Add(tranCtrl);

		tranCtrl = new Lab3D.TranslateControl();
		tranCtrl.gameObject = gmeShapeTieQuanSmall;
		tranCtrl.type = 3;
		tranCtrl.position = new Vector3(0, 0, 0);
		tranCtrl.rotate = new Vector3(90, 0, 0);
		tranCtrl.lineBegin = new Vector3(0, 0.58f, 0);
		tranCtrl.lineEnd = new Vector3(0, 0.03f, 0);
		tranCtrl.isCheckMinMax = false;
		Lab3D.tranCtrls.Add(tranCtrl);

		tranCtrl = new Lab3D.TranslateControl();
		tranCtrl.gameObject = gmeShapeTieQuanBig;
		tranCtrl.type = 3;
		tranCtrl.position = new Vector3(0, 0, 0);
		tranCtrl.rotate = new Vector3(90, 0, 0);
		tranCtrl.lineBegin = new Vector3(0, 0.58f, 0);
		tranCtrl.lineEnd = new Vector3(0, 0.03f, 0);
		tranCtrl.isCheckMinMax = false;
		Lab3D.tranCtrls.Add(tranCtrl);

		// Registering first and then refreshing the anchors gives the link points valid positions
		// before the first Update.
		Lab3D.labObjs.Add(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	// Use this for initialization
	void Start()
	{
		// Rotation is reset to identity before Rotate so the saved angles are set outright and not
		// added to the current rotation.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		// Start only toggles gmeCubeTieJia together with its part; the ring cubes stay as they
		// are.
		if (labObj.intDates[0] == 1)
		{
			gmeShapeTieJia.SetActive(true);
			gmeCubeTieJia.SetActive(true);
		}
		else {
			gmeShapeTieJia.SetActive(false);
			gmeCubeTieJia.SetActive(false);
		}

		if (labObj.intDates[1] == 1)
		{
			gmeShapeTieQuanSmall.SetActive(true);
		}
		else {
			gmeShapeTieQuanSmall.SetActive(false);
		}

		if (labObj.intDates[2] == 1)
		{
			gmeShapeTieQuanBig.SetActive(true);
		}
		else {
			gmeShapeTieQuanBig.SetActive(false);
		}

		gmeShapeTieJia.transform.localPosition = labObj.vector3Dates[0];
		gmeShapeTieQuanSmall.transform.localPosition = labObj.vector3Dates[1];
		gmeShapeTieQuanBig.transform.localPosition = labObj.vector3Dates[2];

		// Awake sets isRigidbody to false, so this runs only if the record says otherwise by the
		// time Start runs.
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		// Clamps to the limits, then refreshes the anchors so they match the clamped pose.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	void LateUpdate()
	{
		// The first branch covers the stand while it is dragged (Touched layer with the mouse
		// down). In both branches a LinkByLead partner pins Z: limitPZType becomes 1 and the
		// minimum Z becomes the partner's Z. The undragged branch also needs at least one entry in
		// Lab3D.Players. With no partner, the limits set in Awake come back.
		if (gameObject.layer == LayerMask.NameToLayer("Touched") && Lab3D.mouseState == MouseState.DOWN)
		{
			Lab3D.LinkedTo leadLinked = Lab3D.FindLinkedToByType(labObj, "LinkByLead");
			if (leadLinked != null)
			{
				labObj.limitPZType = 1;
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f,
					Lab3D.labScene.desktopMin.y + 0,
					Lab3D.FindLabObjectByGuid(leadLinked.guid).gmeObj.transform.position.z);
				gameObject.transform.position = new Vector3(gameObject.transform.position.x,
					gameObject.transform.position.y,
					Lab3D.FindLabObjectByGuid(leadLinked.guid).gmeObj.transform.position.z);
			}
			else {
				labObj.limitPZType = 2;
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f,
					Lab3D.labScene.desktopMin.y + 0,
					Lab3D.labScene.desktopMin.z + 0.055f);
			}
			// Velocity is zeroed in both branches. Gravity is off while dragging and goes back to
			// isUseGravity afterwards.
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
				Debug.LogError("_TieJiaTaiV_S");
			}
		}
		else {
			Lab3D.LinkedTo leadLinked = Lab3D.FindLinkedToByType(labObj, "LinkByLead");
			if (leadLinked != null && Lab3D.Players.Count > 0)
			{
				labObj.limitPZType = 1;
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f,
					Lab3D.labScene.desktopMin.y + 0,
					Lab3D.FindLabObjectByGuid(leadLinked.guid).gmeObj.transform.position.z);
				gameObject.transform.position = new Vector3(gameObject.transform.position.x,
					gameObject.transform.position.y,
					Lab3D.FindLabObjectByGuid(leadLinked.guid).gmeObj.transform.position.z);
			}
			else {
				labObj.limitPZType = 2;
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.058f,
					Lab3D.labScene.desktopMin.y + 0,
					Lab3D.labScene.desktopMin.z + 0.055f);
			}
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
				Debug.LogError("_TieJiaTaiV_S");
			}
		}

		// Each cube sits at the root's X, its part's world Y and the root's Z plus 0.0844; for
		// example, a root at z 0.2 puts the cubes at z 0.2844.
		gmeCubeTieJia.transform.position = new Vector3(gameObject.transform.position.x,
			gmeShapeTieJia.transform.position.y, gameObject.transform.position.z + 0.0844f);
		gmeCubeS.transform.position = new Vector3(gameObject.transform.position.x,
			gmeShapeTieQuanSmall.transform.position.y, gameObject.transform.position.z + 0.0844f);
		gmeCubeB.transform.position = new Vector3(gameObject.transform.position.x,
			gmeShapeTieQuanBig.transform.position.y, gameObject.transform.position.z + 0.0844f);

		// Writing the active state back keeps intDates in step with the parts, since Update turns
		// parts on and off from these flags.
		if (gmeShapeTieJia.activeSelf)
		{
			labObj.intDates[0] = 1;
		}
		else {
			labObj.intDates[0] = 0;
		}
		if (gmeShapeTieQuanSmall.activeSelf)
		{
			labObj.intDates[1] = 1;
		}
		else {
			labObj.intDates[1] = 0;
		}
		if (gmeShapeTieQuanBig.activeSelf)
		{
			labObj.intDates[2] = 1;
		}
		else {
			labObj.intDates[2] = 0;
		}
		// Saves the offsets after any drag along the control lines so Start can restore them.
		labObj.vector3Dates[0] = gmeShapeTieJia.transform.localPosition;
		labObj.vector3Dates[1] = gmeShapeTieQuanSmall.transform.localPosition;
		labObj.vector3Dates[2] = gmeShapeTieQuanBig.transform.localPosition;
	}

	// Update is called once per frame
	void Update()
	{
		// Nothing runs while Lab3D is loading.
		if (Lab3D.isLoading)
		{
			return;
		}
		// Every control for this root gets the same rotate, chosen by whether a LinkByLead link
		// exists.
		if (Lab3D.FindLinkedToByType(labObj, "LinkByLead") != null)
		{
			foreach (Lab3D.TranslateControl tranCtrl in Lab3D.tranCtrls)
			{
				if (tranCtrl.gameObject == gameObject)
				{
					tranCtrl.rotate = new Vector3(90, 0, 0);
				}
			}
		}
		else {
			foreach (Lab3D.TranslateControl tranCtrl in Lab3D.tranCtrls)
			{
				if (tranCtrl.gameObject == gameObject)
				{
					tranCtrl.rotate = new Vector3(0, 0, 0);
				}
			}
		}

		// A part is switched only when its flag and active state differ. A switch refreshes player
		// controls, enables or disables the matching link point, clears all links and recomputes
		// them for every lab object. A hidden part's scale is set to 0.0001 every frame, and
		// showing it sets the scale back to 1.
		if (labObj.intDates[0] == 1)
		{
			if (!gmeShapeTieJia.activeSelf)
			{
				gmeShapeTieJia.SetActive(true);
				gmeShapeTieJia.transform.localScale = new Vector3(1, 1, 1);
				Lab3D.UpdatePlayerAndPlayerControl();
				Lab3D.FindLinkByPropertyBylinkNameSW(labObj, "TieJiaLinkByCenter").isEnable = true;
				Lab3D.RemoveAllLinkeds();
				foreach (var labObject in Lab3D.labObjs)
				{
					Lab3D.UpdateLinkTos(labObject);
				}
			}
		}
		else {
			gmeShapeTieJia.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
			if (gmeShapeTieJia.activeSelf)
			{
				gmeShapeTieJia.SetActive(false);
				Lab3D.UpdatePlayerAndPlayerControl();
				Lab3D.FindLinkByPropertyBylinkNameSW(labObj, "TieJiaLinkByCenter").isEnable = false;
				Lab3D.RemoveAllLinkeds();
				foreach (var labObject in Lab3D.labObjs)
				{
					Lab3D.UpdateLinkTos(labObject);
				}
			}
		}

		// Same switching for the small ring and its LinkByQuanSmall point.
		if (labObj.intDates[1] == 1)
		{
			if (!gmeShapeTieQuanSmall.activeSelf)
			{
				gmeShapeTieQuanSmall.SetActive(true);
				gmeShapeTieQuanSmall.transform.localScale = new Vector3(1, 1, 1);
				Lab3D.UpdatePlayerAndPlayerControl();
				Lab3D.FindLinkByPropertyBylinkNameSW(labObj, "LinkByQuanSmall").isEnable = true;
				Lab3D.RemoveAllLinkeds();
				foreach (var labObject in Lab3D.labObjs)
				{
					Lab3D.UpdateLinkTos(labObject);
				}
			}
		}
		else {
			gmeShapeTieQuanSmall.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
			if (gmeShapeTieQuanSmall.activeSelf)
			{
				gmeShapeTieQuanSmall.SetActive(false);
				Lab3D.UpdatePlayerAndPlayerControl();
				Lab3D.FindLinkByPropertyBylinkNameSW(labObj, "LinkByQuanSmall").isEnable = false;
				Lab3D.RemoveAllLinkeds();
				foreach (var labObject in Lab3D.labObjs)
				{
					Lab3D.UpdateLinkTos(labObject);
				}
			}
		}

		// Same switching for the big ring and its LinkByQuanBig point.
		if (labObj.intDates[2] == 1)
		{
			if (!gmeShapeTieQuanBig.activeSelf)
			{
				gmeShapeTieQuanBig.SetActive(true);
				gmeShapeTieQuanBig.transform.localScale = new Vector3(1, 1, 1);
				Lab3D.UpdatePlayerAndPlayerControl();
				Lab3D.FindLinkByPropertyBylinkNameSW(labObj, "LinkByQuanBig").isEnable = true;
				Lab3D.RemoveAllLinkeds();
				foreach (var labObject in Lab3D.labObjs)
				{
					Lab3D.UpdateLinkTos(labObject);
				}
			}
		}
		else {
			gmeShapeTieQuanBig.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
			if (gmeShapeTieQuanBig.activeSelf)
			{
				gmeShapeTieQuanBig.SetActive(false);
				Lab3D.UpdatePlayerAndPlayerControl();
				Lab3D.FindLinkByPropertyBylinkNameSW(labObj, "LinkByQuanBig").isEnable = false;
				Lab3D.RemoveAllLinkeds();
				foreach (var labObject in Lab3D.labObjs)
				{
					Lab3D.UpdateLinkTos(labObject);
				}
			}
		}

		// Only LinkByStay attachments whose record is found by guid count. The name prefix picks
		// gmeJiaZi's X scale, and unlisted prefixes leave the scale as it was. With several such
		// objects, the last one processed wins.
		foreach (var linkBy in labObj.linkedBys)
		{
			if (linkBy.linkType != "LinkByStay")
			{
				continue;
			}
			LabObject lObj = Lab3D.FindLabObjectByGuid(linkBy.linkByGuid);
			if (lObj == null)
			{
				continue;
			}
			string lObjName = lObj.name;
			if (lObjName.StartsWith("_Equip03_"))
			{
				gmeJiaZi.transform.localScale = new Vector3(0.65f, 1, 1);
			}
			else if (lObjName.StartsWith("_Equip02_"))
			{
				gmeJiaZi.transform.localScale = new Vector3(0.75f, 1, 1);
			}
			else if (lObjName.StartsWith("_Equip01_"))
			{
				gmeJiaZi.transform.localScale = new Vector3(0.95f, 1, 1);
			}
			else if (lObjName.StartsWith("_Equip04_"))
			{
				gmeJiaZi.transform.localScale = new Vector3(0.65f, 1, 1);
			}
			else if (lObjName.StartsWith("_Equip05_"))
			{
				gmeJiaZi.transform.localScale = new Vector3(0.85f, 1, 1);
			}
			else if (lObjName.StartsWith("_Equip06_"))
			{
				gmeJiaZi.transform.localScale = new Vector3(1.08f, 1, 1);
			}
			else if (lObjName.StartsWith("_Equip08_"))
			{
				gmeJiaZi.transform.localScale = new Vector3(1.2f, 1, 1);
			}
			else if (lObjName.StartsWith("_Equip09_"))
			{
				gmeJiaZi.transform.localScale = new Vector3(0.95f, 1, 1);
			}
			else if (lObjName.StartsWith("_Equip07_"))
			{
				gmeJiaZi.transform.localScale = new Vector3(0.95f, 1, 1);
			}

			// Rotation is reset before each Rotate so the angles do not build up over frames.
			// _Equip10_ supplies its own angle from its intDates[0]; for example, 30 gives 30
			// degrees about Z.
			if (lObjName.StartsWith("_Equip10_"))
			{
				gmeJiaZi.transform.rotation = Quaternion.identity;
				gmeJiaZi.transform.Rotate(0, 0, lObj.intDates[0]);
			}
			else if (lObjName.StartsWith("_Equip08_") || lObjName.StartsWith("_Equip09_"))
			{
				gmeJiaZi.transform.rotation = Quaternion.identity;
				gmeJiaZi.transform.Rotate(0, 0, 90);
			}
			else if (lObjName.StartsWith("_Equip11_"))
			{
				gmeJiaZi.transform.rotation = Quaternion.identity;
				gmeJiaZi.transform.Rotate(0, 0, 75);
			}
			else {
				gmeJiaZi.transform.rotation = Quaternion.identity;
				gmeJiaZi.transform.Rotate(0, 0, 0);
			}
		}

		// Order matters. Anchors are refreshed so links can be found, then links are recomputed,
		// the stand follows them and is clamped, and the anchors are refreshed again to match the
		// final pose.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		// Shadows are on for the part's direct child renderers while the part is on the Touched
		// layer or the global flag is set, and off otherwise.
		if (gmeShapeTieJia.layer == LayerMask.NameToLayer("Touched") || Lab3D.isAlwaysShowShadow)
			foreach (Transform childTransform in gmeShapeTieJia.transform)
			{
				MeshRenderer meshRendererC =
					childTransform.gameObject.GetComponent<MeshRenderer>();
				if (meshRendererC != null)
				{
					meshRendererC.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
				}
			}
		else
			foreach (Transform childTransform in gmeShapeTieJia.transform)
			{
				MeshRenderer meshRendererC =
					childTransform.gameObject.GetComponent<MeshRenderer>();
				if (meshRendererC != null)
				{
					meshRendererC.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
				}
			}

		// Same shadow rule for the small ring's direct children.
		if (gmeShapeTieQuanSmall.layer == LayerMask.NameToLayer("Touched") || Lab3D.isAlwaysShowShadow)
		{
			foreach (Transform childTransform in gmeShapeTieQuanSmall.transform)
			{
				MeshRenderer meshRendererC =
					childTransform.gameObject.GetComponent<MeshRenderer>();
				if (meshRendererC != null)
				{
					meshRendererC.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
				}
			}
		}
		else {
			foreach (Transform childTransform in gmeShapeTieQuanSmall.transform)
			{
				MeshRenderer meshRendererC =
					childTransform.gameObject.GetComponent<MeshRenderer>();
				if (meshRendererC != null)
				{
					meshRendererC.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
				}
			}
		}

		// Same shadow rule for the big ring's direct children.
		if (gmeShapeTieQuanBig.layer == LayerMask.NameToLayer("Touched") || Lab3D.isAlwaysShowShadow)
		{
			foreach (Transform childTransform in gmeShapeTieQuanBig.transform)
			{
				MeshRenderer meshRendererC =
					childTransform.gameObject.GetComponent<MeshRenderer>();
				if (meshRendererC != null)
				{
					meshRendererC.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
				}
			}
		}
		else {
			foreach (Transform childTransform in gmeShapeTieQuanBig.transform)
			{
				MeshRenderer meshRendererC =
					childTransform.gameObject.GetComponent<MeshRenderer>();
				if (meshRendererC != null)
				{
					meshRendererC.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
				}
			}
		}
	}
	/// <summary>
	/// The loop with index checks comes down to four assignments by fixed index. It needs the four
	/// entries to be in the order Awake added them.
	/// </summary>
	public void UpdateLinkByPropertys()
	{
		for (int i = 0; i < 4; i++)
		{
			if (i == 0)
			{
				labObj.linkByPropertys[0].position = linkByCenter.transform.position;
			}

			if (i == 1)
			{
				labObj.linkByPropertys[1].position = linkByTieJiaTaiQuanS.transform.position;
			}
			if (i == 2)
			{
				labObj.linkByPropertys[2].position = linkByTieJiaTaiQuanB.transform.position;
			}
			if (i == 3)
			{
				labObj.linkByPropertys[3].position = tieJiaLinkByCenter.transform.position;
			}
		}
	}

	/// <summary>
	/// Every link-to point is placed at the stand's root position.
	/// </summary>
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}
	/// <summary>
	/// Does nothing while the stand is being dragged. Each link that is not LinkByLead snaps the
	/// root to that anchor plus relativePosition, so a later link overwrites an earlier one.
	/// </summary>
	public void UpdateTransFormForLink()
	{
		if (gameObject.layer == LayerMask.NameToLayer("Touched") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linked in labObj.linkedTos)
		{
			if (linked.linkType != "LinkByLead")
			{
				labObj.gmeObj.transform.position = linked.linkByProperty.position + linked.relativePosition;
				continue;
			}
			// Unless the stand is on the Touched layer, a LinkByLead link moves it only when it is
			// the stand's only link. Then only Z is copied from the partner.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("Touched") && labObj.linkedTos.Count != 1)
			{
				continue;
			}
			LabObject linkedObj = Lab3D.FindLabObjectByGuid(linked.guid);
			if (linkedObj == null)
			{
				continue;
			}
			GameObject tempGmeObj = linkedObj.gmeObj;
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
				labObj.gmeObj.transform.position.y,
				tempGmeObj.transform.position.z);
		}
	}
}
