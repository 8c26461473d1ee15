/*
 * Holds this object at a fixed height above GmeShiGuanZhiJia while the two touch. Contact by
 * trigger or collision, matched by the other object's name, sets _Cant when this object is lower
 * than that object's y plus _H. Leaving either kind of contact clears _Cant, and Update pins the y
 * on each frame while it is set.
 */
using UnityEngine;

public class garvetec_chu_JiuJingDengGai : MonoBehaviour
{
    public GameObject GmeShiGuanZhiJia;
    public float _H;    //盖的高出量
    private bool _Cant;

    void Start()
    {
    }

    /// <summary>
    /// 限制盖只出该出的高度
    /// </summary>
    void Update()
    {
        if (_Cant == true)
        {
            // This sets y exactly rather than only raising it: with GmeShiGuanZhiJia at 0.2 and _H
            // at 0.05, this object sits at 0.25 until contact ends.
            transform.position = new Vector3(transform.position.x,
                GmeShiGuanZhiJia.transform.position.y + _H, transform.position.z);
        }
    }

    private void OnTriggerEnter(Collider other)
    {

    }

    private void OnTriggerStay(Collider other)
    {
        if (other.name==GmeShiGuanZhiJia.name)
        {
            if (transform.position.y < GmeShiGuanZhiJia.transform.position.y+_H)
            {
                _Cant = true;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.name == GmeShiGuanZhiJia.name)
        {
            _Cant = false;
        }
    }
    private void OnCollisionStay(Collision other)
    {
        if (other.transform.name == GmeShiGuanZhiJia.name)
        {
            if (transform.position.y < GmeShiGuanZhiJia.transform.position.y + _H)
            {
                _Cant = true;
            }
        }
    }

    private void OnCollisionExit(Collision other)
    {
        if (other.transform.name == GmeShiGuanZhiJia.name)
        {
            _Cant = false;
        }
    }
}
