/*
 * Sets up a three-container chemistry lab scene and keeps the containers' labels and heights in
 * step each frame. Start sets the camera, background and scene name keys, then fills each
 * container with its chemicals. Update turns each container's label to match that container's
 * isQingDao state and sets maxHeightQD on both tubes. CXSY calls Lab3D.Init1 and then reloads this
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;
using System.Collections;

public class garvetec_chu_080_S : MonoBehaviour
{
	public GameObject gmeShiGuanA;
	public GameObject gmeShiGuanB;
	public GameObject gmeShiJiPin;


	LabObjectChem LabShiGuanA;
	LabObjectChem LabShiGuanB;
	LabObjectChem LabShiJiPin;
	public Text buttonText;//碳酸氢钠加入盐酸后的变化


	// Use this for initialization
	void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.29f, -0.55f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
		Lab3D.labScene.initCamrea(GameObject.Find("main camera").GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = "garvetec_chu_080_S";
		Lab3D.currentSceneTitleName = "garvetec_chu_080";
		Lab3D.currentSceneNotesName = "PHH1-ks80";
		Lab3D.titleNamePY = "PHH1-04-04";

		// Lab3D.labObjs is matched against the three assigned GameObjects. Each match is cast to
		// LabObjectChem and filled once, here in Start.
		foreach (LabObject item in Lab3D.labObjs)
		{
			if (item.gmeObj == gmeShiJiPin)
			{
				LabShiJiPin = item as LabObjectChem;
				LabShiJiPin.chemContainer.AddYP("hcl", 2);
				LabShiJiPin.chemContainer.AddYP("nahco3", 0.5f);
			}
			else if (item.gmeObj == gmeShiGuanA)
			{
				LabShiGuanA = item as LabObjectChem;
				LabShiGuanA.chemContainer.AddYP("hcl", 0.4f);
				LabShiGuanA.chemContainer.AddYP("caco3", 0.05f);
				// Only tube A has isAutoFanYing switched off, and it gets the "nahco3+hcl" entry
				// from ChemCommon.all_fcs added to its fcs list, even though it holds caco3 rather
				// than nahco3.
				LabShiGuanA.chemContainer.isAutoFanYing = false;
				LabShiGuanA.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("nahco3+hcl")]);
			}
			else if (item.gmeObj == gmeShiGuanB)
			{
				LabShiGuanB = item as LabObjectChem;
				LabShiGuanB.chemContainer.AddYP("nahco3", 0.05f);
				LabShiGuanB.chemContainer.AddYP("hcl", 0.4f);
			}

		}

		buttonText.text = Lab3D.languagesDic["garvetec_chu_062_05"];

	}

	// Update is called once per frame
	void Update()
	{
		BiaoQian_Rotate(LabShiGuanA, gmeShiGuanA);
		BiaoQian_Rotate(LabShiGuanB, gmeShiGuanB);
		BiaoQian_Rotate(LabShiJiPin, gmeShiJiPin);
		// Both tubes get maxHeightQD written again every frame, so any other value set elsewhere
		// is replaced by the next Update.
		LabShiGuanA.labRongQi.maxHeightQD = 0.1634201f;
		LabShiGuanB.labRongQi.maxHeightQD = 0.1634201f;
	}

	/// <summary>
	/// 场景重新开始
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CXSY()
	{
		// Lab3D.Init1 runs first, so the reloaded scene's Start comes after it.
		Lab3D.Init1();
		SceneManager.LoadScene("garvetec_chu_080_S");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	void BiaoQian_Rotate(LabObjectChem Labobj, GameObject gmeobject)
	{
		// The child whose name starts with "BiaoQian" gets a Y rotation of 270 degrees while
		// isQingDao is true, and 0 otherwise.
		if (Labobj.labRongQi.isQingDao)
		{
			Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0, 270, 0);
		}
		else
		{
			Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0, 0, 0);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	IEnumerator ChangeViewPos()
	{
		// Waits 0.1 seconds, then ends without further work.
		yield return new WaitForSeconds(0.1f);

	}
}
