/*
 * Rebuilds this object's menu children from labObj. It clears the old children, creates a
 * Resources prefab for each matching menu entry, then resizes its RectTransform by the number
 * added.
 */
using UnityEngine;

public class Canvas3Script : MonoBehaviour {
	public bool IsRerect = false;
	public LabObject labObj;
	private RectTransform RT;
	public void Rerect () {
		// Destroy is deferred to the end of the frame, so childCount stays fixed and every child
		// is removed.
		for (int i = 0; i < this.gameObject.transform.childCount; i++) {
			Destroy (this.gameObject.transform.GetChild (i).gameObject);
		}
		int count = 0;
		if (this.labObj != null) {
			for (int i = 0; i < this.labObj.labMenu.iCount; i++) {
				// Show type 1 keeps states 1 or 3 and show type 2 keeps states 1 or 2; any other
				// show type adds nothing.
				if (this.labObj.labMenu.iShowType == 1) {
					if (this.labObj.labMenu.iMenuState [i] == 1 || this.labObj.labMenu.iMenuState [i] == 3) {
						GameObject menu3d = (GameObject) Instantiate (Resources.Load (this.labObj.labMenu.strMenu [i]), Vector3.zero, Quaternion.identity);
						menu3d.transform.SetParent(this.transform);
						menu3d.transform.localScale = new Vector3(1, 1, 1);
						menu3d.GetComponent<RectTransform> ().transform.localRotation = Quaternion.identity;
						menu3d.transform.localPosition = new Vector3 (menu3d.transform.localPosition.x, menu3d.transform.localPosition.y, 0);
						count++;
					}
				}
				else if (this.labObj.labMenu.iShowType == 2) {
					if (this.labObj.labMenu.iMenuState [i] == 1 || this.labObj.labMenu.iMenuState [i] == 2) {
						GameObject menu3d = (GameObject) Instantiate (Resources.Load (this.labObj.labMenu.strMenu [i]), Vector3.zero, Quaternion.identity);
						menu3d.transform.SetParent(this.transform);
						menu3d.transform.localScale = new Vector3(1, 1, 1);
						menu3d.GetComponent<RectTransform> ().transform.localRotation = Quaternion.identity;
						menu3d.transform.localPosition = new Vector3 (menu3d.transform.localPosition.x, menu3d.transform.localPosition.y, 0);
						count++;
					}
				}
			}
		}
		RT = this.gameObject.GetComponent<RectTransform> ();
		// 3 items give 150 by 50 and 0 items give 0 by 50; 5 to 8 give 200 by 100, 9 to 12 give
		// 200 by 150, and above 12 the size is left unchanged.
		if (count <= 4)
			RT.sizeDelta = new Vector2(50 * count, 50);
		else if (count <= 8)
			RT.sizeDelta = new Vector2(200, 100);
		else if (count <= 12)
			RT.sizeDelta = new Vector2(200, 150);
	}
}
