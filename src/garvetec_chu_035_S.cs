/*
 * Sets up one Unity lab scene and watches it every frame. Start places the camera, names the
 * scene, then walks Lab3D.labObjs and binds each lab object by comparing its gmeObj with the
 * inspector fields, filling containers and limiting menus as it goes. Update relies on those
 * bindings: while the named reaction on LabZhuXinPin has produced moles and labSaiZi has two
 * links, it checks positions to show one of two hints or to zero the fire size. JCQMX is a button
 * handler that shows the hand object, and CXSY resets Lab3D before reloading the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 618

public class garvetec_chu_035_S : MonoBehaviour
{
	public GameObject gmeShaobei;
	public GameObject gmeZhuXinPin;
	public GameObject GmeJiQiPing;
	public GameObject GmeChanJingLouDou;
	public GameObject gmeShaoBeiWater;
	public GameObject gmeDaoGuanL;
	public GameObject gmeDaoGuanR;

	public GameObject gmeDaoGuanLQMX;
	public GameObject gmeDaoGuanRQMX;

	public GameObject gmeXiangPiSai;
	public GameObject gmeXiangPiSaiQMX;

	private LabObjectChem LabShaoBei;
	private LabObjectChem LabZhuXinPin;
	private LabObjectChem LabJiQiPing;


	private LabObjectChem LabChanJingLouDou;
	private LabObjectChem LabShaoBeiWater;
	private LabObject labSaiZi;
	private LabObject labXiangPiSaiQMX;

	/// <summary>
	/// Static loop counter shared by Start and Update, so it is also shared by every instance of
	/// this component.
	/// </summary>
	private static int i = 0;

	private _Message_S message;


	public Transform LinkToCenter_1;
	public Transform LinkToCenter_2;
	public Transform gmeFire;

	public UnityEngine.UI.Text restartText;

	private string strTiShi01;
	private string strTiShi02;

	public GameObject GmeButtonJC;
	public ParticleSystem P11;
	public ParticleSystem P12;

	private int State = 0;
	private GameObject _Shou;
	private bool _JcAnNiu = false;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Awake()
	{
        Lab3D.LoadLanguages("garvetec_chu_035");
    }

    private bool _JS = false;
    private float _oldtime = 0;
    private float _newtime = 0;
    private bool _CanBeJC = false;
    private int index_O2 = -1;
    private int index_N2 = -1;
    private int index_CO2 = -1;
    private int index_QT = -1;
    private int index_DX = -1;
    private bool isFirstTiShi = true;
    private bool _QM = false;
    private bool _JiShi_Shou = false;
    private float _TimeOld = 0f;
    private float _TimeNew = 0f;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(80.0f / 255, 80.0f / 255, 80.0f / 255, 255.0f / 255);
		Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = "garvetec_chu_035";
		Lab3D.currentSceneTitleName = "garvetec_chu_035_title";
		Lab3D.currentSceneNotesName = "_CW_DS_YJZT";
		Lab3D.titleNamePY = "garvetec_chu_035_title_py";

		foreach(var item in Lab3D.labObjs)
		{ 
			if (item.gmeObj == gmeShaobei)
			{
				LabShaoBei = item as LabObjectChem;
				LabShaoBei.chemContainer.AddYP_By_g("hjed_sgc_O2", 40f);
				LabShaoBei.chemContainer.AddYP_By_g("hjed_sgc_O2", 5.0f);
			}
			if (item.gmeObj == gmeZhuXinPin)
			{
				LabZhuXinPin = item as LabObjectChem;
				LabZhuXinPin.chemContainer.AddYP("hjed_por_sy", 0.2f); 
				// With automatic reaction off, the reaction looked up by name is added to fcs;
				// Update later finds that entry by the same name and reads its fLastMol.
				LabZhuXinPin.chemContainer.isAutoFanYing = false;
				LabZhuXinPin.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("garvetec_bdlzx001_CHXYJS")
												   ]);
				// Only menu entry 4 gets state 2 and every other entry gets -1; iMenuState needs
				// at least iCount elements.
				for (i = 0; i < item.labMenu.iCount; i++)
				{
					if (i == 4)
					{
						item.labMenu.iMenuState[i] = 2;
					}
					else
					{
						item.labMenu.iMenuState[i] = -1;
					}
				}
			}
			if (item.gmeObj == GmeJiQiPing)
			{
				LabJiQiPing = item as LabObjectChem;
				LabJiQiPing.isMenuEnable = false;
				LabJiQiPing.chemContainer.AddYP_By_ml("fj_qcz_ch4c1", 20f);
			}
			if (item.gmeObj == GmeChanJingLouDou)
			{
				LabChanJingLouDou = item as LabObjectChem;
				LabChanJingLouDou.isMenuEnable = false;
			}
			else if (item.name.StartsWith("hrgdd_wg"))
			{
				((LabObjectChem)item).chemContainer.fanYingSpeed *= 0.3f;
            }
			if (item.gmeObj == gmeXiangPiSai)
			{
				labSaiZi = item;
			} 
			if (item.gmeObj == gmeXiangPiSaiQMX)
			{
				labXiangPiSaiQMX = item;
			}
			if (item.gmeObj == gmeShaoBeiWater)
			{
				LabShaoBeiWater = item as LabObjectChem;
				LabShaoBeiWater.chemContainer.AddYP_By_g("hjed_sgc_O2", 80f);
			}
		}

		// Child of gmeZhuXinPin found by name prefix; JCQMX shows it and reads whether it is
		// already active.
		_Shou = Lab3D.GetChildGameObjectStartsWith(gmeZhuXinPin, "hqg_bl_jcsz06").gameObject;
		// The message object stays hidden until Update or JCQMX shows it.
		message = GameObject.Find("message2").GetComponent<_Message_S>();
		message.gameObject.SetActive(false);
		restartText.text = Lab3D.languagesDic["MENU_Start"];
		strTiShi01 = Lab3D.languagesDic["garvetec_chu_036_TS_01"];
		strTiShi02 = Lab3D.languagesDic["garvetec_chu_036_TS_02"];
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Update()
	{
		// index_DX works as a "not yet resolved" marker, so the five lookups run on the first
		// frame; if the last lookup itself returns -1 they run again next frame.
		if (index_DX == -1)
		{
			index_O2 = ChemCommon.allyp_symbol_to_index("fj_qcz_ch4c1");
			index_N2 = ChemCommon.allyp_symbol_to_index("hjed_por_dh");
			index_CO2 = ChemCommon.allyp_symbol_to_index("hjed_co2");
			index_QT = ChemCommon.allyp_symbol_to_index("hjed_chxy2");
			index_DX = ChemCommon.allyp_symbol_to_index("hjed_13bsyxq");
		}

		for (i = 0; i < LabZhuXinPin.chemContainer.fcs.Count; i++)
		{
			if (LabZhuXinPin.chemContainer.fcs[i].name.Equals("garvetec_bdlzx001_CHXYJS"))
			{
				if (LabZhuXinPin.chemContainer.fcs[i].fLastMol > 0
					&& LabZhuXinPin.linkedBys.Count > 0
					&& labSaiZi.linkedBys.Count == 2)
				{
					// The liquid surface is the bottle's y plus liquidHeight; e.g. 0.20 + 0.05 =
					// 0.25 against a funnel at 0.245 gives 0.005, under 0.01, so the first hint is
					// shown.
					if (gmeZhuXinPin.transform.position.y + LabZhuXinPin.labRongQi.liquidHeight - GmeChanJingLouDou.transform.position.y < 0.01f)
					{
						message.gameObject.SetActive(true);
						message.ShowMessage(strTiShi01, 0, 3);
					}
					else if ((Mathf.Abs(LinkToCenter_2.position.x - GmeJiQiPing.transform.position.x) > 0.014f
						|| LinkToCenter_2.position.y - GmeJiQiPing.transform.position.y > 0.025f)
						&& (Mathf.Abs(LinkToCenter_1.position.x - GmeJiQiPing.transform.position.x) > 0.014f
						|| LinkToCenter_1.position.y - GmeJiQiPing.transform.position.y > 0.025f))
					{
						if (isFirstTiShi)
						{
							message.gameObject.SetActive(true);
							message.ShowMessage(strTiShi02, 0, 5);
							isFirstTiShi = false;
						}
					}
					else if (Mathf.Abs(gmeFire.transform.position.x - GmeJiQiPing.transform.position.x) < 0.015f
						&& gmeFire.transform.position.y - GmeJiQiPing.transform.position.y < 0.087f
						&& LabJiQiPing.chemContainer.yp_mol[LabJiQiPing.chemContainer.GetYPIndex("fj_qcz_ch4c1")] / LabJiQiPing.chemContainer.all_qiti_mol < 0.04f)
					{
						gmeFire.parent.GetComponent<MuTiao_S>()._KongQiStartSize = 0f;
					}
				}
			}
		}

		// A funnel that sinks to y 0 or below while linked to two or more objects is unlinked and
		// set back to y 0.001 with z forced to 0.
		if (LabChanJingLouDou.gmeObj.transform.position.y <= 0 && LabChanJingLouDou.linkedTos.Count >= 2)
		{
			Lab3D.RemoveLinkTos(LabChanJingLouDou, true);
			LabChanJingLouDou.gmeObj.transform.position = new Vector3(LabChanJingLouDou.gmeObj.transform.position.x, 0.001f, 0);
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void JCQMX()
	{
		_JcAnNiu = true;

		// A successful press clears _CanBeJC, so a second press falls through to the TS_04
		// message.
		if (LabZhuXinPin.linkedBys.Count > 0 && _CanBeJC)
		{
			_QM = true;
			_JS = true;
			_CanBeJC = false;
		}
		else
		{
			message.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["garvetec_chu_035_TS_04"], 0, 3);
		}

		// Stops here when LabZhuXinPin is linked to something and the hand is already shown.
		if (LabZhuXinPin.linkedTos.Count != 0 && _Shou.activeSelf)
		{
			return;
		}

		// The hand only appears while either particle system is playing, and the button is hidden
		// at the same time.
		if (P11.isPlaying || P12.isPlaying)
		{
			_JiShi_Shou = true;
			_Shou.SetActive(true);
			GmeButtonJC.SetActive(false);
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void CXSY()
	{
		// Lab3D is used through static members, which survive a scene load, so its state and links
		// are cleared before the scene is loaded again.
		Lab3D.Init1();
		Lab3D.RemoveAllLinkeds();

		UnityEngine.SceneManagement.SceneManager.LoadScene("garvetec_chu_035");

	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void NoMove()
	{
		Lab3D.isMouseCtrlButton = true;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private IEnumerator ChangeViewPos()
	{
		// Only waits 0.1 seconds and then ends.
		yield return new WaitForSeconds(0.1f);
	}
}
