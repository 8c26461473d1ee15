/*
 * Sets up a chemistry scene where potassium nitrate is dissolved into a small beaker of water by
 * stirring with a glass rod. Start points the camera, then finds the beaker, stand, reagent bottle
 * and sample spoons in Lab3D.labObjs, fills the beaker with 20 g of water and the bottle with 50 g
 * of KNO3, and locks some menus. Update watches the beaker's stirring flag and runs a stirring
 * session that shows a progress bar and ends once the salt is gone, near its solubility limit, or
 * no solid remains.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_chu_059_S : MonoBehaviour {
    public GameObject gmeShaoBei;
    public GameObject gmeTieJiaTai;
    public GameObject gmeKNO3;
    public GameObject gmeBoLiBang; // 玻璃棒模型
    public GameObject BoLiBangJB;  // 玻璃棒进度条
    private GameObject gmeWenDuText;
    private bool isAdding;
    private float fAdded;
    private LabObjectChem LabShaoBei;
    private LabObject labTieJiaTai;
    private LabObjectChem LabKNO3;
    public Text buttonText;//Button组件
    private int index_NaCl;  // 搅拌盐的索引值
    /// <summary>
    /// Largest mass of KNO3 the current water can dissolve, set each time stirring starts.
    /// </summary>
    private float RJ_NaCl;
    /// <summary>
    /// Countdown before the stop check; it starts at zero, so the first session checks from its
    /// first frame, while later ones wait 2 seconds.
    /// </summary>
    private float time_JB; // 进度条加载的时间
    // Use this for initialization
    void Start() {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.07f, 0.36f, -0.77f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.07f, 0.29f, 0.00f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0x50 / 255f, 0x50 / 255f, 0x50 / 255f, 1f); ;
        Lab3D.labScene.initCamrea(GameObject.Find("OtherStuff/CameraPointChem").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "SceneChemistry";
        Lab3D.currentSceneTitleName = "";
        Lab3D.currentSceneNotesName = "SceneChemistry";
        Lab3D.titleNamePY = "write_02_03";
        foreach (LabObject obj in Lab3D.labObjs) {
            if (obj.gmeObj == gmeShaoBei) {
                //小烧杯
                for (int i = 2; i < obj.labMenu.iCount; i++) {
                    obj.labMenu.iMenuState[i] = 0;
                }
                LabShaoBei = obj as LabObjectChem;
                LabShaoBei.chemContainer.AddYP_By_g("H2O", 20f);
                LabShaoBei.chemContainer.isDissolving = true;
                //反应速度参数配置
                LabShaoBei.chemContainer.rongJieSpeed = 0.002f;
            } else if (obj.gmeObj == gmeTieJiaTai) {
                labTieJiaTai = obj;
                labTieJiaTai.intDates[0] = 0;
                labTieJiaTai.intDates[1] = 0;
                labTieJiaTai.intDates[2] = 1;
                labTieJiaTai.isMenuEnable = false;
            } else if (obj.gmeObj == gmeKNO3) {
                // KNO3的试剂瓶
                LabKNO3 = obj as LabObjectChem;
                LabKNO3.chemContainer.AddYP_By_g("KNO3", 50f);
                LabKNO3.isMenuEnable = false;
            } else if (obj.gmeObj.name.StartsWith("YangpinP")) {
                //样品匙下面的状态
                for (int i = 2; i < obj.labMenu.iCount; i++) {
                    obj.labMenu.iMenuState[i] = 0;
                }
            }
        }
        buttonText.text = Lab3D.languagesDic["xinxikeya"];
        gmeWenDuText = Lab3D.GetChildGameObjectByName(gmeShaoBei, "WenDuText");
        gmeWenDuText.SetActive(false);
    }

    // Update is called once per frame
    void Update() {
        if (LabShaoBei.labRongQi.isJiaoBan && !BoLiBangJB.activeSelf) {
            // Layer 8 with the mouse down means the rod is being dragged, so it is taken out of
            // interaction before being hidden.
            if (gmeBoLiBang.layer == 8 && Lab3D.mouseState == MouseState.DOWN) {
                gmeBoLiBang.layer = 0;  // 0==玻璃棒不用来交互
                ShowLine.IsResUse = true;
            }
            BoLiBangJB.SetActive(true);
            // Parks the rod below the bench while the progress bar stands in for it.
            gmeBoLiBang.transform.position = new Vector3(0, -1, 0);
            gmeBoLiBang.GetComponentInChildren<MeshRenderer>().enabled = false;
            index_NaCl = LabShaoBei.chemContainer.GetYPIndex("KNO3");
            if (index_NaCl != -1) {  // 存在盐
                // Water moles times molar mass give grams of water, scaled by d_rongjiedu and
                // 0.01; for example, 20 g of water with a value of 30 gives 6 g.
                RJ_NaCl = LabShaoBei.chemContainer.yp_mol[ChemCommon.ypname_to_index_in_ChemContainer(LabShaoBei.chemContainer, "H2O")] * ChemCommon.yp_shui.fenziliang * LabShaoBei.chemContainer.yp[index_NaCl].d_rongjiedu * 1e-2f;
            }
        }
        if (BoLiBangJB.activeSelf) {
            // Holds the stirring flag on every frame while the bar is visible.
            LabShaoBei.labRongQi.isJiaoBan = true;
            time_JB -= Time.deltaTime;
            if (time_JB <= 0) {
                // Stirring stops when there is no KNO3, when it is within 0.05 g of the limit, or
                // when no solid is left.
                if (index_NaCl == -1
                    || RJ_NaCl - LabShaoBei.chemContainer.yp_zhiliang[index_NaCl] < 0.05f
                    || LabShaoBei.labRongQi.solidV <= 0) {
                    LabShaoBei.labRongQi.isJiaoBan = false;  // 停止玻璃棒
                    time_JB = 2f;
                    BoLiBangJB.SetActive(false);
                    // 保证玻璃棒在小烧杯上
                    gmeBoLiBang.transform.position = new Vector3(0.05f, 0.10f, 0f) + gmeShaoBei.transform.position;
                    gmeBoLiBang.GetComponentInChildren<MeshRenderer>().enabled = true;
                    gmeBoLiBang.transform.eulerAngles = Vector3.zero;
                }
            }
        }
    }

    /// <summary>
    /// Restarts the experiment by resetting Lab3D state and reloading the scene.
    /// </summary>
    public void CXSY() {
        Lab3D.Init1();
        SceneManager.LoadScene("SceneChemistry");
    }

    public void AddKNO3() {
        isAdding = true;
        fAdded = 0;
        // Marks the mouse as being handled by a UI button.
        Lab3D.isMouseCtrlButton = true;
    }
}
