/*
 * Sets up a Unity lab scene with three lab objects, then updates one label and tops up MnO2 every
 * frame. Awake loads the scene's language table. Start configures the camera and scene names,
 * finds the objects matching gmeShiGuan, gmeXiKouPing and gmeLvZhiPian in Lab3D.labObjs, fills
 * their containers, and sets the button caption. Update uses the fields Start assigned, so the
 * gmeShiGuan and gmeXiKouPing objects must be in that list. AddMnO2 and CSXY are button handlers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_019_S : MonoBehaviour {
    public GameObject gmeShiGuan;
    public GameObject gmeXiKouPing;
    public GameObject gmeLvZhiPian;
    GameObject gmeBiaoQian;
    LabObjectChem labObjShiGuan;
    LabObjectChem labObjXiKouPing;
    LabObjectChem labLvZhiPian;
    public Text buttonText;

    // Awake is called when the script instance is being loaded.
    void Awake () {
        // Awake runs before Start, so the table is loaded before Start looks up "ButtonText_CS".
        Lab3D.LoadLanguages("garvetec_chu_019");
    }
    // Use this for initialization
    void Start () {
        {
        	// Lab3d 参数初始化
        	Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);
        	Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);
        	Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        	Lab3D.labScene.backGroundColor1 = new Color(80.0f/255f, 80.0f/255f, 80.0f/255f, 1f);
        
        	// Called only after the slot-1 camera settings above are assigned, with index 1
        	// matching those fields.
        	Lab3D.labScene.initCamrea(GameObject.Find("CManage").GetComponent<Camera>(), 1);

        	// 设置实验名称 
        	Lab3D.currentSceneName = "garvetec_chu_019";
        	Lab3D.currentSceneTitleName = "chmchu019";
        	Lab3D.currentSceneNotesName = "";
        	Lab3D.titleNamePY = "chmchu019";
        
        	foreach (LabObject labObj in Lab3D.labObjs)  {
                if (labObj.gmeObj == gmeShiGuan) {
                    labObjShiGuan = labObj as LabObjectChem;
                    for (int i = 0; i < labObj.labMenu.iCount; i++) {
                        // Menu entries 3 and 4 get state 2 and all others get -1; with an iCount
                        // of 6 the states are -1,-1,-1,2,2,-1.
                        if (i >= 3 && i <= 4)
                            labObj.labMenu.iMenuState[i] = 2;
                        else
                            labObj.labMenu.iMenuState[i] = -1;
                    }

                    labObjShiGuan.intDates[0] = 0;

                    labObjShiGuan.chemContainer.fanYingSpeed = 1f;

                    labObjShiGuan.chemContainer.isDissolving = false;
                }

                if (labObj.gmeObj == gmeXiKouPing) {
                    labObjXiKouPing = labObj as LabObjectChem;
                    // Amounts here are given in grams; the MnO2 for labLvZhiPian below uses AddYP
                    // instead.
                    labObjXiKouPing.chemContainer.AddYP_By_g("H2O", 129.744f);
                    labObjXiKouPing.chemContainer.AddYP_By_g("Na2O2", 6.828632f);

                    labObjXiKouPing.chemContainer.isDissolving = false;
                    // Skips the labLvZhiPian check, since an object matching gmeXiKouPing cannot
                    // match another field.
                    continue;
                }

                if (labObj.gmeObj == gmeLvZhiPian) {
                    labLvZhiPian = labObj as LabObjectChem;
                    labLvZhiPian.chemContainer.AddYP("MnO2", 0.1f);
                }

            }
            // The label is looked up only after the loop because Update rotates it every frame.
            gmeBiaoQian = Lab3D.GetChildGameObjectStartsWith(gmeXiKouPing, "BiaoQian");
            gmeShiGuan.transform.GetComponent<CapsuleCollider>().isTrigger = true;

            Lab3D.mouseState = MouseState.UP;

        	buttonText.text = Lab3D.languagesDic["ButtonText_CS"];
        }
    }

    // Update is called once per frame
    void Update () {
        {
        	// The label turns 270 degrees about Y while isQingDao is true and returns to zero
        	// otherwise.
        	if(labObjXiKouPing.labRongQi.isQingDao)
            	gmeBiaoQian.transform.localEulerAngles = new Vector3(0f, 270f, 0f);
        	else
            	gmeBiaoQian.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        
        	if (labObjShiGuan.labRongQi.solidV > 0f) {
            	if (labObjShiGuan.chemContainer.fcs.Count > 0) {
                	float fs1 = labObjShiGuan.chemContainer.fcs[0].fLastMol;
                	if (fs1 > 0f) {
                    	// MnO2 is added at 0.001 per second, so at 60 frames per second each frame
                    	// adds about 0.0000167.
                    	labObjShiGuan.chemContainer.AddYP("MnO2", 0.001f * Time.deltaTime);
                	}
            	}
        	}
        }
    }

    // MnO2加入按钮
    public void AddMnO2() {
        // The amount is 5 divided by the table's fenziliang for MnO2, so a fenziliang of 87 gives
        // about 0.0575.
        labObjShiGuan.chemContainer.AddYP(
                "MnO2", 5.0f / ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("MnO2")].fenziliang);
        Lab3D.isMouseCtrlButton = true;
    }

    // 重新开始按钮
    public void CSXY() {
        // Init1 is called before the same scene is reloaded.
        Lab3D.Init1();
        SceneManager.LoadScene("garvetec_chu_019");
    }
}
