/*
 * Moves the UI object it is attached to so it follows the mouse each frame. In the camera1 mode it
 * uses the raw screen pixel position. Otherwise it rescales the mouse position to the canvas rect
 * size times 0.0035 and sets a fixed depth.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 本脚本挂载在需要跟随的UI上面
/// </summary>
public partial class testimag : MonoBehaviour
{
    private GameObject gmeCanvas;
    private GameObject Camera1;
    GameObject Cameramain;
    private float _CanvasX;
    private float _CanvasY;
    private float _3DCanvasX;
    private float _3DCanvasY;
    private GameObject Camera2;
    private Vector3 oldCanvas;
    // Start is called before the first frame update
    void Start()
    {
        gmeCanvas = GameObject.Find(NewTools.names_Canva);
        Cameramain = GameObject.Find(NewTools.names_MainCamera);
    }

    // Update is called once per frame
    void Update()
    {
        if (Lab3D.showModel == "camera1")
        {
            // Screen pixels with z 0, as a screen-space canvas expects.
            transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            oldCanvas = gmeCanvas.transform.position;
            Debug.Log(Input.mousePosition + "  " + gameObject.transform.position);
        }
        else
        {
            Camera1 = GameObject.Find("StandView2");

            _CanvasX = Screen.width;

            _CanvasY = Screen.height;

            _3DCanvasX = gmeCanvas.GetComponent<RectTransform>().rect.width * 0.0035f;

            _3DCanvasY = gmeCanvas.GetComponent<RectTransform>().rect.height * 0.0035f;

            // Scales pixels to the canvas's world size. For example, with a 1920-pixel screen and
            // a 1920-wide canvas, _3DCanvasX is 6.72, so a mouse x of 960 gives 960 * 6.72 / 1920
            // = 3.36.
            float x = Input.mousePosition.x * _3DCanvasX / _CanvasX;

            float y = Input.mousePosition.y * _3DCanvasY / _CanvasY;

            Vector3 _offst = Camera1.transform.position - Cameramain.transform.position;

            transform.position = new Vector3(x, y, (0.584f)); //偏移世界坐标，防止自定义点的遮挡
        }
    }
}
