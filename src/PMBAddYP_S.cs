/*
 * On a pointer press, and only while no dialog is showing, creates a YaPian_S prefab and parents
 * it to the top panel that matches Lab3D.LabModel. It then hides whichever menu hosts this button
 * and clears the shared mouse-selection state in Lab3D and CameraMain_S.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PMBAddYP_S : MonoBehaviour {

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

		// The selected object must be a LabObjectChem, because the as cast gives null otherwise
		// and its labMenu is written further down.
		LabObjectChem labObjChem = (Lab3D.FindLabObjectByName (Lab3D.lastSelectedGmeObjName) as LabObjectChem);

		GameObject gmeYaPian;
		// The prefab spawns at the world origin. If LabModel is neither "KeJian" nor
		// "ShiYanZhong", it is never parented or positioned.
		gmeYaPian = GameObject.Instantiate(Resources.Load("Prefabs/YaPian_S"),new Vector3(0,0,0),Quaternion.identity) as GameObject;
		if (Lab3D.LabModel == "KeJian")
		{
			GameObject gmeCanvasTop = GameObject.Find ("_GmeeeApp/UiTryAndSeeRootTargetKeJian/PanelTop");
			gmeYaPian.transform.SetParent (gmeCanvasTop.transform);
			gmeYaPian.transform.localScale = new Vector3(1, 1, 1);
			// Setting local z to 0 after reparenting keeps the new element flat in the panel's
			// plane.
			gmeYaPian.transform.localPosition = new Vector3(gmeYaPian.transform.localPosition.x, gmeYaPian.transform.localPosition.y, 0);
			Rect rect = gmeCanvasTop.GetComponent<RectTransform> ().rect;
			// The x offset is half the panel width, to the left: an 800-wide panel gives an
			// anchoredPosition of (-400, 0).
			gmeYaPian.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-rect.width/2, 0);
		}
		else if (Lab3D.LabModel == "ShiYanZhong")
		{
			GameObject gmeTouySczo = GameObject.Find ("_GmeeeApp/UiMainRootExploration/PanelTop");
			gmeYaPian.transform.SetParent (gmeTouySczo.transform);
			gmeYaPian.transform.localScale = new Vector3(1, 1, 1);
			gmeYaPian.transform.localPosition = new Vector3(gmeYaPian.transform.localPosition.x, gmeYaPian.transform.localPosition.y, 0);
			Rect rect = gmeTouySczo.GetComponent<RectTransform> ().rect;
			gmeYaPian.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-rect.width/2, 0);
		}

		if(this.gameObject.transform.parent.name=="PMenu")
		{
			GameObject.Find ("PMenu").SetActive (false);
		}
		else
		{
			GameObject gmeSPanelTip = GameObject.Find ("_GmeeeApp/PanelTip/SPanelTip");
			gmeSPanelTip.SetActive (false);
		}

		labObjChem.labMenu.isShowing = false;

		Lab3D.isMouseSelected = false;
		CameraMain_S.hitObjByMouse = null;

		Lab3D.isMouseCtrlButton = true;
	}
}
