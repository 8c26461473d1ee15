/*
 * Sets up one lab scene. Awake loads language strings for the scene key, and Start configures the
 * first camera and records the scene names. Start also gives the matching lab container 1.5 of a
 * substance, disables its menu, and labels the button from Lab3D.languagesDic. CXSY calls
 * Lab3D.Init1 and then loads the scene under the same key that Awake and currentSceneName use.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_002_S : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		Lab3D.LoadLanguages(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67568));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);
		Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
		Lab3D.labScene.initCamrea(GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(272)).GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67568);
		Lab3D.currentSceneTitleName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(80628);
		Lab3D.currentSceneNotesName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(80642);
		Lab3D.titleNamePY = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(80728);
		// Every lab object whose GameObject is gmeYanBo gets the substance added, so a second
		// match would add another 1.5 and replace the first as labYanBo.
		foreach (LabObject labObject in Lab3D.labObjs)
		{
			if (labObject.gmeObj != this.gmeYanBo)
			{
				continue;
			}
			this.labYanBo = (labObject as LabObjectChem);
			this.labYanBo.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(80742), 1.5f);
			this.labYanBo.isMenuEnable = false;
		}
		// Unity calls Awake before Start, so this lookup runs after the LoadLanguages call.
		this.buttonText.text = Lab3D.languagesDic[vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(80612)];
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CXSY()
	{
		Lab3D.Init1();
		SceneManager.LoadScene(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67568));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public garvetec_chu_002_S()
	{
	}

	public GameObject gmeYanBo;

	public GameObject gmeYanBoBang;

	public LabObjectChem labYanBo;

	public Text buttonText;
}
