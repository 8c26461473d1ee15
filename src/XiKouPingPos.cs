/*
 * Each frame pushes two assigned objects out of a box around this object along x. An object whose
 * offset is under 0.0605 in x, 0.1115 in y and 0.05 in z is moved to exactly 0.0605 away, on the
 * side of x it already occupies.
 */
using static Lab3D;
using UnityEngine;

/// <summary>
/// 【 匣口屏定位脚本 】
/// </summary>
public partial class XiKouPingPos : MonoBehaviour
{

    // ==============   按照 组件 声明好组件（变量）下同
    public GameObject       JiQiPing1;
    public GameObject       JiQiPing2;
    private Vector3         _my;
    //==============
    
    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// 物理更新
    /// </summary>
    void Update()
    {
        FixPosition(JiQiPing1);
        FixPosition(JiQiPing2);
    }

    /// <summary>
    /// 物体复位
    /// </summary>
    void FixPosition(GameObject gameObj)
    {
        Vector3 current;
        _my = transform.position;
        current = gameObj.transform.position;
        // Example: with this object at x 0 and the other at x 0.02, and y and z in range, the
        // other moves to x 0.0605; at equal x it is left in place.
        if (Mathf.Abs(_my.x - current.x) < 0.0605f) {
            if (Mathf.Abs(_my.y - current.y) < 0.1115f) {
                if (Mathf.Abs(_my.z - current.z) < 0.05f) {
                    if (_my.x > current.x) {
                        gameObj.transform.position = new Vector3(
            transform.position.x-0.0605f, 
            gameObj.transform.position.y, 
            gameObj.transform.position.z);
                    }
                    else if (_my.x < current.x) {
                        gameObj.transform.position = new Vector3(
            transform.position.x+0.0605f, 
            gameObj.transform.position.y,
            gameObj.transform.position.z);
                    }
                }
            }
        }
    }
}
