/*
 * Sets up a smaller lab scene with two chemical objects. Start configures the camera and Lab3D's
 * scene names, fills the container of each matched LabObjectChem, and for the tube clears
 * isAutoFanYing and appends one entry from ChemCommon.all_fcs. Update turns both label children
 * according to isQingDao and pins the tube's maxHeightQD. CXSY resets Lab3D and reloads this
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// This is the same pattern as garvetec_chu_078_S, with one tube and one reagent bottle.
/// </summary>
public class garvetec_chu_079_S : MonoBehaviour
{
	public GameObject gmeShiGuanNa2CO3;

	public GameObject gmeShiJiPing;

	/// <summary>
	/// This is matched against gmeShiGuanNa2CO3 and stays null until Start finds that object;
	/// Update needs it set.
	/// </summary>
	private LabObjectChem LabShiGuan;

	private LabObjectChem LabShiJiPing;

	public Text buttonText;

	private void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.29f, -0.55f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
		Lab3D.labScene.initCamrea(GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(272)).GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72766);
		Lab3D.currentSceneTitleName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(93980);
		Lab3D.currentSceneNotesName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(94010);
		Lab3D.titleNamePY = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(94096);
		foreach (LabObject current in Lab3D.labObjs)
		{
			if (current.gmeObj == gmeShiGuanNa2CO3)
			{
				LabShiGuan = current as LabObjectChem;
				LabShiGuan.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32780), 0.3f);
				LabShiGuan.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(83128), 0.3f);
				// isAutoFanYing is cleared, and one entry is appended to fcs; NameToIndexALLFCS
				// turns a name into the index used to pick that entry from ChemCommon.all_fcs.
				LabShiGuan.chemContainer.isAutoFanYing = false;
				LabShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(94128))]);
			}
			if (current.gmeObj == gmeShiJiPing)
			{
				LabShiJiPing = current as LabObjectChem;
				LabShiJiPing.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32780), 2f);
				LabShiJiPing.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58600), 0.3f);
			}
		}
		buttonText.text = Lab3D.languagesDic[vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(80612)];
	}

	private void Update()
	{
		BiaoQian_Rotate(LabShiJiPing, gmeShiJiPing);
		BiaoQian_Rotate(LabShiGuan, gmeShiGuanNa2CO3);
		// The value is reapplied every frame and equals the tube height used in
		// garvetec_chu_078_S.
		LabShiGuan.labRongQi.maxHeightQD = 0.1633338f;
	}

	public void CXSY()
	{
		Lab3D.Init1();
		// This is the same index as currentSceneName above, so the call reloads the current scene.
		SceneManager.LoadScene(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72766));
	}

	private void BiaoQian_Rotate(LabObjectChem Labobj, GameObject gmeobject)
	{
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
