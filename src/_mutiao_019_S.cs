/*
 * Registers this object as a free, menu-enabled lab item whose sealed container holds 0.1 of one
 * substance, then runs a per-frame burning simulation for it. While labObj.isDianRaning is set,
 * gmeHuoChai is tweened to a point below the object, and on arrival the fire particles start and
 * iDianRanState becomes 2. From then on, Update shrinks the body to the remaining amount and looks
 * for a container whose tube region holds the flame. It then sizes or stops the flame from the O2
 * fraction there, using 0.21 in open air. Fast movement and shaking drive _KongQiStartSize to
 * zero, and the result is published through chemContainer.iHeatingType.
 */
using UnityEngine;

public partial class _mutiao_019_S : MonoBehaviour
{

	public GameObject gmeHuoXin;
	public GameObject gmeBodyCube;
	public GameObject gmeFire;
	GameObject gmeSmoke;
	public LabObjectChem labObj;
	public GameObject gmeHuoChai;
	public Material Huox;
	/// <summary>
	/// Ignition stage: 0 starts the tween, 1 waits for arrival, 2 is burning, and -1 is set when
	/// o2Percent falls to 0.03 or below; only stage 2 runs the burning logic.
	/// </summary>
	public int iDianRanState = 0;
	float iHeatingType_HC = 0;
	/// <summary>
	/// Time.time of the last re-issued tween, so the move is re-sent at most once per second.
	/// </summary>
	float _addiTween = 0;
	/// <summary>
	/// Flame start size applied when o2Percent is above 0.03 but not above 0.22; set to 0.03 on
	/// ignition and cut to 0 by fast movement or the end of a shake.
	/// </summary>
	float _KongQiStartSize = 0.03f;
	float fpersent;
	/// <summary>
	/// Fire position seen by the previous ZhengDangXiMie call; Vector3.zero counts as no earlier
	/// position.
	/// </summary>
	Vector3 OldPos;
	Vector3 backupPosition;
	Vector3 backupeulerAngles;
	float fO2mol;
	/// <summary>
	/// Gate that lets a new shake start only after the previous one has finished.
	/// </summary>
	bool _zhenDang = true;
	float startTimeZD;
	bool isShaking;

	private void Awake()
	{
		// The counter is incremented after use, so the showName built with ObjNameNO - 1 carries
		// the same number as this name.
		base.gameObject.name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20922) + Lab3D.ObjNameNO++;
		gmeHuoChai.SetActive(false);
		// Local rest position of gmeHuoChai, restored again when a tween starts and when ignition
		// succeeds.
		gmeHuoChai.transform.localPosition = new Vector3(0.1254f, -0.205f, 0f);

		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20922) + (Lab3D.ObjNameNO - 1);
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
		// The lowest allowed y is 0.2 above the desktop minimum; x and z use the desktop bounds
		// unchanged.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.2f, Lab3D.labScene.desktopMin.z + 0f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

		Lab3D.AddTCBoxA(labObj, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20922));

		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
		labObj.labMenu.iCount = 2;
		labObj.labMenu.strMenu = new string[2];
		labObj.labMenu.strMenu[0] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(81664);
		labObj.labMenu.iMenuState = new int[2];
		labObj.labMenu.iMenuState[0] = 1;

		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.fMaxV = 0.0001f;
		labObj.chemContainer.iHeatingType = 0;
		labObj.chemContainer.ClearYP();
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39238), 0.1f);
		// Sets the type flag to 1 for the substance just added, found by the same key.
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39238))] = 1;
		gmeSmoke = Lab3D.GetChildGameObjectStartsWith(base.gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39252));
		// Smoke stays stopped until the flame is put out or the fuel runs out.
		gmeSmoke.GetComponent<ParticleSystem>().Stop();
		labObj.chemContainer.fanYingSpeed = 0.7f;
	}

	private void Update()
	{
		if (labObj.isDianRaning)
		{
			// A single linkedBys entry cancels ignition and returns the stage to 0.
			if (labObj.linkedBys.Count == 1)
			{
				labObj.isDianRaning = false;
				iDianRanState = 0;
			}
			else
			{
				if (iDianRanState == 0)
				{
					gmeHuoChai.transform.localPosition = new Vector3(0.1254f, -0.205f, 0f);
					gmeHuoChai.SetActive(true);
					// Target is the object's position shifted 0.0252 along +x and 0.205 down, in
					// world axes; the same expression is used for the arrival test.
					iTween.MoveTo(gmeHuoChai, base.gameObject.transform.position - new Vector3(-0.0252f, 0.205f, 0f), 1f);
					iDianRanState = 1;
				}
				if (iDianRanState == 1)
				{
					if (Vector3.Distance(gmeHuoChai.transform.position, base.gameObject.transform.position - new Vector3(-0.0252f, 0.205f, 0f)) < 0.001f)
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
						gmeHuoChai.transform.localPosition = new Vector3(0.1254f, -0.205f, 0f);
					}
					else if (Time.time - _addiTween > 1f)
					{
						iTween.MoveTo(gmeHuoChai, base.gameObject.transform.position - new Vector3(-0.0252f, 0.205f, 0f), 1f);
						_addiTween = Time.time;
					}
				}
			}
		}

		if (iDianRanState != 2)
		{
			return;
		}

		iHeatingType_HC = 3;
		float niYeMianMaoZenvano_XHJ = 0f;
		// A positive out value means the wick is above the liquid surface of the container found;
		// a null result leaves the previous parent and liquid flag unchanged.
		LabObjectChem labObj1 = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeHuoXin.transform.position, out niYeMianMaoZenvano_XHJ);
		if (labObj1 != null)
		{
			labObj.parentName = labObj1.name;
			labObj.chemContainer.parentLabObj = labObj1;
			if (niYeMianMaoZenvano_XHJ > 0f)
			{
				labObj.chemContainer.isInParentLiquid = false;
			}
			else
			{
				labObj.chemContainer.isInParentLiquid = true;
			}
		}

		// Submerged: heating stops and the flame is hidden, but iDianRanState stays 2, so this
		// check repeats every frame.
		if (labObj.chemContainer.isInParentLiquid)
		{
			labObj.chemContainer.iHeatingType = 0;
			gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
			gmeFire.GetComponent<ParticleSystem>().Stop();
			return;
		}

		iHeatingType_HC = 3;
		float iXXCDepth = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39238))];
		// Body height and wick follow the remaining amount; for example, 0.05 gives a y scale of
		// 0.5 and a wick y of -0.2*0.5+0.0025 = -0.0975.
		gmeBodyCube.transform.localScale = new Vector3(1f, iXXCDepth / 0.1f, 1f);
		gmeHuoXin.transform.localPosition = new Vector3(0f, (-0.2f) * (iXXCDepth / 0.1f) + 0.0025f, 0f);
		gmeFire.transform.position = gmeHuoXin.transform.position;

		LabObjectChem labObjectChem = null;
		string strHuoChai_HC = labObj.parentName;
		// Each other chemistry object is tried as the parent and kept only if the flame lies
		// inside its tube region. That region is y from daoGuanAxisMin.y to daoGuanAxisMax.y-0.02,
		// with radius daoGuanAxisR. With no match, labObjectChem ends null and the parent is
		// cleared.
		foreach (LabObject labObject in Lab3D.labObjs)
		{
			if (labObject.name == labObj.name)
			{
				continue;
			}
			labObjectChem = labObject as LabObjectChem;
			if (labObjectChem == null)
			{
				continue;
			}
			labObj.parentName = labObjectChem.name;
			labObj.chemContainer.parentLabObj = labObjectChem;
			Vector3 localFirePos = labObjectChem.gmeObj.transform.InverseTransformPoint(gmeFire.transform.position);
			if (localFirePos.y >= labObjectChem.labRongQi.daoGuanAxisMin.y
				&& localFirePos.y <= labObjectChem.labRongQi.daoGuanAxisMax.y - 0.02f
				&& localFirePos.x * localFirePos.x + localFirePos.z * localFirePos.z <= labObjectChem.labRongQi.daoGuanAxisR * labObjectChem.labRongQi.daoGuanAxisR)
			{
				labObj.parentName = labObjectChem.name;
				labObj.chemContainer.parentLabObj = labObjectChem;
				break;
			}
			labObj.parentName = "";
			labObj.chemContainer.parentLabObj = null;
			labObjectChem = null;
		}

		// A parent change while the flame is still sized flags the reaction state for
		// recomputation.
		if (strHuoChai_HC != labObj.parentName && gmeFire.GetComponent<ParticleSystem>().startSize != 0f)
		{
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}

		float o2Percent = 0f;
		if (labObjectChem != null)
		{
			float o2Mol = 0f;
			int o2Index = labObjectChem.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39506));
			if (o2Index != -1)
			{
				o2Mol = labObjectChem.chemContainer.yp_mol[o2Index];
			}
			// Guards the division when the container holds practically no gas.
			if (labObjectChem.chemContainer.all_qiti_mol < 1e-10)
			{
				o2Percent = 0f;
			}
			else
			{
				o2Percent = o2Mol / labObjectChem.chemContainer.all_qiti_mol;
			}
		}
		else
		{
			// Open air counts as 0.21, and only here is fuel burned, at 0.0005 per second, so 0.1
			// lasts about 200 seconds.
			o2Percent = 0.21f;
			if (gmeFire.GetComponent<ParticleSystem>().startSize == 0f || !gmeFire.GetComponent<ParticleSystem>().isPlaying)
			{
				iHeatingType_HC = 0;
			}
			if (iHeatingType_HC == 3)
			{
				int muTiaoIndex = labObj.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39238));
				if (labObj.chemContainer.yp_mol[muTiaoIndex] > 0f)
				{
					labObj.chemContainer.yp_mol[muTiaoIndex] -= 0.0005f * Time.deltaTime;
				}
			}
		}

		// Above 0.22 the flame grows with the fraction; for example, 0.5 gives 0.05*0.29+0.03 =
		// 0.0445.
		if (o2Percent > 0.22)
		{
			gmeFire.GetComponent<ParticleSystem>().startSize = 0.05f * (o2Percent - 0.21f) + 0.03f;
			iHeatingType_HC = 3;
		}
		else if (o2Percent > 0.03)
		{
			gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
			ZhengDangXiMie();
		}
		else
		{
			// At 0.03 or below the flame goes out and smoke plays only if heating was still on.
			if (iHeatingType_HC == 3)
			{
				gmeSmoke.GetComponent<ParticleSystem>().Play();
			}
			iDianRanState = -1;
			iHeatingType_HC = 0;
			gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
			gmeFire.GetComponent<ParticleSystem>().Stop();
		}

		// Empty fuel is clamped to 0 and the fire object is deactivated, not just stopped.
		if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39238))] > 0f))
		{
			labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39238))] = 0f;
			if (iHeatingType_HC == 3)
			{
				gmeSmoke.GetComponent<ParticleSystem>().Play();
			}
			iHeatingType_HC = 0;
			gmeFire.SetActive(false);
			gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
		}

		if (iHeatingType_HC == 3)
		{
			labObj.chemContainer.iHeatingType = 3;
		}
		else
		{
			labObj.chemContainer.iHeatingType = 0;
		}

		// Only a small, live flame is checked for fast movement; a flame of size 0 instead resets
		// the object's rotation.
		if (gmeFire.activeSelf
			&& gmeFire.GetComponent<ParticleSystem>().startSize <= 0.03f
			&& gmeFire.GetComponent<ParticleSystem>().startSize > 0f)
		{
			ZhengDangXiMie();
		}
		else if (gmeFire.GetComponent<ParticleSystem>().startSize == 0f)
		{
			base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		}

		if (labObj.labRongQi.isZhenDang)
		{
			_ShakeGame();
		}
	}

	public void UpdateTransFormForLink()
	{
		// While the object is on the layer named by key 588 and the mouse is down, its position is
		// left to the drag.
		if (base.gameObject.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// Links of any type other than the one named by key 716 make the body kinematic and
			// pin it to the linked property's position plus the stored offset.
			if (linkedTo.linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || labObj.linkedTos.Count == 1)
			{
				// Links of the key-716 type only copy the linked object's z, keeping this object's
				// x and y.
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
				{
					GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
				}
			}
		}
	}

	/// <summary>
	/// Acts only when the flame size is exactly 0.03. Moving faster than 5 units per second, for
	/// example 0.1 in 0.016 s, zeroes _KongQiStartSize. The flame-size branch in Update then
	/// applies that size.
	/// </summary>
	private void ZhengDangXiMie()
	{
		if (gmeFire.GetComponent<ParticleSystem>().startSize != 0.03f)
		{
			return;
		}
		Vector3 meShake = gmeFire.transform.position;
		float moveDistance = 0f;
		if (OldPos != Vector3.zero)
		{
			moveDistance = Vector3.Distance(meShake, OldPos);
		}
		OldPos = meShake;
		if (moveDistance / Time.deltaTime > 5f)
		{
			_KongQiStartSize = 0f;
		}
	}

	/// <summary>
	/// Shakes the object for 2 seconds only if nothing is linked to it and it has at most one
	/// key-716-type link; otherwise the shake request is cancelled.
	/// </summary>
	private void _ShakeGame()
	{
		if (!isShaking && _zhenDang)
		{
			if (labObj.linkedBys.Count == 0
				&& (labObj.linkedTos.Count == 0
					|| (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))))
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

		// When the shake ends, the pose is restored and _KongQiStartSize is zeroed, which puts out
		// a flame of size 0.03 on the next frame.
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
			// An angle above 180 is negated before being compared with maxRadZD and minRadZD.
			if (labObj.labRongQi.currentRadZD > 180f)
			{
				labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
			}
			// Swings at speedZD degrees per second between minRadZD and maxRadZD, with boolZD
			// holding the current direction.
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
		else
		{
			if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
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
		}

		base.gameObject.transform.parent = null;

		// During a shake all links are disabled except link-to properties of the key-716 type.
		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
		{
			foreach (var linkByProperty in labObj.linkByPropertys)
			{
				linkByProperty.isEnable = false;
			}
			foreach (var linkToProperty in labObj.linkToPropertys)
			{
				if (linkToProperty.linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
				{
					linkToProperty.isEnable = false;
				}
			}
		}
		else
		{
			foreach (var linkByProperty in labObj.linkByPropertys)
			{
				linkByProperty.isEnable = true;
			}
			foreach (var linkToProperty in labObj.linkToPropertys)
			{
				linkToProperty.isEnable = true;
			}
		}

		// Shaking also shrinks the size by 0.015 per second, so 0.03 reaches 0 in the 2 seconds a
		// shake lasts.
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
