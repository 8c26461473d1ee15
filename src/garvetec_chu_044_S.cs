using UnityEngine;
using UnityEngine.UI;

public class garvetec_chu_044_S : MonoBehaviour
{
    public GameObject gmeShiGuan;//试管对象
    public GameObject gmeJiaoTouDiGuan;//胶头滴管对象
    public GameObject gmeGuangKouPing;//广口瓶对象
    public GameObject gmeShaoBei;//烧杯对象

    // 对应LabObject.cs中的类
    private LabObjectChem labShiGuan;//试管类
    private LabObjectChem labJiaoTouDiGuan;//胶头滴管类
    private LabObjectChem labGuangKouPing;//广口瓶类
    private LabObjectChem labShaoBei;//烧杯类

    private int testState = 0;

    GameObject _Message;
    public GameObject Canvas;//画布对象
    private float fTextContinueTime = 0;//顶部弹出框停留时间
    private bool bStartCount = false;//是否倒计时

    public Text buttonText;

    // 初始化
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.31f, -0.65f);//相机位置

        testState = 0;

        // 当前场景中所有实验对象
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            // 如果之前为LabObjectChem赋初值
            if (labObj as LabObjectChem != null)
            {
                if (labObj.gmeObj == gmeShiGuan)
                {
                    labShiGuan = labObj as LabObjectChem;

                    // 停止几个时间的验证
                    labShiGuan.chemContainer.isAutoFanYing = false;
                    labShiGuan.chemContainer.isDissolving = true;

                    // 添加特殊符号
                    labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("□")]);
                    labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("▲")]);
                    labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("○")]);

                    labShiGuan.chemContainer.fcs[2].canBeShow = false;
                    labShiGuan.chemContainer.fcs[1].canBeShow = false;


                    // 菜单信息
                    for (int i = 0; i < labShiGuan.labMenu.iCount; ++i)
                    {
                        if (i == 4)
                        {
                            labShiGuan.labMenu.iMenuState[4] = 2;
                            continue;
                        }
                        if (i == 3)
                        {
                            labShiGuan.labMenu.iMenuState[i] = 2;
                            continue;
                        }
                        labShiGuan.labMenu.iMenuState[i] = -1;
                    }
                    continue;
                }
                else if (labObj.gmeObj == gmeJiaoTouDiGuan)
                {
                    labJiaoTouDiGuan = labObj as LabObjectChem;
                    continue;
                }
                else if (labObj.gmeObj == gmeGuangKouPing)
                {
                    labGuangKouPing = labObj as LabObjectChem;
                    labGuangKouPing.chemContainer.AddYP("NH3", 3);
                    continue;
                }
                else if (labObj.gmeObj == gmeShaoBei)
                {
                    labShaoBei = labObj as LabObjectChem;
                    labShaoBei.chemContainer.AddYP_By_ml("H2O", 45);

                    labShaoBei.labMenu.iMenuState[0] = -1;
                    labShaoBei.labMenu.iMenuState[1] = -1;
                    labShaoBei.labMenu.iMenuState[2] = -1;
                    continue;
                }
            }
        }

        buttonText.text = Lab3D.languagesDic["Exit"];
        // 界面信息
        Lab3D.currentSceneName = "Scene_garvetec_chu_011";

        _Message = Lab3D.GetChildGameObjectStartsWith(Canvas, "_Message_R");
        _Message.SetActive(false);


        // 相机初始位置
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.25f, 0.0f);
        // 页面名称
        Lab3D.currentSceneTitleName = "Salt_S";
        Lab3D.currentSceneNotesName = "garvetec_chu_044_N";
        // 相机视角
        Lab3D.labScene.initfieldOfView1 = 60.0f;

        // 深灰色背景
#if UNITY_EDITOR
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1.0f);
#else
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1.0f);
#endif

        // 标题名称
        Lab3D.titleNamePY =
            // 小字Title
            "<color=blue><size=10>Salt_S\n</size></color>" +
            // 大字Title
            "<size=20>Kitt-Hoffm-Kitt_S（PY）\n</size>" +
            // 时间
            "<size=8>June 16, 2018 / October 26, 2020\n</size>" +
            // 版权
            "<color=blue><size=10>CYVODOR Lab (ВАСЕЛ Lab)</size></color>";

        // 相机脚本
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera_ARCamera").GetComponent<Camera>(), 1);
    }

    private void LateUpdate()
    {
        float fTime = 0.02f;

        // 反应中且温度高于50
        if (testState == 2 && labShiGuan.chemContainer.wendu > 50)
        {
            _Message.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic["In_The_Reaction"], 0, fTime);
        }
    }

    // Update is called once per frame
    void Update()
    {
        StateControl();//反应速度控制
        TemperatureControl();//温度控制
    }

    // 反应速度控制
    private void StateControl()
    {
        if (labShiGuan.chemContainer.GetYPIndex("NH3") == -1)
            return;
        if (labShiGuan.chemContainer.GetYPIndex("H2O") == -1)
            return;

        if (labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex("NH3")] < 0.0000001f ||
            labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex("H2O")] < 0.0000001f)
        {
            testState = 3;
        }
        else
        {
            testState = 2;
        }
    }

    // 温度控制
    private void TemperatureControl()
    {
        if (testState == 2)
        {
            if (labShiGuan.chemContainer.wendu < 100)
                labShiGuan.chemContainer.wendu += (100 - labShiGuan.chemContainer.wendu) * Time.deltaTime;
            else
                labShiGuan.chemContainer.wendu = 100;
            return;
        }

        if (testState != 3)
            return;

        if (labShiGuan.chemContainer.wendu > 20)
            labShiGuan.chemContainer.wendu -= (labShiGuan.chemContainer.wendu - 20) * Time.deltaTime;
        else
            labShiGuan.chemContainer.wendu = 20;

        if (labShiGuan.chemContainer.GetYPIndex("ZS") != -1)
        {
            labShiGuan.chemContainer.AddYP("ZS", -labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex("ZS")]);
        }
    }

    // 场景重启动
    public void CXSY()
    {
        // 创建新场景
        UnityEngine.SceneManagement.SceneManager.LoadScene("Scene_garvetec_chu_011");
        Lab3D.Init1();
    }

    // （粒子图像表示集合体参数计算）
    // 提供containerName 的体积
    private float QiTitiji(ChemContainer ChemContainer, string symbol)
    {
        float tiji = 0;

        for (int n = 0; n < ChemContainer.yp.Count; n++)
        {
            if (ChemContainer.yp[n].symbol == symbol)
            {
                tiji = ChemContainer.yp_tiji[n];
            }
        }

        return tiji / ChemContainer.all_qiti_tiji;
    }

    // CO2的比体积
    private float CO2Gas(ChemContainer chemContainer)
    {
        return chemContainer.fMaxV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK) * 0.00031f;
    }

    // Containername 高度
    private float Height(LabObjectChem Labobject)
    {
        bool n = false;

        for (int i = 0; i < Labobject.chemContainer.yp.Count; i++)
        {
            if (Labobject.chemContainer.yp[i].symbol == "CO2")
            {
                if (Labobject.chemContainer.yp_mol[i] > CO2Gas(Labobject.chemContainer))
                {
                    n = true;
                }
            }
        }

        if (!n)
            return 0.0f;

        if (Labobject.labRongQi.liquidHeight > 0.0f)
        {
            return Labobject.labRongQi.liquidHeight + QiTitiji(Labobject.chemContainer, "CO2") * Labobject.labRongQi.HVStep[Labobject.labRongQi.HVCount - 1, 0];
        }
        return QiTitiji(Labobject.chemContainer, "CO2") * Labobject.labRongQi.HVStep[Labobject.labRongQi.HVCount - 1, 0];
    }
    //试管气体 高度 结束 

    //试管笔记本 +号 比例计算  0<0.5  CO2的比例/ 总物质的量   
    private float fpersent(LabObjectChem Labobject)
    {
        float mol = 0.0f;

        for (int i = 0; i < Labobject.chemContainer.yp.Count; i++)
        {
            if (Labobject.chemContainer.yp[i].symbol == "CO2")
            {
                mol = Labobject.chemContainer.yp_mol[i];
            }
        }

        return mol / Labobject.chemContainer.all_qiti_mol;
    }
    //试管笔记本 +号 结束 
}
