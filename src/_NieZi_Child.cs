/*
 * Records on the parent's _NieZi_S which chemistry object this child's trigger is touching:
 * entering sets it only when the slot is empty, and leaving clears it only for that same object.
 */
using UnityEngine;

public class _NieZi_Child : MonoBehaviour
{
	//捏子
	private _NieZi_S niezi;
	// Use this for initialization
	void Start()
	{
		niezi = this.transform.parent.GetComponent<_NieZi_S>();
	}

	// Update is called once per frame
	void Update()
	{
	}
	void OnTriggerEnter(Collider other)
	{
		if (niezi.CollideByNieZi == null)
		{
			//碰撞的物体为化学物体
			LabObjectChem labObjectChem = Lab3D.FindLabObjectByGameObject(Lab3D.GetRootGameObjectFormChild(other.gameObject, 1)) as LabObjectChem;
			// Skips the parent's own object, so the child never registers its own holder.
			if (labObjectChem != null && labObjectChem.gmeObj != this.transform.parent.gameObject)
			{
				niezi.CollideByNieZi = Lab3D.GetRootGameObjectFormChild(other.gameObject, 1);
			}
		}
	}
	void OnTriggerExit(Collider other)
	{
		// Matching the stored object means leaving some other object doesn't clear the one
		// currently recorded.
		if (niezi.CollideByNieZi != null && niezi.CollideByNieZi == Lab3D.GetRootGameObjectFormChild(other.gameObject, 1))
		{
			niezi.CollideByNieZi = null;
		}
	}
}
