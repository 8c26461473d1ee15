/*
 * Destroys its own GameObject about two seconds after Start, timed with Time.time.
 */
using UnityEngine;

public class QuitTiShi_S : MonoBehaviour
{
    private float startTime;

    void Start()
    {
        startTime = Time.time;
    }

    void Update()
    {
        if (Time.time - startTime >= 2)
        {
            Destroy(this.gameObject);
        }
    }
}
