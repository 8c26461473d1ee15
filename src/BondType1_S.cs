/*
 * Holds one assignable body reference; Start and Update are empty.
 */
using UnityEngine;

public class BondType1_S : MonoBehaviour
{
	public GameObject gmeBody;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
