/*
 * Holds three assignable body references; Start and Update are empty.
 */
using UnityEngine;

public class BondType3_S : MonoBehaviour
{
	public GameObject gmeBody1;

	public GameObject gmeBody2;

	public GameObject gmeBody3;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
