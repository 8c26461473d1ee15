/*
 * Sets up a second lab scene the same way, with six containers. Start matches Lab3D.labObjs
 * against the six assigned GameObjects and fills their chemContainers, using plain amounts,
 * millilitres or grams. It also disables each container's menu. Every frame, Update checks whether
 * one substance is absent from the gmePGZ container, and if so recolors the pgz renderer. CXSY
 * reloads the scene named in Start.
 */
using IEM.Util;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_074_S : MonoBehaviour
{
	public GameObject gmeBC;
	public GameObject gmePGZ;
	public GameObject gmeSHS;
	public GameObject gmeFeiZao;
	public GameObject gmeMilk;
	public GameObject gmeEgg;

	LabObjectChem labBC;
	LabObjectChem labPGZ;
	LabObjectChem labSHS;
	LabObjectChem labFeiZao;
	LabObjectChem labMilk;
	LabObjectChem labEgg;

	/// <summary>
	/// Update recolors this renderer's material; it must be assigned, since Update reads it every
	/// frame.
	/// </summary>
	public MeshRenderer pgz;
	public MeshRenderer gmeMileLiquidMesh;

	public UnityEngine.UI.Text buttonText;
	// Use this for initialization
	void Start()
	{
		Lab3D.labScene.initCameraPosition1  = new Vector3(0, 0.31f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
		Lab3D.labScene.initfieldOfView1 = 60;

		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);

		Lab3D.labScene.initCamrea(GameObject.Find(ShiMiStr.GetStr(272)).GetComponent<Camera>(), 1);

		Lab3D.currentSceneName = ShiMiStr.GetStr(34064);
		Lab3D.currentSceneTitleName = ShiMiStr.GetStr(92960);
		Lab3D.currentSceneNotesName = ShiMiStr.GetStr(92988);

		Lab3D.titleNamePY = ShiMiStr.GetStr(93074);

		foreach (var item in Lab3D.labObjs)
		{
			if (item.gmeObj == gmeBC)
			{
				labBC = item as LabObjectChem;
				labBC.chemContainer.AddYP(ShiMiStr.GetStr(90748), 0.15f);
				// AddYP takes a plain amount, while AddYP_By_ml and AddYP_By_g take the quantity
				// in millilitres or grams.
				labBC.chemContainer.AddYP_By_ml(ShiMiStr.GetStr(32780), 50f);
				labBC.isMenuEnable = false;
			}

			if (item.gmeObj == gmePGZ)
			{
				labPGZ = item as LabObjectChem;
				labPGZ.chemContainer.AddYP_By_g(ShiMiStr.GetStr(90774), 50f);
				labPGZ.chemContainer.AddYP(ShiMiStr.GetStr(90790), 0.00521f);
				// These same two entries are also added to gmeFeiZao below, with the other amounts
				// 1e-11f and 8e-08f.
				labPGZ.chemContainer.AddYP(ShiMiStr.GetStr(66550), 5.65e-05f);
				labPGZ.chemContainer.AddYP(ShiMiStr.GetStr(66566), 5.081e-09f);
				labPGZ.isMenuEnable = false;
			}

			if (item.gmeObj == gmeSHS)
			{
				labSHS = item as LabObjectChem;
				labSHS.chemContainer.AddYP(ShiMiStr.GetStr(93102), 0.4f);
				labSHS.chemContainer.AddYP_By_ml(ShiMiStr.GetStr(32780), 50f);
				labSHS.isMenuEnable = false;
            }

			if (item.gmeObj == gmeFeiZao)
			{
				labFeiZao = item as LabObjectChem;
				labFeiZao.chemContainer.AddYP(ShiMiStr.GetStr(86468), 0.03f);
				labFeiZao.chemContainer.AddYP_By_ml(ShiMiStr.GetStr(32780), 50f);
				labFeiZao.chemContainer.AddYP(ShiMiStr.GetStr(66550), 1e-11f);
				labFeiZao.chemContainer.AddYP(ShiMiStr.GetStr(66566), 8e-08f);
				labFeiZao.isMenuEnable = false;
			}

			if (item.gmeObj == gmeMilk)
			{
				labMilk = item as LabObjectChem;
				// gmeMilk and gmeEgg each receive only one substance and no added water entry.
				labMilk.chemContainer.AddYP(ShiMiStr.GetStr(93124), 0.5f);
				labMilk.isMenuEnable = false;
			}

			if (item.gmeObj == gmeEgg)
			{
				labEgg = item as LabObjectChem;
				labEgg.chemContainer.AddYP_By_g(ShiMiStr.GetStr(93140), 40f);
				labEgg.isMenuEnable = false;
			}
		}

		buttonText.text = Lab3D.languagesDic[ShiMiStr.GetStr(80612)];
	}

	// Update is called once per frame
	void Update()
	{
		// A result of -1 is treated as the substance not being present in the gmePGZ container.
		if (labPGZ.chemContainer.GetYPIndex(ShiMiStr.GetStr(73472)) == -1)
		{
			// Renderer.material gives this renderer its own material copy. The color is reassigned
			// every frame while the condition holds.
			pgz.material.color = new Color(0.859f,0.576f,0.08f,0.44f);
		}
	}

	public void CXSY()
	{
		// The loaded scene name matches currentSceneName set in Start.
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		SceneManager.LoadScene(ShiMiStr.GetStr(34064));
	}

}
