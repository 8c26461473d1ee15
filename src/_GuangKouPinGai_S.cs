/*
 * Registers a tabletop object with the shared Lab3D scene state, then keeps its physics, shadow
 * and link attachment in step every frame. Awake reads which of six variants the prefab name names
 * and renames the object uniquely. It then builds a LabObject record with the starting transform,
 * rigidbody settings, desktop position limits and one link point, and adds it to Lab3D.labObjs.
 * Start restores that transform and those rigidbody flags and clamps them through Lab3D. Update
 * toggles physics while the object is held and sets shadow casting. It also copies the current
 * position into the link point, snaps the object onto what it is linked to, and clamps again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class _GuangKouPinGai_S : MonoBehaviour
{
	private GameObject gmeObjMain;
	private GameObject gmeBody;
	/// <summary>
	/// Variant code "1" to "6" taken from the name prefix in Awake; it picks the prefab name, the
	/// lower height limit and the link type, and stays null when no prefix matches.
	/// </summary>
	private string mlType;
	private LabObject labObj;

	/// <summary>
	/// Filled at most once, from the first link whose type starts with LinkTop but is not
	/// LinkTopA_S; until then each such link is checked again.
	/// </summary>
	public GameObject gmeGuangKouPing;

	/// <summary>
	/// 程序开始使用的函数（不受脚本Enabled属性限制）
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Awake()
	{
		gmeObjMain = this.gameObject;
		// Found by name prefix; Update reads its Renderer to switch shadows, so the prefab needs
		// such a child with a Renderer.
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_guangkou_");
		if (gmeObjMain.name.StartsWith("YQ005_01"))
		{
			mlType = "1";
			// Lab3D.ObjNameNO is a shared counter read and then incremented, so each instance gets
			// its own suffix: with the counter at 7, a YQ005_03 clone becomes YQ005_03_7 and the
			// counter moves to 8.
			gmeObjMain.name = "YQ005_01_" + (Lab3D.ObjNameNO++);
		}
		else if (gmeObjMain.name.StartsWith("YQ005_02"))
		{
			mlType = "2";
			gmeObjMain.name = "YQ005_02_" + (Lab3D.ObjNameNO++);
		}
		else if (gmeObjMain.name.StartsWith("YQ005_03"))
		{
			mlType = "3";
			gmeObjMain.name = "YQ005_03_" + (Lab3D.ObjNameNO++);
		}
		else if (gmeObjMain.name.StartsWith("YQ005_04"))
		{
			mlType = "4";
			gmeObjMain.name = "YQ005_04_" + (Lab3D.ObjNameNO++);
		}
		else if (gmeObjMain.name.StartsWith("YQ005_05"))
		{
			mlType = "5";
			gmeObjMain.name = "YQ005_05_" + (Lab3D.ObjNameNO++);
		}
		else if (gmeObjMain.name.StartsWith("YQ005_06"))
		{
			mlType = "6";
			gmeObjMain.name = "YQ005_06_" + (Lab3D.ObjNameNO++);
		}
		else
		{
			// With no match mlType stays null, so below no prefab name, minimum position or link
			// type gets set.
			Debug.LogError("Error: 脚本_Prefab_开头的与预制件名称不一致!!!");
		}

		labObj = new LabObject();
		{
			labObj.gmeObj = gmeObjMain;
			// Copied after the rename, so the record carries the unique name.
			labObj.name = gmeObjMain.name;

			labObj.parentName = "";

			if (mlType == "1")
			{
				labObj.prefabName = "YQ005_01";
			}
			else if (mlType == "2")
			{
				labObj.prefabName = "YQ005_02";
			}
			else if (mlType == "3")
			{
				labObj.prefabName = "YQ005_03";
			}
			else if (mlType == "4")
			{
				labObj.prefabName = "YQ005_04";
			}
			else if (mlType == "5")
			{
				labObj.prefabName = "YQ005_05";
			}
			else if (mlType == "6")
			{
				labObj.prefabName = "YQ005_06";
			}
			else
			{
				Debug.LogError("Error: 脚本_Prefab_开头的与预制件名称不一致!!!");
			}

			labObj.type = ObjCBChinese.tq_StrParam;

			// Captured here so Start can rebuild position, rotation and scale from the record.
			labObj.position0 = this.transform.position;
			labObj.eulerAngles0 = this.transform.eulerAngles;
			labObj.scale0 = this.transform.localScale;

			labObj.isCastShadows = true;

			labObj.isRigidbody = true;
			labObj.isUseGravity = true;
			labObj.isKinematic = false;
			labObj.mass = 0.02f;

			labObj.limitPXType = 2;
			labObj.limitPYType = 2;
			labObj.limitPZType = 2;

			// Minimum y is the desktop bottom plus a per-variant offset (0.0192, 0.01533 or
			// 0.01193), while x and z keep a 0.005 margin inside the desktop on both sides.
			if (mlType == "1" || mlType == "2")
			{
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.0192f, Lab3D.labScene.desktopMin.z + 0.005f);
			}
			if (mlType == "3" || mlType == "4")
			{
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.01533f, Lab3D.labScene.desktopMin.z + 0.005f);
			}
			if (mlType == "5" || mlType == "6")
			{
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.01193f, Lab3D.labScene.desktopMin.z + 0.005f);
			}
			labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y - 0f, Lab3D.labScene.desktopMax.z - 0.005f);

			labObj.limitEXType = 1;
			labObj.limitEYType = 1;
			labObj.limitEZType = 0;

			labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

			// This becomes index 0 of linkToPropertys, which UpdateLinkToPropertys writes every
			// frame.
			Lab3D.LinkToProperty nLinkTop = new Lab3D.LinkToProperty();
			if (mlType == "1" || mlType == "2")
			{
				nLinkTop.linkType = "LinkTopA_S";
			}
			else if (mlType == "3" || mlType == "4")
			{
				nLinkTop.linkType = "LinkTopB_S";
			}
			else if (mlType == "5" || mlType == "6")
			{
				nLinkTop.linkType = "LinkTopC_S";
			}
			nLinkTop.linkNameSW = ObjCBChinese.tq_StrParam;
			nLinkTop.isStrong = true;
			nLinkTop.position = new Vector3(0f, 0f, 0f);
			nLinkTop.xRevType = 1;
			nLinkTop.yRevType = 1;
			nLinkTop.zRevType = 1;
			nLinkTop.rangeMin.x = 0f;
			nLinkTop.rangeMin.y = 0f;
			nLinkTop.rangeMin.z = 0f;
			labObj.linkToPropertys.Add(nLinkTop);

			// 碰撞体限制
			Lab3D.AddTCBoxA(labObj, ObjCBChinese.tq_StrParam);
		}
		Lab3D.labObjs.Add(labObj);

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	/// <summary>
	/// 脚本启动时使用的函数（脚本Enabled属性为true时执行，为false不会执行）
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Start()
	{
		{
			// Rotation is reset to identity before Rotate, so the stored Euler angles replace the
			// current orientation instead of adding to it.
			labObj.gmeObj.transform.position = labObj.position0;
			labObj.gmeObj.transform.rotation = Quaternion.identity;
			labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
			labObj.gmeObj.transform.localScale = labObj.scale0;

			if (labObj.isRigidbody)
			{
				// Awake always sets isRigidbody, so this path expects a Rigidbody on the object.
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			}

			Lab3D.FixPosition(labObj);
			Lab3D.FixVelocity(labObj);
		}

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// One Update pass runs right away, so link snapping and clamping apply from the start.
		Update();
	}

	/// <summary>
	/// 每帧执行的函数（脚本Enabled属性为true时执行，为false不会执行）
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Update()
	{
		// At or below height 0.05, the object is lifted back to y 0.05 unless its z angle is at
		// least 179.
		if (gameObject.transform.position.y <= 0.05f)
		{
			gameObject.transform.eulerAngles = Vector3.RotateTowards(gameObject.transform.eulerAngles, new Vector3(0f, 0f, 180f), 0f, 10f);
			if (gameObject.transform.eulerAngles.z < 179f)
			{
				gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.05f, gameObject.transform.position.z);
			}
		}
		else
		{
			gameObject.transform.eulerAngles = Vector3.RotateTowards(gameObject.transform.eulerAngles, new Vector3(0f, 0f, 0f), 0f, 10f);
		}

		// While held on the HoldingLeft layer with the mouse down, gravity is off and velocity is
		// zeroed so the object does not fall from the hand; otherwise the record's flags return
		// and only vertical velocity is kept, cancelling sideways drift.
		if (gmeObjMain.layer == LayerMask.NameToLayer("HoldingLeft") && Lab3D.mouseState == MouseState.DOWN)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
			}
		}

		// 显示/隐藏阴影
		if (Lab3D.isAlwaysShowShadow)
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else if (gmeObjMain.layer == LayerMask.NameToLayer("HoldingLeft"))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// Link positions are refreshed before Lab3D.UpdateLinkTos so it sees this frame's
		// position, then again after snapping and clamping so they match the final position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{

	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		// Index 0 always exists because Awake adds one link point; a second point, if present,
		// follows the same position.
		labObj.linkToPropertys[0].position = this.gameObject.transform.position;
		if (labObj.linkToPropertys.Count > 1) labObj.linkToPropertys[1].position = this.gameObject.transform.position;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Skipped while held, so a dragged object is not pulled back onto its link.
		if (gmeObjMain.layer == LayerMask.NameToLayer("HoldingLeft") && Lab3D.mouseState == MouseState.DOWN) return;

		foreach (Lab3D.LinkedTo link in labObj.linkedTos)
		{
			// Any link other than LinkTopA_S makes the object kinematic and places it at the
			// linked point plus the stored offset: a point at (1, 0.8, 2) with offset (0, 0.02, 0)
			// puts it at (1, 0.82, 2).
			if (link.linkType != "LinkTopA_S")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = link.linkByProperty.position + link.relativePosition;
				if (gmeGuangKouPing == null && link.linkType.StartsWith("LinkTop"))
				{
					gmeGuangKouPing = Lab3D.FindLabObjectByGuid(link.guid).gmeObj;
				}
			}
			else
			{
				// A LinkTopA_S link only copies the linked object's z, and only when this object
				// is held or has exactly one link.
				if (labObj.gmeObj.layer != LayerMask.NameToLayer("HoldingLeft")
					&& labObj.linkedTos.Count != 1)
				{
					continue;
				}
				// The guid lookup can return null, so it is checked before its gmeObj is read.
				if (Lab3D.FindLabObjectByGuid(link.guid) != null)
				{
					GameObject gmeLinked = Lab3D.FindLabObjectByGuid(link.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
																		labObj.gmeObj.transform.position.y,
																		gmeLinked.transform.position.z);
				}
			}
		}
	}
}
