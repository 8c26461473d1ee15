/*
 * At startup, enables the right and bottom lights and sets the left and top lights to half and
 * three-quarter intensity.
 */
using UnityEngine;

public class _Light_S : MonoBehaviour
{
    public Light lightLeft;
    public Light lightRight;
    public Light lightTop;
    public Light lightBottom;
    public Light lightBack;

    // Start is called before the first frame update
    void Start()
    {
        lightRight.gameObject.SetActive(true);
        lightBottom.gameObject.SetActive(true);
        lightLeft.intensity = 0.5f;
        lightTop.intensity = 0.75f;
    }
}
