/*
 * Unparents its children in Start and refreshes player control through Lab3D. On the first Update
 * it destroys itself, so the detached children stay in the scene.
 */
using UnityEngine;
using UnityEngine.Rendering;
public class __Group_XiQiZhuangZhi_S : MonoBehaviour
{

    void Start()
    {
        transform.DetachChildren();
        Lab3D.UpdatePlayerAndPlayerControl();
    }

    void Update()
    {
        Destroy(gameObject);
    }

    public void UpdateLinkByPropertys()
    {

    }
    public void UpdateLinkToPropertys()
    {

    }

}
