using UnityEngine;

/// <summary>
/// Pump animation: once the run script sets isChongQi, the pump body shrinks vertically.
/// </summary>
public class QiTongDa : MonoBehaviour
{
    GameObject gmeQiTongShen;
    GameObject gmeQiTongGai;
    GameObject gmeRunScript;

    // Use this for initialization
    void Start()
    {
        gmeQiTongShen = Lab3D.GetChildGameObjectByName(gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(89142));
        gmeQiTongGai = Lab3D.GetChildGameObjectByName(gameObject, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(89876));
        // Needs exactly one object with this tag that carries garvetec_chu_043_S, or Update throws.
        gmeRunScript = GameObject.FindGameObjectWithTag(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(8428));
    }

    // Update is called once per frame
    void Update()
    {
        if (gmeRunScript.GetComponent<garvetec_chu_043_S>().isChongQi)
        {
            //如果已经爆炸了，则开始压
            if (gmeQiTongShen.transform.localScale.y > 0.5f)
            {
                // Shrinks at 0.5 per second until it reaches 0.5, so from a scale of 1 it takes
                // about one second; it may end just under 0.5.
                gmeQiTongShen.transform.localScale = new Vector3(1, gmeQiTongShen.transform.localScale.y - 0.5f * Time.deltaTime, 1);
            }
        }
    }

}
