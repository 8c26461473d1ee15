/*
 * Holds three static presets for the lab's main camera. Each writes a field of view, a grey
 * background of 80/255 per channel, a camera position and the look-at point (0, 0.1, 0) into
 * Lab3D.labScene. It then passes the camera on the object named Main Camera to iniTCamrea with 1.
 */
using UnityEngine;

public class InitCam : MonoBehaviour
{
    public static void InitSj()
    {
            Lab3D.labScene.backGroundColor1 = new Color(80 /255f, 80 / 255f, 80 / 255f,255 / 255f);
            // Uses the stored initFieldOfView1Value, whereas SetSj and Set3DShiJiao set 24 and 60
            // and place the camera closer.
            Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
            Lab3D.labScene.initCameraPosition1 = new Vector3(1.4f,0.9f,0f);
            Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0f);
        Lab3D.labScene.iniTCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
    }
    public static void SetSj()
    {
        Lab3D.labScene.initfieldOfView1 = 24;
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 255 / 255f);
        Lab3D.labScene.initCameraPosition1 = new Vector3(1f, 0.2f, 0f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0f);
        Lab3D.labScene.iniTCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
    }
    public static void Set3DShiJiao()
    {
        Lab3D.labScene.initfieldOfView1 =60;
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 255 / 255f);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.35f, 0.04f, 0f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0f);
        Lab3D.labScene.iniTCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
    }
}
