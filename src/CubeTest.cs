/*
 * Reports whether this object's trigger is touching an object whose name starts with a fixed
 * prefix, and exposes that object and its name, while Update re-enables the collider whenever it
 * is found disabled.
 */
using UnityEngine;

public class CubeTest : MonoBehaviour
{
    public bool isShoot;
    public string sTargetName;

    public GameObject getObj;
    void Start()
    {
        isShoot = false;
    }
    void Update()
    {
        if(!this.gameObject.GetComponent<Collider>().enabled)
            this.gameObject.GetComponent<Collider>().enabled = true;
    }
    void OnTriggerStay(Collider other)
    {
        if (other.name.StartsWith("玻璃导根."))
        {
            isShoot = true;
            getObj = other.gameObject;
            sTargetName = other.name;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        // Any object leaving clears all three fields, even one without the prefix.
        isShoot = false;
        sTargetName = null;
        getObj = null;
    }
}
