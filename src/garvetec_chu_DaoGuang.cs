/*
 * The same component runs on two objects and picks its role by comparing its own name with
 * GmeShapesV and GmeBoLiPian. On the GmeShapesV object, trigger callbacks set a floor height _H,
 * and Update lifts a "center"-layer link object that has dropped below it. On the GmeBoLiPian
 * object, Update clamps local x, and contact with GmeShapesV snaps its world x to a fixed offset
 * from GmeShapesV.
 */
using UnityEngine;

public class garvetec_chu_DaoGuang : MonoBehaviour
{
    public GameObject linkToCenter1;
    public GameObject linkToCenter2;
    public GameObject GmeBoLiPian;
    public GameObject GmeShapesV;

    GameObject gmeObjMain;
    /// <summary>
    /// Floor height for the link objects; it stays 0 until the first trigger event on the
    /// GmeShapesV object sets it.
    /// </summary>
    private float _H;
    private GameObject GameHit;
    private RaycastHit hit;
    private bool _JianCe;

    void Start()
    {
        gmeObjMain = gameObject;
    }
    // Update is called once per frame
    void Update()
    {
        if (gameObject.name == GmeShapesV.name)
        {
            // At most one link is raised per frame, because linkToCenter2 is tested only when
            // linkToCenter1 fails the check.
            if (linkToCenter1.layer == LayerMask.NameToLayer("center") && linkToCenter1.transform.position.y < _H)
            {
                linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, _H, linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("center") && linkToCenter2.transform.position.y < _H)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, _H, linkToCenter2.transform.position.z);
            }
        }
        if (name == GmeBoLiPian.name)
        {
            // Keeps local x within [-0.039, 0.039]; for example, 0.05 becomes 0.039.
            if (transform.localPosition.x < -0.039f)
            {
                transform.localPosition = new Vector3(-0.039f, transform.localPosition.y, transform.localPosition.z);
            }
            if (transform.localPosition.x > 0.039f)
            {
                transform.localPosition = new Vector3(0.039f, transform.localPosition.y, transform.localPosition.z);
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (gameObject.name == GmeShapesV.name)
        {
            if (other.name == GmeBoLiPian.name)
            {
                // Example: GmeBoLiPian at y 0.1 gives a floor of 0.1017.
                _H = other.transform.position.y + 0.0017f;
                _JianCe = false;
            }
            else
            {
                // Any other collider entering sets the floor to a fixed 0.005.
                _H = 0.005f;
                _JianCe = true;
            }
        }
        if (name == GmeBoLiPian.name)
        {
            if (other.name == GmeShapesV.name)
            {
                // Snaps only when linkToCenter2 is more than 0.0081 below this object and local x
                // is within the clamp range; the new x is GmeShapesV x plus 0.0354.
                if (linkToCenter2.transform.position.y < transform.position.y - 0.0081f)
                {
                    if (transform.localPosition.x >= -0.039 && transform.localPosition.x <= 0.039f)
                    {
                        transform.position = new Vector3(GmeShapesV.transform.position.x + 0.0102f + 0.0252f, transform.position.y, transform.position.z);
                    }
                }
            }
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (gameObject.name == GmeShapesV.name)
        {
            // Repeated every physics step so the floor follows GmeBoLiPian as it moves; other
            // colliders staying leave _H unchanged.
            if (other.name == GmeBoLiPian.name)
            {
                _JianCe = false;
                _H = other.transform.position.y + 0.0017f;
            }
        }
        if (name == GmeBoLiPian.name)
        {
            if (other.name == GmeShapesV.name)
            {
                if (linkToCenter2.transform.position.y < transform.position.y - 0.0081f)
                {
                    if (transform.localPosition.x >= -0.039 && transform.localPosition.x <= 0.039f)
                    {
                        transform.position = new Vector3(GmeShapesV.transform.position.x + 0.0102f + 0.0252f, transform.position.y, transform.position.z);
                    }
                }
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (gameObject.name == GmeShapesV.name)
        {
            // Only leaving GmeBoLiPian restores the 0.005 floor; other exits keep the current _H.
            if (other.name == GmeBoLiPian.name)
            {
                _JianCe = true;
                _H = 0.005f;
            }
        }
    }
}
