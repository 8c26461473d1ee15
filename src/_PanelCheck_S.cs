/*
 * Forwards the panel's NoMove call to the CameraMain_S component that Start finds on the
 * MainCamera object.
 */
using UnityEngine;
using UnityEngine.UI;

public class _PanelCheck_S : MonoBehaviour {
    GameObject gmeMainCamera;
    CameraMain_S sript;

    void Start() {
        gmeMainCamera = GameObject.Find("MainCamera");
        sript = gmeMainCamera.GetComponent<CameraMain_S>();
    }

    void Update() {
       
    }

    public void NoMove() {
        sript.NoMove();
    }
}
