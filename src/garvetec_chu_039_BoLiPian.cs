/*
 * Pushes this object along its local x axis by 0.015 on entering and on every physics step while
 * it overlaps the object named like ShapesV: positive when ShapesV is at or right of it in world
 * x, negative otherwise.
 */
using UnityEngine;

public class garvetec_chu_039_BoLiPian : MonoBehaviour
{
    public GameObject ShapesV;
    private void Start()
    {

    }
    private void Update()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        // Matching is by name only, so any collider whose name equals ShapesV's will push.
        if (other.name == ShapesV.name)
        {
            if (ShapesV.transform.position.x >= transform.position.x)
            {
                // The limit is checked before the step, so the position can go past it once: from
                // 0.059 one step gives 0.074, and the mirror check caps the low side at -0.074.
                if (transform.localPosition.x <= 0.059f)
                {
                    transform.localPosition += new Vector3(0.015f, 0, 0);
                }
            }
            if (ShapesV.transform.position.x < transform.position.x)
            {
                if (transform.localPosition.x >= -0.059f)
                {
                    transform.localPosition -= new Vector3(0.015f, 0, 0);
                }
            }
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.name == ShapesV.name)
        {
            if (ShapesV.transform.position.x >= transform.position.x)
            {
                if (transform.localPosition.x <= 0.059f)
                {
                    transform.localPosition += new Vector3(0.015f, 0, 0);
                }
            }
            if (ShapesV.transform.position.x < transform.position.x)
            {
                if (transform.localPosition.x >= -0.059f)
                {
                    transform.localPosition -= new Vector3(0.015f, 0, 0);
                }
            }
        }
    }
}
