/*
 * Sets up a Unity chemistry scene and reacts each frame to which container two probe points sit
 * in. Start configures the camera and titles, fills six containers with reagents, disables every
 * lab object's menu and hides the mesh renderers gathered from six model hierarchies. Update keeps
 * two objects just above two transforms, then IsDaoDian sets light state and one of four selection
 * flags, which IsMove reads in the same frame. The show button toggles the gathered renderers, and
 * CXSY reloads the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_chu_071_S : MonoBehaviour
{
	public GameObject gmeH2O;
	public GameObject gmeYiChun;
	public GameObject gmeHCl;
	public GameObject gmeH2SO4;
	public GameObject gmeNaOH;
	public GameObject gmeCaOH2;
	/// <summary>
	/// Filled in Start by matching each lab object's gmeObj against the six public GameObjects; one
	/// stays null if no lab object matches.
	/// </summary>
	LabObjectChem labH2O, labYiChun, labHCl, labH2SO4, labNaOH, labCaOH2;

	public GameObject daoXian_1, daoXian_2;
	public Transform pos_1, pos_2;
	public GameObject endPos_1, endPos_2;
	public GameObject qiCai_1, qiCai_2;
	Light pointLight_1, pointLight_2;
	public Text buttonText, btnShowText;
	bool isShow, isRefush;

	public GameObject shui, yiChun, liuSuan, yanSuan;
	public GameObject qingYangHN, qingyangHG;

	bool showMove, showH2SO4, showHCl, showNaOH, showCaOH2;
	/// <summary>
	/// Renderers hidden or shown together by SetActiveOnMeshRenderer; filled only in Start, so the
	/// button works only after Start has run.
	/// </summary>
	List<MeshRenderer> meshR = new List<MeshRenderer>();
	#region 主方法
	// Use this for initialization
	void Start()
	{
		Lab3D.mouseState = MouseState.UP;
		pointLight_1 = Lab3D.GetChildGameObjectByName(qiCai_1, "pointLight").GetComponent<Light>();
		pointLight_2 = Lab3D.GetChildGameObjectByName(qiCai_1, "pointLight (1)").GetComponent<Light>();
		pointLight_1.enabled = false;
		pointLight_2.enabled = false;

		Lab3D.labScene.initCameraPosition1 = new Vector3(0.1f, 0.32f, -0.77f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0.1f, 0.25f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60;
		Lab3D.labScene.backGroundColor1 = new Color(80f / 255, 80f / 255, 80f / 255);

		// Camera slot 1 uses the values set on the four lines above, so they must be assigned
		// before this call.
		Lab3D.labScene.initCamrea(GameObject.Find("chemScene").GetComponent<Camera>(), 1);

		Lab3D.currentSceneName = "S_chem_chu_71";
		Lab3D.currentSceneTitleName = "【实验71】";
		Lab3D.currentSceneNotesName = "提示：操作均在通风柜中进行。";
		Lab3D.titleNamePY = "2017nian/jsxj/chemistry/chu/71-S";

		//初始状态
		foreach (var labO in Lab3D.labObjs)
		{
			if (labO.gmeObj == gmeH2O)
			{
				labH2O = labO as LabObjectChem;
				// Each container starts with 225 ml of YaoPin.zy; the ethanol container gets
				// C2H5OH instead, and the four acid and base containers add 2 units of their
				// reagent.
				labH2O.chemContainer.AddYP_By_ml(YaoPin.zy, 225f);
			}
			else if (labO.gmeObj == gmeYiChun)
			{
				labYiChun = labO as LabObjectChem;
				labYiChun.chemContainer.AddYP_By_ml(YaoPin.C2H5OH, 225f);
			}
			else if (labO.gmeObj == gmeHCl)
			{
				labHCl = labO as LabObjectChem;
				labHCl.chemContainer.AddYP_By_ml(YaoPin.zy, 225f);
				labHCl.chemContainer.AddYP(YaoPin.HCl, 2f);
			}
			else if (labO.gmeObj == gmeH2SO4)
			{
				labH2SO4 = labO as LabObjectChem;
				labH2SO4.chemContainer.AddYP_By_ml(YaoPin.zy, 225f);
				labH2SO4.chemContainer.AddYP(YaoPin.H2SO4, 2f);
			}
			else if (labO.gmeObj == gmeNaOH)
			{
				labNaOH = labO as LabObjectChem;
				labNaOH.chemContainer.AddYP_By_ml(YaoPin.zy, 225f);
				labNaOH.chemContainer.AddYP(YaoPin.NaOH, 2f);
			}
			else if (labO.gmeObj == gmeCaOH2)
			{
				labCaOH2 = labO as LabObjectChem;
				labCaOH2.chemContainer.AddYP_By_ml(YaoPin.zy, 225f);
				labCaOH2.chemContainer.AddYP(YaoPin.CaOH2, 2f);
			}
		}
		foreach (var item in Lab3D.labObjs)
		{
			item.isMenuEnable = false;
		}

		buttonText.text = Lab3D.languagesDic["CHEM_SHOW"];
		btnShowText.text = Lab3D.languagesDic["CHEM_HIDE"];

		//为了瓶口
		foreach (var item in shui.transform.GetComponentsInChildren<Transform>(true))
		{
			if (item.GetComponent<MeshRenderer>() != null)
				meshR.Add(item.GetComponent<MeshRenderer>());
		}
		foreach (var item in yiChun.transform.GetComponentsInChildren<Transform>(true))
		{
			if (item.GetComponent<MeshRenderer>() != null)
				meshR.Add(item.GetComponent<MeshRenderer>());
		}
		foreach (var item in yanSuan.transform.GetComponentsInChildren<Transform>(true))
		{
			if (item.GetComponent<MeshRenderer>() != null)
				meshR.Add(item.GetComponent<MeshRenderer>());
		}
		foreach (var item in liuSuan.transform.GetComponentsInChildren<Transform>(true))
		{
			if (item.GetComponent<MeshRenderer>() != null)
				meshR.Add(item.GetComponent<MeshRenderer>());
		}
		foreach (var item in qingYangHN.transform.GetComponentsInChildren<Transform>(true))
		{
			if (item.GetComponent<MeshRenderer>() != null)
				meshR.Add(item.GetComponent<MeshRenderer>());
		}
		foreach (var item in qingyangHG.transform.GetComponentsInChildren<Transform>(true))
		{
			if (item.GetComponent<MeshRenderer>() != null)
				meshR.Add(item.GetComponent<MeshRenderer>());
		}

		for (int i = 0; i < meshR.Count; i++)
		{
			meshR[i].enabled = false;
		}
	}

	// Update is called once per frame
	void Update() {
        // Raised 0.008 on y above the tracked transforms every frame, so they follow any movement
        // of pos_1 and pos_2.
        daoXian_1.transform.position = pos_1.position + new Vector3(0f, 0.008f, 0.0f);
        daoXian_2.transform.position = pos_2.position + new Vector3(0f, 0.008f, 0.0f);
        // IsDaoDian runs before IsMove so the tween check sees flags set this frame.
        IsDaoDian();
        IsMove();
	}
	//判断容器是否到达倒药位置
	public void IsDaoDian()
	{
		float widthPlace;
		// Both probe points are tested; widthPlace keeps only the second call's output, so the
		// negative check applies to endPos_2.
		LabObjectChem labH = LabRongQi.WorldPositionInWitchRongQiByHRStep(null, endPos_1.transform.position, out widthPlace);
		LabObjectChem labC = LabRongQi.WorldPositionInWitchRongQiByHRStep(null, endPos_2.transform.position, out widthPlace);
		if (labH != null && labH == labC && widthPlace < 0)
		{
			// The water and ethanol containers count as no match: lights off and showMove cleared,
			// but the selection flags keep their values.
			if (labH.gmeObj == gmeH2O || labH.gmeObj == gmeYiChun)
			{
				pointLight_1.enabled = false;
				pointLight_2.enabled = false;
				showMove = false;
				return;
			}

			pointLight_1.enabled = true;
			pointLight_2.enabled = true;
			if (labH.gmeObj == gmeH2SO4)
			{
				pointLight_2.intensity = 2f;
				// isRefush is raised only when the selection changes. Example: H2SO4 reached sets
				// showH2SO4 and isRefush, IsMove tweens once; moving away and back to H2SO4 leaves
				// showH2SO4 true, so no new tween starts.
				if (!showH2SO4)
				{
					showH2SO4 = true;
					showHCl = false;
					showNaOH = false;
					showCaOH2 = false;
					isRefush = true;
				}
			}
			else if (labH.gmeObj == gmeHCl)
			{
				pointLight_2.intensity = 2f;
				if (!showHCl)
				{
					showH2SO4 = false;
					showHCl = true;
					showNaOH = false;
					showCaOH2 = false;
					isRefush = true;
				}
			}
			else if (labH.gmeObj == gmeNaOH)
			{
				pointLight_2.intensity = 1.6f;
				if (!showNaOH)
				{
					showH2SO4 = false;
					showHCl = false;
					showNaOH = true;
					showCaOH2 = false;
					isRefush = true;
				}
			}
			else
			{
				pointLight_2.intensity = 1.4f;
				if (!showCaOH2)
				{
					showH2SO4 = false;
					showHCl = false;
					showNaOH = false;
					showCaOH2 = true;
					isRefush = true;
				}
			}
			showMove = true;
		}
		else
		{
			pointLight_1.enabled = false;
			pointLight_2.enabled = false;
			showMove = false;
		}
	}
	public void IsMove()
	{
		if (showMove)
		{
			// Clearing isRefush first means each selection change triggers at most one round of
			// tweens; only the H2SO4 case moves anything.
			if (isRefush)
			{
				isRefush = false;
				if (showH2SO4)
				{
					for (int i = 0; i < 10; i++)
					{
						// Needs at least 10 children under liuSuan's first child and 5 under its
						// second; each tweens over 0.1 s, the first group to endPos_2 and the
						// second to endPos_1.
						iTween.MoveTo(liuSuan.transform.GetChild(0).GetChild(i).gameObject, endPos_2.transform.position, 0.1f);
					}
					for (int i = 0; i < 5; i++)
					{
						iTween.MoveTo(liuSuan.transform.GetChild(1).GetChild(i).gameObject, endPos_1.transform.position, 0.1f);
					}
				}
			}
		}
	}

	public void OnShowBtnClick() {
		// Each click flips isShow, swaps the label and applies the new state to every collected
		// renderer.
		if (!isShow) {
			btnShowText.text = Lab3D.languagesDic["CHEM_SHOW"];
			isShow = true;
			SetActiveOnMeshRenderer (isShow);
		} else {
			btnShowText.text = Lab3D.languagesDic["CHEM_HIDE"];
			isShow = false;
			SetActiveOnMeshRenderer (isShow);
		}
	}
	public void SetActiveOnMeshRenderer(bool b) {
		for (int i = 0; i < meshR.Count; i++) {
			meshR[i].enabled = b;
		}
	}
	#endregion
	#region SRB
	public void CXSY()
	{
		Lab3D.RemoveAllLinkeds();
		// The named scene is reloaded; Lab3D.RemoveAllLinkeds runs before it and Init1 after the
		// load call.
		SceneManager.LoadScene("S_chem_chu_71");
		Lab3D.Init1();
	}

	#endregion
}
