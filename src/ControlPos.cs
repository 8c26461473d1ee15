/*
 * Keeps an object from sinking below a floor whose height depends on its distance from the world
 * origin, and lets it drop straight down after a mouse release. Update clamps y to the floor and
 * removes any Rigidbody once the object reaches it. OnMouseUp adds a Rigidbody that can only move
 * vertically, and OnCollisionEnter removes it on contact. None of this runs while _ChaiFen.isFen
 * is true.
 */
using UnityEngine;

public class ControlPos : MonoBehaviour {
    public bool isAtOrigin;
    float MinGroundPlane;
    void Start()
    {
        MinGroundPlane = 0;
    }
    void Update()
    {
        if (!_ChaiFen.isFen)
        {
            // Example: at (1, -1, 0) the distance is about 1.41, so the floor is -0.94, y is
            // raised to -0.94, and the check below then removes the Rigidbody because y equals the
            // floor.
            if (Vector3.Distance(transform.position, Vector3.zero) > 0.5f)
            {
                MinGroundPlane = -0.94f;
                if (transform.position.y <= MinGroundPlane)
                {
                    transform.position = new Vector3(transform.position.x, MinGroundPlane, transform.position.z);
                }
            }
            else
            {
                MinGroundPlane = 0;
                if (transform.position.y <= MinGroundPlane)
                {
                    transform.position = new Vector3(transform.position.x, MinGroundPlane, transform.position.z);
                }
            }

            if (transform.position.y <= MinGroundPlane)
            {
                if (GetComponent<Rigidbody>() != null)
                {
                    Destroy(GetComponent<Rigidbody>());
                }
            }
        }
    }

    void OnMouseUp()
    {
        if (transform.position.y > MinGroundPlane)
        {
            if (!Input.GetMouseButton(0))
            {
                if (ShowLine.UseObj == null)//分色脚本对移动控制的影响
                {
                    if (!_ChaiFen.isFen)
                    {
                        if (transform.GetComponent<Rigidbody>() == null)
                        {
                            gameObject.AddComponent<Rigidbody>();
                        }
                        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
                        // The inverted flag turns on every constraint except the Y-position
                        // freeze, so the body can only move up or down. This value replaces the
                        // one set on the line above.
                        GetComponent<Rigidbody>().constraints = ~RigidbodyConstraints.FreezePositionY;
                    }
                }
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (GetComponent<Rigidbody>() != null)
        {
            Destroy(GetComponent<Rigidbody>());
        }
    }

}
