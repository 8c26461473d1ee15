/*
 * Handles a menu press for the selected object. For LabJiaJi objects, it detaches the first child
 * whose name starts with GmeJiaJi_Line_, then hides the host menu and resets the selection flags.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PMBDaKai_S : MonoBehaviour {
	GameObject gmeLeft;
	GameObject gmeRight;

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
		if (labObj.name.StartsWith ("LabJiaJi"))
		{
			// isSongKaiIng is set only after a successful detach, which keeps later presses from
			// detaching again.
			if (!labObj.isSongKaiIng)
			{
				GameObject gmeLing = Lab3D.GetChildGameObjectStartsWith(labObj.gmeObj, "GmeJiaJi_Line_");
				if (gmeLing != null)
				{
					// The line object moves to the scene root, and an empty TempParent child is
					// added to the lab object in its place.
					new GameObject("TempParent").transform.parent = labObj.gmeObj.transform;
					gmeLing.transform.parent = null;
					labObj.isSongKaiIng = true;
				}
			}
		}

		if(this.gameObject.transform.parent.name=="PMenu")
		{
			GameObject.Find ("PMenu").SetActive (false);
		}
		else
		{
			GameObject.Find ("_GmeeeApp/PanelTip/SPanelTip").SetActive (false);
		}

		labObj.labMenu.isShowing = false;

		Lab3D.isMouseSelected = false;
		CameraMain_S.hitObjByMouse = null;

		Lab3D.isMouseCtrlButton = true;
	}
}
