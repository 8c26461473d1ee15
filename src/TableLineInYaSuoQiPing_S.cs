/*
 * Drives one table row in the PanelAdd list. The rows share a single highlighted row through the
 * settings script's currentLine. Clicking a row un-highlights the previous one, highlights this
 * row's four buttons, and writes this row's first and third texts into the settings script's
 * gmeTextToAdd.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TableLineInYaSuoQiPing_S : MonoBehaviour {
	_YaSuoQiPing_Setting_S scriptYaSuoQiping_Setting_S;
	public GameObject gmeButton1;
	public GameObject gmeButton2;
	public GameObject gmeButton3;
	public GameObject gmeButton4;
	public GameObject gmeText1;
	public GameObject gmeText2;
	public GameObject gmeText3;
	public GameObject gmeText4;
	public GameObject gmePanelAddChemical;
	// Use this for initialization
	void Start () {
		// Start replaces any inspector value with the object at this path. That object must carry
		// _YaSuoQiPing_Setting_S before OnPointDown runs.
		gmePanelAddChemical = GameObject.Find ("_GmeeeApp/_YaSuoQiPingSetting/PanelAdd/");
		scriptYaSuoQiping_Setting_S = gmePanelAddChemical.GetComponent<_YaSuoQiPing_Setting_S> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void OnPointDown()
	{
		// Every row uses the same currentLine, so only one row stays highlighted. Clicking the
		// current row again clears its highlight and then sets it once more.
		if (scriptYaSuoQiping_Setting_S.currentLine != null) {
			scriptYaSuoQiping_Setting_S.currentLine.GetComponent<TableLineInYaSuoQiPing_S> ().OnPointExit ();
		}
		scriptYaSuoQiping_Setting_S.currentLine = this.gameObject;

		gmeButton1.GetComponent<Image> ().color = Lab3D.colorOrangeHighLight;
		gmeButton2.GetComponent<Image> ().color = Lab3D.colorOrangeHighLight;
		gmeButton3.GetComponent<Image> ().color = Lab3D.colorOrangeHighLight;
		gmeButton4.GetComponent<Image> ().color = Lab3D.colorOrangeHighLight;

		// The text is the first and third cells joined by a colon: "A" and "5" give "A:5".
		scriptYaSuoQiping_Setting_S.gmeTextToAdd.GetComponent<Text> ().text = gmeText1.GetComponent<Text> ().text+":"+gmeText3.GetComponent<Text> ().text;
	}
	public void OnPointExit()
	{
		// Resets all four buttons to opaque white, the colour that OnPointDown overrides.
		gmeButton1.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
		gmeButton2.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
		gmeButton3.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
		gmeButton4.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
	}
	/// <summary>
	/// Only sets Lab3D.isMouseCtrlButton and leaves the highlight and the selection unchanged.
	/// </summary>
	public void NoMove()
	{
		Lab3D.isMouseCtrlButton = true;
	}
}
