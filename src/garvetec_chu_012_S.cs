/*
 * Runs a chemistry scene: Awake loads its language strings, Start sets the camera and scene names,
 * finds the lab objects behind the assigned GameObjects, fills the two reagent bottles with
 * NaOH[aq] or CuSO4[aq] and H2O, and hides one object's menu. Update then reapplies fill limits
 * each frame, turns bottle labels while they pour, caps the tube temperature at 120 and hides most
 * formula labels. LateUpdate, once the tube is above 90 and holds Mn2+, plays a particle effect
 * and darkens the liquid over about two seconds. Every frame method reads the lab object fields
 * that Start looks up, so those matches must succeed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class garvetec_chu_012_S : MonoBehaviour
{
    public GameObject gmeShiJiPingNaOH;
    public GameObject gmeShiJiPingCuSO4;
    public GameObject gmeLiangTong;
    public GameObject gmeShiGuan;
    public GameObject gmeShaoBeiDiGuan;
    public GameObject gmeLiquidMesh;
    public GameObject gmePSChenDianTypeC;
    ParticleSystem psChenDianTypeC;
    Color col;
    GameObject BiaoQian_ShiJiPingNaOH;
    GameObject BiaoQian_ShijiPingCuSO4;
    GameObject gmeShiGuanCanBeFired;
	LabObjectChem labObjShiJiPingNaOH;
    LabObjectChem labObjShiJiPingCuSO4;
    LabObjectChem labObjLiangTong;
    LabObjectChem labObjShiGuan;
    LabObjectChem labShaoBeiDiGuan;
    GameObject PsChenDian;
    public Text buttonText;
    float _oldTime;
    Color colNew;
    float time;
    void Awake()
    {
                // Awake runs before Start, so the ButtonText lookup at the end of Start finds the
                // loaded strings.
                Lab3D.LoadLanguages("012changeSTren");

    }
    // Use this for initialization
    void Start()
    {
        BiaoQian_ShiJiPingNaOH = Lab3D.GetChildGameObjectStartsWith(gmeShiJiPingNaOH, "BiaoQian");
        BiaoQian_ShijiPingCuSO4 = Lab3D.GetChildGameObjectStartsWith(gmeShiJiPingCuSO4, "BiaoQian");
        gmeShiGuanCanBeFired = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Fires");

        //以下是镜头设置
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1.0f);
        // The camera fields are assigned before this call, so they must stay above it.
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

		Lab3D.currentSceneName =  "012changeSTren";
        Lab3D.currentSceneTitleName = "SceneTitle";
        Lab3D.currentSceneNotesName = "SceneNotes";
        Lab3D.titleNamePY = "Ch07_D20";

        // Each lab object is matched by its GameObject; the as cast gives null for a
        // non-LabObjectChem, and the next line would then throw.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiGuan)
            {
                labObjShiGuan = labObj as LabObjectChem;
                labObjShiGuan.chemContainer.isDissolving = false;
            }
            if (labObj.gmeObj == gmeLiangTong)
            {
                labObjLiangTong = labObj as LabObjectChem;
                labObjLiangTong.chemContainer.isDissolving = false;
                labObjLiangTong.labRongQi.speedXiShuQD = 1.0f;
                labObjLiangTong.chemContainer.fanYingSpeed = 0.01f;
            }
            if (labObj.gmeObj == gmeShiJiPingNaOH)
            {
                labObjShiJiPingNaOH = labObj as LabObjectChem;
				labObjShiJiPingNaOH.chemContainer.AddYP("NaOH[aq]", 0.5f);
				labObjShiJiPingNaOH.chemContainer.AddYP("H2O", 2f);
                labObjShiJiPingNaOH.labRongQi.speedXiShuQD = 1.0f;               //加速液面上升
                labObjShiJiPingNaOH.chemContainer.isDissolving = false;             //不再发生反应 
            }
            if (labObj.gmeObj == gmeShaoBeiDiGuan)                                      //初始化菜单栏
            {
                labShaoBeiDiGuan = labObj as LabObjectChem;
                labShaoBeiDiGuan.labMenu.iMenuState[0] = -1;
                labShaoBeiDiGuan.labMenu.iMenuState[1] = -1;
                labShaoBeiDiGuan.labMenu.iMenuState[2] = -1;    //隐藏菜单栏
            }
            if (labObj.gmeObj == gmeShiJiPingCuSO4)
            {
                labObjShiJiPingCuSO4 = labObj as LabObjectChem;
				labObjShiJiPingCuSO4.chemContainer.AddYP("CuSO4[aq]", 0.060f);
				labObjShiJiPingCuSO4.chemContainer.AddYP("H2O", 3);
                labObjShiJiPingCuSO4.labRongQi.speedXiShuQD = 1.0f;
                labObjShiJiPingCuSO4.chemContainer.isDissolving = false;
            }
        }
        // Starting liquid tint that LateUpdate blends away from.
        col = new Color(0.7058824f, 0.7764706f, 0.8f, 0.19607843f);
        PsChenDian = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "PsChenDian");
        psChenDianTypeC = gmePSChenDianTypeC.GetComponent<ParticleSystem>();
        buttonText.text = Lab3D.languagesDic["ButtonText"];
    }
    // Update is called once per frame
    void Update()
    {
        // Reassigned every frame, so these limits override any other change made to them.
        labObjLiangTong.labRongQi.maxHeightQD = 0.1143346f;
        labObjShiGuan.labRongQi.maxHeightQD = 0.1396399f;
        labObjShiJiPingNaOH.labRongQi.maxHeightQD = 0.09896023f;
        if (labObjShiGuan.chemContainer.wendu > 20 && labObjShiGuan.chemContainer.wendu < 22)
        {
            _oldTime = Time.time;
        }
        if (labObjShiJiPingCuSO4.labRongQi.isQingDao)
        {
            // Set in both branches every frame, so the label returns to 0 as soon as pouring
            // stops.
            BiaoQian_ShijiPingCuSO4.transform.localEulerAngles = new Vector3(0.0f, 270.0f, 0.0f);       //标签的角度旋转

        }
        else
        {
            BiaoQian_ShijiPingCuSO4.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        }
        if (labObjShiJiPingNaOH.labRongQi.isQingDao)
        {
            BiaoQian_ShiJiPingNaOH.transform.localEulerAngles = new Vector3(0.0f, 270.0f, 0.0f);
        }
        else
        {
            BiaoQian_ShiJiPingNaOH.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        }
        // Clamps the temperature so later steps this frame never see more than 120.
        if (labObjShiGuan.chemContainer.wendu > 120)
        {
            labObjShiGuan.chemContainer.wendu = 120;
        }
        for (int i = 0; i < labObjShiGuan.chemContainer.fcs.Count; i++)
        {
            // KMnO4 is hidden as well, since only FcShown1 and FcShown2 keep their display flag.
            if (labObjShiGuan.chemContainer.fcs[i].name != "FcShown1" && labObjShiGuan.chemContainer.fcs[i].name != "FcShown2")
            {
                labObjShiGuan.chemContainer.fcs[i].canBeShow = false;
            }
            if (labObjShiGuan.chemContainer.fcs[i].name == "KMnO4")
            {
                labObjShiGuan.chemContainer.fcs[i].fSpeed = 0.0005f;
            }
        }
    }
    void LateUpdate()
    {
        // The index check means the Mn2+ entry is present in the tube.
        if (labObjShiGuan.chemContainer.wendu > 90 && labObjShiGuan.chemContainer.GetYPIndex("Mn2+") != -1)
        {
            if (time < 1)
            {
                // Each frame adds half the frame time, so time reaches 1 after about two seconds;
                // at 60 fps that is roughly 0.0083 per frame.
                time += Time.deltaTime * 0.5f;
                psChenDianTypeC.Play();
            }
            else
            {
                // Holds the blend at full strength once the ramp ends.
                time = 1;
            }
            // Blends toward black with alpha 225/255; at time 0.5 the red channel is 0.7058824 ×
            // 0.5 ≈ 0.353.
            colNew = Color.Lerp(col, new Color(0, 0, 0, 225.0f/255.0f), time);
            gmeLiquidMesh.GetComponent<MeshRenderer>().material.SetColor("_RainColor", colNew);
        }
        // Once fading has started, the colour and particle placement keep being applied even when
        // the condition above no longer holds, so the darkening stays.
        if (time > 0)
        {
            gmeLiquidMesh.GetComponent<MeshRenderer>().material.SetColor("_RainColor", colNew);
            LabRongQi.PSXiuZheng(psChenDianTypeC, labObjShiGuan, gmePSChenDianTypeC.transform.localPosition, 1);
        }
    }
    public void CSXY()
    {
        // Resets Lab3D before reloading this scene, so Start runs again from a fresh state.
        Lab3D.Init1();
        SceneManager.LoadScene("012changeSTren");
    }
}
