/*
 * Moves reagent from one chem container to another once this drop falls below endPosition.y, using
 * 0.025 instead of 0.05 in one named scene, flags matching targets, then destroys the drop.
 */
using System;
using UnityEngine;

public partial class _ShuiDi_S : MonoBehaviour
{
	public LabObjectChem from;

	public LabObjectChem to;

	public Vector3 startPosition;

	public Vector3 endPosition;

	private void Start()
	{
	}

	private void Update()
	{
		if (base.gameObject.transform.position.y >= endPosition.y)
		{
			return;
		}
		if (Lab3D.currentSceneName == "实验_3D乙酸乙酯皂化反应")
		{
			LabRongQi.SendYaoPin("#Yao_HuaXueJi", from.chemContainer, to.chemContainer, 0.025f);
		}
		else
		{
			LabRongQi.SendYaoPin("#Yao_HuaXueJi", from.chemContainer, to.chemContainer, 0.05f);
		}
		if (to.name.IndexOf("Yao_HuaXueJi_Wu") != -1)
		{
			to.intDates[0] = 1;
		}
		UnityEngine.Object.DestroyImmediate(base.gameObject);
	}
}
