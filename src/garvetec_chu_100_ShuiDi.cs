/*
 * Grows the object for about half a second below startPos, then lets gravity drop it and destroys
 * it once it falls below endPos's height.
 */
using UnityEngine;

public partial class garvetec_chu_100_ShuiDi : MonoBehaviour
{
    public Vector3 startPos;
    public Vector3 endPos;

    private void Start()
    {
        transform.localScale = new Vector3(0.002f, 0.003f, 0.002f);
    }

    private void Update()
    {
        // x rises from 0.002 to 0.003 at 0.002 per second, so growth takes about 0.5 seconds.
        if (transform.localScale.x < 0.003f)
        {
            transform.localScale += new Vector3(0.002f, 0.003f, 0.002f) * Time.deltaTime;
            // Moves the center down by half of the y growth beyond 0.002.
            transform.position = startPos - new Vector3(0f, transform.localScale.y - 0.002f, 0f) * 0.5f;
        }
        else
        {
            GetComponent<Rigidbody>().useGravity = true;
        }
        if (transform.position.y < endPos.y)
        {
            Object.DestroyImmediate(gameObject);
        }
    }
}
