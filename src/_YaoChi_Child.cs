/*
 * Tracks, on the parent's garvetec_YaoChi_S, the one other LabObjectChem root this child trigger
 * touches, setting CollideByYaoChi on enter and clearing it when that same root exits.
 */
using UnityEngine;

public class _YaoChi_Child : MonoBehaviour {
	garvetec_YaoChi_S yaochi;

	// Use this for initialization
	void Start () {
       yaochi = transform.parent.GetComponent<garvetec_YaoChi_S>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		LabObjectChem labObj;
		// First come wins: while a root is held, entries by other objects are ignored.
		if (yaochi.CollideByYaoChi == null)
		{
			if (other.gameObject.name == "CollisionLiquid")
			{
				return;
			}
			labObj = Lab3D.FindLabObjectByGameObject(Lab3D.GetRootGameObjectFormChild(other.gameObject, 1)) as LabObjectChem;
			if (labObj != null && labObj.gmeObj != transform.parent.gameObject)
			{
				yaochi.CollideByYaoChi = Lab3D.GetRootGameObjectFormChild(other.gameObject, 1);
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (yaochi.CollideByYaoChi != null)
		{
			// Exits of any other object leave the held root in place.
			if (yaochi.CollideByYaoChi == Lab3D.GetRootGameObjectFormChild(other.gameObject, 1))
			{
				yaochi.CollideByYaoChi = null;
			}
		}
	}
}
