/*
 * Sets up one lab scene and drives its per-frame container rules. Start configures the camera and
 * scene globals, matches each entry in Lab3D.labObjs to the assigned GameObjects by reference,
 * seeds their data and contents, and prepares the UI texts. Update then reads the containers
 * cached by Start each frame. It turns a label, keeps gameShiGuanB from sinking below its pouring
 * point, clears "H2O" from B when it sits at zero z rotation, and passes B or C to OnWater while
 * they are inverted. OnWater sets their isDaoZhiAndInWater flag from their position relative to
 * gameShuiCao. CXSY reloads the scene.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_046 : MonoBehaviour
{
	public GameObject gameTieJiaTai;

	public GameObject gameShiGuanA;

	public GameObject gameShiGuanB;

	public GameObject gameShiGuanC;

	public GameObject gameShuiCao;

	public GameObject gameShiJiPing;

	private LabObject LabTieJiaTai;

	private LabObjectChem LabShiGuanA;

	private LabObjectChem LabShiGuanB;

	private LabObjectChem LabShiGuanC;

	private LabObjectChem LabShiJiPing;

	private GameObject BiaoQian;

	private bool isDaoZhi = false;

	private bool isZhengZhi = true;

	private bool _JS;

	private float _oldtime;

	private float _newtime;

	private bool _CanBeJC = false;

	private bool _JcAnNiu = false;
	public GameObject GmeButtonJC;

	private Text TiShitext;

	private float time_TiShi = 0f;

	public ParticleSystem P11;

	public ParticleSystem P12;

	public ParticleSystem P21;

	public ParticleSystem P22;

	public ParticleSystem P31;

	private List<float> _time;

	private GameObject _Shou;

	public Text buttonText;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
		Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = "garvetec_chu_046";
		Lab3D.currentSceneTitleName = "Chem-MQ_120";
		Lab3D.currentSceneNotesName = "Chem-MQ_120";
		Lab3D.titleNamePY = "Chem-MQ_120";
		_Shou = Lab3D.GetChildGameObjectStartsWith(gameShiGuanA, "H2-Q1026-input").gameObject;
		// Update dereferences LabShiJiPing, LabShiGuanB and LabShiGuanC, so each must be matched
		// by one of the entries in this loop.
		foreach (LabObject labObj in Lab3D.labObjs)
		{
			if (labObj.gmeObj == gameTieJiaTai)
			{
				LabTieJiaTai = labObj;
				LabTieJiaTai.intDates[0] = 1;
				LabTieJiaTai.intDates[1] = 0;
				LabTieJiaTai.intDates[2] = 0;
				LabTieJiaTai.labMenu.iMenuState[1] = 0;
			}
			if (labObj.gmeObj == gameShiGuanA)
			{
				LabShiGuanA = (labObj as LabObjectChem);
				LabShiGuanA.chemContainer.AddYP("Q5041", 0.25f);
				LabShiGuanA.chemContainer.fanYingSpeed = 0.1f;
			}
			if (labObj.gmeObj == gameShiGuanB)
			{
				LabShiGuanB = (labObj as LabObjectChem);
			}
			if (labObj.gmeObj == gameShiGuanC)
			{
				LabShiGuanC = (labObj as LabObjectChem);
			}
			if (labObj.gmeObj == gameShiJiPing)
			{
				LabShiJiPing = (labObj as LabObjectChem);
				LabShiJiPing.chemContainer.AddYP_By_g("Zn", 56f);
				LabShiJiPing.chemContainer.AddYP_By_g("O2", 24f);
			}
		}
		TiShitext = GameObject.Find("Canvas/TiShi").transform.Find("Text").GetComponent<Text>();
		TiShitext.text = Lab3D.languagesDic["2E94"];
		// The prompt text is filled in now, but its parent panel starts hidden.
		TiShitext.transform.parent.gameObject.SetActive(false);
		BiaoQian = Lab3D.GetChildGameObjectStartsWith(gameShiJiPing, "BiaoQian");
		buttonText.text = Lab3D.languagesDic["1536"];
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		if (LabShiJiPing.labRongQi.isQingDao)
		{
			BiaoQian.transform.localEulerAngles = new Vector3(0f, 270f, 0f);
		}
		else
		{
			BiaoQian.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
		// Both limits are written again every frame, so any other change to them lasts at most
		// until the next Update.
		LabShiGuanC.labRongQi.maxHeightQD = 0.1788133f;
		LabShiGuanB.labRongQi.maxHeightQD = 0.1788133f;
		// For example, a z angle of 179.5 gives |−0.5| ≤ 1, so a tube lying below qingDaoPoint.y
		// is lifted to that height. Only y is changed; x and z keep their current values.
		if (UnityEngine.Mathf.Abs(gameShiGuanB.transform.localEulerAngles.z - 180f) <= 1f && gameShiGuanB.transform.position.y < LabShiGuanB.labRongQi.qingDaoPoint.y)
		{
			gameShiGuanB.transform.position = new Vector3(gameShiGuanB.transform.position.x, LabShiGuanB.labRongQi.qingDaoPoint.y, gameShiGuanB.transform.position.z);
		}
		// This compares the float exactly, so it only fires at a z rotation of exactly 0. Each
		// "H2O" entry found has its mol set to 0, the container is unsealed, and
		// UpdateChemContainer runs once for that match.
		if (gameShiGuanB.transform.localEulerAngles.z == 0f)
		{
			int i = 0;
			while (i < LabShiGuanB.chemContainer.yp.Count)
			{
				if (LabShiGuanB.chemContainer.yp[i].symbol == "H2O")
				{
					LabShiGuanB.chemContainer.yp_mol[i] = 0f;
					LabShiGuanB.chemContainer.isMiFeng = false;
					LabRongQi.UpdateChemContainer(LabShiGuanB.chemContainer, 0f);
				}
				i++;
			}
		}
		if (LabShiGuanB.labRongQi.isDaoZhi)
		{
			OnWater(LabShiGuanB);
		}
		if (LabShiGuanC.labRongQi.isDaoZhi)
		{
			OnWater(LabShiGuanC);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnWater(LabObjectChem labShiGuan)
	{
		// The check only passes when the tube or gameShuiCao is on layer 8.
		if (labShiGuan.gmeObj.layer == 8 || gameShuiCao.layer == 8)
		{
			// The flag is only re-evaluated on mouse-down; otherwise it keeps its previous value.
			if (Lab3D.mouseState == MouseState.DOWN)
			{
				float distX = UnityEngine.Mathf.Abs(gameShuiCao.transform.position.x - labShiGuan.gmeObj.transform.position.x);
				float height = labShiGuan.gmeObj.transform.position.y - gameShuiCao.transform.position.y;
				print(distX + "," + height);
				// For example, distX 0.05 with height 0.2 sets the flag to true. A height of 0.25,
				// or any distX of 0.0775 or more, sets it to false. Both bounds on height are
				// exclusive.
				if (distX < 0.0775f)
				{
					if (height < 0.218f && height > 0.155f)
					{
						labShiGuan.labRongQi.isDaoZhiAndInWater = true;
					}
					else
					{
						labShiGuan.labRongQi.isDaoZhiAndInWater = false;
					}
				}
				else
				{
					labShiGuan.labRongQi.isDaoZhiAndInWater = false;
				}
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CXSY()
	{
		// The scene is reloaded by name before Lab3D.Init1 is called.
		SceneManager.LoadScene("garvetec_chu_046");
		Lab3D.Init1();
	}
}
