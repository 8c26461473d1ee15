/*
 * Sets up one chemistry lab scene when it starts. Start places the camera and background through
 * Lab3D.labScene and records the scene's name, title and notes on Lab3D. It then walks
 * Lab3D.labObjs once, caching the LabObjectChem whose gmeObj matches each of the eight assigned
 * GameObjects and disabling its menu. The four gmeXiKouPing containers each get two substances.
 * CXSY clears Lab3D state and loads the scene by the name recorded in Start.
 */
using IEM.Util;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_073_S : MonoBehaviour
{
    //烧杯绑定情况
    public GameObject gmeXiKouPing_1;
	public GameObject gmeXiKouPing_2;
	public GameObject gmeXiKouPing_3;
	public GameObject gmeXiKouPing_4;

	/// <summary>
	/// Set only in Start, from the Lab3D.labObjs entry with the matching gmeObj; the as cast yields
	/// null if that entry is not a LabObjectChem.
	/// </summary>
	LabObjectChem labXiKouPing_1;
	LabObjectChem labXiKouPing_2;
	LabObjectChem labXiKouPing_3;
	LabObjectChem labXiKouPing_4;

	public GameObject gmePH_1;
	public GameObject gmePH_2;
	public GameObject gmePH_3;
	public GameObject gmePH_4;

	LabObjectChem labPH_1;
	LabObjectChem labPH_2;
	LabObjectChem labPH_3;
	LabObjectChem labPH_4;

	public UnityEngine.UI.Text buttonText;
    private float timeForJiShi;

    void Start()
    {
        // These camera values are stored before initCamrea is called below with 1 as its second
        // argument.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.03f, 0.26f, -0.53f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.03f, 0.2f, -0.01f);
        Lab3D.labScene.initfieldOfView1 = 60;

        // 0.3137255 is 80/255, so this is an opaque mid grey.
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        // GameObject.Find searches by name among active objects at runtime and returns null when
        // none matches.
        Lab3D.labScene.initCamrea(GameObject.Find(ShiMiStr.GetStr(272)).GetComponent<Camera>(), 1);

        // CXSY loads the scene by this same string.
        Lab3D.currentSceneName = ShiMiStr.GetStr(34090);
        Lab3D.currentSceneTitleName = ShiMiStr.GetStr(92810);
        Lab3D.currentSceneNotesName = ShiMiStr.GetStr(92842);

        Lab3D.titleNamePY = ShiMiStr.GetStr(92928);

        // The eight checks are separate ifs, not else-ifs, so every entry is compared against all
        // eight fields.
        foreach (var item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeXiKouPing_1)
            {
                labXiKouPing_1 = item as LabObjectChem;
                // All four bottles get the same first entry at 2.5f and a different second entry
                // at 0.2f, so they differ only in that second substance.
                labXiKouPing_1.chemContainer.AddYP(ShiMiStr.GetStr(32780), 2.5f);
                labXiKouPing_1.chemContainer.AddYP(ShiMiStr.GetStr(81440), 0.2f);
                labXiKouPing_1.isMenuEnable = false;
            }

            if (item.gmeObj == gmeXiKouPing_2)
            {
                labXiKouPing_2 = item as LabObjectChem;
                labXiKouPing_2.isMenuEnable = false;
                labXiKouPing_2.chemContainer.AddYP(ShiMiStr.GetStr(32780), 2.5f);
                labXiKouPing_2.chemContainer.AddYP(ShiMiStr.GetStr(90066), 0.2f);
            }

            if (item.gmeObj == gmeXiKouPing_3)
            {
                labXiKouPing_3 = item as LabObjectChem;
                labXiKouPing_3.isMenuEnable = false;
                labXiKouPing_3.chemContainer.AddYP(ShiMiStr.GetStr(32780), 2.5f);
                labXiKouPing_3.chemContainer.AddYP(ShiMiStr.GetStr(81016), 0.2f);
            }

            if (item.gmeObj == gmeXiKouPing_4)
            {
                labXiKouPing_4 = item as LabObjectChem;
                labXiKouPing_4.isMenuEnable = false;
                labXiKouPing_4.chemContainer.AddYP(ShiMiStr.GetStr(32780), 2.5f);
                labXiKouPing_4.chemContainer.AddYP(ShiMiStr.GetStr(90576), 0.2f);
            }

            // The gmePH objects only have their menus disabled and receive no substances.
            if (item.gmeObj == gmePH_1)
            {
                labPH_1 = item as LabObjectChem;
                labPH_1.isMenuEnable = false;
            }

            if (item.gmeObj == gmePH_2)
            {
                labPH_2 = item as LabObjectChem;
                labPH_2.isMenuEnable = false;
            }

            if (item.gmeObj == gmePH_3)
            {
                labPH_3 = item as LabObjectChem;
                labPH_3.isMenuEnable = false;
            }

            if (item.gmeObj == gmePH_4)
            {
                labPH_4 = item as LabObjectChem;
                labPH_4.isMenuEnable = false;
            }
        }

        // The button label is looked up by key in Lab3D.languagesDic rather than taken from the
        // scene.
        buttonText.text = Lab3D.languagesDic[ShiMiStr.GetStr(80612)];
    }

	// Update is called once per frame
	void Update()
    {
	}

    public void CXSY()
    {
        // RemoveAllLinkeds and Init1 run before LoadScene, so they act on Lab3D's static state
        // while the current scene is still loaded.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(ShiMiStr.GetStr(34090));
    }
}
