/*
 * Resizes a note text box each frame to fit its text's height, and sets a shared Lab3D mouse flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CanvasForNotes : MonoBehaviour {
    public GameObject gmeContentNote;

	void Start () {
	}
	void Update () {
		gmeContentNote.GetComponent<RectTransform>().sizeDelta = new Vector2(285f, gmeContentNote.GetComponent<Text>().preferredHeight);
	}

    public void Lock()
    {
        Lab3D.isMouseCtrlButton = true;
    }
}
