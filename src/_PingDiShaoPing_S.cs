/*
 * Sets up and updates one interactive lab object. Awake picks a variant (mlType) from the
 * GameObject's name prefix, renames the object from the shared Lab3D.ObjNameNO counter, fills a
 * LabObjectChem with movement limits, link points and a seven-entry menu, and adds it to
 * Lab3D.labObjs. Start, which Unity runs after Awake, builds the labRongQi step tables, scaled by
 * the body's x scale and by the number parsed from mlType. It also caches and stops the four
 * particle systems and restores the saved transform. Each Update recomputes isMiFeng from what
 * sits on linkByCenter, rewrites two menu states, redraws the contents, totals the mass, switches
 * the Rigidbody between held and free, and re-applies link positions.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Unity calls Awake, then Start once, then Update and LateUpdate every frame. Start and Update
/// both depend on labObj and mlType having been filled in Awake.
/// </summary>
public class _PingDiShaoPing_S : MonoBehaviour
{
	private GameObject gmeObjMain;

	private GameObject linkToCenter;

	private GameObject linkByCenter;

	private GameObject gmeShadowCylinder;

	private GameObject gmeBody;

	private GameObject gmeTextNoraml;

	private GameObject gmePointText;

	private GameObject gmeLiquidMesh;

	/// <summary>
	/// Body x scale divided by 1.06, so a body scaled 1.06 gives 1. It multiplies the menu offset
	/// in Awake and the HRStep, HVStep row 0 and daoGuanAxisMin values in Start.
	/// </summary>
	private float initMeshScale;

	/// <summary>
	/// Body x scale divided by 0.848, so a body scaled 1.06 gives 1.25. It scales HVStep rows 1 to
	/// 7 and the qingDaoPoint, maxHeightQD and daoGuan axis values in Start.
	/// </summary>
	private float initOtherScale;

	private GameObject gmeGasMesh;

	private GameObject gmeSolidMesh;

	private GameObject gmeSolidMeshFenMo;

	/// <summary>
	/// Ten children found in Awake by one common prefix followed by 0 to 9. The array is handed by
	/// reference to DrawAll every frame.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi;

	private GameObject gmePSQiPaoTypeA;

	private GameObject gmePSQiPaoTypeB;

	/// <summary>
	/// Not looked up in Awake, so it has to be assigned from outside this class before Start, which
	/// calls Stop on it first.
	/// </summary>
	public ParticleSystem psParticleSteam;

	private GameObject gmePSChenDianTypeA;

	private GameObject gmePSChenDianTypeB;

	private LabObjectChem labObj;

	/// <summary>
	/// Set in Awake from the first matching name prefix and compared against the same strings
	/// later. Start passes it to float.Parse, so it has to hold a number.
	/// </summary>
	private string mlType;

	/// <summary>
	/// Per-variant inset for the desktop position bounds, from 0.0215 to 0.063 down the chain in
	/// Awake. It stays 0 when no variant matched.
	/// </summary>
	private float halfR;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// This component's own object; the rename below gives it a unique name.
		this.gmeObjMain = base.gameObject;
		// Looked up first because its x scale sets initMeshScale and initOtherScale further down.
		this.gmeBody = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44474));
		this.gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32798));
		this.gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32838));
		this.gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32878));
		this.gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32924));
		// linkToCenter and linkByCenter are the anchor children whose world positions the link
		// properties copy every frame.
		this.linkToCenter = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(23376));
		this.linkByCenter = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(35432));

		// The first matching prefix wins, sets mlType and takes one number from the shared
		// counter. Example: with ObjNameNO at 7 the object gets suffix 7 and the counter moves to
		// 8.
		if (this.gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44504)))
		{
			this.mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42176);
			this.gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44546) + Lab3D.ObjNameNO++;
		}
		else if (this.gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44588)))
		{
			this.mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42250);
			this.gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44632) + Lab3D.ObjNameNO++;
		}
		else if (this.gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44676)))
		{
			this.mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(36514);
			this.gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44720) + Lab3D.ObjNameNO++;
		}
		else if (this.gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44764)))
		{
			this.mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37060);
			this.gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44808) + Lab3D.ObjNameNO++;
		}
		else if (this.gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44852)))
		{
			this.mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44898);
			this.gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44910) + Lab3D.ObjNameNO++;
		}

		this.gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32998));
		this.gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33022));
		this.initMeshScale = this.gmeBody.transform.localScale.x / 1.06f;
		this.initOtherScale = this.gmeBody.transform.localScale.x / 0.848f;
		this.gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33040));
		this.gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33062));
		this.gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			// Child names are looked up as the prefix followed by the digit i, for i from 0 to 9.
			this.gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(this.gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33094) + i);
		}

		this.labObj = new LabObjectChem();
		this.labObj.gmeObj = this.gmeObjMain;
		this.labObj.name = this.gmeObjMain.name;
		// Uses ObjNameNO - 1 because the rename above post-incremented the counter. In the example
		// this reads 8 - 1 = 7, the same number as the new name.
		this.labObj.showName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44956) + (Lab3D.ObjNameNO - 1);
		this.labObj.parentName = "";

		// Second dispatch on mlType gives each variant its prefab name, type string and halfR. An
		// unmatched mlType only logs an error and leaves those fields unset.
		if (this.mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42176))
		{
			this.labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44968);
			this.labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(45060);
			this.halfR = 0.0215f;
		}
		else if (this.mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42250))
		{
			this.labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(45100);
			this.labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(24842);
			this.halfR = 0.028f;
		}
		else if (this.mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(36514))
		{
			this.labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(45194);
			this.labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(24930);
			this.halfR = 0.039f;
		}
		else if (this.mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37060))
		{
			this.labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(45288);
			this.labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(25018);
			this.halfR = 0.05f;
		}
		else if (this.mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44898))
		{
			this.labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(45382);
			this.labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(25150);
			this.halfR = 0.063f;
		}
		else
		{
			UnityEngine.Debug.LogError(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(45478));
		}

		// The initial transform and Rigidbody flags are captured here so Start can put the object
		// back into exactly this state.
		this.labObj.position0 = base.transform.position;
		this.labObj.eulerAngles0 = base.transform.eulerAngles;
		this.labObj.scale0 = base.transform.localScale;
		this.labObj.isCastShadows = true;
		this.labObj.isSeparateXZ = true;

		// Without a Rigidbody, labObj falls back to no gravity, non-kinematic and a mass of 1.
		Rigidbody body = this.labObj.gmeObj.GetComponent<Rigidbody>();
		if (body != null)
		{
			this.labObj.isRigidbody = true;
			this.labObj.isUseGravity = body.useGravity;
			this.labObj.isKinematic = body.isKinematic;
			this.labObj.mass = body.mass;
		}
		else
		{
			this.labObj.isRigidbody = false;
			this.labObj.isUseGravity = false;
			this.labObj.isKinematic = false;
			this.labObj.mass = 1f;
		}

		// The position box is the desktop box inset by halfR in x and z only; y keeps the
		// desktop's own limits. Example: desktopMin.x = 0 and halfR = 0.028 give a minimum x of
		// 0.028, and desktopMax.x = 1 gives a maximum of 0.972.
		this.labObj.limitPXType = 2;
		this.labObj.limitPYType = 2;
		this.labObj.limitPZType = 2;
		this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + this.halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + this.halfR);
		this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - this.halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - this.halfR);
		this.labObj.limitEXType = 1;
		this.labObj.limitEYType = 1;
		this.labObj.limitEZType = 0;
		this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		this.labObj.limitVXType = 1;
		this.labObj.limitVYType = 2;
		this.labObj.limitVZType = 1;
		// The velocity box runs from -10 to 0 in y and has zero width in x and z.
		this.labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
		this.labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);

		// The single link-by point accepts one other object (maxLinkCount 1) and is named after
		// the linkByCenter child. UpdateLinkByPropertys expects it at index 0 of linkByPropertys.
		Lab3D.LinkByProperty linkBy = new Lab3D.LinkByProperty();
		linkBy.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(24824);
		linkBy.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(35432);
		linkBy.maxLinkCount = 1;
		// The first two variants use a tighter capture box: ±0.02 in x and z and ±0.03 in y,
		// against ±0.03 and ±0.05 for the others.
		if (this.mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42176) || this.mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42250))
		{
			linkBy.rangeMin.x = -0.02f;
			linkBy.rangeMax.x = 0.02f;
			linkBy.rangeMin.y = -0.03f;
			linkBy.rangeMax.y = 0.03f;
			linkBy.rangeMin.z = -0.02f;
			linkBy.rangeMax.z = 0.02f;
		}
		else
		{
			linkBy.rangeMin.x = -0.03f;
			linkBy.rangeMax.x = 0.03f;
			linkBy.rangeMin.y = -0.05f;
			linkBy.rangeMax.y = 0.05f;
			linkBy.rangeMin.z = -0.03f;
			linkBy.rangeMax.z = 0.03f;
		}
		this.labObj.linkByPropertys.Add(linkBy);

		// This entry and the one at index 2 are the only two whose link types
		// UpdateTransFormForLink offsets by linkToCenter's local position. Both take their y
		// window from SetLinkToRangeY.
		Lab3D.LinkToProperty linkTo = new Lab3D.LinkToProperty();
		linkTo.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(22278);
		linkTo.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(23376);
		linkTo.position = this.linkToCenter.transform.position;
		linkTo.yRevType = 2;
		this.SetLinkToRangeY(linkTo);
		linkTo.ryRevType = 1;
		linkTo.ry = 0f;
		this.labObj.linkToPropertys.Add(linkTo);

		// The origin-anchored entries start at (0,0,0) until UpdateLinkToPropertys moves them to
		// the object's position. They only set lower range values of 0 on the axes whose RevType
		// is 1.
		linkTo = new Lab3D.LinkToProperty();
		linkTo.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20788);
		linkTo.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(43760);
		linkTo.position = new Vector3(0f, 0f, 0f);
		linkTo.xRevType = 1;
		linkTo.rangeMin.x = 0f;
		linkTo.yRevType = 1;
		linkTo.rangeMin.y = 0f;
		linkTo.zRevType = 1;
		linkTo.rangeMin.z = 0f;
		this.labObj.linkToPropertys.Add(linkTo);

		linkTo = new Lab3D.LinkToProperty();
		linkTo.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(22902);
		linkTo.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(23376);
		linkTo.position = this.linkToCenter.transform.position;
		linkTo.yRevType = 2;
		this.SetLinkToRangeY(linkTo);
		linkTo.ryRevType = 1;
		linkTo.ry = 0f;
		this.labObj.linkToPropertys.Add(linkTo);

		linkTo = new Lab3D.LinkToProperty();
		linkTo.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20142);
		linkTo.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(43760);
		linkTo.position = new Vector3(0f, 0f, 0f);
		linkTo.yRevType = 1;
		linkTo.ryRevType = 1;
		linkTo.rangeMin.y = 0f;
		// This entry's ry is 0.02 for the second variant and 0.01 for every other one.
		if (this.mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42250))
		{
			linkTo.ry = 0.02f;
		}
		else
		{
			linkTo.ry = 0.01f;
		}
		this.labObj.linkToPropertys.Add(linkTo);

		linkTo = new Lab3D.LinkToProperty();
		linkTo.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20750);
		linkTo.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(43760);
		linkTo.position = new Vector3(0f, 0f, 0f);
		linkTo.yRevType = 1;
		linkTo.rangeMin.y = 0f;
		this.labObj.linkToPropertys.Add(linkTo);

		linkTo = new Lab3D.LinkToProperty();
		linkTo.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(21938);
		linkTo.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(43760);
		linkTo.position = new Vector3(0f, 0f, 0f);
		linkTo.xRevType = 1;
		linkTo.rangeMin.x = 0f;
		linkTo.yRevType = 1;
		linkTo.rangeMin.y = 0f;
		linkTo.zRevType = 1;
		linkTo.rangeMin.z = 0f;
		this.labObj.linkToPropertys.Add(linkTo);

		linkTo = new Lab3D.LinkToProperty();
		linkTo.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(21970);
		linkTo.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(43760);
		linkTo.position = new Vector3(0f, 0f, 0f);
		linkTo.xRevType = 1;
		linkTo.rangeMin.x = 0f;
		linkTo.yRevType = 1;
		linkTo.rangeMin.y = 0f;
		linkTo.zRevType = 1;
		linkTo.rangeMin.z = 0f;
		this.labObj.linkToPropertys.Add(linkTo);

		linkTo = new Lab3D.LinkToProperty();
		linkTo.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20772);
		linkTo.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(43760);
		linkTo.position = new Vector3(0f, 0f, 0f);
		linkTo.yRevType = 1;
		linkTo.rangeMin.y = 0f;
		this.labObj.linkToPropertys.Add(linkTo);

		// Passes the same name string that the origin-anchored link entries above use.
		Lab3D.AddTCBoxA(this.labObj, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(43760));

		this.labObj.isMenuEnable = true;
		this.labObj.labMenu = new LabMenu();
		// The menu offset scales with initMeshScale, so a body scaled 1.06 gives (30, 30, 0).
		this.labObj.labMenu.menuPosition = new Vector3(30f * this.initMeshScale, 30f * this.initMeshScale, 0f);
		// Seven entries start in state 1 or 2. Update later rewrites entries 0 and 1 when auto
		// control is on, unless they hold -1.
		this.labObj.labMenu.iCount = 7;
		this.labObj.labMenu.strMenu = new string[7];
		this.labObj.labMenu.iMenuState = new int[7];
		this.labObj.labMenu.strMenu[0] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33238);
		this.labObj.labMenu.iMenuState[0] = 1;
		this.labObj.labMenu.strMenu[1] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33346);
		this.labObj.labMenu.iMenuState[1] = 1;
		this.labObj.labMenu.strMenu[2] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33456);
		this.labObj.labMenu.iMenuState[2] = 2;
		this.labObj.labMenu.strMenu[3] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33560);
		this.labObj.labMenu.iMenuState[3] = 2;
		this.labObj.labMenu.strMenu[4] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33666);
		this.labObj.labMenu.iMenuState[4] = 2;
		this.labObj.labMenu.strMenu[5] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(22446);
		this.labObj.labMenu.iMenuState[5] = 2;
		this.labObj.labMenu.strMenu[6] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20510);
		this.labObj.labMenu.iMenuState[6] = 2;
		this.labObj.settingDialogName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33774);

		// Registration happens after every field above has been filled.
		Lab3D.labObjs.Add(this.labObj);
	}

	/// <summary>
	/// Gives both the rangeMin/rangeMax pair and the _rangeMin/_rangeMax pair the same symmetric y
	/// window for the current mlType: ±0.03, ±0.02, ±0.03, ±0.04 or ±0.06 down the chain. An
	/// unmatched mlType leaves the ranges as they were.
	/// </summary>
	private void SetLinkToRangeY(Lab3D.LinkToProperty linkTo)
	{
		if (this.mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42176))
		{
			linkTo.rangeMin.y = -0.03f;
			linkTo.rangeMax.y = 0.03f;
			linkTo._rangeMin.y = -0.03f;
			linkTo._rangeMax.y = 0.03f;
		}
		else if (this.mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42250))
		{
			linkTo.rangeMin.y = -0.02f;
			linkTo.rangeMax.y = 0.02f;
			linkTo._rangeMin.y = -0.02f;
			linkTo._rangeMax.y = 0.02f;
		}
		else if (this.mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(36514))
		{
			linkTo.rangeMin.y = -0.03f;
			linkTo.rangeMax.y = 0.03f;
			linkTo._rangeMin.y = -0.03f;
			linkTo._rangeMax.y = 0.03f;
		}
		else if (this.mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37060))
		{
			linkTo.rangeMin.y = -0.04f;
			linkTo.rangeMax.y = 0.04f;
			linkTo._rangeMin.y = -0.04f;
			linkTo._rangeMax.y = 0.04f;
		}
		else if (this.mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44898))
		{
			linkTo.rangeMin.y = -0.06f;
			linkTo.rangeMax.y = 0.06f;
			linkTo._rangeMin.y = -0.06f;
			linkTo._rangeMax.y = 0.06f;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// Steam starts stopped. Each Update then either keeps it stopped or hands it to
		// DrawZhengQi.
		this.psParticleSteam.Stop();

		// HRStep holds 25 rows of two values. Rows come from an arc of radius
		// 0.0619*initMeshScale: column 0 is radius*(1-cos angle) minus 0.0067*initMeshScale, and
		// column 1 is radius*sin angle. The angle starts at 0.57595867 and grows by 0.104719765
		// per row.
		this.labObj.labRongQi.HRCount = 25;
		this.labObj.labRongQi.degStep = 3f;
		this.labObj.labRongQi.HRStep = new float[this.labObj.labRongQi.HRCount, 2];
		float radius = 0.0619f * this.initMeshScale;
		float angle = 0.57595867f;
		// The bound of 30 is above HRCount, but the break ends the loop first. After row 21 the
		// angle reaches 0.57596 + 22*0.10472 ≈ 2.880 > 2.82, so rows 0 to 21 come from the arc and
		// rows 22 to 24 are set by hand below.
		for (int j = 0; j < 30; j++)
		{
			this.labObj.labRongQi.HRStep[j, 0] = radius - radius * Mathf.Cos(angle) - 0.0067f * this.initMeshScale;
			this.labObj.labRongQi.HRStep[j, 1] = radius * Mathf.Sin(angle);
			angle += 0.104719765f;
			if (angle > 2.82)
			{
				break;
			}
		}
		this.labObj.labRongQi.HRStep[22, 0] = 0.1159f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[22, 1] = 0.0173f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[23, 0] = 0.118f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[23, 1] = 0.016f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[24, 0] = 0.22788f * this.initMeshScale;
		this.labObj.labRongQi.HRStep[24, 1] = 0.016f * this.initMeshScale;
		// Called only once all 25 HRStep rows are in place.
		this.labObj.labRongQi.CreatInitMesh(true, true, true);

		// HVStep pairs a scaled length in column 0 with a value in column 1 that grows linearly
		// with the number in mlType: a fixed factor times that number over 500. Example: if mlType
		// parses as 250, row 6 gives 500*250/500 = 250 and row 7 gives 600*250/500 = 300.
		this.labObj.labRongQi.HVCount = 8;
		this.labObj.labRongQi.HVStep = new float[this.labObj.labRongQi.HVCount, 2];
		this.labObj.labRongQi.HVStep[0, 0] = 0.0014f * this.initMeshScale;
		this.labObj.labRongQi.HVStep[0, 1] = 0f;
		this.labObj.labRongQi.HVStep[1, 0] = 0.02f * this.initOtherScale;
		this.labObj.labRongQi.HVStep[1, 1] = 100f * float.Parse(this.mlType) / 500f;
		this.labObj.labRongQi.HVStep[2, 0] = 0.033f * this.initOtherScale;
		this.labObj.labRongQi.HVStep[2, 1] = 200f * float.Parse(this.mlType) / 500f;
		this.labObj.labRongQi.HVStep[3, 0] = 0.0441f * this.initOtherScale;
		this.labObj.labRongQi.HVStep[3, 1] = 250f * float.Parse(this.mlType) / 500f;
		this.labObj.labRongQi.HVStep[4, 0] = 0.0556f * this.initOtherScale;
		this.labObj.labRongQi.HVStep[4, 1] = 300f * float.Parse(this.mlType) / 500f;
		this.labObj.labRongQi.HVStep[5, 0] = 0.0686f * this.initOtherScale;
		this.labObj.labRongQi.HVStep[5, 1] = 400f * float.Parse(this.mlType) / 500f;
		this.labObj.labRongQi.HVStep[6, 0] = 0.0933f * this.initOtherScale;
		this.labObj.labRongQi.HVStep[6, 1] = 500f * float.Parse(this.mlType) / 500f;
		this.labObj.labRongQi.HVStep[7, 0] = 0.182f * this.initOtherScale;
		this.labObj.labRongQi.HVStep[7, 1] = 600f * float.Parse(this.mlType) / 500f;

		// QDStep has seven rows of three values. Column 0 falls from 105 to 30, column 1 uses the
		// same mlType-over-500 scaling as HVStep, and column 2 is zero in every row.
		this.labObj.labRongQi.QDCount = 7;
		this.labObj.labRongQi.QDStep = new float[this.labObj.labRongQi.QDCount, 3];
		this.labObj.labRongQi.QDStep[0, 0] = 105f;
		this.labObj.labRongQi.QDStep[0, 1] = 0f;
		this.labObj.labRongQi.QDStep[0, 2] = 0f;
		this.labObj.labRongQi.QDStep[1, 0] = 98f;
		this.labObj.labRongQi.QDStep[1, 1] = 100f * float.Parse(this.mlType) / 500f;
		this.labObj.labRongQi.QDStep[1, 2] = 0f;
		this.labObj.labRongQi.QDStep[2, 0] = 90f;
		this.labObj.labRongQi.QDStep[2, 1] = 200f * float.Parse(this.mlType) / 500f;
		this.labObj.labRongQi.QDStep[2, 2] = 0f;
		this.labObj.labRongQi.QDStep[3, 0] = 83f;
		this.labObj.labRongQi.QDStep[3, 1] = 300f * float.Parse(this.mlType) / 500f;
		this.labObj.labRongQi.QDStep[3, 2] = 0f;
		this.labObj.labRongQi.QDStep[4, 0] = 78f;
		this.labObj.labRongQi.QDStep[4, 1] = 400f * float.Parse(this.mlType) / 500f;
		this.labObj.labRongQi.QDStep[4, 2] = 0f;
		this.labObj.labRongQi.QDStep[5, 0] = 73f;
		this.labObj.labRongQi.QDStep[5, 1] = 500f * float.Parse(this.mlType) / 500f;
		this.labObj.labRongQi.QDStep[5, 2] = 0f;
		this.labObj.labRongQi.QDStep[6, 0] = 30f;
		this.labObj.labRongQi.QDStep[6, 1] = 600f * float.Parse(this.mlType) / 500f;
		this.labObj.labRongQi.QDStep[6, 2] = 0f;

		// QDSolidStep has three rows, at -105, 0 and 105, each with a zero second column.
		this.labObj.labRongQi.QDSolidCount = 3;
		this.labObj.labRongQi.QDSolidStep = new float[this.labObj.labRongQi.QDSolidCount, 2];
		this.labObj.labRongQi.QDSolidStep[0, 0] = -105f;
		this.labObj.labRongQi.QDSolidStep[0, 1] = 0f;
		this.labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		this.labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		this.labObj.labRongQi.QDSolidStep[2, 0] = 105f;
		this.labObj.labRongQi.QDSolidStep[2, 1] = -0f;

		// The pivot, height limit and upper axis point all use 0.1823 times initOtherScale.
		// maxHeightQD adds a fixed 0.05 that does not scale with the body.
		this.labObj.labRongQi.qingDaoPoint = new Vector2(-0.0138f * this.initOtherScale, 0.1823f * this.initOtherScale);
		this.labObj.labRongQi.yBottomQD = 0.002f;
		this.labObj.labRongQi.maxHeightQD = 0.1823f * this.initOtherScale + 0.05f;
		this.labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * this.initMeshScale, 0f);
		this.labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1823f * this.initOtherScale, 0f);
		this.labObj.labRongQi.daoGuanAxisR = 0.009f * this.initOtherScale;
		// fMaxV takes the last HVStep value times 1e-6, so the example mlType of 250 gives 300e-6
		// = 3e-4. It is set before initGasDX receives the container.
		this.labObj.chemContainer.fMaxV = this.labObj.labRongQi.HVStep[this.labObj.labRongQi.HVCount - 1, 1] * 1E-06f;
		LabRongQi.initGasDX(this.labObj.chemContainer);

		this.labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		this.labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		this.labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0f, 0.05f, 0f);

		// For each of the four particle systems, the emission and shape modules are stored on
		// labRongQi next to the system, then the system is stopped until the Draw calls in Update
		// act on it.
		this.labObj.labRongQi.psSolidQiPao = this.gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
		this.labObj.labRongQi.emSolidQiPao = this.labObj.labRongQi.psSolidQiPao.emission;
		this.labObj.labRongQi.shapeSolidQiPao = this.labObj.labRongQi.psSolidQiPao.shape;
		this.labObj.labRongQi.psSolidQiPao.Stop();
		this.labObj.labRongQi.psLiquidQiPao = this.gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
		this.labObj.labRongQi.emLiquidQiPao = this.labObj.labRongQi.psLiquidQiPao.emission;
		this.labObj.labRongQi.shapeLiquidQiPao = this.labObj.labRongQi.psLiquidQiPao.shape;
		this.labObj.labRongQi.psLiquidQiPao.Stop();
		this.labObj.labRongQi.psChenDianTypeA = this.gmePSChenDianTypeA.GetComponent<ParticleSystem>();
		this.labObj.labRongQi.emChenDianTypeA = this.labObj.labRongQi.psChenDianTypeA.emission;
		this.labObj.labRongQi.shapeChenDianTypeA = this.labObj.labRongQi.psChenDianTypeA.shape;
		this.labObj.labRongQi.psChenDianTypeA.Stop();
		this.labObj.labRongQi.psChenDianTypeB = this.gmePSChenDianTypeB.GetComponent<ParticleSystem>();
		this.labObj.labRongQi.emChenDianTypeB = this.labObj.labRongQi.psChenDianTypeB.emission;
		this.labObj.labRongQi.shapeChenDianTypeB = this.labObj.labRongQi.psChenDianTypeB.shape;
		this.labObj.labRongQi.psChenDianTypeB.Stop();

		// Restores the transform captured in Awake: the rotation is reset to identity and then
		// rotated by eulerAngles0, and the Rigidbody flags are reapplied from labObj.
		this.labObj.gmeObj.transform.position = this.labObj.position0;
		this.labObj.gmeObj.transform.rotation = Quaternion.identity;
		this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
		this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
		if (this.labObj.isRigidbody)
		{
			this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
			this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
		}
		// Bounds are applied and the link properties moved to the current anchors. Update is then
		// run once directly, so the contents and links are computed before the first frame's own
		// Update.
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		this.Update();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void LateUpdate()
	{
		// LateUpdate runs after every Update in the frame, so these calls see this frame's final
		// transform. The last argument is 0 for both QiPao systems and 1 for ChenDianTypeA;
		// ChenDianTypeB is not passed.
		LabRongQi.PSXiuZheng(this.labObj.labRongQi.psSolidQiPao, this.labObj, this.gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(this.labObj.labRongQi.psLiquidQiPao, this.labObj, this.gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(this.labObj.labRongQi.psChenDianTypeA, this.labObj, this.gmePSChenDianTypeA.transform.localPosition, 1);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Bounds are applied at the start of the frame and again at the end, after the links have
		// moved the object.
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);

		// isMiFeng is rebuilt every frame: it is cleared, then the first linked object within
		// 0.001 of linkByCenter whose name matches one of four prefixes decides it, and the loop
		// stops there.
		this.labObj.chemContainer.isMiFeng = false;
		for (int index = 0; index < this.labObj.linkedBys.Count; index++)
		{
			LabObject linkedObject = Lab3D.FindLabObjectByGuid(this.labObj.linkedBys[index].linkByGuid);
			if (Vector3.Distance(linkedObject.gmeObj.transform.position, this.linkByCenter.transform.position) < 0.001)
			{
				// The four prefixes need more and more links on the attached object itself: none
				// for the first, then more than 0, more than 1 and more than 2. Example: an object
				// of the third kind with exactly one linkedBys entry leaves isMiFeng false.
				if (linkedObject.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37810)))
				{
					this.labObj.chemContainer.isMiFeng = true;
					break;
				}
				if (linkedObject.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37838)))
				{
					if (linkedObject.linkedBys.Count > 0)
					{
						this.labObj.chemContainer.isMiFeng = true;
					}
					break;
				}
				if (linkedObject.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37866)))
				{
					if (linkedObject.linkedBys.Count > 1)
					{
						this.labObj.chemContainer.isMiFeng = true;
					}
					break;
				}
				if (linkedObject.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37894)))
				{
					if (linkedObject.linkedBys.Count > 2)
					{
						this.labObj.chemContainer.isMiFeng = true;
					}
					break;
				}
			}
		}

		// Menu states are only rewritten when auto control is on, and an entry already holding -1
		// is never touched.
		if (this.labObj.isMenuEnable && this.labObj.isMenuAutoControl)
		{
			// Entry 0 starts at 1 and drops to 0 if isMiFeng, isQingDao or isDaoZhi is set, or if
			// anything is attached.
			if (this.labObj.labMenu.iMenuState[0] != -1)
			{
				this.labObj.labMenu.iMenuState[0] = 1;
				if (this.labObj.chemContainer.isMiFeng)
				{
					this.labObj.labMenu.iMenuState[0] = 0;
				}
				if (this.labObj.labRongQi.isQingDao)
				{
					this.labObj.labMenu.iMenuState[0] = 0;
				}
				if (this.labObj.labRongQi.isDaoZhi)
				{
					this.labObj.labMenu.iMenuState[0] = 0;
				}
				if (this.labObj.linkedBys.Count > 0)
				{
					this.labObj.labMenu.iMenuState[0] = 0;
				}
			}
			// Entry 1 follows the reverse pattern: it is 1 only while isDaoZhi or isQingDao is
			// set, otherwise 0.
			if (this.labObj.labMenu.iMenuState[1] != -1)
			{
				this.labObj.labMenu.iMenuState[1] = 1;
				if (!this.labObj.labRongQi.isDaoZhi && !this.labObj.labRongQi.isQingDao)
				{
					this.labObj.labMenu.iMenuState[1] = 0;
				}
			}
		}

		this.labObj.labRongQi.DrawAll(this.labObj, ref this.gmeLiquidMesh, ref this.gmeGasMesh, ref this.gmeSolidMeshFenMo, ref this.gmeSolidMeshKeLi);
		this.labObj.labRongQi.DrawQiPao(this.labObj, ref this.gmePSQiPaoTypeA, ref this.gmePSQiPaoTypeB);
		this.labObj.labRongQi.DrawChenDian(this.labObj, ref this.gmePSChenDianTypeA, ref this.gmePSChenDianTypeB);
		// isMiFeng, settled above, picks the steam branch: when it is set the steam is stopped
		// rather than drawn.
		if (this.labObj.chemContainer.isMiFeng)
		{
			this.psParticleSteam.Stop();
		}
		else
		{
			this.labObj.labRongQi.DrawZhengQi(this.psParticleSteam);
		}
		this.labObj.labRongQi.DealQingDao(this.labObj, 0f);
		this.labObj.labRongQi.DealYiChu(this.labObj);

		// Mass is rebuilt each frame as the Rigidbody mass (0 without one), plus all_zhi_liang
		// times 0.001, minus all_fuli, plus the mass of each attached object. Example: 0.2 +
		// 100*0.001 - 0.01 = 0.29 before attachments.
		this.labObj.mass = 0f;
		Rigidbody body = this.labObj.gmeObj.GetComponent<Rigidbody>();
		if (body != null)
		{
			this.labObj.mass = body.mass;
		}
		this.labObj.mass += this.labObj.chemContainer.all_zhi_liang * 0.001f - this.labObj.chemContainer.all_fuli;
		foreach (Lab3D.LinkedBy linkedBy in this.labObj.linkedBys)
		{
			LabObject linkedObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			// An attached object's mass is left out while the mouse is down and that object is on
			// the layer named by this string.
			if (Lab3D.mouseState != MouseState.DOWN || linkedObject.gmeObj.layer != LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
			{
				this.labObj.mass += linkedObject.mass;
			}
		}

		if (this.gmeTextNoraml != null)
		{
			this.gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(this.gmePointText.transform.position);
		}

		// Held branch: while this object is on that layer with the mouse down, or while isQingDao
		// is set, gravity is turned off, the body is put to sleep and its velocity is zeroed.
		// Otherwise the saved gravity and kinematic flags come back, the body is woken, and only
		// the vertical velocity is kept.
		if ((this.gmeObjMain.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN) || this.labObj.labRongQi.isQingDao)
		{
			if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				this.labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
			if (!Lab3D.isMouseCtrlButton && this.gmeTextNoraml != null)
			{
				UnityEngine.Object.Destroy(this.gmeTextNoraml);
			}
		}
		else if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
			this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
			this.labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, this.labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}

		// Shadows are cast when Lab3D.isAlwaysShowShadow is set or while the object is on that
		// same layer; otherwise they are switched off.
		if (Lab3D.isAlwaysShowShadow || this.gmeObjMain.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
		{
			this.gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			this.gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// The order matters. Properties move to the current anchors before Lab3D.UpdateLinkTos,
		// then the transform follows the links, then bounds are applied to the new position. The
		// properties are refreshed again so the stored link points match where the object ended
		// up.
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(this.labObj);
		this.UpdateTransFormForLink();
		Lab3D.FixPosition(this.labObj);
		Lab3D.FixVelocity(this.labObj);
		this.UpdateLinkByPropertys();
		this.UpdateLinkToPropertys();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
		// Copies linkByCenter's world position into the single link-by entry built in Awake.
		this.labObj.linkByPropertys[0].position = this.linkByCenter.transform.position;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		// Every entry's position is overwritten on each call, so the origin values written in
		// Awake never survive the first call.
		int index = 0;
		foreach (Lab3D.LinkToProperty linkTo in this.labObj.linkToPropertys)
		{
			// Entries 0 and 2 follow linkToCenter and the rest follow the object's own
			// position. This split depends on the order the entries were added in Awake.
			if (index == 0 || index == 2)
			{
				linkTo.position = this.linkToCenter.transform.position;
			}
			else
			{
				linkTo.position = this.labObj.gmeObj.transform.position;
			}
			index++;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Nothing moves while the object is on that layer with the mouse down, so its own links do
		// not reposition it while it is held.
		if (this.gmeObjMain.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		// With several links, each later entry overwrites what the earlier ones wrote to the
		// position.
		foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
		{
			// Links whose type differs from this string make the body kinematic and place it at
			// the partner's link point plus the stored relativePosition. For the two
			// linkToCenter-anchored types, that child's local offset is subtracted. Example: with
			// a relativePosition of zero and a local offset of (0, 0.1, 0), the origin ends up 0.1
			// below the point.
			if (linkedTo.linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
			{
				this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				if (linkedTo.linkToProperty.linkType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(22278) || linkedTo.linkToProperty.linkType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(22902))
				{
					this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - this.linkToCenter.transform.localPosition;
				}
				else
				{
					this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				}
			}
			else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || this.labObj.linkedTos.Count == 1)
			{
				GameObject linkedObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, linkedObject.transform.position.z);
			}
		}
	}
}
