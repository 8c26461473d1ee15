/*
 * Lifts this object back to a y of 0.083, keeping x and z, whenever it is below 0.0826 and
 * touching a collider whose name matches the name of any CantBeAcross entry.
 */
using UnityEngine;
public class DiGuanW60ml : MonoBehaviour
{
    public GameObject[] CantBeAcross;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        // The threshold sits just under the reset height, so after a lift this check fails until
        // the object sinks again.
        if (transform.position.y < 0.0826f)
        {
            for (int i = 0; i <= CantBeAcross.Length - 1; i++)
            {
                if (other.name == CantBeAcross[i].name)
                {
                    transform.position = new Vector3(transform.position.x, 0.083f, transform.position.z);
                }
            }
        }
    }
    /// <summary>
    /// Runs on every physics step of contact, so pushing the object down is undone repeatedly, not
    /// only on first touch.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (transform.position.y < 0.0826f)
        {
            for (int i = 0; i <= CantBeAcross.Length - 1; i++)
            {
                if (other.name == CantBeAcross[i].name)
                {
                    transform.position = new Vector3(transform.position.x, 0.083f, transform.position.z);
                }
            }
        }
    }
}
