/*
 * Ties this object to a child of ShiGuan and sets the isMenuEnable flag of ShiGuan's lab object.
 * Start finds that child and the matching LabObjectChem once. Update follows the child's position
 * and checks one chemical's amount. Touching ShiGuan while unparented shows the child and hides
 * this object.
 */
using UnityEngine;
using vJiGl01UUJfXfNWas3;

public class _MianHua_s : MonoBehaviour
{
    public GameObject ShiGuan;
    GameObject _mianhua;
    private LabObjectChem labObjShiGuan;

    // Start is called before the first frame update
    void Start()
    {
        _mianhua = ShiGuan.transform.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(84260)).gameObject;
        // If several entries share ShiGuan, the last match is kept.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == ShiGuan)
            {
                labObjShiGuan = labObj as LabObjectChem;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (this.transform.parent == _mianhua.transform)
        {
            transform.position = _mianhua.transform.position;
        }
        bool hasChem = false;
        // hasChem is set only by an entry with the looked-up symbol and a positive mol amount.
        for (int i = 0; i < labObjShiGuan.chemContainer.yp.Count; ++i)
        {
            if (labObjShiGuan.chemContainer.yp[i].symbol == DyyVDbaRvM1YfIq9il.KX0HrYNeb(84442))
            {
                if (labObjShiGuan.chemContainer.yp_mol[i] > 0)
                {
                    hasChem = true;
                }
            }
        }
        // With no such chemical, isMenuEnable keeps its previous value.
        if (hasChem)
        {
            if (this.transform.parent == null)
            {
                labObjShiGuan.isMenuEnable = false;
            }
            else
            {
                labObjShiGuan.isMenuEnable = true;
            }
        }
    }

    private void OnTriggerEnter(Collider Other)
    {
        // Matching is by name, so any collider with the same name counts.
        if (Other.transform.name == ShiGuan.name)
        {
            if (this.transform.parent == null)
            {
                _mianhua.SetActive(true);
                this.gameObject.SetActive(false);
            }
        }
    }
}
