/*
 * Tracks, on the parent's garvetec_YaoChi_S_082 component, the root object of the first lab
 * chemistry object entering this trigger, and clears it when that object leaves. Start caches the
 * parent component, which both trigger handlers use.
 */
using UnityEngine;

public class _YaoChi_Child_082 : MonoBehaviour
{
    garvetec_YaoChi_S_082 yaochi;
    void Start()
    {
        yaochi = transform.parent.GetComponent<garvetec_YaoChi_S_082>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        // Only one object is held at a time; later entries are ignored until it exits.
        if (yaochi.CollideByYaoChi == null)
        {
            LabObjectChem obj;
            if (other.gameObject.name == "xy009_rsg4_h")
                return;
            obj = Lab3D.FindLabObjectByGameObject(Lab3D.GetRootGameObjectFormChild(other.gameObject, 1)) as LabObjectChem;
            if (obj == null)
                return;
            // Skips colliders of the parent's own lab object.
            if (obj.gmeObj == transform.parent.gameObject)
            {
                return;
            }

            yaochi.CollideByYaoChi = Lab3D.GetRootGameObjectFormChild((other.gameObject), 1);
        }

    }
    private void OnTriggerExit(Collider other)
    {
        if (yaochi.CollideByYaoChi != null)
        {
            // Exits of other objects keep the held reference.
            if (yaochi.CollideByYaoChi != Lab3D.GetRootGameObjectFormChild(other.gameObject, 1))
                return;
            else
                yaochi.CollideByYaoChi = null;
        }
    }
}
