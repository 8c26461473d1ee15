using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

/// <summary>
/// Only sets camera, background and title keys; this scene reuses the title key of garvetec_chu_080.
/// </summary>
public class garvetec_chu_086 : MonoBehaviour
{
	// Use this for initialization
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Start()
	{
		// Camera sits a little higher and further back than in garvetec_chu_080_S, with the same
		// look-at point and field of view.
		Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
		Lab3D.labScene.initCamrea(GameObject.Find("main camera").GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = "garvetec_chu_086";
		Lab3D.currentSceneTitleName = "garvetec_chu_080";
		Lab3D.currentSceneNotesName = "PHH1-ks86";
		Lab3D.titleNamePY = "PHH1-04-04";


	}

	// Update is called once per frame
	[MethodImpl(MethodImplOptions.NoInlining)]
	void Update()
	{


	}

}
