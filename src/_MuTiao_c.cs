/*
 * Registers the object as a lab item whose movement is limited to the desktop and which holds its
 * own single reagent. Each frame it finds the container around the gmeHuoXin point and takes that
 * container's "O2" share of its gas. From that share it drives the fire particles, the smoke and
 * the gmeHuoXin color. The body height and the gmeHuoXin position follow the remaining reagent
 * amount. iHeatingType_HC remembers the burning state between frames and is copied into
 * chemContainer.iHeatingType at the end of Update.
 */
using UnityEngine;
public class _MuTiao_c : MonoBehaviour
{
	public GameObject gmeHuoXin;
	public GameObject gmeBodyCube;
	public GameObject gmeFire;
	private GameObject gmeSmoke;
	private LabObjectChem labObj;
	private float iHeatingType_HC;
	private float fpersent;
	private float fO2mol;
	private Color colorHuoXin;
	private void Awake()
	{
		// ObjNameNO is post-incremented here, so showName uses ObjNameNO - 1 to get the same
		// number.
		gameObject.name = LanguageManager.GetTextById(20922) + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.showName = LanguageManager.GetTextById(20922) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "";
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
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.2f, Lab3D.labScene.desktopMin.z + 0f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		// Cached so the original color can be restored when the flame relights after being
		// darkened.
		colorHuoXin = gmeHuoXin.GetComponent<MeshRenderer>().material.color;
		Lab3D.AddTCBoxA(labObj, LanguageManager.GetTextById(20922));
		Lab3D.labObjs.Add(labObj);
	}
	private void Start()
	{
		// Resets the reagent to 0.1 mol, which Update treats as full size when scaling the body.
		labObj.chemContainer.ClearYP();
		labObj.chemContainer.AddYP("Ç", 0.1f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("Ç")] = 1;
		labObj.chemContainer.iHeatingType = 3;
		gmeSmoke = Lab3D.GetChildGameObjectStartsWith(gameObject, "GmeSmoke");
		gmeSmoke.GetComponent<ParticleSystem>().Stop();
	}
	private void Update()
	{
		string oldParentName = labObj.parentName;
		float vHeight = 0f;
		LabObjectChem labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeHuoXin.transform.position, out vHeight);
		if (labObjectChem != null)
		{
			labObj.parentName = labObjectChem.name;
			labObj.chemContainer.parentLabObj = labObjectChem;
			// A positive vHeight marks the point as not in the parent's liquid; zero or below
			// marks it as inside.
			if (vHeight > 0f)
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
		}
		if (oldParentName != labObj.parentName)
		{
			// A change of parent flags the reaction state for recalculation.
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}
		float carbonMol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Ç")];
		if (carbonMol == 0f)
		{
			// An amount of exactly zero refills the reagent through Start.
			Start();
		}
		// For example, 0.05 mol gives a body Y scale of 0.5 and gmeHuoXin at y = -0.1 + 0.0025 =
		// -0.0975.
		gmeBodyCube.transform.localScale = new Vector3(1f, carbonMol / 0.1f, 1f);
		gmeHuoXin.transform.localPosition = new Vector3(0f, -0.2f * (carbonMol / 0.1f) + 0.0025f, 0f);
		gmeFire.transform.position = gmeHuoXin.transform.position;
		float fO2Persent = 0f;
		if (labObjectChem != null)
		{
			float o2Mol = 0f;
			int yPIndex = labObjectChem.chemContainer.GetYPIndex("O2");
			if (yPIndex != -1)
			{
				o2Mol = labObjectChem.chemContainer.yp_mol[yPIndex];
			}
			// A near-empty gas total gives a share of 0 rather than dividing by a tiny number.
			if (labObjectChem.chemContainer.all_qiti_mol < 1E-10)
			{
				fO2Persent = 0f;
			}
			else
			{
				fO2Persent = o2Mol / labObjectChem.chemContainer.all_qiti_mol;
			}
		}
		else
		{
			// Outside any container the fixed 0.21 share falls in the middle band, so the flame is
			// shrunk but not started.
			fO2Persent = 0.21f;
		}
		ParticleSystem psFire = gmeFire.GetComponent<ParticleSystem>();
		if (fO2Persent > 0.22f)
		{
			// For example, a share of 0.31 gives 0.05 * 0.10 + 0.03 = 0.035.
			psFire.startSize = 0.05f * (fO2Persent - 0.21f) + 0.03f;
			if (iHeatingType_HC != 3f)
			{
				gmeHuoXin.GetComponent<MeshRenderer>().material.color = colorHuoXin;
			}
			if (!psFire.isPlaying)
			{
				psFire.Play();
			}
			iHeatingType_HC = 3f;
		}
		else if (fO2Persent > 0.03f)
		{
			// Between 0.03 and 0.22 only the size changes; the playing state and iHeatingType_HC
			// are kept.
			psFire.startSize = 0.008f;
		}
		else
		{
			if (iHeatingType_HC == 3f)
			{
				// Smoke plays only on the change from burning to out.
				gmeSmoke.GetComponent<ParticleSystem>().Play();
			}
			iHeatingType_HC = 0f;
			gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
			psFire.Stop();
		}
		if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Ç")] <= 0.0001f)
		{
			// Clamping to 0.0001 keeps the amount above zero, so the zero-check refill does not
			// fire and gmeFire stays inactive.
			labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Ç")] = 0.0001f;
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
	public void UpdateTransFormForLink()
	{
		// While on the ShiNeiWu layer with the mouse held down, link updates are skipped.
		if (gameObject.layer == LayerMask.NameToLayer(GameVersionManage.GetLayer_ShiNeiWu()) && Lab3D.mouseState == MouseState.DOWN)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// Non-"3D" links snap to the linked position plus the offset; "3D" links only copy the
			// linked object's z.
			if (linkedTo.linkType != "3D")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer(GameVersionManage.GetLayer_ShiNeiWu()) || labObj.linkedTos.Count == 1)
			{
				GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
			}
		}
	}
}
