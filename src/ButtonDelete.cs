/*
 * Deletes the selected lab object. It finds the GameObject named in Lab3D.lastSelectedGmeObjName,
 * removes its record from Lab3D.labObjs, destroys it, clears the selection and refreshes player
 * control.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ButtonDelete : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDelete()
	{
		this.obj = GameObject.Find(Lab3D.lastSelectedGmeObjName);
		LabObject labObject = Lab3D.FindLabObjectByGameObject(this.obj);
		// When no object is found, nothing is changed.
		if (this.obj != null)
		{
			Lab3D.labObjs.Remove(labObject);
			UnityEngine.Object.DestroyImmediate(this.obj);
			Lab3D.lastSelectedGmeObjName = "";
			Lab3D.UpdatePlayerAndPlayerControl();
		}
	}

	private GameObject obj;
}
