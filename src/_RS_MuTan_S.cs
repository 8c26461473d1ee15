/*
 * Simulates a burnable lab object that holds 0.1 mol of "H+" in its chemContainer. Awake registers
 * it in Lab3D.labObjs, and Start sets up the container and stops both particle systems. Each
 * Update finds the container around the flare point and reads an oxygen fraction from it. That
 * fraction and wendu set the reaction speed, iHeatingType, the particles and the cube tint, and
 * the remaining "H+" sets the cube size and the QianBi tilt. LateUpdate, running only while sparks
 * play inside a parent, pushes each spark outward and removes those that leave the parent's HRStep
 * profile.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class _RS_MuTan_S : MonoBehaviour
{
	int iNameNO;
	public GameObject gmeFlare;
	public GameObject gmeSparks;
	public GameObject gmeCubeMuTan1;
	public GameObject gmeCubeMuTan2;
	public GameObject gmeQianBi1;
	public GameObject gmeQianBi2;
	Quaternion qQianBi1;
	Quaternion qQianBi2;
	Vector3 initGmeFlareLocalPosition;
	_MuTiaoDuan_S scriptMuTiaoDuan;
	ParticleSystem psFlare;
	ParticleSystem psSparks;
	LabObjectChem labObj;

	void Awake()
	{
		// The shared counter is post-incremented, so iNameNO is the exact number appended to this
		// object's name and later reused in showName.
		gameObject.name = "_RS_MuTan_S" + (Lab3D.ObjNameNO++);
		iNameNO = Lab3D.ObjNameNO - 1;
		labObj = new LabObjectChem();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.parentName = "";
		labObj.prefabName = "_RS_MuTan_S";
		labObj.isFreeObject = true;
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.0f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.0f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.0f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		Lab3D.AddTCBoxA(labObj, "TCBOX_NODE_NAME");
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30.0f, 30.0f, 0.0f);
		labObj.labMenu.iCount = 4;
		labObj.labMenu.strMenu = new string[4];
		labObj.labMenu.iMenuState = new int[4];
		labObj.labMenu.isShowing = false;
		labObj.labMenu.strMenu[0] = "燃烧";
		labObj.labMenu.iMenuState[0] = 2;
		labObj.labMenu.strMenu[1] = "设置";
		labObj.labMenu.iMenuState[1] = 2;
		labObj.labMenu.strMenu[2] = "内存";
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.strMenu[3] = "清空";
		// Only the last entry starts with state 0, while the other three start at 2.
		labObj.labMenu.iMenuState[3] = 0;
		labObj.settingDialogName = "";
		labObj.chemContainer.isShowWDAndQY = false;
		Lab3D.labObjs.Add(labObj);
	}

	// Use this for initialization
	void Start()
	{
		labObj.showName = Lab3D.languagesDic["_RS_MuTan_S"] + iNameNO;
		initGmeFlareLocalPosition = gmeFlare.transform.localPosition;
		// The flare is detached so it no longer follows this object's rotation. Update re-places
		// it every frame by adding the stored local offset as a world offset.
		gmeFlare.transform.SetParent(null);
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.fMaxV = 1f;
		labObj.chemContainer.iHeatingType = 0;
		qQianBi1 = gmeQianBi1.transform.rotation;
		qQianBi2 = gmeQianBi2.transform.rotation;
		labObj.chemContainer.ClearYP();
		labObj.mass = 0.01f;
		labObj.chemContainer.AddYP("H+", 0.1f);
		// iType must be set after AddYP, because GetYPIndex only finds "H+" once it has been
		// added.
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("H+")] = 1;
		labObj.chemContainer.fanYingSpeed = 0.5f;
		psFlare = gmeFlare.GetComponent<ParticleSystem>();
		psSparks = gmeSparks.GetComponent<ParticleSystem>();
		psFlare.Stop();
		psSparks.Stop();
	}

	// Update is called once per frame
	void LateUpdate()
	{
		int j;
		LabObjectChem labObjectChem = null;
		float R;
		float Vdeg;
		float Vn;
		float yYN;
		bool isok;
		float x;
		float y;
		float z;
		float dx, dz;

		// Spark shaping needs both playing sparks and a parent container, and parentName is
		// assigned in Update.
		if (!psSparks.isPlaying)
		{
			return;
		}
		if (labObj.parentName == "")
		{
			return;
		}

		ParticleSystem ps = psSparks;

		foreach (var obj in Lab3D.labObjs)
		{
			if (obj.name == labObj.parentName)
			{
				// labObjectChem is dereferenced below without a check, so this relies on
				// parentName matching an entry in labObjs.
				labObjectChem = obj as LabObjectChem;
				break;
			}
		}
		// ptf is the spark emitter's position in the parent's local space, which is the centre
		// each particle drifts away from.
		var ptf = labObjectChem.gmeObj.transform.InverseTransformPoint(ps.transform.position);

		var particles = new ParticleSystem.Particle[ps.particleCount];
		int count = ps.GetParticles(particles);
		for (int pi = 0; pi < count; pi++)
		{
			Vector3 localPos = labObjectChem.gmeObj.transform.InverseTransformPoint(particles[pi].position);
			y = localPos.y;
			x = localPos.x;
			z = localPos.z;
			Vn = 0f;
			yYN = 0.001f;

			dx = x - ptf.x;
			dz = z - ptf.z;
			R = Mathf.Sqrt(dx * dx + dz * dz);
			Vdeg = Math3D.XYToRad(dx, dz);
			// Radial drift of 0.01 units per second, at the particle's original angle around ptf.
			R += 0.01f * Time.deltaTime;
			x = ptf.x + R * Mathf.Cos(Vdeg);
			z = ptf.z + R * Mathf.Sin(Vdeg);
			isok = false;

			if (y < labObjectChem.labRongQi.HRStep[0, 0] + yYN)
			{
				// Zero remaining lifetime removes the particle, and moving it far away hides it
				// for the current frame.
				particles[pi].position = new Vector3(0, 10000, 0);
				particles[pi].remainingLifetime = 0;
				isok = true;
			}
			else
			{
				// The wall test measures the radius from the parent's local y axis, not from ptf,
				// and uses the drifted x and z.
				R = Mathf.Sqrt(x * x + z * z);
				for (j = 0; j < labObjectChem.labRongQi.HRCount - 1; j++)
				{
					if (y >= labObjectChem.labRongQi.HRStep[j, 0] && y < labObjectChem.labRongQi.HRStep[j + 1, 0])
					{
						// Interpolates the wall radius linearly between two HRStep rows and
						// subtracts yYN. For example, rows (0.0, 0.02) and (0.1, 0.04) with y =
						// 0.05 give a fraction of 0.5, so Vn = 0.03 − 0.001 = 0.029.
						Vn = labObjectChem.labRongQi.HRStep[j, 1] + (1f - (labObjectChem.labRongQi.HRStep[j + 1, 0] - y) / (labObjectChem.labRongQi.HRStep[j + 1, 0] - labObjectChem.labRongQi.HRStep[j, 0])) * (labObjectChem.labRongQi.HRStep[j + 1, 1] - labObjectChem.labRongQi.HRStep[j, 1]) - yYN;
						if (R > Vn)
						{
							particles[pi].position = new Vector3(0, 10000, 0);
							particles[pi].remainingLifetime = 0;
							isok = true;
						}
						break;
					}
				}
			}
			if (isok == false)
			{
				// Particles above the top HRStep row never match a band, so they always keep their
				// drifted position.
				particles[pi].position = labObjectChem.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
			}
		}

		ps.SetParticles(particles, count);
	}

	// Update is called once per frame
	void Update()
	{
		float o2Fraction;
		float hMol;
		LabObjectChem labObjectChem = null;
		float lDeg;
		float R, r;
		float o2Mol, glowFraction;
		int fm;
		float mw, mv;

		gmeFlare.transform.position = transform.position + initGmeFlareLocalPosition;
		hMol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("H+")];
		// The cube shrinks in proportion to the remaining "H+": 0.05 mol gives r = 0.5, a scale of
		// (0.0055, 0.0085, 0.0035).
		r = hMol / 0.1f;
		gmeCubeMuTan1.transform.localScale = new Vector3(0.011f * r, 0.017f * r, 0.007f * r);

		string oldParentName = labObj.parentName;
		R = 0;
		// The code treats R > 0 as being above the parent's liquid and anything else as being
		// inside it.
		labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeFlare.transform.position, out R);
		if (labObjectChem != null)
		{
			labObj.parentName = labObjectChem.name;
			labObj.chemContainer.parentLabObj = labObjectChem;
			if (R > 0f)
			{
				labObj.chemContainer.isInParentLiquid = false;
			}
			else
			{
				labObj.chemContainer.isInParentLiquid = true;
			}
		}
		else
		{
			labObj.parentName = "";
			labObj.chemContainer.parentLabObj = null;
			labObj.chemContainer.isInParentLiquid = false;
			labObjectChem = null;
		}
		if (oldParentName != labObj.parentName)
		{
			// Only a change of parent sets the flag, so staying in the same container does not
			// retrigger it.
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}

		o2Fraction = 0.21f;
		if (labObjectChem != null)
		{
			if (labObj.chemContainer.isInParentLiquid)
			{
				o2Fraction = 0f;
				// Each frame wendu moves a tenth of the way toward the parent's wendu. For
				// example, 500 beside 20 becomes 452.
				labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - labObjectChem.chemContainer.wendu) / 10f;
			}
			else
			{
				o2Mol = 0f;
				fm = labObjectChem.chemContainer.GetYPIndex("GAS_YP_NAME");
				if (fm != -1)
				{
					o2Mol = labObjectChem.chemContainer.yp_mol[fm];
				}
				// Very small gas totals give a fraction of 0 rather than a division by a near-zero
				// number.
				if (labObjectChem.chemContainer.all_qiti_mol < 0.0000000001)
				{
					o2Fraction = 0f;
				}
				else
				{
					o2Fraction = o2Mol / labObjectChem.chemContainer.all_qiti_mol;
				}
			}
		}

		// Above 0.3 the speed is 2, and particles start only if iHeatingType was already 3.
		// Between 0.03 and 0.3 the speed is 0.5 and particles stop. At 0.03 or below, particles
		// stop and iHeatingType falls to 0.
		if (o2Fraction > 0.3f)
		{
			labObj.chemContainer.fanYingSpeed = 2f;
			if (labObj.chemContainer.iHeatingType == 3 && !psFlare.isPlaying)
			{
				psFlare.Play();
				psSparks.Play();
			}
		}
		else if (o2Fraction > 0.03f)
		{
			labObj.chemContainer.fanYingSpeed = 0.5f;
			if (labObj.chemContainer.iHeatingType == 3)
			{
				psFlare.Stop();
				psSparks.Stop();
			}
		}
		else
		{
			if (labObj.chemContainer.iHeatingType == 3)
			{
				psFlare.Stop();
				psSparks.Stop();
			}
			labObj.chemContainer.iHeatingType = 0;
		}

		if (labObj.chemContainer.wendu > 300f)
		{
			if (hMol > 0f && labObj.chemContainer.wendu > 400f)
			{
				// iHeatingType becomes 3 here, after the oxygen checks above, so the particles
				// start on the next frame.
				labObj.chemContainer.iHeatingType = 3;
			}
			if (hMol <= 0f)
			{
				labObj.chemContainer.iHeatingType = 0;
			}
			if (labObj.chemContainer.iHeatingType == 3 && labObj.chemContainer.wendu < 400f)
			{
				// While iHeatingType is 3, wendu is held at 400 or above.
				labObj.chemContainer.wendu = 400f;
			}

			// Glow rises from wendu 270 and caps at 470. For example, 370 gives 0.5.
			glowFraction = (labObj.chemContainer.wendu - 270f) / 200f;
			if (glowFraction > 1f)
			{
				glowFraction = 1f;
			}
			if (hMol > 0f && labObj.chemContainer.iHeatingType == 3 && o2Fraction > 0.3f)
			{
				glowFraction = 1f;
			}
			else if (hMol > 0f && labObj.chemContainer.iHeatingType == 3 && o2Fraction <= 0.21f && o2Fraction > 0.03f)
			{
				// Scales glow linearly between the fractions 0.03 and 0.21. For example, 0.12
				// halves it.
				glowFraction = glowFraction * (o2Fraction - 0.03f) / 0.17999999f;
			}
			else if (o2Fraction <= 0.03 || hMol == 0f)
			{
				glowFraction = 0f;
			}

			// Glow 0 gives 26/255 ≈ 0.102, the same grey as the cold colour below. Glow 1 gives
			// roughly (0.90, 0.35, 0).
			mw = (204f * glowFraction + 26f) / 255f;
			mv = (64f * glowFraction + 26f) / 255f;
			gmeCubeMuTan1.GetComponent<MeshRenderer>().material.color = new Color(mw, mv, 0f);
			gmeCubeMuTan2.GetComponent<MeshRenderer>().material.color = new Color(mw, mv, 0f);
		}
		else if (labObj.chemContainer.iHeatingType != 3)
		{
			gmeCubeMuTan1.GetComponent<MeshRenderer>().material.color = new Color(0.102f, 0.102f, 0.102f);
			gmeCubeMuTan2.GetComponent<MeshRenderer>().material.color = new Color(0.102f, 0.102f, 0.102f);
		}

		if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("H+")] <= 0f)
		{
			// Negative amounts are clamped to 0 so later size and tilt values stay in range.
			labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("H+")] = 0f;
			labObj.chemContainer.iHeatingType = 0;
			psFlare.Stop();
			psSparks.Stop();
		}

		// The QianBi pieces start from their cached rotation each frame and tilt up to −1.5° as
		// "H+" is used. For example, 0.05 mol gives −0.75°.
		lDeg = 1f - hMol / 0.1f;
		gmeQianBi1.transform.rotation = qQianBi1;
		gmeQianBi1.transform.Rotate(0, 0, -1.5f * lDeg);
		gmeQianBi2.transform.rotation = qQianBi2;
		gmeQianBi2.transform.Rotate(0, 0, -1.5f * lDeg);

		// Link properties are refreshed both before and after the position fixes so that linked
		// objects see the final position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	public void UpdateLinkByPropertys()
	{
	}

	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		GameObject t = null;

		// Positions are left alone while the object is on the no-collider layer and the mouse is
		// down.
		if (transform.gameObject.layer == LayerMask.NameToLayer("Lab3DNoCollider") && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "TuoJie")
			{
				// Non-"TuoJie" links pin this object to the linked position plus an offset, and
				// the Rigidbody is made kinematic so physics does not move it.
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("Lab3DNoCollider") && labObj.linkedTos.Count != 1)
			{
				continue;
			}
			LabObject goTo = Lab3D.FindLabObjectByGuid(linkedTo.guid);
			if (goTo != null)
			{
				t = goTo.gmeObj;
				// Only the z coordinate is taken from the linked object, while x and y stay
				// unchanged.
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, t.transform.position.z);
			}
		}
	}

	public void OnReset()
	{
		// Restores the "H+" setup from Start, but wendu, mass and the parent state are left as
		// they are.
		labObj.chemContainer.ClearYP();
		labObj.chemContainer.AddYP("H+", 0.1f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("H+")] = 1;
		psFlare.Stop();
		psSparks.Stop();
		labObj.chemContainer.iHeatingType = 0;
	}
}
