/*
 * Sets up a chemistry scene and then governs its reaction each frame. Awake loads the scene's
 * language table, which Start reads for the button label. Start sets the camera and scene names.
 * It then finds each lab object by its GameObject and seeds its contents and menu states. Update
 * needs labShiGuan and labCaOH to have been found. It turns the tube's reaction on or off by
 * whether NaOH[aq] is present. It can also zero Al[s] and Ca(OH)2 in the Ca(OH)2 beaker. CXSY
 * restarts the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.XR;

public class garvetec_chu_004_S : MonoBehaviour {

	public GameObject gmeShiGuan;
	public GameObject gmeTieJiaTai;
	public GameObject gmeShaoBeiHCl;
	public GameObject gmeShaoBeiCaOH;
	public GameObject gmeShiGuanAndDaoGuan;
	public LabObjectChem labShiGuan;
	LabObjectChem labHCl;
	LabObjectChem labCaOH;
	LabObject DaoGuan;
	public Text buttonText;
	bool qinChu;

	// Use this for initialization
	void Awake () {
        Lab3D.LoadLanguages("garvetec_chu_004_S");	
	}

	void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3 (0, 0.31f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3 (0, 0.25f, 0);
		Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;

		Lab3D.labScene.backGroundColor1 = new Color (80f / 255, 80f / 255, 80f / 255, 1);//初始背景色 

		Lab3D.labScene.initCamrea (GameObject.Find ("MainCamera").GetComponent<Camera> (), 1);

		Lab3D.currentSceneName = "garvetec_chu_004_S";
		Lab3D.currentSceneTitleName = "garvetec_chu_004_S";
		Lab3D.currentSceneNotesName = "chem_chu_004_S_notes";
		Lab3D.titleNamePY = "garvetec_chu_004_S_title";

		foreach (LabObject labObject in Lab3D.labObjs) {
			if (labObject.gmeObj == gmeTieJiaTai) {
				labObject.intDates [0] = 1;
				labObject.intDates [1] = 0;
				labObject.intDates [2] = 0;
			}
			if (labObject.gmeObj == gmeShiGuan) {
				labShiGuan = labObject as LabObjectChem;
				// Menu entries 5 to 7 of the tube get the same -1 that every entry of the Ca(OH)2
				// beaker gets below.
				labShiGuan.labMenu.iMenuState [5] = -1;
				labShiGuan.labMenu.iMenuState [6] = -1;
				labShiGuan.labMenu.iMenuState [7] = -1;
				labShiGuan.chemContainer.AddYP ("Al[s]", 0.05f);
				// Update overwrites this speed on every frame.
				labShiGuan.chemContainer.fanYingSpeed = 0.1f;
				labShiGuan.chemContainer.isAutoFanYing = false;
				labShiGuan.chemContainer.fcs.Add (ChemCommon.all_fcs [ChemCommon.NameToIndexALLFCS("no_fengKaiFF")]);
			}
			if (labObject.gmeObj == gmeShaoBeiHCl) {
				labHCl = labObject as LabObjectChem;
				// This beaker is filled by mass with AddYP_By_g, unlike the AddYP calls used
				// elsewhere.
				labHCl.chemContainer.AddYP_By_g ("HCl", 90.1f);
				labHCl.chemContainer.AddYP_By_g ("NaOH[aq]", 51.7898f);
			}
			if (labObject.gmeObj == gmeShaoBeiCaOH) {
				for (int i = 0; i < labObject.labMenu.iMenuState.Length; i++) {
					labObject.labMenu.iMenuState [i] = -1;
				}
				labCaOH = labObject as LabObjectChem;
				labCaOH.chemContainer.AddYP ("Ca(OH)2", 10f);
				labCaOH.chemContainer.AddYP ("HCl", 0.01f);
			}
			if (labObject.gmeObj == gmeShiGuanAndDaoGuan) {
				DaoGuan = labObject as LabObjectChem;
			}
		}
        // Needs the table that LoadLanguages filled in Awake, which runs before Start.
        buttonText.text = Lab3D.languagesDic["返回场景选择"];

    }
			
	void Update()
	{
		bool isFanYing = false;
		for (int i = 0; i < labShiGuan.chemContainer.yp.Count; i++) {
			if (labShiGuan.chemContainer.yp [i].symbol == "NaOH[aq]") {
				// The tube reacts at speed 0.2 only while NaOH[aq] is above 1e-10 mol. Otherwise
				// the speed is 0. For example, an amount of 5e-11 stops the reaction.
				if (labShiGuan.chemContainer.yp_mol [i] > 1e-10) {
					isFanYing = true;
					break;
				}
			}
		}
		if (isFanYing) {
			labShiGuan.chemContainer.fanYingSpeed = 0.2f;
		} else {
			labShiGuan.chemContainer.fanYingSpeed = 0f;
		}

		for (int j = 0; j < labCaOH.chemContainer.yp.Count; j++)
		{
			if (labCaOH.chemContainer.yp[j].symbol == "CO2")
			{
				// Any CO2 above 0.000004 mol in the beaker clears qinChu. Nothing in Update sets
				// it back.
				if (labCaOH.chemContainer.yp_mol[j] > 0.000004)
				{
					qinChu = false;
				}
			}
		}

		if (qinChu)
		{
			for (int j = 0; j < labCaOH.chemContainer.yp.Count; j++)
			{
				if (labCaOH.chemContainer.yp[j].symbol == "Al[s]")
				{
					if (labCaOH.chemContainer.yp_mol[j] > 0)
					{
						// The amount array is edited directly, so UpdateChemContainer runs after
						// each change.
						labCaOH.chemContainer.yp_mol[j] = 0;
						LabRongQi.UpdateChemContainer(labCaOH.chemContainer, 0);
					}
				}
				else if (labCaOH.chemContainer.yp[j].symbol == "Ca(OH)2")
				{
					if (labCaOH.chemContainer.yp_mol[j] > 0)
					{
						labCaOH.chemContainer.yp_mol[j] = 0;
						LabRongQi.UpdateChemContainer(labCaOH.chemContainer, 0);
					}
				}
			}
		}
	}

    public void CXSY()
    {
        // Lab3D.Init1 runs before this scene is loaded again by name.
        Lab3D.Init1();
        SceneManager.LoadScene("garvetec_chu_004_S");

    }
    IEnumerator ChangeViewPos()
    {
        yield return new WaitForSeconds(0.1f);
    }


}
