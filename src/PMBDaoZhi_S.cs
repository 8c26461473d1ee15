/*
 * Marks the selected chemistry object's container as DaoZhi rather than QingDao and asks for a
 * full redraw. It then hides the host menu, clears the selection and restores the object's layer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PMBDaoZhi_S : MonoBehaviour {
	public Sprite daoZhiEng;
	Image image;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnPointDown()
	{
		if(Lab3D.isShowingDialog)
		{
			return;
		}

		LabObjectChem labObjChem = (Lab3D.FindLabObjectByName (Lab3D.lastSelectedGmeObjName) as LabObjectChem);
		// The two flags are set together, so after this press only isDaoZhi is true.
		labObjChem.labRongQi.isQingDao = false;
		labObjChem.labRongQi.isDaoZhi = true;
		// isReDrawAll is raised so the container picks up the new state.
		labObjChem.labRongQi.isReDrawAll = true;

		if(this.gameObject.transform.parent.name=="PMenu")
		{
			GameObject.Find ("PMenu").SetActive (false);
		}
		else
		{
			GameObject.Find ("_GmeeeApp/PanelTip/SPanelTip").SetActive (false);
		}

		Lab3D.lastSelectedGmeObjName = "";

		labObjChem.labMenu.isShowing = false;
		labObjChem.gmeObj.layer = LayerMask.NameToLayer ("LabObject");

		CameraMain_S.hitObjByMouse = null;
		Lab3D.isMouseCtrlButton = true;
	}
}
