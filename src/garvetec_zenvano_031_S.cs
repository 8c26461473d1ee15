/*
 * Prepares a second lab scene that has no per-frame behaviour. Start applies the same camera
 * position, look-at point, field of view and grey background through Lab3D.labScene, then sets the
 * scene, title and notes names. It then walks Lab3D.labObjs, matches each object against seven
 * assigned GameObjects and puts two reagents into each matching chemContainer, except one that
 * gets a single reagent. Update does nothing, and CXSY restarts the experiment by reloading the
 * scene whose name Start stored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class garvetec_zenvano_031_S : MonoBehaviour
{

    public GameObject gmeHCl;////盐酸的GameObject对象
    public GameObject gmeNaCl;////NaCl溶液的GameObject对象
    public GameObject gmeNa2CO3;////Na2CO3溶液的GameObject对象
    public GameObject gmeH2O;////含酚酞的H2O的GameObject对象
    public GameObject gmeH2O_zl;////酚酞溶液的GameObject对象
    public GameObject gmeShiJiPing_1;////装NaCl溶液的试剂瓶
    public GameObject gmeShiJiPing_2;////装Na2CO3的试剂瓶

    LabObjectChem labHCl;
    LabObjectChem labNaCl;
    LabObjectChem labNa2CO3;
    LabObjectChem labH2O;
    LabObjectChem labH2O_zl;
    LabObjectChem labShiJiPing_1;
    LabObjectChem labShiJiPing_2;
    // Use this for initialization
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;

        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1);

        Lab3D.labScene.initCamrea(GameObject.Find("WHG_new").GetComponent<Camera>(), 1);

        // CXSY reloads this name, so it must match the scene's actual name.
        Lab3D.currentSceneName = "garvetec_zenvano_031";
        Lab3D.currentSceneTitleName = "化学高三强酸与强碱反应导电差";
        Lab3D.currentSceneNotesName = "Hxxywdgl_sl";
        Lab3D.titleNamePY = "Gaoshiyanc_Hxxywdgl_sl";

        // The if/else chain stops at the first match, so if two fields point to the same
        // GameObject, only the earlier branch fills that container.
        foreach (LabObject lab in Lab3D.labObjs)
        {
            if (lab.gmeObj == gmeHCl)
            {
                labHCl = lab as LabObjectChem;
                labHCl.chemContainer.AddYP("氢离子（高氯酸）", 0.05f);
                // Each of the five smaller containers gets 0.2 of this second entry, while the two
                // reagent bottles further down get 2.
                labHCl.chemContainer.AddYP("二氧化碳", 0.2f);
            }
            else if (lab.gmeObj == gmeNaCl)
            {
                labNaCl = lab as LabObjectChem;
                labNaCl.chemContainer.AddYP("冰", 0.05f);
                labNaCl.chemContainer.AddYP("二氧化碳", 0.2f);
            }
            else if (lab.gmeObj == gmeNa2CO3)
            {
                labNa2CO3 = lab as LabObjectChem;
                labNa2CO3.chemContainer.AddYP("硫酸钠", 0.01f);
                labNa2CO3.chemContainer.AddYP("二氧化碳", 0.2f);
            }
            else if (lab.gmeObj == gmeH2O)
            {
                labH2O = lab as LabObjectChem;
                labH2O.chemContainer.AddYP("冰", 0.02f);
                labH2O.chemContainer.AddYP("二氧化碳", 0.2f);
            }
            else if (lab.gmeObj == gmeH2O_zl)
            {
                labH2O_zl = lab as LabObjectChem;
                // This container receives only the second entry, with no first reagent.
                labH2O_zl.chemContainer.AddYP("二氧化碳", 0.2f);
            }
            else if (lab.gmeObj == gmeShiJiPing_1)
            {
                labShiJiPing_1 = lab as LabObjectChem;
                labShiJiPing_1.chemContainer.AddYP("碳酸钠", 0.1f);
                labShiJiPing_1.chemContainer.AddYP("二氧化碳", 2f);
            }
            else if (lab.gmeObj == gmeShiJiPing_2)
            {
                labShiJiPing_2 = lab as LabObjectChem;
                labShiJiPing_2.chemContainer.AddYP("硫酸", 0.15f);
                labShiJiPing_2.chemContainer.AddYP("二氧化碳", 2f);
            }
        }

        // The mouse state is reset after setup so that no press carries over from before the scene
        // loaded.
        Lab3D.mouseState = MouseState.UP;
    }
    // Update is called once per frame
    void Update()
    {
    }

    #region 按钮事件
    ///<summary>
    ///<para>方法-重新实验</para>
    ///</summary>
    public void CXSY()
    {
        // Same restart order as the other scene: clear links, reinitialise Lab3D, then reload.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
    #endregion
}
