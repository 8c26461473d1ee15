/*
 * Each frame, this code pins a rigidbody's height and switches two foot colliders according to the
 * scene name held in Lab3D. In scene 07_2 it freezes the body once it reaches y 0, and restores
 * gravity whenever it rises above that. In 07_chuti it makes the body kinematic and pins it at y
 * 0.052 each frame, then lets Block-layer objects fall on mouse down. A collision turns both foot
 * colliders off, and Update turns them back on.
 */
using UnityEngine;
public class garvetec_chu_071_daoXian : MonoBehaviour
{
    /// <summary>
    /// Object whose BoxCollider is enabled by Update and disabled by OnCollisionEnter.
    /// </summary>
    public GameObject oneFoot;
    public GameObject twoFoot;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Lab3D.currentSceneName == "07_2")
        {
            if (transform.position.y <= 0)
            {
                GetComponent<Rigidbody>().isKinematic = true;
                // Left of x -0.28 the body is snapped to y 0 and z 0 and the first foot collider
                // turns on; otherwise only gravity is switched off, since y is already at most 0
                // here.
                if (transform.position.x < -0.28f)
                {
                    if (transform.position.y <= 0)
                    {

                        transform.position = new Vector3(transform.position.x, 0, 0);
                        oneFoot.GetComponent<BoxCollider>().enabled = true;
                    }
                }
                else
                {
                    if (transform.position.y <= 0.05f)
                    {
                        GetComponent<Rigidbody>().useGravity = false;
                    }
                }
            }
            else
            {
                // Above y 0, gravity is restored so the body falls back to the stop.
                GetComponent<Rigidbody>().useGravity = true;
            }
        }
        if (Lab3D.currentSceneName == "07_chuti")
        {
            // Example: y 0.03 is raised to 0.06 with z zeroed.
            if (transform.position.y <= 0.06f)
            {
                transform.position = new Vector3(transform.position.x, 0.06f, 0);
                oneFoot.GetComponent<BoxCollider>().enabled = true;
            }
        }
        if (Lab3D.currentSceneName == "07_chuti")
        {

            GetComponent<Rigidbody>().isKinematic = true;
            // Setting y to 0.052 every frame replaces the 0.06 clamp made earlier in the same
            // Update.
            transform.position = new Vector3(transform.position.x, 0.052f, 0);
            if (transform.position.y <= 0.05f)
            {
                transform.eulerAngles = new Vector3(335, 0, 0);
                transform.position = new Vector3(transform.position.x, 0, 0);
                oneFoot.GetComponent<BoxCollider>().enabled = true;
                twoFoot.GetComponent<BoxCollider>().enabled = true;
                if (Lab3D.mouseState == MouseState.DOWN)
                {
                    transform.position = new Vector3(transform.position.x, 0, 0);
                    GetComponent<Rigidbody>().isKinematic = false;
                    oneFoot.GetComponent<BoxCollider>().enabled = true;
                    twoFoot.GetComponent<BoxCollider>().enabled = true;
                    GetComponent<Rigidbody>().useGravity = true;
                }
            }
            else if (gameObject.layer == LayerMask.NameToLayer("Block"))
            {
                // Block-layer objects become non-kinematic again in the same frame; gravity and
                // the first foot collider wait for mouse down.
                GetComponent<Rigidbody>().isKinematic = false;
                if (Lab3D.mouseState == MouseState.DOWN)
                {
                    oneFoot.GetComponent<BoxCollider>().enabled = true;
                    GetComponent<Rigidbody>().useGravity = true;

                }
            }
            else
            {
                GetComponent<Rigidbody>().useGravity = true;
            }
        }
    }
    private void OnCollisionEnter(Collision other)
    {
        // Contacts with objects whose names start with Suspension leave both colliders unchanged.
        if (other.gameObject.name.StartsWith("Suspension"))
        {
            return;
        }
        oneFoot.GetComponent<BoxCollider>().enabled = false;
        twoFoot.GetComponent<BoxCollider>().enabled = false;
    }

}
