/*
 * Sets up one chemistry lab scene and runs a two-wire circuit test in it. Start finds two point
 * lights under qiCai_1 and sets up the shared Lab3D camera and scene names. It also fills the
 * chemical containers it matches from Lab3D.labObjs. Each frame, Update reads the CubeTest
 * components on the parents of endPos_1 and endPos_2, and lights both lamps only when both ends
 * touch the same target or two targets less than 0.1 apart. LateUpdate keeps the two wire objects
 * on their anchor transforms. CSXY tears down the links and loads Map_1_01.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_052_S : MonoBehaviour
{
    #region 试管
    public GameObject gmeShiGuan4;
    public GameObject gmeShiGuan5;
    public GameObject gmeShiGuan6;
    public GameObject gmeXiKouPing;
    public GameObject gmeXiKouPing1;
    public GameObject gmeXiKouPing2;
    public GameObject gmeXiKouPing3;
    public GameObject gmeShaoBeiDiGuan;
    public GameObject gmeLvPian;
    public GameObject gmeCuPian;
    public GameObject gmeYCuPian;
    /// <summary>
    /// These are filled in Start by matching each lab object's gmeObj; any field with no match
    /// stays null.
    /// </summary>
    LabObjectChem labShiGuan4 = null;
    LabObjectChem labShiGuan5 = null;
    LabObjectChem labShiGuan6 = null;
    LabObjectChem labXiKouPing = null;
    LabObjectChem labXiKouPing1 = null;
    LabObjectChem labXiKouPing2 = null;
    LabObjectChem labXiKouPing3 = null;
    LabObjectChem labShaoBeiDiGuan = null;
    #endregion


    #region 气体检验器材
    public GameObject daoXian_1;
    public GameObject daoXian_2;
    public Transform pos_1;
    public Transform pos_2;
    public GameObject endPos_1;
    public GameObject endPos_2;
    public GameObject qiCai_1;
    public GameObject qiCai_2;
    Light pointLight_1;
    Light pointLight_2;
    #endregion

    public Text buttonText;

    /// <summary>
    /// This is worked out again from scratch on every Update, and it alone decides whether the
    /// lamps are on.
    /// </summary>
    private bool isConnected = false;
    void Start()
    {
        pointLight_1 = Lab3D.GetChildGameObjectByName(qiCai_1, "pointLight_1").GetComponent<Light>();
        pointLight_2 = Lab3D.GetChildGameObjectByName(qiCai_1, "pointLight_2").GetComponent<Light>();

        // The lamps start off until Update finds both wire ends connected.
        pointLight_1.enabled = false;
        pointLight_2.enabled = false;

        //  场景共用部分

        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60f;
        // 0x50 / 255 is about 0.314 on each channel, which gives an opaque mid-dark grey.
        Lab3D.labScene.backGroundColor1 = new Color(0x50 / 255f, 0x50 / 255f, 0x50 / 255f, 1);

        // The camera-1 fields are assigned above so they are already set when initCamrea runs with
        // index 1.
        Lab3D.labScene.initCamrea(GameObject.Find("CenterEyeAnchor").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "Map_1_01";
        Lab3D.currentSceneTitleName = "garvetec_chu_052_S";
        Lab3D.currentSceneNotesName = "garvetec_chu_052_S";
        Lab3D.titleNamePY = "garvetec_chu_052_S";

        // The else-if chain lets each lab object match at most one branch. If a match is not a
        // LabObjectChem, the `as` cast gives null and the next member access throws.
        foreach (LabObject labO in Lab3D.labObjs)
        {
            if (labO.gmeObj == gmeXiKouPing)
            {
                labXiKouPing = labO as LabObjectChem;
                labXiKouPing.chemContainer.AddYP_By_g("H2O", 20);
                labXiKouPing.chemContainer.AddYP_By_g("Na2S",100);
                labXiKouPing.labRongQi.speedXiShuQD = 1;
            }
            else if (labO.gmeObj == gmeXiKouPing1)
            {
                labXiKouPing1 = labO as LabObjectChem;
                labXiKouPing1.chemContainer.AddYP("C2H4O2", 0.53f);
                labXiKouPing1.chemContainer.AddYP("Na2S", 5);
                labXiKouPing1.labRongQi.speedXiShuQD = 2;
            }
            else if (labO.gmeObj == gmeXiKouPing2)
            {
                labXiKouPing2 = labO as LabObjectChem;
                labXiKouPing2.chemContainer.AddYP("C2H4O2", 0.53f);
                labXiKouPing2.chemContainer.AddYP("Na2S", 5);
                labXiKouPing2.labRongQi.speedXiShuQD = 2;
            }
            else if (labO.gmeObj == gmeXiKouPing3)
            {
                labXiKouPing3 = labO as LabObjectChem;
                labXiKouPing3.chemContainer.AddYP("CH3COOH", 0.53f);
                labXiKouPing3.chemContainer.AddYP("Na2S", 5);
                labXiKouPing3.labRongQi.speedXiShuQD = 2;
            }
            else if (labO.gmeObj == gmeShaoBeiDiGuan)
            {
                labShaoBeiDiGuan = labO as LabObjectChem;
                labShaoBeiDiGuan.labMenu.iMenuState[0] = -1;
                labShaoBeiDiGuan.labMenu.iMenuState[1] = -1;
                labShaoBeiDiGuan.labMenu.iMenuState[2] = -1;
            }
            else if (labO.gmeObj == gmeShiGuan4)
            {
                labShiGuan4 = labO as LabObjectChem;
                labShiGuan4.chemContainer.AddYP("Pb(C2H3O2)2",0.1f);
            }
            else if (labO.gmeObj == gmeShiGuan5)
            {
                labShiGuan5 = labO as LabObjectChem;
                labShiGuan5.chemContainer.AddYP_By_g("C2H4O2", 3);
            }
        }

        buttonText.text = Lab3D.languagesDic["返回"];
    }
    void LateUpdate()
    {
        #region 气体测试
        // LateUpdate runs after every Update, so the wires follow pos_1 and pos_2 after any move
        // made this frame, raised 0.008 above them.
        daoXian_1.transform.position = pos_1.position + new Vector3(0, 0.008f, 0);
        daoXian_2.transform.position = pos_2.position + new Vector3(0, 0.008f, 0);
        #endregion
    }

    void Update()
    {
        #region 测试硫化氢

        // Both trigger cubes, found as the parents of the end markers, must be touching a prefixed
        // object at the same time.
        if (endPos_1.transform.parent.GetComponent<CubeTest>().isShoot && endPos_2.transform.parent.GetComponent<CubeTest>().isShoot)
        {
            // Once both ends touch, qiCai_2 stops reacting to physics and is held in place.
            qiCai_2.GetComponent<Rigidbody>().useGravity = false;
            qiCai_2.GetComponent<Rigidbody>().isKinematic = true;

            // The height is clamped from below: y = 0.05 becomes 0.0658, while y = 0.07 stays as
            // it is.
            if (qiCai_2.transform.position.y < 0.0658f)
            {
                qiCai_2.transform.position = new Vector3(qiCai_2.transform.position.x, 0.0658f, qiCai_2.transform.position.z);
            }

            if (endPos_1.transform.parent.GetComponent<CubeTest>().sTargetName != null && endPos_2.transform.parent.GetComponent<CubeTest>().sTargetName != null)
            {
                // The match is by name, so two separate objects with the same name also count as
                // connected.
                if (endPos_1.transform.parent.GetComponent<CubeTest>().sTargetName == endPos_2.transform.parent.GetComponent<CubeTest>().sTargetName)
                {
                    isConnected = true;
                }
                else if (Vector3.Distance(endPos_1.transform.parent.GetComponent<CubeTest>().getObj.transform.position, endPos_2.transform.parent.GetComponent<CubeTest>().getObj.transform.position) < 0.1f)
                {
                    isConnected = true;
                }
                else
                {
                    isConnected = false;
                }
            }
            else
            {
                isConnected = false;
            }
        }
        else
        {
            isConnected = false;
        }

        if(isConnected == true)
        {
            //灯泡亮
            pointLight_1.enabled = true;
            pointLight_2.enabled = true;
        }
        else
        {
            pointLight_1.enabled = false;
            pointLight_2.enabled = false;
        }

        // This runs every frame, so entries named H2SO4, H2S or SO2 stay hidden even if they join
        // the list later.
        for (int i = 0; i < ChemCommon.all_fcs.Count; i++)
        {
            if (ChemCommon.all_fcs[i].name == "H2SO4" || ChemCommon.all_fcs[i].name == "H2S" || ChemCommon.all_fcs[i].name == "SO2")
            {
                ChemCommon.all_fcs[i].canBeShow = false;
            }
        }
        #endregion
    }





    #region 跳入场景
    /// <summary>
    /// 场景切换
    /// </summary>
    public void CSXY()
    {
        // Links are cleared and Lab3D is reset before the scene loads, so the next scene starts
        // from a fresh state.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("Map_1_01");
    }
    #endregion
}
