/*
 * Holds two assignable body references; Start and Update do nothing.
 */
using UnityEngine;

public class BondType2_S : MonoBehaviour
{
	public GameObject gmeBody1;

	public GameObject gmeBody2;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
