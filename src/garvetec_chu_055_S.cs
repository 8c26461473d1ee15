/*
 * Sets up one lab scene's camera and scene names, then finds the lab objects whose GameObjects
 * match the assigned fields, caches them and seeds their chemical containers and menu states. Each
 * frame, Update decides whether the `_ShiGuan_S055` component on gmeShiGuan should show layering,
 * using the container state of labShiGuan and labShiGuanInside. Start must run first, because
 * Update dereferences those two fields and only Start assigns them. CSXY clears links,
 * re-initialises Lab3D and reloads a scene by name.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using vJiGl01UUJfXfNWas3;

public class garvetec_chu_055_S : MonoBehaviour
{
	public GameObject gmeShiGuanZhiJia;
	public GameObject gmeShiJiPing;
	public GameObject gmeShiGuan;
	public GameObject gmeShiGuanInside;
	public GameObject gmeShiGuanTiDai;
	public GameObject gmeXiKouPing;
	/// <summary>
	/// These are filled only in Start from Lab3D.labObjs; they stay null if no object matches, or
	/// if the match is not a LabObjectChem.
	/// </summary>
	private LabObjectChem labShiJiPing;
	private LabObjectChem labShiGuan;
	private LabObjectChem labShiGuanInside;
	private LabObjectChem labShiGuanTiDai;
	private LabObjectChem labXiKouPing;
	private LabObject labShiGuanZhiJia;
	/// <summary>
	/// This is reset to zero every frame and counts the entries in labShiGuan's container whose
	/// wutai equals one fixed string.
	/// </summary>
	private float fLiquidYPAmount;
	private float fLiquidYPHave;
	public Text buttonText;

	public garvetec_chu_055_S()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
		Lab3D.labScene.initCamrea(GameObject.Find(DyyVDbaRvM1YfIq9il.KX0HrYNeb(272)).GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(31822);
		Lab3D.currentSceneTitleName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(105024);
		Lab3D.currentSceneNotesName = DyyVDbaRvM1YfIq9il.KX0HrYNeb(105044);
		Lab3D.titleNamePY = DyyVDbaRvM1YfIq9il.KX0HrYNeb(105130);

		// Each object is tested against all six fields, so one object could be cached under more
		// than one of them.
		foreach (LabObject current in Lab3D.labObjs)
		{
			if (current.gmeObj == gmeShiGuanZhiJia)
			{
				labShiGuanZhiJia = current;
			}
			if (current.gmeObj == gmeShiJiPing)
			{
				current.isMenuEnable = false;
				labShiJiPing = current as LabObjectChem;
				labShiJiPing.chemContainer.AddYP(DyyVDbaRvM1YfIq9il.KX0HrYNeb(32780), 2f);
				labShiJiPing.chemContainer.AddYP(DyyVDbaRvM1YfIq9il.KX0HrYNeb(87838), 0.8f);
			}
			if (current.gmeObj == gmeShiGuan)
			{
				labShiGuan = current as LabObjectChem;
				labShiGuan.chemContainer.AddYP(DyyVDbaRvM1YfIq9il.KX0HrYNeb(32780), 0.4f);
				labShiGuan.chemContainer.AddYP(DyyVDbaRvM1YfIq9il.KX0HrYNeb(90936), 1e-05f);
				// Entries 5 to 7 of this object's menu state are set to -1.
				labShiGuan.labMenu.iMenuState[5] = -1;
				labShiGuan.labMenu.iMenuState[6] = -1;
				labShiGuan.labMenu.iMenuState[7] = -1;
			}
			if (current.gmeObj == gmeShiGuanInside)
			{
				labShiGuanInside = current as LabObjectChem;
			}
			if (current.gmeObj == gmeShiGuanTiDai)
			{
				labShiGuanTiDai = current as LabObjectChem;
				labShiGuanTiDai.chemContainer.AddYP(DyyVDbaRvM1YfIq9il.KX0HrYNeb(32780), 0.4f);
				labShiGuanTiDai.chemContainer.AddYP(DyyVDbaRvM1YfIq9il.KX0HrYNeb(90936), 1e-05f);
			}
			if (current.gmeObj == gmeXiKouPing)
			{
				labXiKouPing = current as LabObjectChem;
				labXiKouPing.chemContainer.AddYP(DyyVDbaRvM1YfIq9il.KX0HrYNeb(90936), 1f);
				// This sets the entries from index 2 up to iCount - 1 to 0; if iCount is 2 or
				// less, nothing changes.
				for (int i = 2; i < current.labMenu.iCount; i++)
				{
					current.labMenu.iMenuState[i] = 0;
				}
			}
		}

		buttonText.text = Lab3D.languagesDic[DyyVDbaRvM1YfIq9il.KX0HrYNeb(80612)];
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		fLiquidYPAmount = 0f;
		fLiquidYPHave = 0f;
		// While isZhenDang is set, layering is turned off and the tilt and volume checks are
		// skipped.
		if (labShiGuan.labRongQi.isZhenDang)
		{
			gmeShiGuan.GetComponent<_ShiGuan_S055>().isNeedLayer = false;
			return;
		}
		// eulerAngles.z lies in the range 0 to 360, so any tilt away from zero enters here.
		if (gmeShiGuan.transform.eulerAngles.z > 0f)
		{
			for (int i = 0; i < labShiGuan.chemContainer.yp.Count; i++)
			{
				if (labShiGuan.chemContainer.yp[i].wutai == DyyVDbaRvM1YfIq9il.KX0HrYNeb(27030))
				{
					fLiquidYPAmount++;
				}
			}
			// Two matching entries give a count of 2, which turns layering on. With one or none,
			// the flag keeps its previous value.
			if (fLiquidYPAmount > 1f)
			{
				gmeShiGuan.GetComponent<_ShiGuan_S055>().isNeedLayer = true;
			}
			return;
		}
		// When the tube is upright, a liquid volume inside above 0.001 is enough to turn layering
		// on.
		if (labShiGuanInside.chemContainer.all_yeti_tiji > 0.001f)
		{
			gmeShiGuan.GetComponent<_ShiGuan_S055>().isNeedLayer = true;
		}
		else
		{
			gmeShiGuan.GetComponent<_ShiGuan_S055>().isNeedLayer = false;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CSXY()
	{
		// Links are removed and Lab3D is reset before the scene reloads, so no state is carried
		// into the new load.
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		UnityEngine.SceneManagement.SceneManager.LoadScene(DyyVDbaRvM1YfIq9il.KX0HrYNeb(31822));
	}
}
