/*
 * Keeps this object turned the same way as the scene object named "MainCamera".
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{

    GameObject Cam;

    // Use this for initialization
    void Start()
    {

    }
    void Update()
    {
        // Until that object exists, rotation stays unchanged and the search repeats every frame.
        if (!Cam)
        {

            Cam = GameObject.Find("MainCamera");
        }
        else
        {
            gameObject.transform.rotation = new Quaternion(Cam.transform.rotation.x, Cam.transform.rotation.y, Cam.transform.rotation.z, Cam.transform.rotation.w);

        }

    }
}
