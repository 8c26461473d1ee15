/*
 * Registers a lab object for this GameObject in Awake, gives its chem container 0.1 CO2 in Start,
 * then each frame scales the body by how much CO2 remains and drives the flame particles. Update
 * finds the container the gmeIn point lies in and takes the O2 share of that container's gas as
 * fanYingRate. That rate sets the flame size, colour and iHeatingType, or stops the flame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChemicalS_S : MonoBehaviour {
	public GameObject gmeFire;
	public GameObject gmeBodyS;
	ParticleSystem psFireS;
	LabObjectChem labObj;
	GameObject gmeIn;
	void Awake() {
		// Name and showName match: with ObjNameNO at 5, the name becomes "S5", the counter moves
		// to 6, and showName is "S" + (6 - 1) = "S5".
		gameObject.name = "S" + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		labObj.showName = "S" + (Lab3D.ObjNameNO - 1);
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
		// The lower limit sits 0.0155 above the desktop minimum in y.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0, Lab3D.labScene.desktopMin.y + 0.0155f, Lab3D.labScene.desktopMin.z + 0);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		Lab3D.AddTCBoxA(labObj, "S");

		Lab3D.labObjs.Add(labObj);
		// The world position of this child is the point tested for containment in Update.
		gmeIn = Lab3D.GetChildGameObjectStartsWith(gameObject, "S_Level");
	}

	void Start() {
		psFireS = gmeFire.GetComponent<ParticleSystem>();
		labObj.chemContainer.isMiFeng = true;
		// The 0.1 here is the divisor for the body scale in Update: 0.05 left gives scale 0.5.
		labObj.chemContainer.AddYP("CO2", 0.1f);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("CO2")] = 1;
		labObj.chemContainer.iHeatingType = 0;
		labObj.chemContainer.fanYingSpeed = 0.1f;
		psFireS.Stop();
	}

	void Update() {
		float bodyScale = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("CO2")] / 0.1f;
		gmeBodyS.transform.localScale = new Vector3(bodyScale, bodyScale, bodyScale);
		if (labObj.chemContainer.wendu > 350) {
			if (labObj.chemContainer.iHeatingType == 0 && !psFireS.isPlaying) {
				psFireS.Play();
			}
			labObj.chemContainer.iHeatingType = 3;
		}

		LabObjectChem pLabObj2 = null;
		var pLabObjName = labObj.parentName;
		float level = 0;
		pLabObj2 = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out level);
		if (pLabObj2 != null) {
			labObj.parentName = pLabObj2.name;
			labObj.chemContainer.parentLabObj = pLabObj2;
			// A positive level reads as lying above the parent's liquid, otherwise in it.
			if (level > 0) {
				labObj.chemContainer.isInParentLiquid = false;
			} else {
				labObj.chemContainer.isInParentLiquid = true;
			}
		} else {
			labObj.parentName = "";
			labObj.chemContainer.parentLabObj = null;
			labObj.chemContainer.isInParentLiquid = false;
			pLabObj2 = null;
		}
		// Moving between containers flags the reaction for recomputation.
		if (pLabObjName != labObj.parentName) {
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}

		float fanYingRate = 0;
		if (pLabObj2 == null) {
			// With no container the rate is a fixed 0.21, which lands in the dim middle band
			// below.
			fanYingRate = 0.21f;
		} else {
			float gasMol = 0;
			int gasIndex = pLabObj2.chemContainer.GetYPIndex("O2");
			if (gasIndex != -1) {
				gasMol = pLabObj2.chemContainer.yp_mol[gasIndex];
			}
			// Guards the division when the container holds almost no gas, giving rate 0.
			if (pLabObj2.chemContainer.all_qiti_mol < 0.0000000001) {
				fanYingRate = 0;
			} else {
				fanYingRate = gasMol / pLabObj2.chemContainer.all_qiti_mol;
			}
		}

		if (psFireS.isPlaying) {
			if (fanYingRate > 0.22f) {
				// A rate of 0.5 gives size 0.035 and colour channels and alpha halved.
				psFireS.startSize = 0.03f + 0.01f * fanYingRate;
				psFireS.startColor = new Color(0f / 255, 46f / 255 * fanYingRate, 137f / 255 * fanYingRate, 163f / 255 * fanYingRate);
				labObj.chemContainer.iHeatingType = 3;
			} else if (fanYingRate > 0.1f) {
				psFireS.startSize = 0.03f;
				psFireS.startColor = new Color(0 / 255f, 7 / 255f, 137f / 255f, 26 / 255f);
				labObj.chemContainer.iHeatingType = 0;
			} else {
				psFireS.Stop();
				labObj.chemContainer.iHeatingType = 0;
			}
		}

		// The negated test also catches NaN, clamping it to 0 and stopping the flame.
		if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("CO2")] > 0)) {
			labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("CO2")] = 0;
			psFireS.Stop();
		}
		// Lying in the parent's liquid stops the flame and clears heating, overriding the rate
		// bands.
		if (labObj.chemContainer.isInParentLiquid) {
			labObj.chemContainer.iHeatingType = 0;
			psFireS.Stop();
		}
	}

	public void UpdateTransFormForLink() {
		// Skips linking while this object is grabbable and the mouse is held down.
		if (gameObject.layer == LayerMask.NameToLayer("Grabbable") && Lab3D.mouseState == MouseState.DOWN) {
			return;
		}

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
			if (linkedTo.linkType != LabObject.strNone) {
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;    // 开始受力移动时对链接的物体设为isKinematic=true
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			} else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Grabbable") || labObj.linkedTos.Count == 1) {
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null) {
					GameObject linkedToObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedToObj.transform.position.z);
				}
			}
		}
	}
}
