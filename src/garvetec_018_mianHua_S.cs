/*
 * Attaches this object to a tube's cotton child when it enters the tube's trigger. Start caches
 * that child and the tube's lab record. OnTriggerEnter parents the object once, and Update then
 * holds it at the child's position.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
public partial class garvetec_018_mianHua_S : MonoBehaviour
{
	public GameObject ShiGuan;
	private GameObject _mianhua;
	private Vector3 startPosition;
	private LabObjectChem labObjShiGuan;
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		_mianhua = ShiGuan.transform.Find("旧-棉花").gameObject;
		startPosition = base.transform.position;
		foreach (LabObject labObj in Lab3D.labObjs)
		{
			if (labObj.gmeObj == ShiGuan)
			{
				labObjShiGuan = labObj as LabObjectChem;
			}
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		if (base.transform.parent == _mianhua.transform)
		{
			base.transform.position = _mianhua.transform.position;
		}
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnTriggerEnter(Collider Other)
	{
		// The tube is matched by name. An object that already has a parent is ignored, so only the
		// first entry attaches it.
		if (Other.transform.name != ShiGuan.name)
		{
			return;
		}
		if (base.transform.parent != null)
		{
			return;
		}
		base.transform.position = _mianhua.transform.position;
		base.transform.parent = _mianhua.transform;
		base.transform.localEulerAngles = new Vector3(270f, 0f, 0f);
	}
}
