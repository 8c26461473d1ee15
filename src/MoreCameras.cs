/*
 * Keeps a left and right camera offset sideways by a shared distance and matched to ThirdC's field
 * of view every frame, with Ctrl+Q widening and Ctrl+E narrowing that offset. MoreButton flips
 * ThirdC's depth and, on its first call only, activates the second display.
 */
using UnityEngine;
using UnityEngine.UI;
using Camera = UnityEngine.Camera;

public class MoreCameras : MonoBehaviour
{
    public Text Dou;
    public Camera ThirdC;
    public Camera left_C;
    public Camera Right_C;
    /// <summary>
    /// Counts MoreButton calls; display 1 is activated only when this reaches 1.
    /// </summary>
    int i;
    /// <summary>
    /// Starts at 0, so both cameras sit at the parent origin until the first Ctrl+Q or Ctrl+E.
    /// Example: the first Ctrl+Q gives 0.001, which is clamped up to 0.01.
    /// </summary>
    float dis;

    // Start is called before the first frame update
    void Start()
    {
        left_C.aspect = Lab3D.widthOf3D / Lab3D.heightOf3D;
        Right_C.aspect = Lab3D.widthOf3D / Lab3D.heightOf3D;
    }

    void Update()
    {
        left_C.transform.localPosition = new Vector3(-dis, 0, 0);
        Right_C.transform.localPosition = new Vector3(dis, 0, 0);
        left_C.fieldOfView = ThirdC.fieldOfView;
        Right_C.fieldOfView = ThirdC.fieldOfView;

        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
        {
            if (Input.GetKeyDown(KeyCode.Q))
            {
                dis += 0.001f;
                dis = Mathf.Clamp(dis, 0.01f, 0.05f);
            }
        }
        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                dis -= 0.001f;
                dis = Mathf.Clamp(dis, 0.01f, 0.05f);
            }
        }
    }

    //添加本机子相机
    public void MoreButton()
    {
        i++;
        // Only -1 becomes 1; any other depth, including a starting one, becomes -1.
        if (ThirdC.depth == -1)
        {
            ThirdC.depth = 1;
        }
        else
        {
            ThirdC.depth = -1;
        }
        ThirdC.GetComponent<Camera>().enabled = true;

        // Checks the length so that displays[1] is indexed only when a second display exists.
        if (Display.displays.Length > 1)
        {
            if (i == 1)
            {
                Display.displays[1].Activate();
            }
        }
    }
}
