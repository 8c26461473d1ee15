/*
 * Registers a Unity object as a chemistry container in the lab scene and keeps its physics, links
 * and container visuals in step every frame. Awake finds the child objects, picks a size variant
 * from the object's name prefix, renames the object with the shared Lab3D.ObjNameNO counter, and
 * builds a LabObjectChem. That object gets movement limits, link points, a collider and a
 * seven-entry menu, and is then added to Lab3D.labObjs. Start fills the labRongQi tables, scaled
 * by the body's size, hooks up the particle systems and runs Update once. Update recomputes
 * isMiFeng and the menu states, draws the contents, rebuilds the mass, switches the rigidbody
 * between held and free, and repositions the link points; LateUpdate then corrects three particle
 * systems.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using System;

public class garvetec_zenvano_ZhengLiuShaoPing_S : MonoBehaviour
{
	GameObject gmeObjMain;

	GameObject linkToCenter;
	GameObject linkByCenter;
	GameObject gmeShadowCylinder;
	GameObject gmeBody;
	GameObject gmeTextNoraml;
	GameObject gmePointText;

	GameObject gmeLiquidMesh;
	/// <summary>
	/// Set in Awake as the body's X scale divided by 0.92, so a body scale of 0.92 gives 1. It
	/// scales the HR profile, some pour geometry and the menu offset.
	/// </summary>
	float initMeshScale;
	/// <summary>
	/// Half the body's X scale, so a body scale of 0.92 gives 0.46. It scales the HV table lengths
	/// and most of the pour geometry in Start.
	/// </summary>
	float initOtherScale;
	GameObject gmeGasMesh;
	GameObject gmeSolidMesh;
	GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Ten children found in Awake by one prefix followed by the digits 0 to 9. The array is passed
	/// by ref to DrawAll every frame.
	/// </summary>
	GameObject[] gmeSolidMeshKeLi = new GameObject[10];

	GameObject gmePSQiPaoTypeA;
	GameObject gmePSQiPaoTypeB;
	public ParticleSystem psParticleSteam;
	GameObject gmePSChenDianTypeA;
	GameObject gmePSChenDianTypeB;

	private LabObjectChem labObj;
	/// <summary>
	/// Size variant chosen in Awake from the name prefix. Start runs it through Single.Parse to
	/// scale every volume in the HV and QD tables, so it must hold a number by then. It stays null
	/// when no prefix matches.
	/// </summary>
	string mlType;

	/// <summary>
	/// Inset applied to each side of the desktop's X and Z bounds so the position limits keep the
	/// object's footprint on the desktop. Each larger variant gets a larger value.
	/// </summary>
	float halfR;
	GameObject linkByCenterDaoGuanLink1;
	GameObject cylinder1;
	GameObject sphere1;

	/// <summary>
	/// Awake runs before Start, and every other method reads labObj and the child references found
	/// here.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Awake()
	{
		gmeObjMain = gameObject;
		// Children are matched by name prefix through Lab3D.GetChildGameObjectStartsWith.
		// gmeBody's local scale later sets both scale factors.
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44474));
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32798));
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32838));
		gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32878));
		gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32924));
		linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(23376));
		linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(35432));
		gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(36732));
		linkByCenterDaoGuanLink1 = Lab3D.GetChildGameObjectStartsWith(gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(21466));
		// cylinder1 and sphere1 are searched under the second link point rather than the root.
		// Update toggles cylinder1's renderer according to whether that link point is occupied.
		cylinder1 = Lab3D.GetChildGameObjectStartsWith(linkByCenterDaoGuanLink1, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(21518));
		sphere1 = Lab3D.GetChildGameObjectStartsWith(linkByCenterDaoGuanLink1, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(21540));

		//根据名称确定型号并重命名
		if (gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(59506)))
		{
			// Each branch sets mlType and renames the object with a fixed prefix plus
			// Lab3D.ObjNameNO. The counter is post-incremented, so a counter of 4 gives suffix 4
			// and leaves 5 for the next instance. Only the first matching prefix applies. When
			// none matches, the name, the counter and mlType all stay unchanged.
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42176);
			gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(59548) + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(59590)))
		{
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42250);
			gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(59634) + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(59678)))
		{
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(36514);
			gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(59722) + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(59766)))
		{
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37060);
			gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(59810) + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(59854)))
		{
			mlType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44898);
			gmeObjMain.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(59900) + Lab3D.ObjNameNO++;
		}

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32998));
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33022));
		// Both factors come from the body's X scale, read once here. Later scale changes do not
		// update them.
		initMeshScale = gmeBody.transform.localScale.x / 0.92f;
		initOtherScale = gmeBody.transform.localScale.x / 2;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33040));
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33062));
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33094) + i);
		}

		#region 给labObj准备数据并且记录引用
		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		// ObjNameNO - 1 recovers the number just used in the rename, because the rename
		// post-incremented it. A counter that reads 5 after renaming gives a show name ending in
		// 4.
		labObj.showName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(59946) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";

		// Maps the variant to a prefab name, a type and halfR. An unknown variant only logs an
		// error and leaves halfR at 0, so the position limits then equal the full desktop bounds.
		if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42176))
		{
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(59958);
			labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(60050);
			halfR = 0.0215f;
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42250))
		{
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(60090);
			labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(22612);
			halfR = 0.028f;
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(36514))
		{
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(60184);
			labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(22654);
			halfR = 0.039f;
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37060))
		{
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(60278);
			labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(22696);
			halfR = 0.05f;
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44898))
		{
			labObj.prefabName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(60372);
			labObj.type = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(25106);
			halfR = 0.063f;
		}
		else
			Debug.LogError(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(45478));

		// Captures the initial transform, which Start writes back onto the object.
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isSeparateXZ = true;

		// An object without a Rigidbody is recorded as non-physical with a default mass of 1.
		// Update still rebuilds the mass from the contents every frame.
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.isRigidbody = true;
			labObj.isUseGravity = rigidbody.useGravity;
			labObj.isKinematic = rigidbody.isKinematic;
			labObj.mass = rigidbody.mass;
		}
		else
		{
			labObj.isRigidbody = false;
			labObj.isUseGravity = false;
			labObj.isKinematic = false;
			labObj.mass = 1f;
		}
		//----------------------------------------------
		labObj.limitPXType = 2; labObj.limitPYType = 2; labObj.limitPZType = 2;
		// Only X and Z are inset by halfR; Y uses the desktop's raw bounds. For example, a
		// desktopMin.x of -0.5 with halfR 0.028 gives a minimum X of -0.472.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType = 1; labObj.limitEYType = 1; labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		// These limits feed Lab3D.FixPosition and FixVelocity, together with the type codes those
		// methods read. Y velocity may range from -10 to 0, while X and Z are both bounded at 0.
		labObj.limitVXType = 1; labObj.limitVYType = 2; labObj.limitVZType = 1;
		labObj.limitMinVelocity = new Vector3(0, -10f, 0);
		labObj.limitMaxVelocity = new Vector3(0, 0, 0);
		#endregion
		//----------------------------------------------------------
		Lab3D.LinkByProperty link0 = new Lab3D.LinkByProperty();
		// Two incoming link points are built here, and their order matters. UpdateLinkByPropertys
		// writes index 0 from linkByCenter and index 1 from the second link point every frame.
		// Each point accepts one connection.
		link0.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(24824);
		link0.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(35432);
		link0.maxLinkCount = 1;
		// The two smallest variants get the narrower box of ±0.02 in X and Z and ±0.03 in Y. All
		// other variants get ±0.03 and ±0.05.
		if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42176) || mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42250))
		{
			link0.rangeMin.x = -0.02f; link0.rangeMax.x = 0.02f;
			link0.rangeMin.y = -0.03f; link0.rangeMax.y = 0.03f;
			link0.rangeMin.z = -0.02f; link0.rangeMax.z = 0.02f;
		}
		else
		{
			link0.rangeMin.x = -0.03f; link0.rangeMax.x = 0.03f;
			link0.rangeMin.y = -0.05f; link0.rangeMax.y = 0.05f;
			link0.rangeMin.z = -0.03f; link0.rangeMax.z = 0.03f;
		}
		labObj.linkByPropertys.Add(link0);

		Lab3D.LinkByProperty link1 = new Lab3D.LinkByProperty();
		link1.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(21680);
		link1.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(21466);
		link1.maxLinkCount = 1;
		link1.rangeMin.x = -0.01f; link1.rangeMax.x = 0.01f;
		link1.rangeMin.y = -0.01f; link1.rangeMax.y = 0.01f;
		link1.rangeMin.z = -0.0001f; link1.rangeMax.z = 0.0001f;
		labObj.linkByPropertys.Add(link1);
		//----------------------------------------------------------
		Lab3D.LinkToProperty togLink = new Lab3D.LinkToProperty();
		// Six outgoing link properties are appended in a fixed order. UpdateLinkToPropertys moves
		// the first two to linkToCenter and the rest to the root position, so inserting or
		// reordering entries changes which point each one follows.
		togLink.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20788);
		togLink.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(43792);
		togLink.position = new Vector3(0, 0, 0);
		togLink.xRevType = 1;
		togLink.rangeMin.x = 0f;
		togLink.yRevType = 1;
		togLink.rangeMin.y = 0f;
		togLink.zRevType = 1;
		togLink.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(togLink);

		togLink = new Lab3D.LinkToProperty();
		togLink.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(22278);
		togLink.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(23376);
		// This entry and the next differ only in linkType. When UpdateTransFormForLink snaps the
		// object for these two types, it subtracts linkToCenter's local offset.
		togLink.position = linkToCenter.transform.position;
		togLink.yRevType = 2;
		if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42176))
		{
			togLink.rangeMin.y = -0.03f; togLink.rangeMax.y = 0.02f;
			togLink._rangeMin.y = -0.03f; togLink._rangeMax.y = 0.02f;
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42250))
		{
			togLink.rangeMin.y = -0.035f; togLink.rangeMax.y = 0.026f;
			togLink._rangeMin.y = -0.035f; togLink._rangeMax.y = 0.026f;
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(36514))
		{
			togLink.rangeMin.y = -0.04f; togLink.rangeMax.y = 0.035f;
			togLink._rangeMin.y = -0.04f; togLink._rangeMax.y = 0.035f;
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37060))
		{
			togLink.rangeMin.y = -0.055f; togLink.rangeMax.y = 0.045f;
			// For this variant _rangeMax.y is 0.05 while rangeMax.y is 0.045. For every other
			// variant the two pairs match.
			togLink._rangeMin.y = -0.055f; togLink._rangeMax.y = 0.05f;
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44898))
		{
			togLink.rangeMin.y = -0.06f; togLink.rangeMax.y = 0.06f;
			togLink._rangeMin.y = -0.06f; togLink._rangeMax.y = 0.06f;
		}
		togLink.ryRevType = 1;
		togLink.ry = 0f;
		labObj.linkToPropertys.Add(togLink);

		togLink = new Lab3D.LinkToProperty();
		togLink.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(22902);
		togLink.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(23376);
		togLink.position = linkToCenter.transform.position;
		togLink.yRevType = 2;
		if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42176))
		{
			togLink.rangeMin.y = -0.03f; togLink.rangeMax.y = 0.02f;
			togLink._rangeMin.y = -0.03f; togLink._rangeMax.y = 0.02f;
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42250))
		{
			togLink.rangeMin.y = -0.035f; togLink.rangeMax.y = 0.026f;
			togLink._rangeMin.y = -0.035f; togLink._rangeMax.y = 0.026f;
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(36514))
		{
			togLink.rangeMin.y = -0.04f; togLink.rangeMax.y = 0.035f;
			togLink._rangeMin.y = -0.04f; togLink._rangeMax.y = 0.035f;
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37060))
		{
			togLink.rangeMin.y = -0.055f; togLink.rangeMax.y = 0.045f;
			togLink._rangeMin.y = -0.055f; togLink._rangeMax.y = 0.05f;
		}
		else if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(44898))
		{
			togLink.rangeMin.y = -0.06f; togLink.rangeMax.y = 0.06f;
			togLink._rangeMin.y = -0.06f; togLink._rangeMax.y = 0.06f;
		}
		togLink.ryRevType = 1;
		togLink.ry = 0f;
		labObj.linkToPropertys.Add(togLink);

		togLink = new Lab3D.LinkToProperty();
		togLink.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20142);
		togLink.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(43792);
		togLink.position = new Vector3(0, 0, 0);
		togLink.yRevType = 1;
		togLink.ryRevType = 1;
		togLink.rangeMin.y = 0f;
		// ry is 0.02 for that one variant and 0.01 for all the others.
		if (mlType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(42250))
			togLink.ry = 0.02f;
		else
			togLink.ry = 0.01f;
		labObj.linkToPropertys.Add(togLink);

		togLink = new Lab3D.LinkToProperty();
		togLink.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20750);
		togLink.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(43792);
		togLink.position = new Vector3(0, 0, 0);
		togLink.yRevType = 1;
		togLink.rangeMin.y = 0f;
		labObj.linkToPropertys.Add(togLink);

		togLink = new Lab3D.LinkToProperty();
		togLink.linkType = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20772);
		togLink.linkNameSW = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(43792);
		togLink.position = new Vector3(0, 0, 0);
		togLink.yRevType = 1;
		togLink.rangeMin.y = 0f;
		labObj.linkToPropertys.Add(togLink);
		//----------------------------------------------------------
		//设置碰撞盒
		Lab3D.AddTCBoxA(labObj, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(43792));

		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		// The menu offset scales with initMeshScale, giving (30, 30, 0) when the factor is 1.
		labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0);
		labObj.labMenu.iCount = 7;
		labObj.labMenu.strMenu = new string[7];
		labObj.labMenu.iMenuState = new int[7];
		//--------------------------
		labObj.labMenu.strMenu[0] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33238);
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu[1] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33346);
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.strMenu[2] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33456);
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.strMenu[3] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33560);
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33666);
		labObj.labMenu.iMenuState[4] = 2;
		labObj.labMenu.strMenu[5] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(22446);
		labObj.labMenu.iMenuState[5] = 2;
		labObj.labMenu.strMenu[6] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20510);
		labObj.labMenu.iMenuState[6] = 2;
		labObj.settingDialogName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(33774);

		// The object is registered last, so it only appears in Lab3D.labObjs once it is fully
		// configured.
		Lab3D.labObjs.Add(labObj);
	}

	/// <summary>
	/// Start fills the container tables after Awake. It requires mlType to parse as a float.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Start()
	{
		psParticleSteam.Stop();
		//----------------------------------------------
		labObj.labRongQi.HRCount = 30;
		labObj.labRongQi.degStep = 3f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		float radius = 0.023f * initMeshScale;
		float angle = 0f;
		// Builds 27 rows along an arc of radius 0.023*initMeshScale in 6° steps (0.104719765 rad),
		// from 0° up to 156°. Column 0 is radius·(1−cos) plus a 0.0014 offset, and column 1 is
		// radius·sin. At a factor of 1, row 0 gives 0.0014 and 0, and row 15 (90°) gives 0.0244
		// and 0.023.
		for (int i = 0; i < 27; i++)
		{
			labObj.labRongQi.HRStep[i, 0] = radius - radius * Mathf.Cos(angle) + 0.0014f * initMeshScale;
			labObj.labRongQi.HRStep[i, 1] = radius * Mathf.Sin(angle);
			angle += 0.104719765f;
		}
		// Three fixed rows continue the profile above the arc. CreatInitMesh reads all 30 rows, so
		// every row must be set before that call.
		labObj.labRongQi.HRStep[27, 0] = 0.048f * initMeshScale; labObj.labRongQi.HRStep[27, 1] = 0.007f * initMeshScale;
		labObj.labRongQi.HRStep[28, 0] = 0.0509f * initMeshScale; labObj.labRongQi.HRStep[28, 1] = 0.0056f * initMeshScale;
		labObj.labRongQi.HRStep[29, 0] = 0.0934f * initMeshScale; labObj.labRongQi.HRStep[29, 1] = 0.0056f * initMeshScale;
		labObj.labRongQi.CreatInitMesh(true, true, true);
		//-------------------------------------------
		labObj.labRongQi.HVCount = 8;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0.0014f * initMeshScale; labObj.labRongQi.HVStep[0, 1] = 0f;
		labObj.labRongQi.HVStep[1, 0] = 0.0253f * initOtherScale; labObj.labRongQi.HVStep[1, 1] = 100f * Single.Parse(mlType) / 500f;
		labObj.labRongQi.HVStep[2, 0] = 0.0435f * initOtherScale; labObj.labRongQi.HVStep[2, 1] = 200f * Single.Parse(mlType) / 500f;
		labObj.labRongQi.HVStep[3, 0] = 0.0535f * initOtherScale; labObj.labRongQi.HVStep[3, 1] = 250f * Single.Parse(mlType) / 500f;
		labObj.labRongQi.HVStep[4, 0] = 0.0635f * initOtherScale; labObj.labRongQi.HVStep[4, 1] = 300f * Single.Parse(mlType) / 500f;
		labObj.labRongQi.HVStep[5, 0] = 0.0839f * initOtherScale; labObj.labRongQi.HVStep[5, 1] = 400f * Single.Parse(mlType) / 500f;
		labObj.labRongQi.HVStep[6, 0] = 0.1041f * initOtherScale; labObj.labRongQi.HVStep[6, 1] = 500f * Single.Parse(mlType) / 500f;
		labObj.labRongQi.HVStep[7, 0] = 0.203f * initOtherScale; labObj.labRongQi.HVStep[7, 1] = 600f * Single.Parse(mlType) / 500f;
		//-------------------------------------------
		labObj.labRongQi.QDCount = 7;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep[0, 0] = 105f; labObj.labRongQi.QDStep[0, 1] = 0f; labObj.labRongQi.QDStep[0, 2] = 0;
		labObj.labRongQi.QDStep[1, 0] = 98f; labObj.labRongQi.QDStep[1, 1] = 100f * Single.Parse(mlType) / 500f; labObj.labRongQi.QDStep[1, 2] = 0;
		labObj.labRongQi.QDStep[2, 0] = 90f; labObj.labRongQi.QDStep[2, 1] = 200f * Single.Parse(mlType) / 500f; labObj.labRongQi.QDStep[2, 2] = 0;
		labObj.labRongQi.QDStep[3, 0] = 83f; labObj.labRongQi.QDStep[3, 1] = 300f * Single.Parse(mlType) / 500f; labObj.labRongQi.QDStep[3, 2] = 0;
		labObj.labRongQi.QDStep[4, 0] = 78f; labObj.labRongQi.QDStep[4, 1] = 400f * Single.Parse(mlType) / 500f; labObj.labRongQi.QDStep[4, 2] = 0;
		labObj.labRongQi.QDStep[5, 0] = 73f; labObj.labRongQi.QDStep[5, 1] = 500f * Single.Parse(mlType) / 500f; labObj.labRongQi.QDStep[5, 2] = 0;
		labObj.labRongQi.QDStep[6, 0] = 30f; labObj.labRongQi.QDStep[6, 1] = 600f * Single.Parse(mlType) / 500f; labObj.labRongQi.QDStep[6, 2] = 0;
		//--------------------------
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -105f; labObj.labRongQi.QDSolidStep[0, 1] = 0f;
		labObj.labRongQi.QDSolidStep[1, 0] = 0f; labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		labObj.labRongQi.QDSolidStep[2, 0] = 105f; labObj.labRongQi.QDSolidStep[2, 1] = -0f;
		//--------------------------
		labObj.labRongQi.qingDaoPoint = new Vector2(-0.0115f * initOtherScale, 0.203f * initOtherScale);
		labObj.labRongQi.yBottomQD = 0.002f;
		labObj.labRongQi.maxHeightQD = 0.203f * initOtherScale + 0.05f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.203f * initOtherScale, 0);
		labObj.labRongQi.daoGuanAxisR = 0.009f * initOtherScale;
		//---------------------------------------
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;//cm3 to m3
		LabRongQi.initGasDX(labObj.chemContainer);
		//-----------------------------
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
		labObj.labRongQi.psChenDianTypeAPosition = new Vector3(0, 0.05f, 0);

		// For each of the four systems, the emission and shape modules are cached on labRongQi and
		// the system is stopped. Update then hands the same objects to DrawQiPao and DrawChenDian.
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
		//---------------------------------------
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		// Clamps the object and seeds the link points, then runs one Update pass directly so that
		// state is set before the first frame's own Update.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Update();
	}

	/// <summary>
	/// LateUpdate runs after every Update in the frame, so the corrections see the final position
	/// set by UpdateTransFormForLink. ChenDianTypeB is not passed here.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	void LateUpdate()
	{
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psChenDianTypeA, labObj, gmePSChenDianTypeA.transform.localPosition, 1);
	}

	/// <summary>
	/// Update's order matters: clamping, then isMiFeng and menu, drawing, mass, rigidbody handling,
	/// and finally links. The links end with a second clamp and a second refresh, so the stored
	/// link positions match the final transform.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Update()
	{
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		//根据连接的物体判断是否密封
		labObj.chemContainer.isMiFeng = false;
		for (int i = 0; i < labObj.linkedBys.Count; i++)
		{
			LabObject linkedObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
			if (Vector3.Distance(linkedObj.gmeObj.transform.position, linkByCenter.transform.position) < 0.001)
			{
				if (linkedObj.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37810)))
				{
					labObj.chemContainer.isMiFeng = true;
					break;
				}
				else if (linkedObj.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37838)))
				{
					if (linkedObj.linkedBys.Count > 0)
						labObj.chemContainer.isMiFeng = true;
					break;
				}
				else if (linkedObj.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37866)))
				{
					if (linkedObj.linkedBys.Count > 1)
						labObj.chemContainer.isMiFeng = true;
					break;
				}
				else if (linkedObj.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(37894)))
				{
					if (linkedObj.linkedBys.Count > 2)
						labObj.chemContainer.isMiFeng = true;
					break;
				}
			}
		}

		//菜单状态
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			// A state of -1 is left untouched. Entry 0 is 1 only while isMiFeng, isQingDao and
			// isDaoZhi are all false and nothing is linked. Entry 1 is 1 only while isDaoZhi or
			// isQingDao is set.
			if (labObj.labMenu.iMenuState[0] != -1)
			{
				labObj.labMenu.iMenuState[0] = 1;
				if (labObj.chemContainer.isMiFeng)
					labObj.labMenu.iMenuState[0] = 0;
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
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
					labObj.labMenu.iMenuState[1] = 0;
			}
		}

		// These fields are passed by ref, so the draw calls can replace the objects they hold.
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawChenDian(labObj, ref gmePSChenDianTypeA, ref gmePSChenDianTypeB);
		// When isMiFeng is set, the steam system is stopped every frame; otherwise DrawZhengQi
		// receives it.
		if (labObj.chemContainer.isMiFeng)
			psParticleSteam.Stop();
		else
			labObj.labRongQi.DrawZhengQi(psParticleSteam);

		labObj.labRongQi.DealQingDao(labObj, 0f);
		labObj.labRongQi.DealYiChu(labObj);

		//计算质量
		labObj.mass = 0f;
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
			labObj.mass = rigidbody.mass;
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject linkedObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			if (Lab3D.mouseState == MouseState.DOWN && linkedObj.gmeObj.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
				continue;
			labObj.mass += linkedObj.mass;
		}

		// gmeTextNoraml is moved only when it exists. It is destroyed below when the object is
		// held without the control button.
		if (gmeTextNoraml != null)
			gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);

		// While the object is held with the mouse on the named layer, or while isQingDao is set,
		// the body is kept still: gravity off, asleep, zero velocity. Otherwise the stored gravity
		// and kinematic flags return, and X and Z velocity are zeroed every frame, leaving only
		// vertical motion.
		if ((gmeObjMain.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
			if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
				Destroy(gmeTextNoraml);
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
		}

		//更新烧杯和导管之间的胶皮管
		if (Lab3D.FindLinkedByByLinkNameSW(labObj, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(21466)) == null)
			cylinder1.GetComponent<Renderer>().enabled = false;
		else
			cylinder1.GetComponent<Renderer>().enabled = true;

		// Shadows are cast when the global flag is set or the object is on the named layer.
		// Otherwise they are turned off every frame.
		if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		else
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

		// Link points are refreshed before Lab3D.UpdateLinkTos reads them. They are refreshed
		// again after the transform may have snapped to a link and been clamped.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	//===========================================================
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
		// The indices match the order in which Awake added link0 and link1. This runs from Start
		// and twice per Update.
		labObj.linkByPropertys[0].position = linkByCenter.transform.position;
		labObj.linkByPropertys[1].position = linkByCenterDaoGuanLink1.transform.position;
	}
	//===========================================================
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		// Entries 0 and 1 follow linkToCenter's world position, and every later entry follows the
		// root. The third entry, built in Awake at linkToCenter's position, is therefore moved to
		// the root here.
		int i = 0;
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			if (i >= 2)
				linkToProperty.position = gameObject.transform.position;
			else
				linkToProperty.position = linkToCenter.transform.position;
			i++;
		}
	}
	//-----------------------------------------------------
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// While the object is held with the mouse on the named layer, links do not move it.
		if (gmeObjMain.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
			return;

		foreach (Lab3D.LinkedTo k in labObj.linkedTos)
		{
			// For each entry not of the excluded type, the body is made kinematic and placed at
			// the link point plus the stored relative offset. For the two types built around
			// linkToCenter, that child's local position is subtracted so the child, not the root,
			// lands on the point.
			if (k.linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				if (k.linkToProperty.linkType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(22278) || k.linkToProperty.linkType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(22902))
					labObj.gmeObj.transform.position = k.linkByProperty.position + k.relativePosition - linkToCenter.transform.localPosition;
				else
					labObj.gmeObj.transform.position = k.linkByProperty.position + k.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || labObj.linkedTos.Count == 1)
			{
				// For the excluded type, only Z is copied from the linked object, and only on the
				// named layer or when this is the sole link. X and Y are kept.
				GameObject targetGmeObj = Lab3D.FindLabObjectByGuid(k.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, targetGmeObj.transform.position.z);
			}
		}
	}
}
