/*
 * Sets up the scene's camera, titles and starting contents, then runs the stirring step. Start
 * matches entries in Lab3D.labObjs to the assigned GameObjects and fills their containers, so it
 * must run before Update, which reads labObjShaoBei and BoLiBangJB. When the beaker holds solid
 * and is flagged for stirring, Update hides the free rod, shows the stirring rod and works out a
 * mass limit. It then ends stirring once that limit is nearly reached or no solid is left. The
 * button handler and CSXY drive adding and reloading.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_058_S : MonoBehaviour
{
	public GameObject gmeShaoBei;
	public GameObject gmeLiangTong;
	public GameObject gmeBoLiBang;
	public GameObject gmeYaoChi;
	public GameObject gmeYan;

	public GameObject gmeNaCl;
	
	public LabObjectChem labObjShaoBei;
	public LabObjectChem labObjLiangTong;
	public LabObjectChem labobjNaCl;

	private bool isAdding = false;
	
	/// <summary>
	/// Reset by the add button but not read in this class.
	/// </summary>
	private float fAdded;

	private GameObject BoLiBangJB;

	public Text buttonText;

	private int index_NaCl;

	private float RJ_NaCl;

	/// <summary>
	/// Starts at 0, so the first stir can end on the first frame its stop condition holds; every
	/// later stir lasts at least 2 seconds.
	/// </summary>
	private float time_JB;

	// Use this for initialization
	[MethodImpl(MethodImplOptions.NoInlining)]
private void Start () {
		Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);           
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25F, 0f);   
		
		Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);

		Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

		Lab3D.currentSceneName = "chu_058_S";
		Lab3D.currentSceneTitleName = "实验现象";
		Lab3D.currentSceneNotesName = "shiyan";
        Lab3D.titleNamePY = "XXYF_WG58JW";

		gmeYaoChi.SetActive(false);
		
		foreach (LabObject lab in Lab3D.labObjs)
		{
			if (lab.gmeObj == gmeShaoBei)
			{
				labObjShaoBei = lab as LabObjectChem;

				// Multiplying back by fenziliang in Update yields 20 again, so AddYP takes an
				// amount that fenziliang converts to mass.
				labObjShaoBei.chemContainer.AddYP("水", 20f / ChemCommon.yp_shui.fenziliang);

				labObjShaoBei.chemContainer.isDissolving = true;

				labObjShaoBei.chemContainer.rongJieSpeed = 0.008f;
			}
			
			if (lab.gmeObj == gmeLiangTong)
			{
				labObjLiangTong = lab as LabObjectChem;

				labObjLiangTong.chemContainer.AddYP("水", 15 / ChemCommon.yp_shui.fenziliang);
			}

			if (lab.gmeObj == gmeNaCl)
			{
				labobjNaCl = lab as LabObjectChem;

				labobjNaCl.chemContainer.AddYP("水", 1.5f);
			}
		}

		buttonText.text = Lab3D.languagesDic["丙苯"];

            BoLiBangJB = gmeShaoBei.transform.Find("JBBoLiBang").gameObject;

		Lab3D.mouseState = MouseState.UP;
    }
	
	// Update is called once per frame
	[MethodImpl(MethodImplOptions.NoInlining)]
private void Update () 
	{
		if (labObjShaoBei.labRongQi.solidV > 0f)
		{
			if (labObjShaoBei.labRongQi.isJiaoBan)
			{
				if (!BoLiBangJB.activeSelf)
				{
					// Only when the rod is on layer 8 and the mouse is down does it drop to layer
					// 0 and set ShowLine.IsResUse.
					if (gmeBoLiBang.layer == 8)
					{
						if (Lab3D.mouseState == MouseState.DOWN)
						{
							gmeBoLiBang.layer = 0;

							ShowLine.IsResUse = true;
						}
					}

					BoLiBangJB.SetActive(true);

					// The free rod is parked far above the scene and hidden while the stirring rod
					// is shown.
					gmeBoLiBang.transform.position = new Vector3(0f, 50f, 0);

					gmeBoLiBang.GetComponentInChildren<MeshRenderer>().enabled = false;

					index_NaCl = labObjShaoBei.chemContainer.GetYPIndex("五水硫酸铜");
					// Water mass times d_rongjiedu times 0.01; for example, 20 and 36 give a limit
					// of 7.2.
					RJ_NaCl = labObjShaoBei.chemContainer.yp_mol[ChemCommon.ypname_to_index_in_ChemContainer(labObjShaoBei.chemContainer, "水")] * ChemCommon.yp_shui.fenziliang * labObjShaoBei.chemContainer.yp[index_NaCl].d_rongjiedu *0.01f;
				}
			}
		}

		if (BoLiBangJB.activeSelf)
		{
			// Keeps the flag set for every frame the stirring rod is visible.
			labObjShaoBei.labRongQi.isJiaoBan = true;

			time_JB -= Time.deltaTime;
		}

		if (BoLiBangJB.activeSelf)
		{
			if (time_JB <= 0)
			{
				// Stops when the dissolved mass is within 0.05 of the limit, or when no solid
				// remains.
				if ((RJ_NaCl - labObjShaoBei.chemContainer.yp_zhiliang[index_NaCl] < 0.05f) || (labObjShaoBei.labRongQi.solidV <= 0f))
				{
					labObjShaoBei.labRongQi.isJiaoBan = false;

					time_JB = 2f;

					BoLiBangJB.SetActive(false);

					gmeBoLiBang.transform.position = gmeShaoBei.transform.position + new Vector3(0.05f, 0.1f, 0f);

					gmeBoLiBang.GetComponentInChildren<MeshRenderer>().enabled = true;

					gmeBoLiBang.transform.eulerAngles = Vector3.zero;
				}
			}
		}
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
public void OnButtonAdd5gNaClDown()
	{
		gmeYaoChi.SetActive(true);
		
		isAdding = true;
		
		fAdded = 0f;

		Lab3D.isMouseCtrlButton = true;
   }

    [MethodImpl(MethodImplOptions.NoInlining)]
public void CSXY()
	{
		              // Lab3D.Init1 runs before the same scene is loaded again.
		              Lab3D.Init1();
		
		SceneManager.LoadScene("chu_058_S");
	}
}
