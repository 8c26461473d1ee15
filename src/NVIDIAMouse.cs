/*
 * Places a marker loaded from the "Biaoji" resource under the mouse cursor each frame, and scales
 * it in proportion to its distance from this camera. Start must create the marker and set the base
 * scale and distance before Update reads them.
 */
using UnityEngine;

public class NVIDIAMouse : MonoBehaviour
{
    GameObject biaojil;
    float d0;
    float s0;
    float d1;
    float s1;
    // Use this for initialization
    void Start()
    {
        if (true)
        {

            biaojil = (GameObject)Instantiate(Resources.Load("Biaoji"), Vector3.zero, Quaternion.identity);
            s0 = 0.05f;
            d0 = 0.8316615f;
        }
    }

    // Update is called once per frame
    void Update()
    {

        RaycastHit hit = new RaycastHit();
        Vector3 hitScreenPoint;

        if (Physics.Raycast(gameObject.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out hit))
        {
            hitScreenPoint = gameObject.GetComponent<Camera>().WorldToScreenPoint(hit.point);
            // The hit point goes to screen space only to reuse its depth, putting the marker at
            // the cursor at the hit's distance.
            biaojil.transform.position = gameObject.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, hitScreenPoint.z));
            d1 = Vector3.Distance(gameObject.transform.position, biaojil.transform.position);
            if (d0 != 0)
            {

                // Scale is linear in distance: at d1 = 2 × d0 the scale is 2 × 0.05 = 0.1.
                s1 = Mathf.Abs(d1 * s0 / d0);
                biaojil.transform.localScale = new Vector3(s1, s1, s1);

            }
        }
        else
        {
            // With no hit, the marker sits at a fixed depth before the camera at base scale.
            biaojil.transform.position = gameObject.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.82f));
            biaojil.transform.localScale = new Vector3(s0, s0, s0);
        }
    }
}
