/*
 * Runs one lab scene in which a salt solution in a test tube is poured into a beaker, next to a
 * pan balance. Awake loads the language table, and Start then reads it for the UI texts. Start
 * also sets up the camera and finds this scene's objects in Lab3D.labObjs by their GameObject.
 * Each frame, LateUpdate snaps the tube into a tilted pose in the beaker once the tube sits in a
 * rack; while isStartSend is set, it moves liquid across and tilts the beaker. Update pins the
 * rack and weight box in place and watches the balance nuts; TianPingPH levels the balance by
 * hand.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public partial class garvetec_chu_031_S : MonoBehaviour
{

	public GameObject gmeShaoBei100;
	public GameObject gmeShiGuan;
	public GameObject gmeTuoPanTianPing;
	public GameObject gmeFaMaXiang;
	public GameObject gmeShiGuanZhiJia;

	private LabObjectChem labShaoBei100;
	private LabObjectChem labShiGuan;
	private LabObject labTuoPanTianPing;
	private LabObject labFaMaXiang;
	private LabObject labShiGuanZhiJia;

	private float waterDis;
	public bool isStartSend;
	public Vector3 overPos;
	private GameObject gmeLiuShui;
	private bool isFirstUpdate;
	private bool isPingHeng;

	private GameObject LuoMuRight;
	private GameObject LuoMuLeft;

	public Text balanceText;
	public Text restartText;
	public Text messageText;

	/// <summary>
	/// This must run before Start, which reads Lab3D.languagesDic for every UI text.
	/// </summary>
	void Awake()
	{
		Lab3D.LoadLanguages("garvetec_chem_031");
	}

	void Start()
	{
		isStartSend = false;
		Lab3D.currentSceneName = "garvetec_chem_031";
		balanceText.text = Lab3D.languagesDic["garvetec_balance"];
		Lab3D.titleNamePY = "garvetec_faqiu_011/hg";
		Lab3D.currentSceneNotesName = "garvetec_chem_031/hg";
		restartText.text = Lab3D.languagesDic["garvetec_chem_031"]; ;
		messageText.text = Lab3D.languagesDic["garvetec_message_031"];

		Lab3D.currentSceneTitleName = "garvetec_chem_031";

		Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.31f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, (0.6f - 0.35f), 0.0f);
		Lab3D.labScene.initfieldOfView1 = 60.0f;
		// Each colour channel works out to 0.8 / 255 * 100 ≈ 0.314, a mid grey.
		Lab3D.labScene.backGroundColor1 = new Color(0.8f / 255 * 100, 0.8f / 255 * 100, 0.8f / 255 * 100, 1.0f);
		Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);

		// Lab objects are matched by reference to the Inspector fields. A field whose object is
		// not in the list stays null.
		foreach (LabObject item in Lab3D.labObjs)
		{
			if (item.gmeObj == gmeShaoBei100)
			{
				labShaoBei100 = item as LabObjectChem;
				labShaoBei100.chemContainer.AddYP("ShaoBei_YP", 0.05f);
				gmeLiuShui = Lab3D.GetChildGameObjectByName(gmeShaoBei100, "BoLiShaoBei_720_liusui01");
				labShaoBei100.labMenu.iMenuState[0] = -1;
				labShaoBei100.labMenu.iMenuState[3] = 2;
				labShaoBei100.labMenu.iMenuState[4] = 2;
				labShaoBei100.chemContainer.fanYingSpeed *= 3;
			}
			else if (item.gmeObj == gmeShiGuan)
			{
				labShiGuan = item as LabObjectChem;
				for (int i = 0; i < labShiGuan.labMenu.iMenuState.Length; i++)
				{
					labShiGuan.labMenu.iMenuState[i] = -1;

				}
				// The tube starts with 15 g NaCl in 30 ml water. The 30 ml matches the divisor of
				// the beaker tilt in LateUpdate.
				labShiGuan.chemContainer.AddYP_By_g("NaCl", 15);
				labShiGuan.chemContainer.AddYP_By_ml("h2o", 30);
			}
			else if (item.gmeObj == gmeShiGuanZhiJia)
			{
				labShiGuanZhiJia = item;
			}
			else if (item.gmeObj == gmeTuoPanTianPing)
			{
				labTuoPanTianPing = item;
			}
			else if (item.gmeObj == gmeFaMaXiang)
			{
				labFaMaXiang = item;
			}

		}
		labTuoPanTianPing.isMenuEnable = false;
	}

	void LateUpdate()
	{
		// This finds the container volume, if any, that holds the tube's world position; waterDis
		// is written as an out value.
		var ov = LabRongQi.WorldPositionInWitchRongQi(gmeShiGuan.transform.position, out waterDis);
		if (ov != null)
		{
			if (ov.name.StartsWith("LabShiGuanZhiJia"))
			{
				gmeShiGuan.GetComponent<Collider>().enabled = false;
				// From here on the tube follows the beaker at a fixed local offset and a 43° tilt.
				// Its collider is turned off, and it is made kinematic so physics does not move
				// it.
				gmeShiGuan.transform.SetParent(gmeShaoBei100.transform);
				gmeShiGuan.transform.localPosition = new Vector3(0.0219f, 0.01f, 0);
				gmeShiGuan.transform.localRotation = Quaternion.Euler(0, 0, 43f);
				labShiGuan.isKinematic = true;
				labShiGuan.labRongQi.isForceDeg = true;
				// The forced draw angle is read back from the world z angle, so any beaker tilt is
				// included.
				labShiGuan.intDates[0] = (int)gmeShiGuan.transform.eulerAngles.z;
				labShiGuan.labRongQi.forceDeg = labShiGuan.intDates[0];
				labShiGuan.labRongQi.isReDrawAll = true;

				if (isStartSend)
				{
					labShaoBei100.labMenu.iMenuState[0] = -1;
					if (labShiGuan.chemContainer.all_yeti_tiji > 0.0f)
					{
						// While liquid is left, the beaker is unlinked, moved to overPos and held
						// kinematic. SendYaoPin is then called once per frame, so the transfer
						// runs over many frames.
						Lab3D.RemoveLinkTos(labShaoBei100, false);
						gmeShaoBei100.transform.position = overPos;
						labShaoBei100.isKinematic = true;

						LabRongQi.SendYaoPin("KNO3", labShiGuan.chemContainer, labShaoBei100.chemContainer, 0.1f);

						gmeLiuShui.SetActive(true);
						// The stream's y scale falls as the beaker fills: at liquidHeight 0 it is
						// 1.31, and at liquidHeight 0.01524579 it is 0.31.
						gmeLiuShui.transform.localScale = new Vector3(1.0f, (1.0f - labShaoBei100.labRongQi.liquidHeight / 0.01524579f) + 0.31f, 1.0f);
						// The tilt follows the remaining volume: 30 ml gives 0°, 15 ml gives
						// 22.5°, and it nears 45° as the tube empties.
						gmeShaoBei100.transform.rotation = Quaternion.Euler(0, 0, 45.0f * (1 - labShiGuan.chemContainer.all_yeti_tiji / 30.0f));
						labShaoBei100.labRongQi.isForceDeg = true;
						labShaoBei100.labRongQi.forceDeg = (int)gmeShaoBei100.transform.eulerAngles.z;
						labShaoBei100.labRongQi.isReDrawAll = true;
					}
					else
					{
						// Once the tube is empty, the beaker is set upright and freed, and
						// isStartSend is cleared so the menu branch below runs on later frames.
						gmeLiuShui.SetActive(false);
						gmeShaoBei100.transform.rotation = Quaternion.Euler(0, 0, 0);
						labShaoBei100.isKinematic = false;
						labShaoBei100.labRongQi.isForceDeg = true;
						labShaoBei100.labRongQi.forceDeg = (int)gmeShaoBei100.transform.eulerAngles.z;
						labShaoBei100.labRongQi.isReDrawAll = true;
						isStartSend = false;
					}
				}
				else
				{
					// Menu item 0 is offered in state 0 when the beaker holds liquid, and in state
					// 1 when it does not.
					if (labShaoBei100.chemContainer.liquidV > 0.0f)
					{
						labShaoBei100.labMenu.iMenuState[0] = 0;
					}
					else
					{
						labShaoBei100.labMenu.iMenuState[0] = 1;
					}
					labShaoBei100.labMenu.iMenuState[3] = 2;
					labShaoBei100.labMenu.iMenuState[4] = 2;
				}
			}
		}
	}

	void Update()
	{
		// Equal minimum and maximum limits fix the rack and the weight box at one x position. They
		// are set again on every frame.
		labShiGuanZhiJia.limitMinPosition = new Vector3(-0.38f, 0.0f, 0);
		labShiGuanZhiJia.limitMaxPosition = new Vector3(-0.38f, 0.0f, 0);
		labFaMaXiang.limitMinPosition = new Vector3(0.373f, 0.0f, 0);
		labFaMaXiang.limitMaxPosition = new Vector3(0.373f, 0.0f, 0);

		if (isFirstUpdate)
		{
			LuoMuLeft = Lab3D.GetChildGameObjectStartsWith(gmeTuoPanTianPing, "LabFaMaXiangZhiJiaZuo");
			LuoMuRight = Lab3D.GetChildGameObjectStartsWith(gmeTuoPanTianPing, "LabFaMaXiangZhiJiaYou");
			LuoMuRight.transform.localPosition = new Vector3(0.12f, 0, 0);
			isFirstUpdate = false;
		}

		// When either nut object's layer is Default, the beaker is hidden once. isPingHeng keeps
		// this from running again.
		if (LuoMuLeft.layer == LayerMask.NameToLayer("Default") || LuoMuRight.layer == LayerMask.NameToLayer("Default"))
		{
			if (!isPingHeng)
			{
				GameObject.Find("LabBoLiShaoBei").SetActive(false);
				isPingHeng = true;
			}
		}

	}

	/// <summary>
	/// Lab3D.Init1 runs before the scene loads again from scratch.
	/// </summary>
	public void CXSY()
	{
		Lab3D.Init1();
		SceneManager.LoadScene("garvetec_chem_031");
	}

	public void TianPingPH()
	{
		// Puts both nuts and the pan at fixed local positions to show a level balance.
		Lab3D.GetChildGameObjectStartsWith(gmeTuoPanTianPing, "LabFaMaXiangZhiJiaYou").transform.localPosition = new Vector3(0.115f, 0, 0);
		Lab3D.GetChildGameObjectStartsWith(gmeTuoPanTianPing, "LabFaMaXiangZhiJiaZuo").transform.localPosition = new Vector3(-0.115f, 0, 0);
		Lab3D.GetChildGameObjectStartsWith(gmeTuoPanTianPing, "LabTuoPanTianPing_Liangpanzi").transform.localPosition = new Vector3(-0.0645f, -0.0021f, -0.0288f);
		GameObject.Find("Niuma01").SetActive(false);
		// isPingHeng is set right after the destroy, so Update does not later look up the removed
		// beaker by name.
		DestroyImmediate(GameObject.Find("LabBoLiShaoBei"));
		isPingHeng = true;
	}

	private void BiaoQian_Rotate(LabObjectChem Labobj, GameObject gmeobject)
	{
		// When the container is tipped, the label is turned 270° about y; otherwise its rotation
		// is reset.
		if (Labobj.labRongQi.isQingDao)
		{
			Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0, 270, 0);
		}
		else
		{
			Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0, 0, 0);
		}
	}

	IEnumerator ChangeViewPos()
	{
		yield return new WaitForSeconds(0.1f);
	}

}
