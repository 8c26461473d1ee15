/*
 * Shows the image object only while this object is on the Ignore Raycast layer and the mouse is
 * down, and every frame keeps the image at its starting vertical gap from this object and at its
 * starting depth.
 */
using UnityEngine;
public partial class garvetec_chu_059_YouMa_S : MonoBehaviour
{
    public GameObject imag;                //图像
    private Vector2 _gobjys = new Vector2();
    private Vector3 ys;
    private bool _m;
    private float _OffsetY;
    private float offest;

    // Use this for initialization
    void Start()
    {
        imag.SetActive(false);
        _gobjys = transform.position;
        // The gap is taken once, so the image follows vertical moves: an object at y 0.30 over an
        // image at 0.25 gives 0.05, and a later object y of 0.40 puts the image at 0.35.
        _OffsetY = gameObject.transform.position.y - imag.transform.position.y;
        ys = imag.transform.position;

    }





    void Update()
    {

        if (this.gameObject.layer != LayerMask.NameToLayer("Ignore Raycast")) 
        {
            imag.SetActive(false);
            _m = false;
        }
        else if (Lab3D.mouseState == MouseState.DOWN)
        {
            imag.SetActive(true);
            _m = true;
        } 
        else
        {
            imag.SetActive(false);
            _m = false;
        }

        //设置游码升降的位置
        imag.transform.position = new Vector3(this.transform.position.x -0.0042115f, this.gameObject.transform.position.y - _OffsetY, ys.z);
    }
}
