/*
 * Reparents this object under gmeMain on Awake; on Start it frees its children, records gmeMain's
 * name as gmeTop's lab parent, destroys itself and refreshes the player.
 */
using UnityEngine;

public class _QiPuFaShengQiAll_S : MonoBehaviour
{
    public GameObject gmeMain;

    public GameObject gmeTop;

    public void UpdateLinkByPropertys()
    {
        gmeTop = Lab3D.FindLabObject(base.transform.gameObject);
        gmeMain = Lab3D.FindLabObject(base.transform.parent.gameObject);
    }

    private void Awake()
    {
        UpdateLinkToPropertys();
    }

    private void Start()
    {
        // Children are detached first so they survive the DestroyImmediate below, which would
        // otherwise destroy them with this object.
        base.transform.DetachChildren();
        Lab3D.FindLabObjectByGameObject(gmeTop).parentName = gmeMain.name;
        UnityEngine.Object.DestroyImmediate(base.gameObject);
        Lab3D.UpdatePlayerAndPlayerControl();
    }

    private void Update()
    {
    }

    public void UpdateLinkToPropertys()
    {
        if (gmeMain != null)
        {
            base.transform.parent = gmeMain.transform;
        }
    }
}
