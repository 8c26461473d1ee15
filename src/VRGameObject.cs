/*
 * Holds no logic; VR_Hight lights the used object when it carries this component.
 */
using UnityEngine;

public class VRGameObject : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
