/*
 * Component whose Start and Update are empty, so it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class garvetec_zenvano_058_QianZiAndMeiTiao : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
