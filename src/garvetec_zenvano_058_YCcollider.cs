using UnityEngine;

/// <summary>
/// Marks the first other lab object to enter this child's trigger as the vessel's current collider
/// on the parent garvetec_zenvano_058_YaoChi.
/// </summary>
public class garvetec_zenvano_058_YCcollider : MonoBehaviour
{
    garvetec_zenvano_058_YaoChi yaochi;
    void Start()
    {
        // The parent must carry garvetec_zenvano_058_YaoChi, since every trigger callback dereferences it.
        yaochi = transform.parent.GetComponent<garvetec_zenvano_058_YaoChi>();
    }


    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        LabObjectChem obj = (Lab3D.FindLabObjectByGameObject(Lab3D.GetRootGameObjectFormChild(other.gameObject, 1)) as LabObjectChem);
        if (obj != null && obj.gmeObj != transform.parent.gameObject)
        {
            // Objects named with LabsName[31] count only while their first child is active.
            if (obj.gmeObj.name.StartsWith(Garvetec_Chu_Labs.LabsName[31]) && !obj.gmeObj.transform.GetChild(0).gameObject.activeSelf)
                return;
            // Only the first entrant is kept; later ones are ignored until it leaves.
            if (yaochi.CollideByYaoChi == null)
                yaochi.CollideByYaoChi = Lab3D.GetRootGameObjectFormChild(other.gameObject, 1);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (yaochi.CollideByYaoChi != null)
        {
            // Clear only when the recorded root itself exits, not any other object.
            if (yaochi.CollideByYaoChi == Lab3D.GetRootGameObjectFormChild(other.gameObject, 1))
                yaochi.CollideByYaoChi = null;
        }

    }

    void OnTriggerStay(Collider other)
    {
        if (yaochi.CollideByYaoChi != null)
        {
            if (yaochi.CollideByYaoChi == Lab3D.GetRootGameObjectFormChild(other.gameObject, 1))
                yaochi.CollideByYaoChi = Lab3D.GetRootGameObjectFormChild(other.gameObject, 1);
        }
    }

}
