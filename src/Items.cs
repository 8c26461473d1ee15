using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hover tint for a RawImage item.
/// </summary>
public class Items : MonoBehaviour {
    public GameObject GmeCanvasHomeTongBu;
    public _CanvasHomeTongBu_S otherScript;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnEnter()
    {
        // Hover colour comes from Lab3D so it matches the rest of the lab.
        GetComponent<RawImage>().color = Lab3D.colorOrange;
    }

    public void OnExit()
    {
        // Rest tint 148/255, about 0.58 grey.
        GetComponent<RawImage>().color = new Color(148 / 255f, 148 / 255f, 148 / 255f);
    }
}
