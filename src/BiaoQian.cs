using UnityEngine;


public class BiaoQian : MonoBehaviour
{
    /// <summary>
    /// Stays null until the object named by Lab3D.ObjNameNO is found; retried each frame until
    /// then.
    /// </summary>
    GameObject gmeObjMain;
    string name;

    // Start is called before the first frame update
    void Start()
    {
        name = ("LabObj_Chem_" + Lab3D.ObjNameNO);
    }

    // Update is called once per frame
    void Update()
    {
        if (gmeObjMain == null)
        {
            gmeObjMain = GameObject.Find(name);
        }

        if (gmeObjMain != null)
        {
            // Reassigned every frame after the object is found, so this label follows that object.
            this.transform.parent = gmeObjMain.transform;
        }
    }
}
