/*
 * Toggles isChuiFeng on the selected lab object, then hides the host menu and resets the
 * mouse-selection flags in the same way as the other menu buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PMBChuiFeng_S : MonoBehaviour {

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

		// Each press flips the flag, so pressing twice restores the original value.
		if(labObj.isChuiFeng)
		{
			labObj.isChuiFeng = false;
		}
		else
		{
			labObj.isChuiFeng = true;
		}

		if(this.gameObject.transform.parent.name=="PMenu")
		{
			GameObject.Find ("PMenu").SetActive (false);
		}
		else
		{
			GameObject sPanelTip = GameObject.Find ("_GmeeeApp/PanelTip/SPanelTip");
			sPanelTip.SetActive (false);
		}

		labObj.labMenu.isShowing = false;

		Lab3D.isMouseSelected = false;
		CameraMain_S.hitObjByMouse = null;

		Lab3D.isMouseCtrlButton = true;
	}
}
