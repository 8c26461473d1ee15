/*
 * Hides this glass piece's mesh and marks the parent container as unsealed and in water when it
 * enters a trigger whose object name starts with a looked-up prefix while the parent vessel is
 * flagged isDaoZhi, then reverses both on exit.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class BoLiPianInJiQiPing_S : MonoBehaviour
{
	/// <summary>
	/// Must be assigned before any trigger fires, since both handlers dereference it.
	/// </summary>
	public LabObjectChem labObjParent;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnTriggerEnter(Collider other)
	{
		// Only entry checks isDaoZhi, so an exit restores the sealed state however the vessel is
		// turned.
		if (!labObjParent.labRongQi.isDaoZhi)
		{
			return;
		}
		if (!other.gameObject.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(40422)))
		{
			return;
		}
		base.gameObject.GetComponent<MeshRenderer>().enabled = false;
		// Only local x is reset to 0; y and z are kept.
		base.gameObject.transform.localPosition = new Vector3(0f, base.gameObject.transform.localPosition.y, base.gameObject.transform.localPosition.z);
		labObjParent.chemContainer.isMiFeng = false;
		labObjParent.labRongQi.isDaoZhiAndInWater = true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnTriggerExit(Collider other)
	{
		if (!other.gameObject.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(40422)))
		{
			return;
		}
		base.gameObject.GetComponent<MeshRenderer>().enabled = true;
		base.gameObject.transform.localPosition = new Vector3(0f, base.gameObject.transform.localPosition.y, base.gameObject.transform.localPosition.z);
		// Mirrors entry by restoring isMiFeng and clearing isDaoZhiAndInWater.
		labObjParent.chemContainer.isMiFeng = true;
		labObjParent.labRongQi.isDaoZhiAndInWater = false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public BoLiPianInJiQiPing_S()
	{
		cH8IXcwQY4Peh2qpAn.xrUtBVoaXtCT6B0w6a.pAGeiHyzAbsKF();
	}
}
