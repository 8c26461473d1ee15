/*
 * Sets up a 3D chemistry-lab scene and shows a timed hint while solid in certain tubes keeps
 * changing. Start configures the shared Lab3D camera and scene names, then walks Lab3D.labObjs
 * once, matching each entry to an inspector-assigned GameObject to fill its container and adjust
 * its menu. Update reads the four LabObjectChem references Start cached for tubes 2 to 5, so Start
 * must have found all four. Each frame Update adds a one-time reagent to a tube when it first
 * holds liquid and watches solid volume to show or hide the hint panel. CXSY reloads the scene by
 * the name Start stored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Per-scene controller; several arrays below are indexed 0 to 3 for tubes 2 to 5 in order, so
/// index 0 is tube 2 and index 3 is tube 5.
/// </summary>
public class garvetec_zenvano_018_S : MonoBehaviour
{
    /// <summary>
    /// Assigned in the inspector and only used in Start, where each is compared by reference with
    /// LabObject.gmeObj to find its matching lab object.
    /// </summary>
    public GameObject gmeShiGuan_1;                                                                                                                 //实物／试管_1
    public GameObject gmeShiGuan_2;                                                                                                                 //实物／试管_2
    public GameObject gmeShiGuan_3;                                                                                                                 //实物／试管_3
    public GameObject gmeShiGuan_4;                                                                                                                 //实物／试管_4
    public GameObject gmeShiGuan_5;                                                                                                                 //实物／试管_5
    public GameObject gmeShiGuan_6;                                                                                                                 //实物／试管_6
    public GameObject gmeShui;                                                                                                                      //实物／水
    public GameObject gmeFenTai;                                                                                                                     //实物／酚酞
  
    /// <summary>
    /// Filled in Start by casting the matched LabObject; the cast yields null if that object is not
    /// a LabObjectChem.
    /// </summary>
    private LabObjectChem labShiGuan_1;                                                                                                             //实验对象化学／试管_1
    private LabObjectChem labShiGuan_2;                                                                                                             //实验对象化学／试管_2
    private LabObjectChem labShiGuan_3;                                                                                                             //实验对象化学／试管_3
    private LabObjectChem labShiGuan_4;                                                                                                             //实验对象化学／试管_4
    private LabObjectChem labShiGuan_5;                                                                                                             //实验对象化学／试管_5
    private LabObjectChem labShiGuan_6;                                                                                                             //实验对象化学／试管_6
    private LabObjectChem labShui;                                                                                                                  //实验对象化学／水
    private LabObjectChem labFenTai;                                                                                                                //实验对象化学／酚酞
    private Text tiShi;                                                                                                                             //提示
    /// <summary>
    /// True until the tube first holds liquid, after which Update's one-shot reagent addition for
    /// that tube never runs again.
    /// </summary>
    private bool[] isAddH2o = new bool[4];                                                                                                          //是否添加水
    /// <summary>
    /// Last solid volume recorded per tube; it starts at 0, and Update only overwrites it when the
    /// live value differs by more than 0.00001.
    /// </summary>
    private float[] zhiLiang_Solid = new float[4];                                                                                                  //固体的质量
    /// <summary>
    /// Time.time of the last recorded solid change per tube; 0 means no change has been recorded
    /// yet, which Update uses to skip all hint logic.
    /// </summary>
    private float[] timeForTiShi = new float[4];                                                                                                    //提示的时间

    /// <summary>
    /// Runs once per scene load; the camera fields must be set before initCamrea so the camera
    /// starts with them.
    /// </summary>
    private void Start()
    {
//----- 摄像机
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);                                                                        //改变摄像机的初始位置
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);                                                                             //改变摄像机的视角位置
        Lab3D.labScene.initfieldOfView1 = 60f;                                                                                                      //改变摄像机的镜头缩放
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);                                                         //改变摄像机背景颜色
        Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(), 1);                                                             //启用摄像机
        //--- 场景设置
        Lab3D.currentSceneName = "garvetec_zenvano_018";                                                                                                     //设置当前场景
        Lab3D.currentSceneTitleName = "镁在氮气中的燃烧";                                                                                           //设置当前场景标题名
        Lab3D.currentSceneNotesName = "garvetec_zenvano_018_notes";                                                                                          //设置当前场景笔记名
        Lab3D.titleNamePY = "geqzdqzdrs";                                                                                                           //设置当前场景标题名／拼音
        //-----  
        foreach (LabObject myObj in Lab3D.labObjs)                                                                                                  //实验对象
        {
            // Matching is by object reference, so an entry whose gmeObj is none of these fields
            // falls through to the name-prefix checks.
            if (myObj.gmeObj == gmeShiGuan_1)                                                                                                   //如果 是试管_1
            {
                labShiGuan_1 = myObj as LabObjectChem;                                                                                          //实验对象化学
                labShiGuan_1.chemContainer.AddYP("高锰酸钾", 0.01f);                                                                            //加药品
                labShiGuan_1.chemContainer.AddYP(_YaoPin.shui, 0.6f);                                                                           //加药品
                // Tubes 1 and 6 receive identical contents, since 0.00001f here and 1e-05f below
                // are the same value.
                labShiGuan_1.chemContainer.AddYP(_YaoPin.zenvanoMengSuanJiaReRongYe, 0.00001f);                                                     //加药品
            }
            else if (myObj.gmeObj == gmeShiGuan_2)                                                                                              //如果 是试管_2
            {
                labShiGuan_2 = myObj as LabObjectChem;                                                                                          //实验对象化学
                labShiGuan_2.chemContainer.AddYP("碳酸钠", 0.05f);                                                                              //加药品
                // Flags the solid as dissolving and triples whatever rongJieSpeed the container
                // already had, rather than setting a fixed speed.
                labShiGuan_2.chemContainer.isDissolving = true;                                                                                 //添加药品为正在溶解
                labShiGuan_2.chemContainer.rongJieSpeed *= 3f;                                                                                  //溶解速度
            }
            else if (myObj.gmeObj == gmeShiGuan_3)                                                                                              //如果 是试管_3
            {
                labShiGuan_3 = myObj as LabObjectChem;                                                                                          //实验对象化学
                labShiGuan_3.chemContainer.AddYP("碳酸氢钠", 0.04f);                                                                            //加药品
                labShiGuan_3.chemContainer.isDissolving = true;                                                                                 //添加药品为正在溶解
                labShiGuan_3.chemContainer.rongJieSpeed *= 3f;                                                                                  //溶解速度
            }
            else if (myObj.gmeObj == gmeShiGuan_4)                                                                                              //如果 是试管_4
            {
                labShiGuan_4 = myObj as LabObjectChem;                                                                                          //实验对象化学
                // Same substance as tube 2 but a smaller amount (0.012 against 0.05); tubes 3 and
                // 5 differ the same way (0.04 against 0.013).
                labShiGuan_4.chemContainer.AddYP("碳酸钠", 0.012f);                                                                             //加药品
                labShiGuan_4.chemContainer.isDissolving = true;                                                                                 //添加药品为正在溶解
                labShiGuan_4.chemContainer.rongJieSpeed *= 3f;                                                                                  //溶解速度
            }
            else if (myObj.gmeObj == gmeShiGuan_5)                                                                                              //如果 是试管_5
            {
                labShiGuan_5 = myObj as LabObjectChem;                                                                                          //实验对象化学
                labShiGuan_5.chemContainer.AddYP("碳酸氢钠", 0.013f);                                                                           //加药品
                labShiGuan_5.chemContainer.isDissolving = true;                                                                                 //添加药品为正在溶解
                labShiGuan_5.chemContainer.rongJieSpeed *= 3f;                                                                                  //溶解速度
            }
            else if (myObj.gmeObj == gmeShiGuan_6)                                                                                              //如果 是试管_6
            {
                labShiGuan_6 = myObj as LabObjectChem;                                                                                          //实验对象化学
                labShiGuan_6.chemContainer.AddYP("高锰酸钾", 0.01f);                                                                            //加药品
                labShiGuan_6.chemContainer.AddYP(_YaoPin.shui, 0.6f);                                                                           //加药品
                labShiGuan_6.chemContainer.AddYP(_YaoPin.zenvanoMengSuanJiaReRongYe, 1e-05f);                                                       //加药品
            }
            else if (myObj.gmeObj == gmeShui)                                                                                                   //如果 是水
            {
                // Starts at index 2, so menu entries 0 and 1 keep their prior state and every
                // later entry is set to 0.
                for (int i = 2; i < myObj.labMenu.iCount; i++)
                {
                    myObj.labMenu.iMenuState[i] = 0;                                                                                            //初始菜单状态
                }
                labShui = myObj as LabObjectChem;                                                                                               //实验对象化学
                labShui.chemContainer.AddYP(_YaoPin.shui, 2f);                                                                                  //加药品
                // Halves the container's existing speedXiShuQD multiplier instead of assigning an
                // absolute value.
                labShui.labRongQi.speedXiShuQD *= 0.5f;                                                                                         //下部开关倍数
            }
            else if (myObj.gmeObj == gmeFenTai)                                                                                                 //如果 是酚酞
            {
                for (int i = 2; i < myObj.labMenu.iCount; i++)
                {
                    myObj.labMenu.iMenuState[i] = 0;                                                                                            //初始菜单状态
                }
                labFenTai = myObj as LabObjectChem;                                                                                             //实验对象化学
                labFenTai.chemContainer.AddYP(_YaoPin.shui, 1.5f);                                                                              //加药品
                labFenTai.chemContainer.AddYP(_YaoPin.fenTaiReRongYe, 0.1f);                                                                    //加药品
            }
            else if (myObj.gmeObj.name.StartsWith("包/"))                                                                                      //如果是以包开头
            {
                myObj.intDates[2] = 0;                                                                                                              //初始数据
            }
            // A separate if, not chained, so it runs for every object, matched ones included;
            // entries 2, 5, 6 and 7 are left as they were and all others become -1, e.g. with
            // iCount 8 the indices 0, 1, 3 and 4 are hidden.
            if (myObj.gmeObj.name.StartsWith("MenuPrefix/"))
            {
                for (int i = 0; i < myObj.labMenu.iCount; i++)
                {
                    if (i == 2 || i == 5 || i == 6 || i == 7)
                    {
                        continue;
                    }
                    myObj.labMenu.iMenuState[i] = -1;                                                                                           //菜单状态＝隐藏
                }
            }
        }
        //-----
        for (int i = 0; i < 4; i++)
        {
            isAddH2o[i] = true;
        }
        // Found by exact GameObject name; the panel toggled on and off is the text's grandparent,
        // hidden here until Update has a hint to show.
        tiShi = GameObject.Find("Canvas_img_DiNei3_Text_语音控制文本").GetComponent<Text>();                                                        //获取组件
        tiShi.transform.parent.parent.gameObject.SetActive(false);
        // Sets the shared mouse state for the scene.
        Lab3D.mouseState = MouseState.UP;                                                                                                                       //鼠标状态(中)
    }
    /// <summary>
    /// Each check below dereferences a cached tube, so a tube missing from Lab3D.labObjs would make
    /// every frame throw here.
    /// </summary>
    private void Update()
    {
        // Fires on the first frame the tube holds any liquid and then clears its flag, so the
        // addition happens at most once per scene load.
        if (isAddH2o[0] && labShiGuan_2.labRongQi.liquidV > 0f)
        {
            // Tubes 2 and 4 get 0.000005 and tubes 3 and 5 get 0.0000000001, the same pairing the
            // hint flags below use.
            labShiGuan_2.chemContainer.AddYP(_YaoPin.zenvanoMengSuanJiaReRongYe, 0.000005f);
            isAddH2o[0] = false;
        }
        if (isAddH2o[1] && labShiGuan_3.labRongQi.liquidV > 0f)
        {
            labShiGuan_3.chemContainer.AddYP(_YaoPin.zenvanoMengSuanJiaReRongYe, 0.0000000001f);
            isAddH2o[1] = false;
        }
        if (isAddH2o[2] && labShiGuan_4.labRongQi.liquidV > 0f)
        {
            labShiGuan_4.chemContainer.AddYP(_YaoPin.zenvanoMengSuanJiaReRongYe, 0.000005f);
            isAddH2o[2] = false;
        }
        if (isAddH2o[3] && labShiGuan_5.labRongQi.liquidV > 0f)
        {
            labShiGuan_5.chemContainer.AddYP(_YaoPin.zenvanoMengSuanJiaReRongYe, 0.0000000001f);
            isAddH2o[3] = false;
        }
        // Change detection compares against the last recorded value, not last frame's, so slow
        // drift adds up until it exceeds 0.00001 and then refreshes the timestamp; e.g. a change
        // at t=10 stores 10 and that tube's hint lasts until t=13 unless the solid changes again.
        if (labShiGuan_2.labRongQi.liquidV > 0.7f && labShiGuan_2.labRongQi.liquidV < 20f && labShiGuan_2.labRongQi.solidV > 0f
            && Mathf.Abs(zhiLiang_Solid[0] - labShiGuan_2.labRongQi.solidV) > 0.00001f)
        {
            timeForTiShi[0] = Time.time;
            zhiLiang_Solid[0] = labShiGuan_2.labRongQi.solidV;
        }
        if (labShiGuan_3.labRongQi.liquidV > 0.7f && labShiGuan_3.labRongQi.liquidV < 20f && labShiGuan_3.labRongQi.solidV > 0f
            && Mathf.Abs(zhiLiang_Solid[1] - labShiGuan_3.labRongQi.solidV) > 0.00001f)
        {
            timeForTiShi[1] = Time.time;
            zhiLiang_Solid[1] = labShiGuan_3.labRongQi.solidV;
        }
        // Tubes 4 and 5 stop counting once liquid reaches 6, while tubes 2 and 3 allow up to 20;
        // below 0.7 no tube counts.
        if (labShiGuan_4.labRongQi.liquidV > 0.7f && labShiGuan_4.labRongQi.liquidV < 6f && labShiGuan_4.labRongQi.solidV > 0f
            && Mathf.Abs(zhiLiang_Solid[2] - labShiGuan_4.labRongQi.solidV) > 0.00001f)
        {
            timeForTiShi[2] = Time.time;
            zhiLiang_Solid[2] = labShiGuan_4.labRongQi.solidV;
        }
        if (labShiGuan_5.labRongQi.liquidV > 0.7f && labShiGuan_5.labRongQi.liquidV < 6f && labShiGuan_5.labRongQi.solidV > 0f
            && Mathf.Abs(zhiLiang_Solid[3] - labShiGuan_5.labRongQi.solidV) > 0.00001f)
        {
            timeForTiShi[3] = Time.time;
            zhiLiang_Solid[3] = labShiGuan_5.labRongQi.solidV;
        }
        // No change has ever been recorded for any tube, so the panel's state is left untouched.
        if (timeForTiShi[0] == 0f && timeForTiShi[1] == 0f && timeForTiShi[2] == 0f && timeForTiShi[3] == 0f)
        {
            return;
        }
        // Tubes 2 and 4 share the first flag and tubes 3 and 5 the second; each is true while its
        // latest change is under 3 seconds old.
        bool isTiShi_1 = Time.time - timeForTiShi[0] < 3f || Time.time - timeForTiShi[2] < 3f;
        bool isTiShi_2 = Time.time - timeForTiShi[1] < 3f || Time.time - timeForTiShi[3] < 3f;
        GameObject gmeTiShi = tiShi.transform.parent.parent.gameObject;
        // Both pairs active picks the first text, only the tube 2/4 pair the second, only the tube
        // 3/5 pair the third.
        if (isTiShi_1 && isTiShi_2)
        {
            tiShi.text = "试管C固体药品,不溶于水需滴加水";
        }
        else if (isTiShi_1)
        {
            tiShi.text = "试管B固体药品,不溶于水需滴加水";
        }
        else if (isTiShi_2)
        {
            tiShi.text = "试管A固体药品,不溶于水需滴加水";
        }
        else
        {
            // Once both pairs are older than 3 seconds the panel is hidden and stays hidden until
            // a new solid change is recorded.
            gmeTiShi.SetActive(false);
            return;
        }
        // Only activates when currently inactive, so a panel already showing is not switched on
        // again every frame.
        if (!gmeTiShi.activeSelf)
        {
            gmeTiShi.SetActive(true);
        }
    }
    //--- 场景跳转
    public void CXSY()
    {
        // Scene restart: clears links first, then calls Lab3D.Init1, then loads the scene named in
        // Lab3D.currentSceneName, which Start set for this scene and which runs Start again.
        Lab3D.RemoveAllLinkeds();                                                                                                                   //自动删除连线
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
