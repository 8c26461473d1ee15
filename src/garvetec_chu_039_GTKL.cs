/*
 * Moves this object from under the tube's "lxh" child into the tube and turns it into reagent in
 * the tube. Start finds the tube's liquid and "lxh" children and its chemistry lab object.
 * OnTriggerStay reparents the object to the tube and turns on gravity. Update then waits for the
 * fall to the liquid, adds reagent "04" and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class garvetec_chu_039_GTKL : MonoBehaviour
{
    public static garvetec_chu_039_GTKL instance;
    public GameObject gmeShiGuan;
    private GameObject ShiGuanLieWen;
    private LabObjectChem labShiGuan;
    private GameObject GTKL;
    public Text textTiShi;
    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        GTKL = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "GTKuai_Liquid");
        ShiGuanLieWen = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "lxh");
        print(ShiGuanLieWen.name);
        // If more than one lab object has the tube as gmeObj, the last one is kept, cast to
        // LabObjectChem.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiGuan)
            {
                labShiGuan = labObj as LabObjectChem;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (transform.parent == gmeShiGuan.transform)
        {
            // This runs every frame after reparenting, so the fall ends on the first frame the
            // object's y reaches the liquid object's y.
            if (transform.position.y <= GTKL.transform.position.y)
            {
                transform.position = GTKL.transform.position;
                GetComponent<Rigidbody>().useGravity = false;
                GetComponent<BoxCollider>().isTrigger = true;
                GetComponent<Rigidbody>().isKinematic = true;
                labShiGuan.chemContainer.AddYP("04", 0.02f);
                labShiGuan.labRongQi.isReDrawAll = true;
                Destroy(gameObject);
            }
        }
    }
    //碰撞的情况下
    private void OnTriggerStay(Collider other)
    {
        if (other.name == gmeShiGuan.name)
        {
            if (Lab3D.mouseState == MouseState.Normal)
            {
                if (transform.parent.name == "lxh")
                {
                    // A disabled renderer means the object has not been released yet, so it is
                    // reparented only then. The collider becomes solid only when the tube's z tilt
                    // is not zero.
                    if (ShiGuanLieWen.GetComponent<MeshRenderer>().enabled == false)
                    {
                        transform.SetParent(gmeShiGuan.transform);
                        if (gmeShiGuan.transform.localEulerAngles.z != 0)
                        {
                            GetComponent<BoxCollider>().isTrigger = false;
                        }
                        GetComponent<Rigidbody>().useGravity = true;
                    }
                    // localEulerAngles.z lies in [0, 360), so this tests for a tilt under 45°
                    // either way. Turning the renderer on here also stops the release branch above
                    // on later calls.
                    if (gmeShiGuan.transform.localEulerAngles.z < 45f || gmeShiGuan.transform.localEulerAngles.z > 315f)
                    {
                        ShiGuanLieWen.GetComponent<MeshRenderer>().enabled = true;
                        textTiShi.text = Lab3D.languagesDic["dtqt"];
                        textTiShi.transform.parent.gameObject.SetActive(true);
                        GameObject.Find("OB_03_Chu").GetComponent<garvetec_chu_039_S>().State = 5;
                    }
                }
            }
        }
    }
}
