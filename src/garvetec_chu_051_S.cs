/*
 * Controls the experiment scene. Start sets up the camera and scene titles, finds the registered
 * lab objects that match the assigned GameObjects, and puts their starting contents into them:
 * 130, 100 and 5. UI button handlers move State from 0 to 1 while showing the panel, restart the
 * scene after clearing links, or set Lab3D.isMouseCtrlButton.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class garvetec_chu_051_S : MonoBehaviour {

	public GameObject gmeShaoBeiH2O;
	public GameObject gmeShaoBeiYou;
    public GameObject gmeLvZhi;

    public GameObject gmePanelMonthsLater;
	private LabObjectChem LabShaoBeiH2O;
	private LabObjectChem LabShaoBeiYou;
    private LabObjectChem LabLvZhi;
    public GameObject gmeJiuJingDeng;

	private LabObject labShiGuanJia;
	public GameObject buttonNextWeek;
	public Text buttonText;

	public static int State;

	void Awake() {
		// State is static, so it outlives a scene load; resetting it here makes a reload through
		// CXSY start again at 0.
		garvetec_chu_051_S.State = 0;
	}


	// Use this for initialization
	void Start() {
		Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(80f/255f, 80f/255f, 80f/255f, 1f);
		Lab3D.labScene.initCamrea(GameObject.Find(GetText(272)).GetComponent<Camera>(), 1);

		Lab3D.currentSceneName = GetText(71024);
		Lab3D.currentSceneTitleName = GetText(98220);
		Lab3D.currentSceneNotesName = GetText(98240);
		Lab3D.titleNamePY = GetText(98326);

		// Only objects already in Lab3D.labObjs when Start runs are matched; any field left
		// unmatched stays null.
		foreach (LabObject labObject in Lab3D.labObjs) {
			if (labObject.gmeObj == gmeShaoBeiH2O) {
				this.LabShaoBeiH2O = labObject as LabObjectChem;
				LabShaoBeiH2O.chemContainer.AddYP_By_g(GetText(32780), 130);
			}
			if (labObject.gmeObj == gmeShaoBeiYou) {
				this.LabShaoBeiYou = labObject as LabObjectChem;
				LabShaoBeiYou.chemContainer.AddYP_By_g(GetText(98346), 100);
			}
			if (labObject.gmeObj == gmeLvZhi)
			{
				LabLvZhi = labObject as LabObjectChem;
				LabLvZhi.chemContainer.AddYP_By_g(GetText(25776), 5);
			}
			else if (labObject.name.StartsWith(GetText(52926))) {
				this.labShiGuanJia = labObject;
			}
		}

		this.buttonText.text = Lab3D.languagesDic[GetText(80612)];
		this.buttonNextWeek.GetComponentInChildren<Text>().text = Lab3D.languagesDic[GetText(98364)];
		// The mouse state is reset to UP so no press carries over from before the scene started.
		Lab3D.mouseState = MouseState.UP;
	}

	// Update is called once per frame
	void Update() {
	}

	public void DengDai() {
		State = 1;
		gmePanelMonthsLater.SetActive(true);
		Lab3D.isMouseCtrlButton = true;
		// The button hides itself, so this step can only be triggered once per scene load.
		buttonNextWeek.SetActive(false);
	}

	public void CXSY() {
		// Links are cleared and Lab3D is reinitialized before the reload, so the new scene's
		// objects register into fresh lists.
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		SceneManager.LoadScene(GetText(71024));
	}

	public void NoMove() {
		// Only sets the flag; nothing in this class clears it.
		Lab3D.isMouseCtrlButton = true;
	}

	private static string GetText(int id) {
		return vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(id);
	}
}
