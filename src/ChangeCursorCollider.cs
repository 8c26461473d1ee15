/*
 * At start, resolves gmeShiGuan's lab object; null when it isn't a LabObjectChem.
 */
using UnityEngine;

public class ChangeCursorCollider : MonoBehaviour
{
	public GameObject gmeShiGuan;

	public LabObjectChem labShiGuan;

	private void Start()
	{
		labShiGuan = Lab3D.FindLabObjectByGameObject(gmeShiGuan) as LabObjectChem;
	}

	private void Update()
	{
	}
}
