/*
 * Tracks whether this object is inside water using trigger callbacks. Entering a collider named
 * "WaterSC" or "WenShuangZhai" sets isInWater. On exit, it clears the flag only when a reference
 * point under the other collider's parent is more than 0.05 away in x or y.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class garvetec_chu_039_WaterSC : MonoBehaviour
{

	public bool isInWater;

	// Use this for initialization
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Start()
	{
	}

	// Update is called once per frame
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Update()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "WaterSC" || other.gameObject.name == "WenShuangZhai")
		{
			isInWater = true;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	void OnTriggerExit(Collider other)
	{
		Transform otherPos;
		if (other.gameObject.name == "WaterSC")
		{
			// Exits from colliders with any other name look up "Pos/WaterPos_1" instead and are
			// ignored when it is missing.
			otherPos = other.gameObject.transform.parent.Find("Pos/Water_PS");
		}
		else
		{
			Transform otherParent = other.gameObject.transform.parent;
			otherPos = otherParent != null ? otherParent.Find("Pos/WaterPos_1") : null;
			if (otherPos == null)
			{
				return;
			}
		}

		// z is not compared, so moving only in depth keeps isInWater true.
		if (Mathf.Abs(otherPos.position.y - base.transform.position.y) > 0.05f
			|| Mathf.Abs(otherPos.position.x - base.transform.position.x) > 0.05f)
		{
			isInWater = false;
		}
	}
}
