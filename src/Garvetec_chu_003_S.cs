/*
 * Sets up a chemistry scene with two test tubes holding solids, a beaker of water and a dropper
 * bottle of water and indicator, then keeps their container limits, label and menus in step each
 * frame. Awake loads the scene's language table, and Start then sets the camera and titles. Start
 * walks Lab3D.labObjs once, binding the LabObjectChem fields by matching each entry's gmeObj to
 * the assigned GameObjects and filling the containers. Update reads the bound fields and the label
 * Start finds, so Start must have bound them first. CSXY reloads the same scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class garvetec_chu_003_S : MonoBehaviour
{
    //创建对象
    public GameObject gmeShiGuanA;
    public GameObject gmeShiGuanB;
    public GameObject gmeShaoBei;
    public GameObject gmeDiPing;
    public GameObject gmeShaoBeiDiGuan;

    public LabObjectChem labObjA;           //实验对象试管
    public LabObjectChem labObjB;           //实验对象试管
    public LabObjectChem labObjShaoBei;     //实验对象烧杯
    public LabObjectChem labObjDiPing;      //实验对象滴瓶
    private LabObjectChem labShaoBeiDiGuan;

    GameObject gmeBiaoQian;//标签
 
    private int i;
    public Text buttonText;


    
    public Material mShaobei;
    public Material mDiPing;

    #region

    /// <summary>
    /// The language table is loaded here so that Start can read languagesDic["csxy"] for the button
    /// text.
    /// </summary>
    void Awake()
    {
        #region

        Lab3D.LoadLanguages("garvetec_chu_003_S");

        #endregion
    }
    // Use this for initialization
    void Start()
    {
        #region

        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255, 80f / 255, 80f / 255, 255f / 255);
        // Index 1 selects the camera settings in the fields ending in 1 that are assigned just
        // above.
        Lab3D.labScene.initCamrea(GameObject.Find("CameraRig").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "garvetec_chu_003_S";
        Lab3D.currentSceneTitleName = "Choose\nsolvents";
         
       	Lab3D.currentSceneNotesName = "Appreciate the complexity of compound";
         
        Lab3D.titleNamePY = "Universal\nindicator";

        #endregion

        // Each entry is compared with all five GameObjects; an entry matching none of them is left
        // unchanged.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiGuanA)
            {
                // Leaves menu slot 2 enabled (1) and slots 0 and 1 disabled (-1); with slots 5 to
                // 7 disabled below, slots 3 and 4 keep their previous values.
                for (int i = 0; i < 3; i++)
                {
                    if (i == 2)
                        labObj.labMenu.iMenuState[i] = 1;
                    else
                        labObj.labMenu.iMenuState[i] = -1;
                }
                labObj.labMenu.iMenuState[5] = -1;
                labObj.labMenu.iMenuState[6] = -1;
                labObj.labMenu.iMenuState[7] = -1;
                // The as cast gives null if the matched entry is not a LabObjectChem.
                labObjA = labObj as LabObjectChem;
                labObjA.intDates[0] = 0;
                labObjA.chemContainer.AddYP("NaCl_S", 0.03f);
                labObjA.chemContainer.isDissolving = true;
                labObjA.labRongQi.maxHeightQD = 0.198f;
            }
            if (labObj.gmeObj == gmeShiGuanB)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (i == 2)
                        labObj.labMenu.iMenuState[i] = 1;
                    else
                        labObj.labMenu.iMenuState[i] = -1;
                }
                labObj.labMenu.iMenuState[5] = -1;
                labObj.labMenu.iMenuState[6] = -1;
                labObj.labMenu.iMenuState[7] = -1;
                labObjB = labObj as LabObjectChem;
                labObjB.intDates[0] = 0;
                labObjB.chemContainer.AddYP("CaCO3_S", 0.02f);
                labObjB.chemContainer.isDissolving = true;
                labObjB.labRongQi.maxHeightQD = 0.198f;
            }
            if (labObj.gmeObj == gmeShaoBei)
            {
                labObjShaoBei = labObj as LabObjectChem;
                labObjShaoBei.chemContainer.AddYP("H2O", 10f);
                labObjShaoBei.labRongQi.speedXiShuQD = 10f;
                labObjShaoBei.chemContainer.isDissolving = true;
                labObjShaoBei.labRongQi.maxHeightQD = 0.096f;
            }
            if (labObj.gmeObj == gmeDiPing)
            {
                labObjDiPing = labObj as LabObjectChem;
                // Automatic reaction is switched off before the water and the indicator entry are
                // added to the bottle.
                labObjDiPing.chemContainer.isAutoFanYing = false;
                labObjDiPing.chemContainer.AddYP("H2O", 2f);
                labObjDiPing.chemContainer.AddYP("i_HClpH14", 0.2f);
                labObjDiPing.labRongQi.speedXiShuQD = 10f;
            }
            if (labObj.gmeObj == gmeShaoBeiDiGuan)
            {
                labShaoBeiDiGuan = labObj as LabObjectChem;
                // All three of the first menu slots are disabled for this dropper.
                labShaoBeiDiGuan.labMenu.iMenuState[0] = -1;
                labShaoBeiDiGuan.labMenu.iMenuState[1] = -1;
                labShaoBeiDiGuan.labMenu.iMenuState[2] = -1;
            }
        }

        //创建标签
        gmeBiaoQian = Lab3D.GetChildGameObjectStartsWith(gmeDiPing, "BiaoQian");

        buttonText.text = Lab3D.languagesDic["csxy"];

    }
    void Update()
    {
        // These limits are written every frame, so the values set in Start (0.198 and 0.096) hold
        // only until the first Update.
        labObjA.labRongQi.maxHeightQD = 0.2187075f;
        labObjB.labRongQi.maxHeightQD = 0.2187075f;
        labObjShaoBei.labRongQi.maxHeightQD = 0.1156671f;
        // The label is turned 270 degrees about Y while isQingDao is true and set back to zero
        // otherwise.
        if (labObjDiPing.labRongQi.isQingDao)
        {
            gmeBiaoQian.transform.localEulerAngles = new Vector3(0, 270, 0);
        }
        else
        {
            gmeBiaoQian.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        // The exact comparison means slot 2 stays enabled until the tube's solid volume reaches
        // exactly 0; the check for 1 leaves any other state untouched.
        if (labObjA.labRongQi.solidV == 0f)
        {
            if (labObjA.labMenu.iMenuState[2] == 1)
            {
                labObjA.labMenu.iMenuState[2] = -1;
            }
        }
        if (labObjB.labRongQi.solidV == 0f)
        {
            if (labObjB.labMenu.iMenuState[2] == 1)
            {
                labObjB.labMenu.iMenuState[2] = -1;
            }
        }
    }
    /// <summary>
    /// Loading the scene again runs Awake and Start anew, so the containers are refilled;
    /// Lab3D.Init1 is called before the load.
    /// </summary>
    public void CSXY()
    {
        Lab3D.Init1();
        SceneManager.LoadScene("garvetec_chu_003_S");
    }
    #endregion
}
