/*
 * Sets up a chemistry lab scene: on start it places the camera, sets the scene's titles and fills
 * ten lab objects with their starting reagents. Start matches each object in Lab3D.labObjs to a
 * scene reference by identity and fills it. After that, LateUpdate checks the two PGZ tubes every
 * frame and recolors their meshes while reagent "25249" is absent from them. CXSY reloads the same
 * scene, so Start runs again and every container is refilled from scratch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class garvetec_chu_063_S : MonoBehaviour
{
    /// <summary>
    /// Scene objects set in the Inspector; Start compares them by reference against each
    /// LabObject's gmeObj to find the matching lab wrapper.
    /// </summary>
    public GameObject gmeShiJiPing_SR;
    public GameObject gmeShiJiPing_FT;
    public GameObject gmeShiGuanBC_1;
    public GameObject gmeShiGuanPGZ_1;
    public GameObject gmeShiGuanSHS_1;
    public GameObject gmeShiGuanQYHN_1;
    public GameObject gmeShiGuanBC_2;
    public GameObject gmeShiGuanPGZ_2;
    public GameObject gmeShiGuanSHS_2;
    public GameObject gmeShiGuanQYHN_2;

    /// <summary>
    /// Stays null until Start finds the LabObject whose gmeObj is the matching GameObject above;
    /// LateUpdate relies on both PGZ fields being set.
    /// </summary>
    private LabObjectChem labShiJiPing_SR;
    private LabObjectChem labShiJiPing_FT;
    private LabObjectChem labShiGuanBC_1;
    private LabObjectChem labShiGuanPGZ_1;
    private LabObjectChem labShiGuanSHS_1;
    private LabObjectChem labShiGuanQYHN_1;
    private LabObjectChem labShiGuanBC_2;
    private LabObjectChem labShiGuanPGZ_2;
    private LabObjectChem labShiGuanSHS_2;
    private LabObjectChem labShiGuanQYHN_2;

    public Text buttonText;

    /// <summary>
    /// Recolored by LateUpdate for as long as the matching PGZ tube's container lacks reagent
    /// "25249".
    /// </summary>
    public MeshRenderer pgz_1;
    public MeshRenderer pgz_2;
    // Start is called before the first frame update
    void Start()
    {
        // The camera values are stored on labScene before initCamrea receives the main camera. The
        // background works out to about 0.314 per color channel (80/255) with alpha 1.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255, 80f / 255, 80f / 255, 255f / 255);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "Chem_Hu_63";
        Lab3D.currentSceneTitleName = "化学实验室63";
        Lab3D.currentSceneNotesName = "熔点的测定";
        Lab3D.titleNamePY = "liu-kuang-dai-di-zhi-gong-yi-liu-cheng-fang-zheng-tu";

        // The else-if chain lets an object match at most one reference. The "reagent" name check
        // below is a separate if, so it runs for every object, matched or not. A matched object
        // must be a LabObjectChem, because the as-cast result is dereferenced right away.
        foreach(LabObject o in Lab3D.labObjs)
        {
            if(o.gmeObj == gmeShiJiPing_SR)
            {
                labShiJiPing_SR = o as LabObjectChem;
                // The two bottles get the same amounts of different first reagents, 4 g plus 40
                // ml. Their menus are disabled, so the player cannot open them.
                labShiJiPing_SR.chemContainer.AddYP_By_g("25249", 4);
                labShiJiPing_SR.chemContainer.AddYP_By_ml("24502", 40);
                labShiJiPing_SR.isMenuEnable = false;
            }else if(o.gmeObj == gmeShiJiPing_FT)
            {
                labShiJiPing_FT = o as LabObjectChem;
                labShiJiPing_FT.chemContainer.AddYP_By_g("25184", 4);
                labShiJiPing_FT.chemContainer.AddYP_By_ml("24502", 40);
                labShiJiPing_FT.isMenuEnable = false;
            }
            else if(o.gmeObj == gmeShiGuanBC_1)
            {
                labShiGuanBC_1 = o as LabObjectChem;
                // Each _1 tube and its _2 twin get identical contents and set isHydrogenion, so
                // the two rows start the same.
                labShiGuanBC_1.chemContainer.AddYP("24711", 0.05f);
                labShiGuanBC_1.chemContainer.AddYP_By_ml("24502", 10);
                labShiGuanBC_1.chemContainer.isHydrogenion = true;
            }
            else if(o.gmeObj == gmeShiGuanPGZ_1)
            {
                labShiGuanPGZ_1 = o as LabObjectChem;
                labShiGuanPGZ_1.chemContainer.AddYP_By_g("26851", 10);
                // Besides the 10 g base, the PGZ tubes get three very small amounts, down to
                // 1.081e-9, through AddYP, which takes a bare amount rather than grams or ml.
                labShiGuanPGZ_1.chemContainer.AddYP("24671", 0.00121f);
                labShiGuanPGZ_1.chemContainer.AddYP("23616", 1.65e-5f);
                labShiGuanPGZ_1.chemContainer.AddYP("24668", 1.081e-9f);
                labShiGuanPGZ_1.chemContainer.isHydrogenion = true;
            }
            else if(o.gmeObj == gmeShiGuanQYHN_1)
            {
                labShiGuanQYHN_1 = o as LabObjectChem;
                labShiGuanQYHN_1.chemContainer.AddYP("32970", 0.2f);
                labShiGuanQYHN_1.chemContainer.AddYP_By_ml("24502", 10);
                labShiGuanQYHN_1.chemContainer.isHydrogenion = true;
            }
            else if(o.gmeObj == gmeShiGuanSHS_1)
            {
                labShiGuanSHS_1 = o as LabObjectChem;
                labShiGuanSHS_1.chemContainer.AddYP("24940", 0.1f);
                labShiGuanSHS_1.chemContainer.AddYP_By_ml("24502", 10);
                labShiGuanSHS_1.chemContainer.isHydrogenion = true;
            }else if(o.gmeObj == gmeShiGuanBC_2)
            {
                labShiGuanBC_2 = o as LabObjectChem;
                labShiGuanBC_2.chemContainer.AddYP("24711", 0.05f);
                labShiGuanBC_2.chemContainer.AddYP_By_ml("24502", 10);
                labShiGuanBC_2.chemContainer.isHydrogenion = true;
            }
            else if(o.gmeObj == gmeShiGuanPGZ_2)
            {
                labShiGuanPGZ_2 = o as LabObjectChem;
                labShiGuanPGZ_2.chemContainer.AddYP_By_g("26851", 10);
                labShiGuanPGZ_2.chemContainer.AddYP("24671", 0.00121f);
                labShiGuanPGZ_2.chemContainer.AddYP("23616", 1.65e-5f);
                labShiGuanPGZ_2.chemContainer.AddYP("24668", 1.081e-9f);
                labShiGuanPGZ_2.chemContainer.isHydrogenion = true;
            }
            else if(o.gmeObj == gmeShiGuanQYHN_2)
            {
                labShiGuanQYHN_2 = o as LabObjectChem;
                labShiGuanQYHN_2.chemContainer.AddYP("32970", 0.2f);
                labShiGuanQYHN_2.chemContainer.AddYP_By_ml("24502", 10);
                labShiGuanQYHN_2.chemContainer.isHydrogenion = true;
            }
            else if(o.gmeObj == gmeShiGuanSHS_2)
            {
                labShiGuanSHS_2 = o as LabObjectChem;
                labShiGuanSHS_2.chemContainer.AddYP("24940", 0.1f);
                labShiGuanSHS_2.chemContainer.AddYP_By_ml("24502", 10);
                labShiGuanSHS_2.chemContainer.isHydrogenion = true;
            }
            if (o.gmeObj.name.StartsWith("reagent"))
            {
                o.isMenuEnable = false;
            }
        }
        // The button label comes from the language table under key "780", so it follows the
        // current language.
        buttonText.text = Lab3D.languagesDic["780"];
        Lab3D.mouseState = MouseState.UP;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void LateUpdate() 
    {
            // GetYPIndex returns -1 when the reagent is not in the container. The color is
            // reapplied every frame until "25249" is present; after that this code stops setting
            // it, and the last color stays. Reading .material gives each renderer its own
            // material, so the two tubes are colored separately.
            if (labShiGuanPGZ_1.chemContainer.GetYPIndex("25249") == -1)
            {
                pgz_1.material.color= new Color(0.859f, 0.576f, 0.08f, 0.44f);
            }
            if (labShiGuanPGZ_2.chemContainer.GetYPIndex("25249") == -1)
            {
                pgz_2.material.color= new Color(0.859f, 0.576f, 0.08f, 0.44f);
            }
    }

    public void CXSY()
    {
        // Init1 runs before the load. Loading "Chem_Hu_63", the name Start stores in
        // currentSceneName, restarts this scene and runs Start again.
        Lab3D.Init1();
        SceneManager.LoadScene("Chem_Hu_63");
    }
}
