/*
 * A candle-like burning stick for the lab scene: on Awake it registers itself with Lab3D as a
 * movable lab object holding a container with 0.1 mol of one species, and each Update drives a
 * lighting sequence through iDianRanState. In state 2 it burns that species down, shrinks the body
 * and moves the flame tip, then looks for a container around the tip and sets the flame size from
 * the gas fraction there. The flame goes out when the stick is dipped in liquid, when the gas
 * fraction is low or when the species runs out. Shaking and fast movement shrink _KongQiStartSize,
 * which the flame size then follows.
 */
using UnityEngine;

public partial class MuTiao_S : MonoBehaviour
{
	public Material Huox;

	public GameObject gmeHuoXin;

	public GameObject gmeBodyCube;

	public GameObject gmeCubeXin;

	public GameObject gmeFire;

	private GameObject gmeSmoke;

	public GameObject gmeHuoChai;

	/// <summary>
	/// Lighting state: 0 starts the match animation, 1 waits for the match to reach the bottom
	/// point, 2 is burning and -1 is extinguished.
	/// </summary>
	public int iDianRanState;

	public LabObjectChem labObj;

	public Transform gmeBottom;

	/// <summary>
	/// Set to 3 while the flame counts as heating and 0 otherwise; the state-2 block copies it into
	/// chemContainer.iHeatingType.
	/// </summary>
	private float iHeatingType_HC;

	/// <summary>
	/// Time of the last match tween, so a stalled tween is restarted at most once per second.
	/// </summary>
	private float _addiTween;

	/// <summary>
	/// Flame start size in plain air. It is 0.03 after lighting, decays while shaking, and
	/// ZhengDangXiMie sets it to 0 on fast movement, which shrinks the flame to nothing.
	/// </summary>
	public float _KongQiStartSize;
	/// <summary>
	/// Last sampled flame position for the speed check in ZhengDangXiMie; Vector3.zero means no
	/// sample yet.
	/// </summary>
	private Vector3 OldPos;
	private Vector3 backupPosition;
	private Vector3 backupeulerAngles;

	/// <summary>
	/// Seconds spent in the SceneC stirring-rod case; after 5 s the gas ratio drops to 0. It resets
	/// to 0 whenever the tip is in no container.
	/// </summary>
	private float fKongQiConstant;

	/// <summary>
	/// True when a new shake may begin; it is cleared for the 2 s a shake runs.
	/// </summary>
	private bool _zhenDang = true;

	private float startTimeZD;

	private bool isShaking;

	private void Awake()
	{
		// ObjNameNO is post-incremented, so showName below reuses the same number: with a counter
		// of 4, the name is MuTiao_4, the counter becomes 5 and showName is "Name4".
		base.gameObject.name = "MuTiao_" + Lab3D.ObjNameNO++;
		gmeHuoChai.SetActive(false);
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = "Name" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
		labObj.isFreeObject = true;
		labObj.position0 = base.transform.position;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The position limits are the desktop bounds; Update later raises the minimum y.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
		labObj.limitEXType = 0;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		Lab3D.AddTCBoxA(labObj, "Name");
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
		// The two menu entries and their two state slots must stay the same length as iCount.
		labObj.labMenu.iCount = 2;
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.strMenu[0] = "?δ????";
		labObj.labMenu.strMenu[1] = "??????";
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState[0] = 2;
		labObj.labMenu.iMenuState[1] = 2;
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		// The body length is computed as mol / 0.1, so the 0.1 added here means full length;
		// OnReset must add the same amount.
		labObj.chemContainer.fMaxV = 1f;
		labObj.chemContainer.iHeatingType = 0;
		labObj.chemContainer.isMiFeng = true;
		gmeBottom = Lab3D.GetChildGameObjectByName(base.gameObject, "gmeBottom_MuTiao").transform;
		gmeSmoke = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Smoke_Particle");
		labObj.chemContainer.AddYP("O??", 0.1f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("O??")] = 1;
		// Smoke stays stopped until a heating flame goes out.
		gmeSmoke.GetComponent<ParticleSystem>().Stop();
	}

	private void Update()
	{
		// When the stick is in the Default layer and tilted to within 2 degrees of x = 90, the
		// rotation is snapped upright. In SceneA and SceneB it gets a fixed 15 degree z tilt, and
		// elsewhere it keeps only its z angle.
		if (base.gameObject.layer == LayerMask.NameToLayer("Default") && Mathf.Abs(base.transform.eulerAngles.x - 90f) < 2f)
		{
			if (Lab3D.currentSceneName == "SceneA" || Lab3D.currentSceneName == "SceneB")
			{
				base.transform.eulerAngles = new Vector3(0f, 0f, 15f);
				if (Lab3D.currentSceneName == "SceneB")
				{
					labObj.chemContainer.fanYingSpeed = 0.2f;
				}
			}
			else
			{
				base.transform.eulerAngles = new Vector3(0f, 0f, base.transform.eulerAngles.z);
			}
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.2f, Lab3D.labScene.desktopMin.z + 0f);
		}
		else if (Mathf.Abs(base.transform.eulerAngles.x - 0f) < 2f)
		{
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.2f, Lab3D.labScene.desktopMin.z + 0f);
		}
		// Heat above 230 starts lighting an unburning splint directly in state 1. The match is put
		// on the bottom point and is not shown, so the splint lights at the next check.
		if (labObj.chemContainer.wendu > 230f && !labObj.isDianRaning && iDianRanState != 2)
		{
			iDianRanState = 1;
			labObj.isDianRaning = true;
			gmeHuoChai.transform.position = gmeBottom.position;
		}
		if (labObj.isDianRaning)
		{
			// Exactly one object linked onto the stick cancels lighting and returns the state to
			// 0.
			if (labObj.linkedBys.Count == 1)
			{
				labObj.isDianRaning = false;
				iDianRanState = 0;
			}
			else
			{
				// State 0 shows the match at its rest offset and tweens it to the bottom point
				// over 1 s.
				if (iDianRanState == 0)
				{
					gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0f);
					gmeHuoChai.SetActive(true);
					iTween.MoveTo(gmeHuoChai, gmeBottom.position, 1f);
					iDianRanState = 1;
				}
				if (iDianRanState == 1)
				{
					// Arrival within 1 mm lights the flame. The material is swapped, the particles
					// start at size 0.03 and the state becomes 2. OldPos is sampled so the first
					// speed check has a baseline.
					if (Vector3.Distance(gmeHuoChai.transform.position, gmeBottom.position) < 0.001f)
					{
						labObj.isDianRaning = false;
						gmeHuoChai.SetActive(false);
						gmeFire.SetActive(true);
						gmeHuoXin.GetComponent<MeshRenderer>().material = Huox;
						if (!gmeFire.GetComponent<ParticleSystem>().isPlaying)
						{
							gmeFire.GetComponent<ParticleSystem>().Play();
						}
						_KongQiStartSize = 0.03f;
						gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
						iDianRanState = 2;
						iTween.Stop(gmeHuoChai);
						gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0f);
						OldPos = gmeFire.transform.position;
					}
					else if (Time.time - _addiTween > 1f)
					{
						iTween.MoveTo(gmeHuoChai, gmeBottom.position, 1f);
						_addiTween = Time.time;
					}
				}
			}
		}
		if (iDianRanState == 2)
		{
			iHeatingType_HC = 3f;
			float bodyMol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("O??")];
			// The length scale equals mol / 0.1; for example, 0.05 mol gives 0.5. At 0.03 or below
			// (0.003 mol) the object is deleted, and the return skips the rest of the frame.
			gmeBodyCube.transform.localScale = new Vector3(1f, bodyMol / 0.1f, 1f);
			if (gmeBodyCube.transform.localScale.y <= 0.03f)
			{
				Lab3D.DeleteLabObject(labObj.name);
				return;
			}
			// After 5% has burned (mol at or below 0.095), the core is kept 0.05 longer than the
			// body. The minimum height becomes desktop + 2 × mol + 0.01, for example +0.11 at 0.05
			// mol.
			if (bodyMol * 10f <= 0.95f)
			{
				gmeCubeXin.transform.localScale = new Vector3(1f, bodyMol / 0.1f + 0.05f, 1f);
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + bodyMol * 2f + 0.01f, Lab3D.labScene.desktopMin.z + 0f);
			}
			// The tip tracks the shrinking body: local y is -0.1975 at 0.1 mol and -0.0975 at 0.05
			// mol. The fire follows the tip.
			gmeHuoXin.transform.localPosition = new Vector3(0f, -0.2f * (bodyMol / 0.1f) + 0.0025f, 0f);
			gmeFire.transform.position = gmeHuoXin.transform.position;
			string parentName = labObj.parentName;
			float fWaterDistance = 0f;
			LabObjectChem labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeFire.transform.position, out fWaterDistance);
			if (labObjectChem != null)
			{
				labObj.parentName = labObjectChem.name;
				labObj.chemContainer.parentLabObj = labObjectChem;
				// The tip counts as in the liquid only when fWaterDistance is zero or less and the container
				// holds some liquid. When both hold, the flame is put out as when it is dipped.
				if (fWaterDistance > 0f || labObjectChem.chemContainer.liquidV <= 0f)
				{
					labObj.chemContainer.isInParentLiquid = false;
				}
				else
				{
					labObj.chemContainer.isInParentLiquid = true;
					iDianRanState = -1;
					iHeatingType_HC = 0f;
					gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
					gmeFire.GetComponent<ParticleSystem>().Stop();
				}
			}
			else
			{
				labObj.parentName = "";
				labObj.chemContainer.parentLabObj = null;
				labObj.chemContainer.isInParentLiquid = false;
			}
			// A change of container marks the automatic reactions for update.
			if (parentName != labObj.parentName)
			{
				labObj.chemContainer.isAutoFanYingNeedUpdate = true;
			}
			float gasRatio = 0f;
			if (labObjectChem == null)
			{
				// In open air the ratio is 0.21. A heating flame burns 0.0005 mol per second, so
				// it takes about 194 s to go from 0.1 down to the 0.003 deletion point.
				fKongQiConstant = 0f;
				gasRatio = 0.21f;
				if (gmeFire.GetComponent<ParticleSystem>().startSize == 0f || !gmeFire.GetComponent<ParticleSystem>().isPlaying)
				{
					iHeatingType_HC = 0f;
				}
				if (iHeatingType_HC == 3f)
				{
					int ypIndex = labObj.chemContainer.GetYPIndex("O??");
					if (labObj.chemContainer.yp_mol[ypIndex] > 0f)
					{
						labObj.chemContainer.yp_mol[ypIndex] -= 0.0005f * Time.deltaTime;
					}
				}
			}
			else
			{
				GameObject gmeBodymesh = null;
				// In SceneC, with a container whose name starts with hr_jiaobang, the rod's
				// material decides the ratio. If the material name lacks the given prefix, there
				// is air for the first 5 s and none after that. Otherwise the container's gas mix
				// is used.
				if (Lab3D.currentSceneName == "SceneC" && labObjectChem.name.StartsWith("hr_jiaobang"))
				{
					gmeBodymesh = Lab3D.GetChildGameObjectByName(labObjectChem.gmeObj, "Bodymesh");
				}
				if (gmeBodymesh != null && !gmeBodymesh.GetComponent<MeshRenderer>().material.name.StartsWith("jiaoban_lv_point8_data_0 (Instance)"))
				{
					fKongQiConstant += Time.deltaTime;
					if (fKongQiConstant < 5f)
					{
						gasRatio = 0.21f;
					}
					else
					{
						gasRatio = 0f;
					}
				}
				else
				{
					float mol = 0f;
					// The ratio is this species' mol over the container's total gas mol; for
					// example, 0.5 / 1 gives 0.5. A missing species or a total gas below 1E-10
					// gives 0, which avoids dividing by zero.
					int ypIndex2 = labObjectChem.chemContainer.GetYPIndex("H??");
					if (ypIndex2 != -1)
					{
						mol = labObjectChem.chemContainer.yp_mol[ypIndex2];
					}
					if (labObjectChem.chemContainer.all_qiti_mol < 1E-10)
					{
						gasRatio = 0f;
					}
					else
					{
						gasRatio = mol / labObjectChem.chemContainer.all_qiti_mol;
					}
				}
			}
			// Above 0.22 the flame grows by 0.05 × (ratio - 0.21) + 0.03, so a ratio of 0.5 gives
			// 0.0445. This also restores the air size to 0.03.
			if (gasRatio > 0.22)
			{
				gmeFire.GetComponent<ParticleSystem>().startSize = 0.05f * (gasRatio - 0.21f) + 0.03f;
				iHeatingType_HC = 3f;
				_KongQiStartSize = 0.03f;
				OldPos = gmeFire.transform.position;
			}
			else if (gasRatio > 0.03)
			{
				gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize * gasRatio / 0.21f;
				ZhengDangXiMie();
			}
			else
			{
				// At a ratio of 0.03 or less the flame goes out, with smoke only if it was
				// heating.
				if (iHeatingType_HC == 3f)
				{
					gmeSmoke.GetComponent<ParticleSystem>().Play();
				}
				iDianRanState = -1;
				iHeatingType_HC = 0f;
				gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
				gmeFire.GetComponent<ParticleSystem>().Stop();
			}
			// The negated test also treats NaN as burned out; the amount is clamped to 0 and the
			// flame is hidden.
			if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("O??")] > 0f))
			{
				labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("O??")] = 0f;
				if (iHeatingType_HC == 3f)
				{
					gmeSmoke.GetComponent<ParticleSystem>().Play();
				}
				iHeatingType_HC = 0f;
				gmeFire.SetActive(false);
				gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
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
		// This runs outside state 2 too, so a small active flame is still checked for fast
		// movement.
		if (gmeFire.activeSelf && gmeFire.GetComponent<ParticleSystem>().startSize <= 0.03f && gmeFire.GetComponent<ParticleSystem>().startSize > 0f)
		{
			ZhengDangXiMie();
		}
		// Shaking is started by external code setting labRongQi.isZhenDang.
		if (labObj.labRongQi.isZhenDang)
		{
			_ShakeGame();
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
	}

	/// <summary>
	/// The method returns early while the stick is dragged in the Default layer. For other link
	/// types the stick becomes kinematic and sits at the linked position plus its offset. For the
	/// special type only z follows the linked object, and only in the Default layer or when that
	/// link is the sole link.
	/// </summary>
	public void UpdateTransFormForLink()
	{
		if (base.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "????λ")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if ((labObj.gmeObj.layer == LayerMask.NameToLayer("Default") || labObj.linkedTos.Count == 1) && Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
			{
				GameObject gmeLink = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLink.transform.position.z);
			}
		}
	}

	/// <summary>
	/// Acts only when the start size is exactly 0.03, the unscaled air size. Speed is distance over
	/// deltaTime; for example, moving 0.1 in 0.016 s is 6.25, which is above 5, so the air size
	/// becomes 0 and the next frame's scaling shrinks the flame to nothing.
	/// </summary>
	private void ZhengDangXiMie()
	{
		Vector3 position = gmeFire.transform.position;
		float moveDistance = 0f;
		if (gmeFire.GetComponent<ParticleSystem>().startSize == 0.03f)
		{
			if (OldPos != Vector3.zero)
			{
				moveDistance = Vector3.Distance(position, OldPos);
			}
			OldPos = position;
			if (moveDistance / Time.deltaTime > 5f)
			{
				_KongQiStartSize = 0f;
			}
		}
	}

	/// <summary>
	/// A shake starts only when nothing links onto the stick and it has no links, or one link of
	/// the special type; otherwise the flag is cleared. It saves the pose and swings z between
	/// minRadZD and maxRadZD at speedZD, with boolZD as the direction. After 2 s it restores the
	/// pose, re-enables the links and zeroes the air size.
	/// </summary>
	private void _ShakeGame()
	{
		if (!isShaking && _zhenDang)
		{
			if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "????λ")))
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
		if (Time.time - startTimeZD > 2f)
		{
			isShaking = false;
			_zhenDang = true;
			base.gameObject.transform.position = backupPosition;
			base.gameObject.transform.eulerAngles = backupeulerAngles;
			labObj.labRongQi.isZhenDang = false;
			_KongQiStartSize = 0f;
			EnableAllLinks();
			return;
		}
		if (labObj.labRongQi.boolZD)
		{
			if (labObj.labRongQi.currentRadZD > 180f)
			{
				labObj.labRongQi.currentRadZD = 0f - labObj.labRongQi.currentRadZD;
			}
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
		// The stick is detached from any parent so the swing uses world angles.
		base.gameObject.transform.parent = null;
		// While shaking, every link-by property and every link-to property except the special type
		// is disabled.
		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
		{
			foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
			{
				linkByProperty.isEnable = false;
			}
			foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
			{
				if (linkToProperty.linkType != "????λ")
				{
					linkToProperty.isEnable = false;
				}
			}
		}
		else
		{
			EnableAllLinks();
		}
		// The air size decays by 0.015 per second, taking 0.03 to 0 in about 2 s, the shake
		// length. A step that goes below zero is clamped on the next call.
		if (_KongQiStartSize >= 0f)
		{
			_KongQiStartSize -= 0.015f * Time.deltaTime;
		}
		else
		{
			_KongQiStartSize = 0f;
		}
	}

	private void EnableAllLinks()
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

	/// <summary>
	/// Restores a fresh stick: full species amount, full-length scales, the tip at -0.2 with the
	/// body's material, the flame and smoke stopped, a temperature of 20 and state 0.
	/// </summary>
	public void OnReset()
	{
		labObj.chemContainer.ClearYP();
		labObj.chemContainer.AddYP("O??", 0.1f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("O??")] = 1;
		gmeBodyCube.transform.localScale = new Vector3(1f, 1f, 1f);
		gmeCubeXin.transform.localScale = new Vector3(1f, 1f, 1f);
		gmeHuoXin.transform.localPosition = new Vector3(0f, -0.2f, 0f);
		gmeHuoXin.GetComponent<MeshRenderer>().material = gmeBodyCube.transform.GetComponentInChildren<MeshRenderer>().material;
		gmeFire.GetComponent<ParticleSystem>().Stop();
		gmeFire.SetActive(false);
		labObj.chemContainer.wendu = 20f;
		labObj.chemContainer.iHeatingType = 0;
		iDianRanState = 0;
		gmeSmoke.GetComponent<ParticleSystem>().Stop();
	}
}
