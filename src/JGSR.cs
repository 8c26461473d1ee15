using UnityEngine;

public class JGSR : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Turns about world up at 25 degrees per second whatever the frame rate, one full turn
        // every 14.4 seconds.
        transform.Rotate(Vector3.up * 25 * Time.deltaTime, Space.World);
    }
}
