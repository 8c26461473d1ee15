/*
 * Holds one assignable body reference; Start and Update do nothing.
 */
using UnityEngine;

public class BondType0_S : MonoBehaviour
{
	public GameObject gmeBody;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
