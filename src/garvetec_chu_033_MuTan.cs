/*
 * Makes this object slide off, and then get captured by, a target object that is matched only by
 * the name of gmeZhuXinPing. While its parent has that name and is tilted by 10 degrees or more
 * around z, Update nudges it along local -x each frame. When it touches the target and the tilt
 * reaches 18 degrees, the trigger handlers snap it above the target, retag it and reparent it
 * there.
 */
using UnityEngine;

public class garvetec_chu_033_MuTan : MonoBehaviour { 
    public GameObject gmeZhuXinPing;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        float z=0;
        // Detached objects skip all movement, which also avoids dereferencing a null parent.
        if (this.transform.parent == null) return;
        GameObject Fujieobj = this.transform.parent.gameObject;
        if (this.transform.parent.name==gmeZhuXinPing.name)
        {
            // localEulerAngles.z lies in 0 to 360, so a tilt of -5 reads as 355 and passes this
            // check.
            if ( Fujieobj.transform.localEulerAngles.z>=10)
            { 
                // The fixed 0.0005 step runs once per frame, so the speed depends on frame rate:
                // at 60 fps it is 0.03 units per second.
                z = this.transform.localPosition.x - 0.0005f;
       
                this.transform.localPosition = new Vector3(z, this.transform.localPosition.y, this.transform.localPosition.z);
            }
        }


    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.name == gmeZhuXinPing.name)
        {
            if (this.transform.parent != null && this.transform.parent.name==gmeZhuXinPing.name)
            {
                if (this.transform.parent.gameObject.transform.localEulerAngles.z >= 18f)
                { 
                    this.transform.parent = null;
                    this.transform.position = gmeZhuXinPing.transform.position + new Vector3(0, 0.01f, 0);
                    this.gameObject.tag = "LeaveObj";
                    // SetParent keeps the world position by default, so the offset set above
                    // survives reparenting.
                    this.transform.SetParent(gmeZhuXinPing.transform);
                }
            }
        }

    }
    private void OnTriggerStay(Collider other)
    {
        if (other.name == gmeZhuXinPing.name)
        {
            if (this.transform.parent != null && this.transform.parent.name == gmeZhuXinPing.name)
            {
                if (this.transform.parent.gameObject.transform.localEulerAngles.z >= 18f)
                {
                    // Runs on every physics step while the overlap lasts, holding the object 0.01
                    // above the target.
                    this.transform.position = gmeZhuXinPing.transform.position+ new Vector3(0, 0.01f, 0);
                    this.gameObject.tag = "LeaveObj";
                    this.transform.SetParent(gmeZhuXinPing.transform);
                }
            }
        }
    }


}
