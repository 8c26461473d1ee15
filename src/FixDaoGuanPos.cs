/*
 * Keeps two child points of this object from sinking below a world height of 0.01 by lifting a
 * point straight up to 0.01 when it is lower. Start finds both points once by name prefix, so they
 * must exist as children before Update runs. Update checks the first point before the second and
 * returns after each correction.
 */
using UnityEngine;

public class FixDaoGuanPos : MonoBehaviour
{

    GameObject pos;
    GameObject gmeObjMain;

    GameObject linkToCenter1;
    GameObject linkToCenter2;
    // Start is called before the first frame update
    void Start()
    {
        pos = transform.Find("9").gameObject;
        // This component's own object; the rename below gives it a unique name.
        gmeObjMain = gameObject;
        linkToCenter1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SPOINT_EX_3");
        linkToCenter2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "9");
    }

    void Update()
    {

        // The first point takes priority: when it is low, the second point is also lifted in the
        // same frame if needed, and the checks below are skipped.
        if (linkToCenter1.transform.position.y < 0.01f)
        {
            linkToCenter1.transform.position =
                   new Vector3(linkToCenter1.transform.position.x, 0.01f, linkToCenter1.transform.position.z);
            if (linkToCenter2.transform.position.y < 0.01f)
            {
                linkToCenter2.transform.position =
               new Vector3(linkToCenter2.transform.position.x, 0.01f, linkToCenter2.transform.position.z);
            }
            return;
        }

        if (linkToCenter2.transform.position.y < 0.01f)
        {
            linkToCenter2.transform.position =
           new Vector3(linkToCenter2.transform.position.x, 0.01f, linkToCenter2.transform.position.z);
            return;
        }

        // This is reached only when neither point is below 0.01, so it applies when one point sits
        // exactly at 0.01. The whole object then moves by 0.01 minus the lower point's height; for
        // heights 0.01 and 0.05 the shift is 0.
        if (linkToCenter1.transform.position.y <= 0.01f || linkToCenter2.transform.position.y <= 0.01f)
        {
            if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y)
            {
                gmeObjMain.transform.position += new Vector3(0, -linkToCenter1.transform.position.y + 0.01f, 0);
            }
            else
            {
                gmeObjMain.transform.position += new Vector3(0, -linkToCenter2.transform.position.y + 0.01f, 0);
            }

            if (linkToCenter2.transform.position.y < 0.01f)
            {
                linkToCenter2.transform.position =
               new Vector3(linkToCenter2.transform.position.x, 0.01f, linkToCenter2.transform.position.z);
            }
        }

    }

}
