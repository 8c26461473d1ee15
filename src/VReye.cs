/*
 * On Start, limits the eyepiece camera's culling mask to HitLayer; each frame, turns BiaoDian, or
 * else TipText if only it is active, to face this object's horizontal forward direction.
 */
using UnityEngine;

public partial class VReye : MonoBehaviour
{
    public GameObject Vrcamera;//定目镜摄像机对象
    public GameObject BiaoDian;
    public GameObject TipText;
    public LayerMask HitLayer;
    Vector3 Dir;

    void Start()
    {
        FindEye();//赋值目镜对象
    }

    void Update()
    {
        if (BiaoDian.activeSelf)
        {
            // Dropping the y part keeps the marker upright: forward (0.6, 0.8, 0) gives Dir (0.6,
            // 0, 0), a 90 degree yaw toward +x.
            Dir = new Vector3(base.transform.forward.x, 0f, base.transform.forward.z);
            BiaoDian.transform.rotation = Quaternion.FromToRotation(Vector3.forward, Dir);
        }
        else if (TipText.activeSelf)
        {
            Dir = new Vector3(base.transform.forward.x, 0f, base.transform.forward.z);
            TipText.transform.rotation = Quaternion.FromToRotation(Vector3.forward, Dir);
        }
    }

    void FindEye()
    {
        Vrcamera.GetComponent<Camera>().cullingMask = HitLayer;
    }
}
