/*
 * Simulates a sealed, air-filled lab object that a match can light and that then burns off its
 * air, and registers it in the shared Lab3D scene lists. Awake builds the LabObjectChem record and
 * Start fills its chemical container with 0.1 mol of Air. Each frame Update runs the
 * match-lighting step, then the burning step, then rigidbody handling while held, then the link
 * updates. The burning step scales and darkens the body from the remaining air and uses the oxygen
 * of any surrounding vessel to decide whether the flame survives. iDianRanState carries the phase
 * between frames, and the fire particle system's start size gates the shake check.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public partial class FeiZhi_S : MonoBehaviour
{
	/// <summary>
	/// Per-renderer material instance from Start, recoloured every burning frame.
	/// </summary>
	private Material mat_Body;

	public GameObject gmeBodyCube;

	public GameObject gmeFire;

	private GameObject gmeSmoke;

	public GameObject gmeHuoChai;

	/// <summary>
	/// Phase flag read by Update: 1 moves the match toward the body, 2 runs the burning simulation,
	/// and -1 and 0 run neither.
	/// </summary>
	public int iDianRanState;

	public LabObjectChem labObj;

	/// <summary>
	/// Local burning flag; 3 means burning and 0 means not, copied into the container's
	/// iHeatingType at the end of each burning frame.
	/// </summary>
	private float iHeatingType_HC;

	/// <summary>
	/// Time.time of the last match tween, so a new one-second tween starts at most once per second.
	/// </summary>
	private float _addiTween;

	/// <summary>
	/// Set to 0.03 on ignition, zeroed by a fast move in ZhengDangXiMie, and decayed during a
	/// shake.
	/// </summary>
	private float _KongQiStartSize;

	private ParticleSystem psFire;

	/// <summary>
	/// True while a new shake may begin; cleared when a shake starts and set again when it ends.
	/// </summary>
	private bool _zhenDang = true;

	/// <summary>
	/// Time.time when the current shake started, used for its two-second limit.
	/// </summary>
	private float startTimeZD;
	/// <summary>
	/// Fire position from the previous ZhengDangXiMie call; Vector3.zero means there is no previous
	/// sample.
	/// </summary>
	private Vector3 OldPos;
	private Vector3 backupPosition;
	private Vector3 backupeulerAngles;

	private bool isShaking;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// ObjNameNO++ hands out the current counter and then advances it. If it was 5, the name
		// gets 5 and showName below gets 6 - 1 = 5, so both carry the same number.
		base.gameObject.name = "案例十三压强与温度关系实验" + Lab3D.ObjNameNO++;
		gmeHuoChai.SetActive(false);
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = "案例十三压强与温度关系实验" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.isFreeObject = true;
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Position limits are the desktop bounds with zero margin on x and z.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		// Adds one attach point of type "XYZ轴" that other objects can link to;
		// UpdateLinkToPropertys moves it to this object's position every frame.
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "XYZ轴";
		linkToProperty.linkNameSW = "XYZ轴SW";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = -0.001f;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0.0005f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, "XYZ轴");
		labObj.isMenuEnable = false;
		// The menu has two slots, but only slot 0 gets a label and state 1, and the menu starts
		// disabled.
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
		labObj.labMenu.iCount = 2;
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.strMenu[0] = "FeiZhi_S_menu0";
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState[0] = 1;
		Lab3D.labObjs.Add(labObj);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		labObj.chemContainer.isMiFeng = true;
		// The air amount is the 0.1 mol reference that the burning step divides by when sizing and
		// colouring the body.
		labObj.chemContainer.AddYP("Air", 0.1f);
		labObj.chemContainer.fMaxV = 1f;
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("Air")] = 1;
		labObj.chemContainer.iHeatingType = 0;
		gmeSmoke = Lab3D.GetChildGameObjectStartsWith(gameObject, "Smoke");
		// Reading .material gives this renderer its own material copy, so colour changes do not
		// reach other objects that share the asset.
		mat_Body = gmeBodyCube.GetComponent<MeshRenderer>().material;
		gmeSmoke.GetComponent<ParticleSystem>().Stop();
		psFire = gmeFire.GetComponent<ParticleSystem>();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		if (labObj.isDianRaning)
		{
			// Being linked by exactly one object cancels the lighting attempt and resets the
			// phase.
			if (labObj.linkedBys.Count == 1)
			{
				labObj.isDianRaning = false;
				iDianRanState = 0;
			}
			else if (iDianRanState == 1)
			{
				// Within 0.03 units the match counts as touching. It is hidden and parked back at
				// its local rest position, and the flame starts in phase 2.
				if (Vector3.Distance(gmeHuoChai.transform.position, base.gameObject.transform.position) < 0.03f)
				{
					labObj.isDianRaning = false;
					gmeHuoChai.SetActive(false);
					gmeFire.SetActive(true);
					if (!gmeFire.GetComponent<ParticleSystem>().isPlaying)
					{
						gmeFire.GetComponent<ParticleSystem>().Play();
					}
					_KongQiStartSize = 0.03f;
					iDianRanState = 2;
					iTween.Stop(gmeHuoChai);
					gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0f);
				}
				else if (Time.time - _addiTween > 1f)
				{
					iTween.MoveTo(gmeHuoChai, base.gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0f), 1f);
					_addiTween = Time.time;
				}
			}
		}
		if (iDianRanState == 2)
		{
			iHeatingType_HC = 3f;
			float airMol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Air")];
			// Size tracks the remaining air as a fraction of the starting 0.1 mol. At 0.05 mol the
			// scale is (0.5, 0.1776, 0.5).
			gmeBodyCube.transform.localScale = new Vector3(airMol / 0.1f, airMol / 0.1f * 0.35521f, airMol / 0.1f);
			// Colour fades from (246, 242, 242)/255 at 0.1 mol to (36, 31, 31)/255 at 0 mol.
			mat_Body.color = new Color((36f + 210f * airMol / 0.1f) / 255f, (31f + 211f * airMol / 0.1f) / 255f, (31f + 211f * airMol / 0.1f) / 255f);
			// Keeps the previous parent name so a change of vessel can be detected below.
			string parentName = labObj.parentName;
			float fWaterDistance = 0f;
			LabObjectChem labRongQi = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, base.transform.position, out fWaterDistance);
			if (labRongQi != null)
			{
				labObj.parentName = labRongQi.name;
				labObj.chemContainer.parentLabObj = labRongQi;
				// A positive distance to the liquid counts as above it. Zero or below counts as
				// submerged, which puts out the flame and leaves phase 2.
				if (fWaterDistance > 0f)
				{
					labObj.chemContainer.isInParentLiquid = false;
				}
				else
				{
					labObj.chemContainer.isInParentLiquid = true;
					iDianRanState = -1;
					iHeatingType_HC = 0f;
					gmeFire.GetComponent<ParticleSystem>().Stop();
				}
			}
			else
			{
				labObj.parentName = "";
				labObj.chemContainer.parentLabObj = null;
				labObj.chemContainer.isInParentLiquid = false;
				labRongQi = null;
			}
			if (parentName != labObj.parentName)
			{
				// A change of vessel flags the container's reactions for recalculation.
				labObj.chemContainer.isAutoFanYingNeedUpdate = true;
			}
			float o2Ratio = 0f;
			if (labRongQi != null)
			{
				float o2Mol = 0f;
				int o2Index = labRongQi.chemContainer.GetYPIndex("O2");
				if (o2Index != -1)
				{
					o2Mol = labRongQi.chemContainer.yp_mol[o2Index];
				}
				// An open vessel counts as ordinary air with an O2 ratio of 0.21, unless it holds
				// any CO2 entry at all. While burning, air falls by 0.005 mol per second, so 0.1
				// mol lasts about 20 seconds.
				if (labRongQi.name.StartsWith("OpenRongQi"))
				{
					o2Ratio = 0.21f;
					if (iHeatingType_HC == 3f)
					{
						int airIndex = labObj.chemContainer.GetYPIndex("Air");
						if (labObj.chemContainer.yp_mol[airIndex] > 0f)
						{
							labObj.chemContainer.yp_mol[airIndex] -= 0.005f * Time.deltaTime;
						}
					}
					if (labRongQi.chemContainer.GetYPIndex("CO2") != -1)
					{
						o2Ratio = 0f;
					}
				}
				else if (labRongQi.chemContainer.all_qiti_mol < 1E-10)
				{
					o2Ratio = 0f;
				}
				else
				{
					// For example, 0.02 mol O2 out of 0.1 mol of gas gives 0.2.
					o2Ratio = o2Mol / labRongQi.chemContainer.all_qiti_mol;
				}
			}
			else
			{
				o2Ratio = 0.21f;
				if (gmeFire.GetComponent<ParticleSystem>().startSize != 0f && gmeFire.GetComponent<ParticleSystem>().isPlaying)
				{
					if (iHeatingType_HC == 3f)
					{
						int airIndex = labObj.chemContainer.GetYPIndex("Air");
						if (labObj.chemContainer.yp_mol[airIndex] > 0f)
						{
							labObj.chemContainer.yp_mol[airIndex] -= 0.005f * Time.deltaTime;
						}
					}
				}
				else
				{
					iHeatingType_HC = 0f;
				}
			}
			// Above 0.22 the flame is kept burning. From 0.03 to 0.22, which includes the 0.21 of
			// open air, only the shake check runs. At 0.03 or below the flame goes out, with smoke
			// if it was burning.
			if (o2Ratio > 0.22)
			{
				iHeatingType_HC = 3f;
			}
			else if (o2Ratio > 0.03)
			{
				ZhengDangXiMie();
			}
			else
			{
				if (iHeatingType_HC == 3f)
				{
					gmeSmoke.GetComponent<ParticleSystem>().Play();
				}
				iDianRanState = -1;
				iHeatingType_HC = 0f;
				gmeFire.GetComponent<ParticleSystem>().Stop();
			}
			// Written as a negated test so that NaN is also caught. It clamps any overshoot from
			// the per-frame subtraction back to 0 and turns the fire off.
			if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Air")] > 0f))
			{
				labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Air")] = 0f;
				if (iHeatingType_HC == 3f)
				{
					gmeSmoke.GetComponent<ParticleSystem>().Play();
				}
				iHeatingType_HC = 0f;
				gmeFire.SetActive(false);
			}
			if (iHeatingType_HC == 3f)
			{
				labObj.chemContainer.iHeatingType = 3;
			}
			else
			{
				labObj.chemContainer.iHeatingType = 0;
			}
		}
		// A small, non-zero fire start size lets a fast move trigger the shake check. A size of
		// exactly 0 resets the body's rotation instead.
		if (gmeFire.activeSelf && gmeFire.GetComponent<ParticleSystem>().startSize <= 0.03f && gmeFire.GetComponent<ParticleSystem>().startSize > 0f)
		{
			ZhengDangXiMie();
		}
		else if (gmeFire.GetComponent<ParticleSystem>().startSize == 0f)
		{
			base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
		// While the object is held with the mouse down, physics is frozen. Otherwise the rigidbody
		// returns to the labObj settings and keeps only its vertical velocity.
		if (base.gameObject.layer == LayerMask.NameToLayer("Hand") && Lab3D.mouseState == MouseState.DOWN)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		// Link data is refreshed first, then this object's attach point is moved, then the object
		// snaps to whatever it is linked to.
		Lab3D.UpdateLinkTos(labObj);
		UpdateLinkToPropertys();
		UpdateTransFormForLink();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		// Copies the current world position into every attach point, so objects linked to this one
		// follow it.
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Skipped while the object is held, so dragging is not overridden by a link.
		if (base.gameObject.layer == LayerMask.NameToLayer("Hand") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		using (List<Lab3D.LinkedTo>.Enumerator enumerator = labObj.linkedTos.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Lab3D.LinkedTo linkedTo = enumerator.Current;
				// For a link other than "MOVE", the object turns kinematic and snaps to the
				// target's attach point plus the stored offset.
				if (linkedTo.linkType != "MOVE")
				{
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
					labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				}
				else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Hand") || labObj.linkedTos.Count == 1)
				{
					if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
					{
						continue;
					}
					GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
				}
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void ZhengDangXiMie()
	{
		// Acts only when the fire's start size is exactly 0.03.
		if (gmeFire.GetComponent<ParticleSystem>().startSize != 0.03f)
		{
			return;
		}
		Vector3 position = gmeFire.transform.position;
		float moveDistance = 0f;
		// The first sample after OldPos is zero counts as no movement.
		moveDistance = ((!(OldPos != Vector3.zero)) ? 0f : Vector3.Distance(position, OldPos));
		OldPos = position;
		// Speed is distance per frame divided by frame time. For example, 0.1 units in a 0.016 s
		// frame is 6.25 units per second, which exceeds 5 and zeroes _KongQiStartSize.
		if (moveDistance / Time.deltaTime > 5f)
		{
			_KongQiStartSize = 0f;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void _ShakeGame()
	{
		if (!isShaking && _zhenDang)
		{
			// A shake starts only when nothing links to this object and it links to nothing or to
			// a single "MOVE" target. It saves the pose so the pose can be restored afterwards.
			if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "MOVE")))
			{
				backupPosition = base.gameObject.transform.position;
				backupeulerAngles = base.gameObject.transform.eulerAngles;
				isShaking = true;
				startTimeZD = Time.time;
				_zhenDang = false;
			}
			else
			{
				labObj.labRongQi.isZhenDang = false;
				isShaking = false;
			}
		}
		if (!isShaking)
		{
			return;
		}
		// After two seconds the saved pose is restored and another shake is allowed.
		if (Time.time - startTimeZD > 2f)
		{
			isShaking = false;
			_zhenDang = true;
			base.gameObject.transform.position = backupPosition;
			base.gameObject.transform.eulerAngles = backupeulerAngles;
			labObj.labRongQi.isZhenDang = false;
			_KongQiStartSize = 0f;
			return;
		}
		if (labObj.labRongQi.boolZD)
		{
			// An angle above 180 is folded to its negative so the comparisons below work in a
			// signed range.
			if (labObj.labRongQi.currentRadZD > 180f)
			{
				labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
			}
			// The z rotation swings between minRadZD and maxRadZD at speedZD degrees per second,
			// and boolZD flips direction at each limit.
			if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
			{
				labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
				base.gameObject.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);
			}
			else
			{
				labObj.labRongQi.boolZD = false;
				labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
				base.gameObject.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);
			}
		}
		else if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
		{
			labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
			base.gameObject.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);
		}
		else
		{
			labObj.labRongQi.boolZD = true;
			labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
			base.gameObject.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);
		}
		base.gameObject.transform.parent = null;
		// While pouring or shaking, every attach point on this object is disabled except "MOVE"
		// link-to points. Otherwise all are enabled again.
		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
		{
			using (List<Lab3D.LinkByProperty>.Enumerator enumerator = labObj.linkByPropertys.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					enumerator.Current.isEnable = false;
				}
			}
			using (List<Lab3D.LinkToProperty>.Enumerator enumerator2 = labObj.linkToPropertys.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					Lab3D.LinkToProperty ltp = enumerator2.Current;
					if (ltp.linkType != "MOVE")
					{
						ltp.isEnable = false;
					}
				}
			}
		}
		else
		{
			using (List<Lab3D.LinkByProperty>.Enumerator enumerator = labObj.linkByPropertys.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					enumerator.Current.isEnable = true;
				}
			}
			using (List<Lab3D.LinkToProperty>.Enumerator enumerator2 = labObj.linkToPropertys.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					enumerator2.Current.isEnable = true;
				}
			}
		}
		// Decays by 0.015 per second and is clamped at 0, so 0.03 reaches 0 after about two
		// seconds, the length of a shake.
		if (_KongQiStartSize >= 0f)
		{
			_KongQiStartSize -= 0.015f * Time.deltaTime;
		}
		else
		{
			_KongQiStartSize = 0f;
		}
	}
}
