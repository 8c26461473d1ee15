/*
 * Simulates a small burner on the lab desktop: it registers itself as a lab object, holds a fuel
 * amount of "KALO4" in its chem container, and can be lit, burned down and put out. Awake builds
 * the LabObjectChem and its menu, and Start fills the container. Update then runs every frame. It
 * keeps the object upright above the desktop and plays the match animation until the flame lights.
 * While burning, it shrinks the body as fuel runs out and sizes the flame from a nearby
 * "arf_the_bottle" container. Shaking or moving the small flame fast puts it out. OnReset restores
 * the state Start leaves.
 */
using UnityEngine;

public partial class MuTiao029_S : MonoBehaviour
{
	public Material Huox;

	public GameObject gmeHuoXin;

	public GameObject gmeBodyCube;

	public GameObject gmeCubeXin;

	public GameObject gmeFire;

	/// <summary>
	/// Found by name prefix in Start; it only plays when the fuel runs out during burning.
	/// </summary>
	private GameObject gmeSmoke;

	public GameObject gmeHuoChai;

	/// <summary>
	/// Lighting stage: 0 idle, 1 match moving toward the wick, 2 lit; the burning logic in Update
	/// runs only at 2.
	/// </summary>
	public int iDianRanState;

	public LabObjectChem labObj;

	/// <summary>
	/// 3 while burning and 0 otherwise; copied to the container's iHeatingType at the end of each
	/// burning frame.
	/// </summary>
	private float iHeatingType_HC;

	/// <summary>
	/// Time of the last match tween, so a stalled tween is restarted at most once per second.
	/// </summary>
	private float _addiTween;

	/// <summary>
	/// Flame size used when the oxygen ratio is in the normal band; shaking decays it and fast
	/// motion zeroes it, which shrinks and then puts out the flame.
	/// </summary>
	private float _KongQiStartSize;
	/// <summary>
	/// Flame position from the previous frame; Vector3.zero means no sample yet, so the first frame
	/// measures zero distance.
	/// </summary>
	private Vector3 OldPos;
	private Vector3 backupPosition;
	private Vector3 backupeulerAngles;

	private GameObject parentObj;

	private LabObjectChem parentLabObjChem;

	/// <summary>
	/// True when a new shake may start; it is cleared for the 2 second shake and set again when the
	/// shake ends.
	/// </summary>
	private bool _zhenDang = true;

	private float startTimeZD;

	private bool isShaking;

	private void Awake() {
		// The counter is post-incremented, so showName below uses ObjNameNO - 1 to show the same
		// number that went into the object name.
		this.gameObject.name = "ENMnPhysicsApparatus_" + Lab3D.ObjNameNO++;

		gmeHuoChai.SetActive(false);

		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;

		labObj.name = this.gameObject.name;

		labObj.showName = "ENMnPhysicsApparatus_" + (Lab3D.ObjNameNO - 1);

		labObj.parentName = "";

		labObj.isFreeObject = true;

		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;

		labObj.isRigidbody = false;


		labObj.isUseGravity = false;
		labObj.isKinematic = false;

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;

		// The zero offsets leave x and z at the desktop bounds; the y minimum is raised later in
		// Update once the object stands upright.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0, Lab3D.labScene.desktopMin.y,
			Lab3D.labScene.desktopMin.z + 0);
		;
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0, Lab3D.labScene.desktopMax.y,
			Lab3D.labScene.desktopMax.z - 0);

		labObj.limitEXType = 0;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;

		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

		Lab3D.AddTCBoxA(labObj, "ENMnPhysicsApparatus_");

		labObj.isMenuEnable = false;

		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(35, 0, 0);
		labObj.labMenu.iCount = 2;
		labObj.labMenu.strMenu = new string[2];
		// Both menu entries are given state 2, but the menu itself is turned off just above.
		labObj.labMenu.strMenu[0] = "设计调整/拆卸";
		labObj.labMenu.strMenu[1] = "下载3D模型";
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState[0] = 2;
		labObj.labMenu.iMenuState[1] = 2;

		Lab3D.labObjs.Add(labObj);
	}

	private void Start() {
		labObj.chemContainer.isMiFeng = true;
		// The burner starts with 0.1 of fuel, and Update derives every scale from fuel / 0.1.
		// OnReset must keep this same amount.
		labObj.chemContainer.AddYP("KALO4", 0.1f);
		labObj.chemContainer.fMaxV = 1f;
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("KALO4")] = 1;
		labObj.chemContainer.iHeatingType = 0;

		gmeSmoke = Lab3D.GetChildGameObjectStartsWith(gameObject, "smoke");

		gmeSmoke.GetComponent<ParticleSystem>().Stop();
	}

	private void Update() {
		///微型仪器固定更新---------------------------------------

		if (base.gameObject.layer == LayerMask.NameToLayer("DesktopAppLayer") &&
		    UnityEngine.Mathf.Abs(base.transform.eulerAngles.x - 90) < 2f) {
			base.gameObject.layer = 0;
			ShowLine.IsResUse = true;
			base.transform.eulerAngles = Vector3.zero;

			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0, Lab3D.labScene.desktopMin.y + 0.2f,
				Lab3D.labScene.desktopMin.z + 0);
		} else if (UnityEngine.Mathf.Abs(base.transform.eulerAngles.x - 0) < 2f) {
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0, Lab3D.labScene.desktopMin.y + 0.2f,
				Lab3D.labScene.desktopMin.z + 0);

			// Even when already upright, the object is clamped to y >= 0.2 so it never sinks into
			// the desk.
			if (base.transform.position.y < 0.2f) {
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, 0.2f, labObj.gmeObj.transform.position.z);
			}
		}

		///微型仪器固定控制结束---------------------------------------

		///有点燃的信息

		if (labObj.isDianRaning == true) {
			// With exactly one object linked to this one, lighting is cancelled and the stage
			// returns to idle.
			if (labObj.linkedBys.Count == 1) {
				labObj.isDianRaning = false;
				iDianRanState = 0;
			} else {
				if (iDianRanState == 0) {
					// The match starts at a fixed local offset and is tweened over 1 second to a
					// world point just beside the wick.
					gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0f);
					gmeHuoChai.SetActive(true);
					iTween.MoveTo(gmeHuoChai, this.gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0f), 1f);
					iDianRanState = 1;
				}

				if (iDianRanState == 1) {
					// The 0.001 tolerance needs the tween to finish. On arrival the match hides,
					// the wick gets the lit material and the flame starts at size 0.03.
					if (Vector3.Distance(gmeHuoChai.transform.position,
						    base.gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0f)) < 0.001f) {
						labObj.isDianRaning = false;
						gmeHuoChai.SetActive(false);
						gmeFire.SetActive(true);
						gmeHuoXin.GetComponent<MeshRenderer>().material = Huox;

						if (gmeFire.GetComponent<ParticleSystem>().isPlaying == false) {
							gmeFire.GetComponent<ParticleSystem>().Play();
						}

						_KongQiStartSize = 0.03f;
						gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
						iDianRanState = 2;

						iTween.Stop(gmeHuoChai);
						gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0f);
					} else if ((Time.time - _addiTween) > 1f) {
						iTween.MoveTo(
							gmeHuoChai,
							this.gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0f),
							1f);
						_addiTween = Time.time;
					}
				}
			}
		}

		if (iDianRanState == 2) {
			iHeatingType_HC = 3;

			float fYP = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("KALO4")];

			// Worked example: with fuel 0.05 the body y scale is 0.5 and the wick local y is -0.2
			// * 0.5 + 0.0025 = -0.0975, so the wick follows the shrinking top.
			gmeBodyCube.transform.localScale = new Vector3(1, fYP / 0.1f, 1);
			gmeHuoXin.transform.localPosition = new Vector3(0, -0.2f * (fYP / 0.1f) + 0.0025f, 0);

			// This applies only once fuel is at or below 0.095. With fuel 0.05 the minimum height
			// becomes desktopMin.y + 0.11.
			if (fYP * 10 <= 0.95f) {
				gmeCubeXin.transform.localScale = new Vector3(1, fYP / 0.1f + 0.05f, 1);
				labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0,
					Lab3D.labScene.desktopMin.y + fYP * 2f + 0.01f, Lab3D.labScene.desktopMin.z + 0);
			}

			gmeFire.transform.position = gmeHuoXin.transform.position;

			// Cleared every frame so a container the flame has left is no longer used as its air
			// source.
			parentObj = null;
			parentLabObjChem = null;

			if (gmeFire.activeInHierarchy == true) {
				// Only the first collider named "arf_the_bottle" within 0.015 of the flame counts.
				// Its root's fuel drains by 0.0002 per second while its valve is open and the
				// flame is larger than 0.03.
				var colliders = Physics.OverlapSphere(gmeFire.transform.position, 0.015f);

				for (var i = 0; i < colliders.Length; i++) {
					if (colliders[i].name != "arf_the_bottle")
						continue;

					parentObj = Lab3D.GetRootGameObjectFormChild(colliders[i].gameObject, 2);
					parentLabObjChem = Lab3D.FindLabObjectByGameObject(parentObj) as LabObjectChem;

					if (parentLabObjChem != null &&
					    parentLabObjChem.chemContainer.GetYPIndex("KALO4") != -1 &&
					    parentLabObjChem.labRongQi.isFaMenOpen == true &&
					    gmeFire.GetComponent<ParticleSystem>().startSize > 0.03f) {
						parentLabObjChem.chemContainer.AddYP("KALO4", -0.0002f * Time.deltaTime);
					}

					break;
				}
			}

			float fRatio = 0;

			if (parentLabObjChem != null && parentLabObjChem.labRongQi.isFaMenOpen == true) {
				float fParentYP = 0;
				int iParentYP = parentLabObjChem.chemContainer.GetYPIndex("KALO4");

				if (iParentYP != -1) {
					fParentYP = parentLabObjChem.chemContainer.yp_mol[iParentYP];
				}

				// fRatio is the share of fuel in the container's gas. A near-empty gas gives the
				// normal 0.21, and values under 0.03 are raised to 0.031, which falls in the
				// normal flame band below.
				if (parentLabObjChem.chemContainer.all_qiti_mol < 0.000050f) {
					fRatio = 0.21f;
				} else {
					fRatio = fParentYP / parentLabObjChem.chemContainer.all_qiti_mol;

					if (fRatio < 0.03f) {
						fRatio = 0.031f;
					}
				}
			} else {
				// Without an open container, air is assumed (0.21). The burner uses its own fuel
				// at 0.0005 per second, about 200 seconds from a full 0.1, but only while the
				// flame has size and is playing.
				fRatio = 0.21f;

				if (gmeFire.GetComponent<ParticleSystem>().startSize == 0 ||
				    gmeFire.GetComponent<ParticleSystem>().isPlaying == false) {
					iHeatingType_HC = 0;
				}

				if (iHeatingType_HC == 3) {
					int iYP = labObj.chemContainer.GetYPIndex("KALO4");

					if (labObj.chemContainer.yp_mol[iYP] > 0) {
						labObj.chemContainer.yp_mol[iYP] -= 0.0005f * Time.deltaTime;
					}
				}
			}

			///火焰调整开始

			if (fRatio > 0.22) {
				gmeFire.GetComponent<ParticleSystem>().startSize = 0.05f * (fRatio - 0.21f) + 0.03f;
				iHeatingType_HC = 3;
				_KongQiStartSize = 0.03f;
			} else if (fRatio > 0.03) {
				gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
				ZhengDangXiMie();
			}

			//消耗完毕
			if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("KALO4")] <= 0) {
				labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("KALO4")] = 0;

				if (iHeatingType_HC == 3) {
					gmeSmoke.GetComponent<ParticleSystem>().Play();
				}

				iHeatingType_HC = 0;
				gmeFire.SetActive(false);
				gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
			}

			if (iHeatingType_HC == 3) {
				labObj.chemContainer.iHeatingType = 3;
			} else {
				labObj.chemContainer.iHeatingType = 0;
			}
		}

		// A flame larger than normal keeps the stored size at 0.03, so shaking cannot put out a
		// flame fed by extra fuel.
		if (gmeFire.GetComponent<ParticleSystem>().startSize > 0.03f) {
			_KongQiStartSize = 0.03f;
		}

		// A normal-sized flame is checked for fast motion every frame. Once the size reaches 0,
		// the object is set level again.
		if (gmeFire.activeSelf &&
		    gmeFire.GetComponent<ParticleSystem>().startSize <= 0.03f &&
		    gmeFire.GetComponent<ParticleSystem>().startSize > 0) {
			ZhengDangXiMie();
		} else if (gmeFire.GetComponent<ParticleSystem>().startSize == 0) {
			base.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
		}

		///火焰调整结束

		///////////振荡操作///////////////////////
		if (labObj.labRongQi.isZhenDang == true) {
			_ShakeGame();
		}
	}

	public void UpdateTransFormForLink() {
		// While the user drags a desktop-layer tool, links do not move it.
		if (base.gameObject.layer == LayerMask.NameToLayer("DesktopAppLayer") && Lab3D.mouseState == MouseState.DOWN)
			return;

		foreach (var linked in labObj.linkedTos) {
			// Links of other types pin this object to the linked position plus its offset,
			// kinematically. The "B指向A而移动" type only copies the target's z, and only when this
			// object is in the desktop layer or has one link.
			if (linked.linkType != "B指向A而移动") {
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linked.linkByProperty.position + linked.relativePosition;
				continue;
			}

			if (labObj.gmeObj.layer != LayerMask.NameToLayer("DesktopAppLayer") && labObj.linkedTos.Count != 1)
				continue;

			if (Lab3D.FindLabObjectByGuid(linked.guid) != null) {
				GameObject lineObj = Lab3D.FindLabObjectByGuid(linked.guid).gmeObj;

				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
					labObj.gmeObj.transform.position.y, lineObj.transform.position.z);
			}
		}
	}

	//灭火操作

	private void ZhengDangXiMie() {
		Vector3 pos = gmeFire.transform.position;

		float dis = 0;

		// The exact 0.03 comparison limits the check to the normal flame. A speed above 5 units
		// per second (for example 0.1 moved in a 0.02 s frame) sets the stored size to 0, which
		// the flame takes on the next frame.
		if (gmeFire.GetComponent<ParticleSystem>().startSize == 0.03f) {
			//正在摇动
			if (OldPos != Vector3.zero) {
				dis = Vector3.Distance(pos, OldPos);
			}

			this.OldPos = pos;

			if ((dis / Time.deltaTime) > 5) {
				_KongQiStartSize = 0;
			}
		} else {
			OldPos = Vector3.zero;
		}
	}

	/// <summary>
	/// 摇动容器
	/// </summary>
	private void _ShakeGame() {
		if (isShaking == false && _zhenDang == true) {
			// A shake starts only when nothing is linked to this object and it links to nothing,
			// or to just one "B指向A而移动" link. Otherwise the request is dropped. The pose is saved
			// so it can be restored.
			if (labObj.linkedBys.Count != 0 ||
			    (labObj.linkedTos.Count != 0 &&
			     (labObj.linkedTos.Count != 1 || labObj.linkedTos[0].linkType != "B指向A而移动"))) {
				labObj.labRongQi.isZhenDang = false;
				isShaking = false;
			} else {
				//设定值
				backupPosition = base.gameObject.transform.position;
				backupeulerAngles = base.gameObject.transform.eulerAngles;

				isShaking = true;
				startTimeZD = Time.time;
				_zhenDang = false;
			}
		}

		if (isShaking == false)
			return;

		// After 2 seconds the saved pose returns, the request clears, the flame size is zeroed and
		// all links are enabled again.
		if (Time.time - startTimeZD > 2f) {
			isShaking = false;
			_zhenDang = true;

			base.gameObject.transform.position = backupPosition;
			base.gameObject.transform.eulerAngles = backupeulerAngles;

			labObj.labRongQi.isZhenDang = false;
			_KongQiStartSize = 0;

			EnableAllLinks();
			return;
		}

		if (labObj.labRongQi.boolZD) {
			// The angle ping-pongs between minRadZD and maxRadZD at speedZD per second, turning
			// the direction at each end. Values above 180 are negated first.
			if (labObj.labRongQi.currentRadZD > 180f) {
				labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
			}
			if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD) {
				labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
			} else {
				labObj.labRongQi.boolZD = false;
				labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
			}
		} else {
			if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD) {
				labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
			} else {
				labObj.labRongQi.boolZD = true;
				labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
			}
		}

		base.gameObject.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);

		// The object is detached from any parent while it swings, and links other than "B指向A而移动"
		// are turned off.
		base.gameObject.transform.parent = null;

		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang) {
			foreach (var linkBy in labObj.linkByPropertys) {
				linkBy.isEnable = false;
			}

			foreach (var linkTo in labObj.linkToPropertys) {
				if (linkTo.linkType != "B指向A而移动")
					linkTo.isEnable = false;
			}
		} else {
			EnableAllLinks();
		}

		// The flame size drops 0.015 per second, so a normal 0.03 flame reaches 0 at about the 2
		// second shake length.
		if (this._KongQiStartSize >= 0) {
			this._KongQiStartSize -= 0.015f * Time.deltaTime;
		} else {
			this._KongQiStartSize = 0;
		}
	}

	private void EnableAllLinks() {
		foreach (var linkBy in labObj.linkByPropertys) {
			linkBy.isEnable = true;
		}

		foreach (var linkTo in labObj.linkToPropertys) {
			linkTo.isEnable = true;
		}
	}

	// 复位
	public void OnReset() {
		labObj.chemContainer.ClearYP();
		labObj.chemContainer.AddYP("KALO4", 0.1f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("KALO4")] = 1;

		gmeBodyCube.transform.localScale = new Vector3(1, 1, 1);
		gmeCubeXin.transform.localScale = new Vector3(1, 1, 1);
		gmeHuoXin.transform.localPosition = new Vector3(0, -0.2f, 0);

		// The wick takes back the material of the body's first child renderer, undoing the lit
		// material set in Update.
		gmeHuoXin.GetComponent<MeshRenderer>().material = gmeBodyCube.transform.GetComponentInChildren<MeshRenderer>().material;

		this._KongQiStartSize = 0.03f;
		iDianRanState = 0;

		gmeFire.GetComponent<ParticleSystem>().Stop();
		gmeFire.SetActive(false);

		labObj.chemContainer.wendu = 20;
		labObj.chemContainer.iHeatingType = 0;

		gmeSmoke.GetComponent<ParticleSystem>().Stop();
	}

}
