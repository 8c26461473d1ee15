/*
 * Sets up one lab scene. Start places the camera, writes the scene's names into Lab3D's static
 * fields, then walks Lab3D.labObjs to find the LabObjectChem behind each GameObject assigned in
 * the Inspector, filling its container and adjusting its menu. Update then turns each label child
 * to match its container's isQingDao flag and reapplies fixed maxHeightQD values. CXSY resets
 * Lab3D and reloads this scene. Start must run before Update, because Update dereferences the
 * fields that Start fills.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_078_S : MonoBehaviour
{
	public GameObject gmeShiGuanNa2CO3;

	public GameObject gmeShiGuanNaHCO3;

	public GameObject gmeShiGuanCaOH2;

	public GameObject gmeShiGuanCaOH2_2;

	public GameObject gmeShiJiPing;

	public GameObject gmeLianTong;

	/// <summary>
	/// These are filled in Start by matching Lab3D.labObjs entries against the public GameObjects
	/// above; one that matches nothing stays null and makes Update throw.
	/// </summary>
	private LabObjectChem LabShiGuanNa2CO3;

	private LabObjectChem LabShiGuanNaHCO3;

	private LabObjectChem LabShiGuanCaOH2;

	private LabObjectChem LabShiGuanCaOH2_2;

	private LabObjectChem LabShiJiPing;

	private LabObjectChem LabLiangTong;

	public Text buttonText;

	private void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
		Lab3D.labScene.initCamrea(GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(272)).GetComponent<Camera>(), 1);
		// The index given here for currentSceneName is the same one CXSY passes to
		// SceneManager.LoadScene.
		Lab3D.currentSceneName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72622);
		Lab3D.currentSceneTitleName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(93808);
		Lab3D.currentSceneNotesName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(93840);
		Lab3D.titleNamePY = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(93926);
		// Each lab object is compared by reference with every Inspector GameObject; the as cast
		// yields null for an object that is not a LabObjectChem, and the next line would then
		// throw.
		foreach (LabObject current in Lab3D.labObjs)
		{
			if (current.gmeObj == gmeShiGuanNa2CO3)
			{
				LabShiGuanNa2CO3 = current as LabObjectChem;
				LabShiGuanNa2CO3.chemContainer.AddYP_By_g(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(82228), 3f);
				// Menu slots 5 to 7 are set to -1 on the four tube objects only, not on the
				// ShiJiPing or LianTong objects.
				LabShiGuanNa2CO3.labMenu.iMenuState[5] = -1;
				LabShiGuanNa2CO3.labMenu.iMenuState[6] = -1;
				LabShiGuanNa2CO3.labMenu.iMenuState[7] = -1;
				// fanYingSpeed 0.1 is set only on the Na2CO3 and NaHCO3 objects; the CaOH2 pair
				// keep their container's default.
				LabShiGuanNa2CO3.chemContainer.fanYingSpeed = 0.1f;
			}
			if (current.gmeObj == gmeShiGuanNaHCO3)
			{
				LabShiGuanNaHCO3 = current as LabObjectChem;
				LabShiGuanNaHCO3.chemContainer.AddYP_By_g(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(93956), 3f);
				LabShiGuanNaHCO3.labMenu.iMenuState[5] = -1;
				LabShiGuanNaHCO3.labMenu.iMenuState[6] = -1;
				LabShiGuanNaHCO3.labMenu.iMenuState[7] = -1;
				LabShiGuanNaHCO3.chemContainer.fanYingSpeed = 0.1f;
			}
			if (current.gmeObj == gmeShiGuanCaOH2)
			{
				LabShiGuanCaOH2 = current as LabObjectChem;
				// These use AddYP rather than AddYP_By_g, and both CaOH2 objects receive the same
				// two amounts, 0.5 and 0.2.
				LabShiGuanCaOH2.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32780), 0.5f);
				LabShiGuanCaOH2.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58600), 0.2f);
				LabShiGuanCaOH2.labMenu.iMenuState[5] = -1;
				LabShiGuanCaOH2.labMenu.iMenuState[6] = -1;
				LabShiGuanCaOH2.labMenu.iMenuState[7] = -1;
			}
			if (current.gmeObj == gmeShiGuanCaOH2_2)
			{
				LabShiGuanCaOH2_2 = current as LabObjectChem;
				LabShiGuanCaOH2_2.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32780), 0.5f);
				LabShiGuanCaOH2_2.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58600), 0.2f);
				LabShiGuanCaOH2_2.labMenu.iMenuState[5] = -1;
				LabShiGuanCaOH2_2.labMenu.iMenuState[6] = -1;
				LabShiGuanCaOH2_2.labMenu.iMenuState[7] = -1;
			}
			if (current.gmeObj == gmeShiJiPing)
			{
				LabShiJiPing = current as LabObjectChem;
				LabShiJiPing.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32780), 2f);
				LabShiJiPing.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(81440), 0.4f);
				LabShiJiPing.labRongQi.speedXiShuQD = 1f;
			}
			if (current.gmeObj == gmeLianTong)
			{
				LabLiangTong = current as LabObjectChem;
				LabLiangTong.labRongQi.speedXiShuQD = 1f;
			}
		}
		buttonText.text = Lab3D.languagesDic[vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(80612)];
	}

	private void Update()
	{
		// Labels are turned on four objects each frame; LianTong and the second CaOH2 tube are not
		// passed here.
		BiaoQian_Rotate(LabShiJiPing, gmeShiJiPing);
		BiaoQian_Rotate(LabShiGuanCaOH2, gmeShiGuanCaOH2);
		BiaoQian_Rotate(LabShiGuanNa2CO3, gmeShiGuanNa2CO3);
		BiaoQian_Rotate(LabShiGuanNaHCO3, gmeShiGuanNaHCO3);
		// maxHeightQD is reassigned every frame, so a value written elsewhere lasts only until
		// this Update runs again; the four tubes share 0.1633338 and LianTong gets 0.1125071.
		LabLiangTong.labRongQi.maxHeightQD = 0.1125071f;
		LabShiGuanCaOH2.labRongQi.maxHeightQD = 0.1633338f;
		LabShiGuanNa2CO3.labRongQi.maxHeightQD = 0.1633338f;
		LabShiGuanNaHCO3.labRongQi.maxHeightQD = 0.1633338f;
		LabShiGuanCaOH2_2.labRongQi.maxHeightQD = 0.1633338f;
	}

	public void CXSY()
	{
		// Init1 is called before LoadScene, so whatever it does to the shared Lab3D state happens
		// before the reloaded scene's Start runs again.
		Lab3D.Init1();
		SceneManager.LoadScene(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72622));
	}

	private void BiaoQian_Rotate(LabObjectChem Labobj, GameObject gmeobject)
	{
		// The first child whose name starts with "BiaoQian" gets Y rotation 270 while isQingDao is
		// true and 0 otherwise; the child search repeats on every call, each frame.
		if (Labobj.labRongQi.isQingDao)
		{
			Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0f, 270f, 0f);
		}
		else
		{
			Lab3D.GetChildGameObjectStartsWith(gmeobject, "BiaoQian").transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
	}
}
