/*
 * Sets up and drives one container object in a Lab3D scene. Awake reads the GameObject's name
 * prefix to pick a capacity and per-size settings, renames the object with a running number, and
 * registers a LabObjectChem in Lab3D.labObjs with movement limits, link points and a ten-entry
 * menu. Start fills labObj.labRongQi with profile, volume and pouring tables scaled from the
 * body's local scale, stops the particle systems, restores the starting transform and runs Update
 * once. Each Update works out the sealed state, menu states, forced tilt and shaking, draws the
 * contents and effects, and re-syncs link positions around Lab3D's position and velocity clamps.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

public partial class _ShiGuan_052 : MonoBehaviour
{
    /// <summary>
    /// Its local scale, divided by reference sizes in Awake, gives initMeshScaleX/Y; Update sets
    /// its Renderer's shadow mode every frame.
    /// </summary>
    private GameObject gmeBody;
    /// <summary>
    /// Its world position is copied into link-to entries 0, 1 and 3 each frame, and its local
    /// offset is subtracted when snapping to most link types.
    /// </summary>
    private GameObject linkToCenter;
    /// <summary>
    /// Becomes link-by entry 0's position; Update marks the container sealed when a matching linked
    /// object sits within 0.001 units of it.
    /// </summary>
    private GameObject linkByCenterShiGuanKou;
    /// <summary>
    /// Becomes link-by entry 1's position; UpdateLinkByPropertys null-checks only
    /// linkByCenterShiGuanKou before using this one.
    /// </summary>
    private GameObject linkByCenterShiGuanDi;
    /// <summary>
    /// Temporary parent loaded from Resources when a shake starts and destroyed once
    /// rongQi.lifeTimeZD seconds have passed.
    /// </summary>
    private GameObject gmeShake;
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// gmeBody's local x scale over 0.024; every radius in the LabRongQi tables is multiplied by
    /// it, so a body at the reference scale gives 1.
    /// </summary>
    private float initMeshScaleX;
    /// <summary>
    /// gmeBody's local y scale over 0.02146; every height in the LabRongQi tables is multiplied by
    /// it.
    /// </summary>
    private float initMeshScaleY;
    /// <summary>
    /// fml over 98.125, so volumes written for the largest size shrink in proportion; fml 21.2
    /// gives about 0.216.
    /// </summary>
    private float initmlScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten children found by one prefix plus the suffixes 0 to 9, handed by ref to DrawAll.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Public and assigned outside this script; stopped in Start and while sealed, otherwise handed
    /// to DrawZhengQi.
    /// </summary>
    public ParticleSystem psParticleSteam;
    private GameObject gmePSChenDianTypeA;
    private GameObject gmePSChenDianTypeB;
    private LabObjectChem labObj;
    /// <summary>
    /// Size key chosen from the name prefix; it selects prefab name, type and link-to range, and
    /// its first two characters are parsed as a number to place the shake parent.
    /// </summary>
    private string mlType;
    /// <summary>
    /// Capacity per size, from 6.28 to 98.125; only read through initmlScale.
    /// </summary>
    private float fml;
    /// <summary>
    /// Margin taken off the desktop bounds on x and z; stays 0 when mlType matches no size.
    /// </summary>
    private float halfR;
    private float startTimeZD;
    /// <summary>
    /// True from creating gmeShake until it is destroyed, so a shake is not restarted while
    /// rongQi.isZhenDang stays set.
    /// </summary>
    private bool isShaking;
    /// <summary>
    /// Saved with backupeulerAngles when a shake starts and written back when it ends.
    /// </summary>
    private Vector3 backupPosition;
    private Vector3 backupeulerAngles;
    /// <summary>
    /// The running number put into this object's name; Start appends it to the shown name.
    /// </summary>
    private int intNum = 0;

	// Awake is called when the script instance is being loaded.
	private void Awake()
	{
		// Every child is found by name prefix, and later code dereferences most of these without
		// null checks, so each child must exist under this object.
		gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, EncryptedStrings.Get(51312));
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, EncryptedStrings.Get(32798));
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, EncryptedStrings.Get(32838));
		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, EncryptedStrings.Get(32878));
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, EncryptedStrings.Get(32924));
		linkToCenter = Lab3D.GetChildGameObjectStartsWith(base.gameObject, EncryptedStrings.Get(23376));
		linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(base.gameObject, EncryptedStrings.Get(51340));
		linkByCenterShiGuanDi = Lab3D.GetChildGameObjectStartsWith(base.gameObject, EncryptedStrings.Get(103922));

		// Each branch sets mlType and fml and renames the object with Lab3D.ObjNameNO,
		// post-incremented, so later instances get higher numbers. If no prefix matches, the name
		// is kept and mlType stays null and fml 0.
		if (base.gameObject.name.StartsWith(EncryptedStrings.Get(51388)))
		{
			mlType = EncryptedStrings.Get(51418);
			fml = 6.28f;
			base.gameObject.name = EncryptedStrings.Get(51432) + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith(EncryptedStrings.Get(51462)))
		{
			mlType = EncryptedStrings.Get(51492);
			fml = 10.85f;
			base.gameObject.name = EncryptedStrings.Get(51506) + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith(EncryptedStrings.Get(51536)))
		{
			mlType = EncryptedStrings.Get(51568);
			fml = 21.2f;
			base.gameObject.name = EncryptedStrings.Get(51584) + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith(EncryptedStrings.Get(51616)))
		{
			mlType = EncryptedStrings.Get(51648);
			fml = 36.6f;
			base.gameObject.name = EncryptedStrings.Get(51664) + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith(EncryptedStrings.Get(51696)))
		{
			mlType = EncryptedStrings.Get(51728);
			fml = 50.24f;
			base.gameObject.name = EncryptedStrings.Get(51744) + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith(EncryptedStrings.Get(51776)))
		{
			mlType = EncryptedStrings.Get(51808);
			fml = 98.125f;
			base.gameObject.name = EncryptedStrings.Get(51824) + Lab3D.ObjNameNO++;
		}

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, EncryptedStrings.Get(32998));
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, EncryptedStrings.Get(33022));
		// Example: a body scaled 0.048 on x and 0.04292 on y gives initMeshScaleX 2 and
		// initMeshScaleY 2.
		initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
		initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
		// Example: fml 50.24 gives 0.512; 98.125 gives 1.
		initmlScale = fml / 98.125f;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, EncryptedStrings.Get(33040));
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(base.gameObject, EncryptedStrings.Get(33062));
		gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(base.gameObject, EncryptedStrings.Get(33094) + i);
		}

		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		// ObjNameNO was incremented after naming, so subtracting one recovers the number in the
		// name; if no branch ran it is just the current counter minus one.
		intNum = Lab3D.ObjNameNO - 1;
		labObj.parentName = "";
		// Back-reference so the container can reach its owning object.
		labObj.chemContainer.labObj = labObj;

		// Second pass over the same size keys, setting per-size prefab and type names; halfR is
		// 0.03 for every size. An unmatched key logs an error and leaves halfR at 0.
		string sizeType = mlType;
		if (sizeType == EncryptedStrings.Get(51418))
		{
			labObj.prefabName = EncryptedStrings.Get(51856);
			labObj.type = EncryptedStrings.Get(51936);
			halfR = 0.03f;
		}
		else if (sizeType == EncryptedStrings.Get(51492))
		{
			labObj.prefabName = EncryptedStrings.Get(51964);
			labObj.type = EncryptedStrings.Get(52044);
			halfR = 0.03f;
		}
		else if (sizeType == EncryptedStrings.Get(51568))
		{
			labObj.prefabName = EncryptedStrings.Get(52072);
			labObj.type = EncryptedStrings.Get(52154);
			halfR = 0.03f;
		}
		else if (sizeType == EncryptedStrings.Get(51648))
		{
			labObj.prefabName = EncryptedStrings.Get(52184);
			labObj.type = EncryptedStrings.Get(21790);
			halfR = 0.03f;
		}
		else if (sizeType == EncryptedStrings.Get(51728))
		{
			labObj.prefabName = EncryptedStrings.Get(52266);
			labObj.type = EncryptedStrings.Get(21760);
			halfR = 0.03f;
		}
		else if (sizeType == EncryptedStrings.Get(51808))
		{
			labObj.prefabName = EncryptedStrings.Get(52348);
			labObj.type = EncryptedStrings.Get(21730);
			halfR = 0.03f;
		}
		else
		{
			Debug.LogError(EncryptedStrings.Get(52430));
		}

		// This snapshot is what Start restores the transform from.
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		// A Rigidbody with gravity off and not kinematic; Update re-applies these flags each frame
		// unless the object is being dragged.
		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;

		// Mass falls back to 1 when the object has no Rigidbody.
		Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
		if (body != null)
		{
			labObj.mass = body.mass;
		}
		else
		{
			labObj.mass = 1f;
		}

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The position box is the desktop box shrunk by halfR on x and z, with y bounds unchanged;
		// a desktopMin.x of -1 gives a minimum x of -0.97.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		// These limit codes and zero minimums are read by Lab3D.FixPosition and Lab3D.FixVelocity,
		// which Start and Update call.
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;
		labObj.limitAVXType = 1;
		labObj.limitAVYType = 1;
		labObj.limitAVZType = 1;
		labObj.limitMinAngleVelocity = Vector3.zero;

		// Link-by entry 0 takes the name prefix of linkByCenterShiGuanKou and is moved there each
		// frame; it accepts one link inside ±0.02 on x and z and -0.05 to 0.03 on y.
		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = EncryptedStrings.Get(21706);
		linkByProperty.linkNameSW = EncryptedStrings.Get(51340);
		linkByProperty.maxLinkCount = 1;
		linkByProperty.rangeMin.x = -0.02f;
		linkByProperty.rangeMax.x = 0.02f;
		linkByProperty.rangeMin.y = -0.05f;
		linkByProperty.rangeMax.y = 0.03f;
		linkByProperty.rangeMin.z = -0.02f;
		linkByProperty.rangeMax.z = 0.02f;
		labObj.linkByPropertys.Add(linkByProperty);

		// Link-by entry 1 sits at linkByCenterShiGuanDi with a tighter ±0.003 window on x and z;
		// UpdateLinkByPropertys writes entries by index, so this add order must stay.
		linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = EncryptedStrings.Get(103968);
		linkByProperty.linkNameSW = EncryptedStrings.Get(103922);
		linkByProperty.maxLinkCount = 1;
		linkByProperty.rangeMin.x = -0.003f;
		linkByProperty.rangeMax.x = 0.003f;
		linkByProperty.rangeMin.y = -0.05f;
		linkByProperty.rangeMax.y = 0.03f;
		linkByProperty.rangeMin.z = -0.003f;
		linkByProperty.rangeMax.z = 0.003f;
		labObj.linkByPropertys.Add(linkByProperty);

		// Link-to entries are written and disabled by index in UpdateLinkToPropertys and Update,
		// so their order must stay; SetLinkToRange gives the y window for this size.
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = EncryptedStrings.Get(22278);
		linkToProperty.linkNameSW = EncryptedStrings.Get(23376);
		linkToProperty.position = base.gameObject.transform.position;
		linkToProperty.yRevType = 2;
		SetLinkToRange(linkToProperty);
		linkToProperty.ryRevType = 1;
		linkToProperty.ry = 0f;
		linkToProperty.isCheckByColliderTrigger = true;
		labObj.linkToPropertys.Add(linkToProperty);

		// Same setup as the previous entry, with a different link type.
		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = EncryptedStrings.Get(22902);
		linkToProperty.linkNameSW = EncryptedStrings.Get(23376);
		linkToProperty.position = base.gameObject.transform.position;
		linkToProperty.yRevType = 2;
		SetLinkToRange(linkToProperty);
		linkToProperty.ryRevType = 1;
		linkToProperty.ry = 0f;
		linkToProperty.isCheckByColliderTrigger = true;
		labObj.linkToPropertys.Add(linkToProperty);

		// Anchored at the object's own position rather than linkToCenter, with a zero rangeMin and
		// no trigger check.
		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = EncryptedStrings.Get(32362);
		linkToProperty.linkNameSW = EncryptedStrings.Get(22992);
		linkToProperty.position = base.gameObject.transform.position;
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin = new Vector3(0f, 0f, 0f);
		linkToProperty.isCheckByColliderTrigger = false;
		labObj.linkToPropertys.Add(linkToProperty);

		Lab3D.AddTCBoxA(labObj, EncryptedStrings.Get(23376));
		// intDates[0] is the target tilt in degrees; Update forces rotation only for 0, -45 and
		// -95, and turns off link-to entry 0 for anything but 0 or 180.
		labObj.intDates.Add(0);
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		// Menu anchor is 30 units scaled by initMeshScaleX on both x and y.
		labObj.labMenu.menuPosition = new Vector3(30f * initMeshScaleX, 30f * initMeshScaleX, 0f);
		// Update recomputes entries 0, 1 and 2 between 1 and 0 only while they are not -1; entries
		// 3 and 4 start at 1 and are not changed here. Entries 2 and 3 share one label key.
		labObj.labMenu.iCount = 10;
		labObj.labMenu.strMenu = new string[10];
		labObj.labMenu.iMenuState = new int[10];
		labObj.labMenu.strMenu[0] = EncryptedStrings.Get(33238);
		labObj.labMenu.iMenuState[0] = -1;
		labObj.labMenu.strMenu[1] = EncryptedStrings.Get(33346);
		labObj.labMenu.iMenuState[1] = -1;
		labObj.labMenu.strMenu[2] = EncryptedStrings.Get(33666);
		labObj.labMenu.iMenuState[2] = -1;
		labObj.labMenu.strMenu[3] = EncryptedStrings.Get(33666);
		labObj.labMenu.iMenuState[3] = 1;
		labObj.labMenu.strMenu[4] = EncryptedStrings.Get(33560);
		labObj.labMenu.iMenuState[4] = 1;
		labObj.labMenu.strMenu[5] = EncryptedStrings.Get(52520);
		labObj.labMenu.iMenuState[5] = -1;
		labObj.labMenu.strMenu[6] = EncryptedStrings.Get(52636);
		labObj.labMenu.iMenuState[6] = -1;
		labObj.labMenu.strMenu[7] = EncryptedStrings.Get(52754);
		labObj.labMenu.iMenuState[7] = -1;
		labObj.labMenu.strMenu[8] = EncryptedStrings.Get(22446);
		labObj.labMenu.iMenuState[8] = -1;
		labObj.labMenu.strMenu[9] = EncryptedStrings.Get(20510);
		labObj.labMenu.iMenuState[9] = -1;
		labObj.settingDialogName = EncryptedStrings.Get(33774);
		// Registration makes the object findable by Lab3D lookups such as FindLabObjectByGuid.
		Lab3D.labObjs.Add(labObj);
	}

	/// <summary>
	/// Sets a link-to entry's vertical half-window by size, from 0.04 for the first size key to 0.1
	/// for the last, in both range pairs; an unknown mlType returns with the ranges unchanged.
	/// </summary>
	private void SetLinkToRange(Lab3D.LinkToProperty linkToProperty)
	{
		float range;
		if (mlType == EncryptedStrings.Get(51418))
		{
			range = 0.04f;
		}
		else if (mlType == EncryptedStrings.Get(51492))
		{
			range = 0.048f;
		}
		else if (mlType == EncryptedStrings.Get(51568))
		{
			range = 0.06f;
		}
		else if (mlType == EncryptedStrings.Get(51648))
		{
			range = 0.072f;
		}
		else if (mlType == EncryptedStrings.Get(51728))
		{
			range = 0.08f;
		}
		else if (mlType == EncryptedStrings.Get(51808))
		{
			range = 0.1f;
		}
		else
		{
			return;
		}
		linkToProperty.rangeMin.y = -range;
		linkToProperty.rangeMax.y = range;
		linkToProperty._rangeMin.y = -range;
		linkToProperty._rangeMax.y = range;
	}

	// Start is called before the first frame update
	private void Start()
	{
		LabRongQi rongQi = labObj.labRongQi;

		// Shown name is a language-table entry followed by intNum.
		labObj.showName = Lab3D.languagesDic[EncryptedStrings.Get(52872)] + intNum;
		psParticleSteam.Stop();

		// HRStep rows are height (scaled by initMeshScaleY) and radius (scaled by initMeshScaleX),
		// rising from 0.002 to 0.1991 while the radius widens to 0.0113 and holds; at scale 1 row
		// 4 is 0.006 high with radius 0.00935. CreatInitMesh runs only after the table is full.
		rongQi.HRCount = 10;
		rongQi.degStep = 3f;
		rongQi.HRStep = new float[rongQi.HRCount, 2];
		rongQi.HRStep[0, 0] = 0.002f * initMeshScaleY;
		rongQi.HRStep[0, 1] = 0.0031f * initMeshScaleX;
		rongQi.HRStep[1, 0] = 0.003f * initMeshScaleY;
		rongQi.HRStep[1, 1] = 0.0062f * initMeshScaleX;
		rongQi.HRStep[2, 0] = 0.004f * initMeshScaleY;
		rongQi.HRStep[2, 1] = 0.0075f * initMeshScaleX;
		rongQi.HRStep[3, 0] = 0.005f * initMeshScaleY;
		rongQi.HRStep[3, 1] = 0.0085f * initMeshScaleX;
		rongQi.HRStep[4, 0] = 0.006f * initMeshScaleY;
		rongQi.HRStep[4, 1] = 0.00935f * initMeshScaleX;
		rongQi.HRStep[5, 0] = 0.007f * initMeshScaleY;
		rongQi.HRStep[5, 1] = 0.01f * initMeshScaleX;
		rongQi.HRStep[6, 0] = 0.008f * initMeshScaleY;
		rongQi.HRStep[6, 1] = 0.0106f * initMeshScaleX;
		rongQi.HRStep[7, 0] = 0.009f * initMeshScaleY;
		rongQi.HRStep[7, 1] = 0.0111f * initMeshScaleX;
		rongQi.HRStep[8, 0] = 0.01f * initMeshScaleY;
		rongQi.HRStep[8, 1] = 0.0113f * initMeshScaleX;
		rongQi.HRStep[9, 0] = 0.1991f * initMeshScaleY;
		rongQi.HRStep[9, 1] = 0.0113f * initMeshScaleX;
		rongQi.CreatInitMesh(true, true, true);

		// Maps height to volume: 0 at 0.001 and 98 times initmlScale at 0.198 scaled; fml 21.2
		// gives a top volume of about 21.17.
		rongQi.HVCount = 2;
		rongQi.HVStep = new float[rongQi.HVCount, 2];
		rongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
		rongQi.HVStep[0, 1] = 0f;
		rongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
		rongQi.HVStep[1, 1] = 98f * initmlScale;

		// Rows are angle, volume scaled by initmlScale, and a zero third column; the angle falls
		// from 90 to 30 as volume rises to 98 scaled.
		rongQi.QDCount = 6;
		rongQi.QDStep = new float[rongQi.QDCount, 3];
		rongQi.QDStep[0, 0] = 90f;
		rongQi.QDStep[0, 1] = 0f;
		rongQi.QDStep[0, 2] = 0f;
		rongQi.QDStep[1, 0] = 85f;
		rongQi.QDStep[1, 1] = 30f * initmlScale;
		rongQi.QDStep[1, 2] = 0f;
		rongQi.QDStep[2, 0] = 80f;
		rongQi.QDStep[2, 1] = 60f * initmlScale;
		rongQi.QDStep[2, 2] = 0f;
		rongQi.QDStep[3, 0] = 75f;
		rongQi.QDStep[3, 1] = 80f * initmlScale;
		rongQi.QDStep[3, 2] = 0f;
		rongQi.QDStep[4, 0] = 70f;
		rongQi.QDStep[4, 1] = 90f * initmlScale;
		rongQi.QDStep[4, 2] = 0f;
		rongQi.QDStep[5, 0] = 30f;
		rongQi.QDStep[5, 1] = 98f * initmlScale;
		rongQi.QDStep[5, 2] = 0f;

		// Symmetric table: offsets of ±0.0115 scaled at -95.1 and 95.1 degrees with opposite
		// signs, and zero at 0.
		rongQi.QDSolidCount = 3;
		rongQi.QDSolidStep = new float[rongQi.QDSolidCount, 2];
		rongQi.QDSolidStep[0, 0] = -95.1f;
		rongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
		rongQi.QDSolidStep[1, 0] = 0f;
		rongQi.QDSolidStep[1, 1] = 0f;
		rongQi.QDSolidStep[2, 0] = 95.1f;
		rongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

		// Update uses half of this point's y as the pivot height when forcing a tilt.
		rongQi.qingDaoPoint = (Vector3)new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
		rongQi.yBottomQD = 0.002f * initMeshScaleY;
		rongQi.maxHeightQD = 0.25f * initMeshScaleX;
		rongQi.SQXb2 = 0.2f;
		rongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScaleY, 0f);
		rongQi.daoGuanAxisMax = new Vector3(0f, 0.1988f * initMeshScaleY, 0f);
		rongQi.daoGuanAxisR = 0.009f * initMeshScaleX;
		// Needs HVStep filled first: the top volume times 1e-6, so 98 at the largest size gives
		// 9.8e-5; initGasDX then runs with that maximum.
		labObj.chemContainer.fMaxV = rongQi.HVStep[rongQi.HVCount - 1, 1] * 1e-06f;
		LabRongQi.initGasDX(labObj.chemContainer);

		rongQi.psSolidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
		rongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
		rongQi.psChenDianTypeAPosition = new Vector3(0f, 0.01f, 0f);
		rongQi.psChenDianTypeBPosition = new Vector3(0f, 0.01f, 0f);

		// Each particle system comes from its child, has its emission and shape modules cached,
		// and starts stopped; GetComponent results are used without null checks.
		rongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
		rongQi.emSolidQiPao = rongQi.psSolidQiPao.emission;
		rongQi.shapeSolidQiPao = rongQi.psSolidQiPao.shape;
		rongQi.psSolidQiPao.Stop();

		rongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
		rongQi.emLiquidQiPao = rongQi.psLiquidQiPao.emission;
		rongQi.shapeLiquidQiPao = rongQi.psLiquidQiPao.shape;
		rongQi.psLiquidQiPao.Stop();

		rongQi.psChenDianTypeA = gmePSChenDianTypeA.GetComponent<ParticleSystem>();
		rongQi.emChenDianTypeA = rongQi.psChenDianTypeA.emission;
		rongQi.shapeChenDianTypeA = rongQi.psChenDianTypeA.shape;
		rongQi.psChenDianTypeA.Stop();

		rongQi.psChenDianTypeB = gmePSChenDianTypeB.GetComponent<ParticleSystem>();
		rongQi.emChenDianTypeB = rongQi.psChenDianTypeB.emission;
		rongQi.shapeChenDianTypeB = rongQi.psChenDianTypeB.shape;
		rongQi.psChenDianTypeB.Stop();

		// Rebuilds the Awake transform: position, identity rotation then Rotate by the saved Euler
		// angles, and scale.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		// isRigidbody was set true in Awake, so a Rigidbody is required here.
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		// Clamp first, then sync link positions to the clamped transform.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		labObj.chemContainer.fanYingSpeed = 0.5f;
		// One immediate Update so menu states, meshes and links are already set before the first
		// frame.
		Update();
	}

	// LateUpdate is called every frame, if the MonoBehaviour is enabled.
	private void LateUpdate()
	{
		// Runs after Update has moved or rotated the object, passing mode 0 for both bubble
		// systems and 1 and 2 for the two precipitate systems.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeB, labObj, gmePSChenDianTypeB.transform.localPosition, 2);
	}

	// Update is called every frame, if the MonoBehaviour is enabled.
	private void Update()
	{
		LabRongQi rongQi = labObj.labRongQi;
		LabMenu menu = labObj.labMenu;

		// Reset each frame; only the first linked-by object with the 21636 prefix that itself has
		// linked-bys is tested, and the loop stops there whether or not it is within 0.001.
		labObj.chemContainer.isMiFeng = false;
		for (int i = 0; i < labObj.linkedBys.Count; i++)
		{
			// The lookup result is dereferenced without a null check.
			LabObject linkedBy = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
			if (linkedBy.name.StartsWith(EncryptedStrings.Get(21636)) && linkedBy.linkedBys.Count > 0)
			{
				if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linkedBy.gmeObj.transform.position) < 0.001f)
				{
					labObj.chemContainer.isMiFeng = true;
				}
				break;
			}
		}

		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			// Entry 0 is 1 only if not sealed, not isQingDao, not isDaoZhi, nothing links to it,
			// and at most one link-to exists whose type is the 716 key; any failed check sets 0.
			if (menu.iMenuState[0] != -1)
			{
				menu.iMenuState[0] = 1;
				if (labObj.chemContainer.isMiFeng)
				{
					menu.iMenuState[0] = 0;
				}
				if (rongQi.isQingDao)
				{
					menu.iMenuState[0] = 0;
				}
				if (rongQi.isDaoZhi)
				{
					menu.iMenuState[0] = 0;
				}
				if (labObj.linkedBys.Count > 0)
				{
					menu.iMenuState[0] = 0;
				}
				if (labObj.linkedTos.Count > 1)
				{
					menu.iMenuState[0] = 0;
				}
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != EncryptedStrings.Get(716))
				{
					menu.iMenuState[0] = 0;
				}
			}
			// Entry 1 is enabled only while isDaoZhi or isQingDao.
			if (menu.iMenuState[1] != -1)
			{
				menu.iMenuState[1] = 1;
				if (!rongQi.isDaoZhi && !rongQi.isQingDao)
				{
					menu.iMenuState[1] = 0;
				}
			}
			// Entry 2 uses the same link-to checks as entry 0.
			if (menu.iMenuState[2] != -1)
			{
				menu.iMenuState[2] = 1;
				if (labObj.linkedTos.Count > 1)
				{
					menu.iMenuState[2] = 0;
				}
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != EncryptedStrings.Get(716))
				{
					menu.iMenuState[2] = 0;
				}
			}
		}

		// While pouring, forced rotation is released and forceDeg parked at 180, which also keeps
		// the -95 clear below from firing.
		if (rongQi.isQingDao)
		{
			rongQi.isForceDeg = false;
			rongQi.forceDeg = 180f;
		}
		else if (!rongQi.isZhenDang)
		{
			int targetDeg = labObj.intDates[0];
			// Example: forceDeg 0 with target -45 differs by 45, above 1, so forceDeg becomes -45
			// and the object is turned about world z around the pivot; next frame the difference
			// is 0 and nothing repeats.
			if ((targetDeg == 0 && Mathf.Abs(rongQi.forceDeg - 0f) > 1f)
				|| (targetDeg == -45 && Mathf.Abs(rongQi.forceDeg - -45f) > 1f)
				|| (targetDeg == -95 && Mathf.Abs(rongQi.forceDeg - -95f) > 1f))
			{
				rongQi.isForceDeg = true;
				rongQi.forceDeg = labObj.intDates[0];
				Vector3 localCenter = new Vector3(0f, rongQi.qingDaoPoint.y / 2f, 0f);
				Vector3 worldCenter = base.gameObject.transform.TransformPoint(localCenter);
				labObj.gmeObj.transform.RotateAround(worldCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
				// Setting identity also drops any x or y rotation before the target z angle is
				// applied.
				labObj.gmeObj.transform.rotation = Quaternion.identity;
				labObj.gmeObj.transform.RotateAround(worldCenter, Vector3.forward, (float)labObj.intDates[0]);
			}
		}

		// Liquid is cleared every frame while held at -95 with nothing linked by.
		if (!rongQi.isQingDao && rongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
		{
			labObj.chemContainer.ClearLiquid();
		}

		rongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

		// For each product of each reaction in the child container, a match on the wutai key 27022
		// and not the symbol key 73376 sets qi_pao_molB to fLastMol times iProduct; later matches
		// overwrite earlier ones, and this runs before DrawQiPao.
		if (labObj.chemContainer.sonLabObj != null)
		{
			var sonContainer = labObj.chemContainer.sonLabObj.chemContainer;
			for (int e = 0; e < sonContainer.fcs.Count; e++)
			{
				for (int f = 0; f < sonContainer.fcs[e].productCount; f++)
				{
					// The returned index is used directly into yp.
					int g = ChemCommon.ypname_to_index_in_ChemContainer(sonContainer, sonContainer.fcs[e].strProduct[f]);
					if (sonContainer.yp[g].wutai == EncryptedStrings.Get(27022) && sonContainer.yp[g].symbol != EncryptedStrings.Get(73376))
					{
						labObj.chemContainer.qi_pao_molB = sonContainer.fcs[e].fLastMol * sonContainer.fcs[e].iProduct[f];
					}
				}
			}
		}

		rongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		rongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
		if (labObj.chemContainer.isMiFeng)
		{
			psParticleSteam.Stop();
		}
		else
		{
			rongQi.DrawZhengQi(psParticleSteam);
		}
		// DealQingDao runs before DealYiChu.
		rongQi.DealQingDao(labObj, 0f);
		rongQi.DealYiChu(labObj);

		Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
		// While dragged on the 588 layer, gravity is off and the body is put to sleep with zero
		// velocity; otherwise the labObj flags are restored and only vertical velocity is kept.
		if (base.gameObject.layer == LayerMask.NameToLayer(EncryptedStrings.Get(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			if (body != null)
			{
				body.useGravity = false;
				body.isKinematic = false;
				body.Sleep();
				body.velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if (body != null)
		{
			body.useGravity = labObj.isUseGravity;
			body.isKinematic = labObj.isKinematic;
			body.WakeUp();
			body.velocity = new Vector3(0f, body.velocity.y, 0f);
		}

		// Shadows are on when the global flag is set or on the 588 layer, else off.
		Renderer bodyRenderer = gmeBody.GetComponent<Renderer>();
		if (Lab3D.isAlwaysShowShadow)
		{
			bodyRenderer.shadowCastingMode = ShadowCastingMode.On;
		}
		else if (base.gameObject.layer == LayerMask.NameToLayer(EncryptedStrings.Get(588)))
		{
			bodyRenderer.shadowCastingMode = ShadowCastingMode.On;
		}
		else
		{
			bodyRenderer.shadowCastingMode = ShadowCastingMode.Off;
		}

		if (rongQi.isZhenDang && !isShaking)
		{
			// A shake starts only when nothing links by and there is no link-to or a single one of
			// the 716 type; otherwise the shake request is cancelled.
			bool canShake = labObj.linkedBys.Count == 0
				&& (labObj.linkedTos.Count == 0
					|| (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == EncryptedStrings.Get(716)));
			if (canShake)
			{
				backupPosition = base.gameObject.transform.position;
				backupeulerAngles = base.gameObject.transform.eulerAngles;
				// The parent is raised by the number parsed from mlType's first two characters
				// times 0.0075.
				Vector3 shakePosition = base.gameObject.transform.position + new Vector3(0f, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0f);
				gmeShake = UnityEngine.Object.Instantiate(Resources.Load(EncryptedStrings.Get(41746)), shakePosition, Quaternion.identity) as GameObject;
				base.gameObject.transform.parent = gmeShake.transform;
				isShaking = true;
				startTimeZD = Time.time;
			}
			else
			{
				rongQi.isZhenDang = false;
				isShaking = false;
			}
		}

		if (isShaking)
		{
			// After lifeTimeZD seconds the saved transform is restored, the parent destroyed and
			// isZhenDang cleared.
			if (Time.time - startTimeZD > rongQi.lifeTimeZD)
			{
				isShaking = false;
				base.gameObject.transform.position = backupPosition;
				base.gameObject.transform.eulerAngles = backupeulerAngles;
				UnityEngine.Object.Destroy(gmeShake);
				rongQi.isZhenDang = false;
			}
			else
			{
				// Reparent, swing the parent, zero the local rotation, then unparent; the
				// Transform.parent setter keeps world pose, so the swung pose remains.
				base.gameObject.transform.parent = gmeShake.transform;
				// currentRadZD ping-pongs between minRadZD and maxRadZD at speedZD per second.
				// Example: max 10, speed 40, dt 0.1: from 8 it rises to 12, next frame 12 is not
				// below 10 so boolZD turns false and it drops to 8.
				if (rongQi.boolZD)
				{
					if (rongQi.currentRadZD > 180f)
					{
						rongQi.currentRadZD = -rongQi.currentRadZD;
					}
					if (rongQi.currentRadZD < rongQi.maxRadZD)
					{
						rongQi.currentRadZD += rongQi.speedZD * Time.deltaTime;
					}
					else
					{
						rongQi.boolZD = false;
						rongQi.currentRadZD -= rongQi.speedZD * Time.deltaTime;
					}
				}
				else if (rongQi.currentRadZD > rongQi.minRadZD)
				{
					rongQi.currentRadZD -= rongQi.speedZD * Time.deltaTime;
				}
				else
				{
					rongQi.boolZD = true;
					rongQi.currentRadZD += rongQi.speedZD * Time.deltaTime;
				}
				gmeShake.transform.eulerAngles = new Vector3(0f, 0f, rongQi.currentRadZD);
				base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				base.gameObject.transform.parent = null;
			}
		}

		// While pouring or shaking, every link-by point and every link-to point not of the 716
		// type is disabled; otherwise all are re-enabled.
		if (rongQi.isQingDao || rongQi.isZhenDang)
		{
			foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
			{
				linkByProperty.isEnable = false;
			}
			foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
			{
				if (linkToProperty.linkType != EncryptedStrings.Get(716))
				{
					linkToProperty.isEnable = false;
				}
			}
		}
		else
		{
			foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
			{
				linkByProperty.isEnable = true;
			}
			foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
			{
				linkToProperty.isEnable = true;
			}
		}

		// Any tilt other than 0 or 180 turns off the first link-to point. This comes after the
		// enable loop above, so the loop cannot turn it back on.
		if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
		{
			labObj.linkToPropertys[0].isEnable = false;
		}

		// Sync positions, let Lab3D update links, snap to them, clamp, then sync again so stored
		// link positions match the final transform.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	private void OnTriggerEnter(Collider other)
	{
		// The collider is added with no duplicate check, so repeated enters can add one object
		// twice.
		if (other.gameObject.layer == LayerMask.NameToLayer(EncryptedStrings.Get(764)))
		{
			labObj.gmeLinkByColliders.Add(other.gameObject);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		// Only the first matching entry is removed per exit.
		if (other.gameObject.layer != LayerMask.NameToLayer(EncryptedStrings.Get(764)))
		{
			return;
		}
		for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++)
		{
			if (labObj.gmeLinkByColliders[i] == other.gameObject)
			{
				labObj.gmeLinkByColliders.RemoveAt(i);
				return;
			}
		}
	}

	public void UpdateLinkByPropertys()
	{
		// Only the first child is null-checked before both entries are written.
		if (linkByCenterShiGuanKou != null)
		{
			labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
			labObj.linkByPropertys[1].position = linkByCenterShiGuanDi.transform.position;
		}
	}

	public void UpdateLinkToPropertys()
	{
		// Entries 0, 1 and 3 follow linkToCenter and entry 2 the object's pivot; four entries must
		// exist.
		labObj.linkToPropertys[0].position = linkToCenter.transform.position;
		labObj.linkToPropertys[1].position = linkToCenter.transform.position;
		labObj.linkToPropertys[2].position = base.gameObject.transform.position;
		labObj.linkToPropertys[3].position = linkToCenter.transform.position;
	}

	public void UpdateTransFormForLink()
	{
		// Skipped entirely while the object is dragged.
		if (base.gameObject.layer == LayerMask.NameToLayer(EncryptedStrings.Get(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// For other link types the body turns kinematic; the 32362 type places the pivot at
			// the link point plus offset, the rest subtract linkToCenter's world offset so that
			// child lands there.
			if (linkedTo.linkType != EncryptedStrings.Get(716))
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				if (linkedTo.linkType == EncryptedStrings.Get(32362))
				{
					labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				}
				else
				{
					labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - base.gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
				}
			}
			else
			{
				// For the 716 type only z is matched to the linked object, and only on the 588
				// layer or when it is the sole link.
				if (labObj.gmeObj.layer != LayerMask.NameToLayer(EncryptedStrings.Get(588)) && labObj.linkedTos.Count != 1)
				{
					continue;
				}
				LabObject linkedObject = Lab3D.FindLabObjectByGuid(linkedTo.guid);
				if (linkedObject == null)
				{
					continue;
				}
				GameObject linkedGameObject = linkedObject.gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGameObject.transform.position.z);
			}
		}
	}
}
