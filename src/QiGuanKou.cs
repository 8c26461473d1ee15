/*
 * Each LateUpdate moves the gas tank's outlet child to this object's position, and each Update
 * turns the GuanZui child to follow the outlet's direction from the QiGuanKou-Before child; Start
 * must find all three children first.
 */
using UnityEngine;

public partial class QiGuanKou : MonoBehaviour
{
    public GameObject gmeQiGuan;//气罐
    public bool isDianRan;

    GameObject gmeQiGuanDuan;//气罐口
    GameObject gmeQiGuanDuanBefore;//气罐口之前的位置
    GameObject gmeGuanZui;//罐嘴
    GameObject gmeFireCH4;
    Vector3 fireDirection;
    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        //罐嘴  寻找子物体
        gmeGuanZui = Lab3D.GetChildGameObjectByName(this.gameObject, "GuanZui");
        gmeFireCH4 = Lab3D.GetChildGameObjectByName(this.gameObject, "法兰");
        //第一个气罐口
        gmeQiGuanDuanBefore = Lab3D.GetChildGameObjectByName(gmeQiGuan, "QiGuanKou-Before");
        //第二个气罐口
        gmeQiGuanDuan = Lab3D.GetChildGameObjectByName(gmeQiGuan, "QiGuanKou");
    }
    /// <summary>
    /// 每帧的最后调用
    /// </summary>
    void LateUpdate()
    {
        //气罐出口的跟随
        gmeQiGuanDuan.transform.position = this.gameObject.transform.position;
    }
    /// <summary>
    /// 每帧调用
    /// </summary>
    void Update()
    {
        // Update runs before LateUpdate, so this uses the outlet position set in the previous
        // frame.
        fireDirection = gmeQiGuanDuan.transform.position - gmeQiGuanDuanBefore.transform.position;
        float angle = 0;
        Vector3 direction = fireDirection.normalized;
        Vector3 normal = new Vector3(1, 0, 0);
        // The arccos of the dot with unit X gives an unsigned 0 to 180 degrees; for example, a
        // direction of (0,1,0) gives 90.
        angle = Mathf.Acos(Vector3.Dot(direction, normal.normalized)) * Mathf.Rad2Deg;

        // The outlet's local height against 3.65 supplies the missing sign: below it, the tilt is
        // negated.
        if (gmeQiGuanDuan.transform.localPosition.y < 3.65)
        {
            gmeGuanZui.transform.localEulerAngles = new Vector3(-angle, -90, 0);
        }
        else
        {
            gmeGuanZui.transform.localEulerAngles = new Vector3(angle, -90, 0);
        }
    }
}
