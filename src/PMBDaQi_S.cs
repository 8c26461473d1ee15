/*
 * Sets isChongQi on the tagged panel's script and isDaQi on the selected object's _DaQiTong_S,
 * then hides the host menu. It also clears the selection name and returns the object to the
 * LabObject layer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PMBDaQi_S : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
	}

	public void OnPointDown()
	{
		if(Lab3D.isShowingDialog)
		{
			return;
		}

		LabObject labObj = Lab3D.FindLabObjectByName (Lab3D.lastSelectedGmeObjName);
		// Needs an object tagged ChongQiPanel with garvetec_chu_043_S, or this throws.
		GameObject.FindGameObjectWithTag("ChongQiPanel").GetComponent<garvetec_chu_043_S>().isChongQi = true;
		labObj.gmeObj.GetComponent<_DaQiTong_S>().isDaQi = true;

		if(this.gameObject.transform.parent.name=="PMenu")
		{
			GameObject.Find ("PMenu").SetActive (false);
		}
		else
		{
			GameObject sPanelTip = GameObject.Find ("_GmeeeApp/PanelTip/SPanelTip");
			sPanelTip.SetActive (false);
		}

		// Clearing the name means later menu buttons find no selected object until a new selection
		// is made.
		Lab3D.lastSelectedGmeObjName = "";

		labObj.labMenu.isShowing = false;
		// Puts the object back on the LabObject layer by name.
		labObj.gmeObj.layer = LayerMask.NameToLayer ("LabObject");

		CameraMain_S.hitObjByMouse = null;
		Lab3D.isMouseCtrlButton = true;
	}
}
