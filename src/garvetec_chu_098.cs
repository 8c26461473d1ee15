/*
 * Runs a Unity lab scene in which the objects gmeYanSuan and gmeAnShui are filled with substances
 * and two cotton objects react. Start sets up the camera and scene texts, hides the two message
 * objects, caches four particle systems and binds the LabObjectChem entries that belong to the
 * assigned GameObjects. Each frame, Update reads the amounts under the keys "85842" and "87495" to
 * switch smoke emission between rate 2 and 0. It also checks the cotton links for type "85837" and
 * drains the two substances crosswise between the cottons through ReduceYP. Update reads the Lab
 * fields bound in Start, and CXSY resets shared Lab3D state and reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_chu_098 : MonoBehaviour {

    #region 引用

    // 引用游戏物体
    public GameObject gmeYanSuan, gmeAnShui, gmeYZBLG, gmeMianHua01, gmeMianHua02;    // 烟酸、氨水、异正丁辣酸、两种棉花
    public GameObject message, buZhouMessage;   // buZhouMessage是小横幅

    #endregion

    #region 私有变量

    // 烟酸、氨水、异正丁辣酸、两种棉花
    private LabObjectChem LabYanSuan, LabAnShui, LabYZBLG, LabMianHua01, LabMianHua02;

    // 粒子系统组件
    private ParticleSystem yanSuanSmoke, anShuiSmoke, mianHuaSmoke01, mianHuaSmoke02;

    // 一个标识01棉花是否连接出口01、同理02
    private bool isLink01, isLink02;

    // 两块棉花是否都已连接
    private bool isLink;

    #endregion

    #region 开始化

    void Start () {
        // 初始化摄像头信息
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;

        // 背景色
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);

        // 初始化摄像机
        Lab3D.labScene.initCamrea(GameObject.Find(Util.GetLabStr("63133")).GetComponent<Camera>(), 1);

        // 初始化场景名字
        Lab3D.currentSceneName = "garvetec_chu_098";

        // 题目信息
        Lab3D.currentSceneTitleName = Util.GetLabStr("97048");
        Lab3D.currentSceneNotesName = Util.GetLabStr("72623");

        // 项目名称
        Lab3D.titleNamePY = Util.GetLabStr("72625");

        message.SetActive(false);
        buZhouMessage.SetActive(false);

        // 获取烟酸、氨水、两种棉花的粒子系统组件
        yanSuanSmoke = gmeYanSuan.transform.Find(Util.GetLabStr("70672")).GetComponent<ParticleSystem>();
        anShuiSmoke = gmeAnShui.transform.Find(Util.GetLabStr("70672")).GetComponent<ParticleSystem>();
        mianHuaSmoke01 = gmeMianHua01.transform.Find(Util.GetLabStr("70672")).GetComponent<ParticleSystem>();
        mianHuaSmoke02 = gmeMianHua02.transform.Find(Util.GetLabStr("70672")).GetComponent<ParticleSystem>();

        // Entries are matched by reference to the assigned GameObjects, and any entry that matches
        // none is skipped. If a match is not a LabObjectChem, the `as` cast leaves its field null.
        foreach (LabObject lab in Lab3D.labObjs)
        {
            // 给液体赋值
            if (gmeYanSuan == lab.gmeObj)
            {
                LabYanSuan = lab as LabObjectChem;

                // 设置液体
                LabYanSuan.chemContainer.AddYP(Util.GetLabStr("63871"), 3F);
                LabYanSuan.chemContainer.AddYP(Util.GetLabStr("85842"), 1F);

                // 设置烟酸右键菜单关闭
                LabYanSuan.isMenuEnable = false;
            }
            else if (gmeAnShui == lab.gmeObj)
            {
                LabAnShui = lab as LabObjectChem;

                // 设置液体
                LabAnShui.chemContainer.AddYP(Util.GetLabStr("87495"), 1F);
                LabAnShui.chemContainer.AddYP(Util.GetLabStr("63871"), 3F);

                // 设置氨水右键菜单关闭
                LabAnShui.isMenuEnable = false;
            }
            else if (gmeMianHua01 == lab.gmeObj)
            {
                LabMianHua01 = lab as LabObjectChem;
            }
            else if (gmeMianHua02 == lab.gmeObj)
            {
                LabMianHua02 = lab as LabObjectChem;
            }
            else if (gmeYZBLG == lab.gmeObj)
            {
                LabYZBLG = lab as LabObjectChem;
            }
        }

        // 设置鼠标状态
        Lab3D.mouseState = MouseState.UP;
    }

    #endregion

    #region 更新

    // 更新
    void Update () {

        // 氨水有介质时 按装载量开关氨水烟雾
        if (LabAnShui.chemContainer.GetYPIndex(Util.GetLabStr("87495")) != -1)
        {
            if (LabAnShui.chemContainer.yp_mol[LabAnShui.chemContainer.GetYPIndex(Util.GetLabStr("87495"))] > 0)
            {
                SmokeController(anShuiSmoke, 2);
            }
            else
            {
                // 氨水装载量小于等于0
                SmokeController(anShuiSmoke, 0);
            }
        }

        // 烟酸有介质时 按装载量开关烟酸烟雾
        if (LabYanSuan.chemContainer.GetYPIndex(Util.GetLabStr("85842")) != -1)
        {
            if (LabYanSuan.chemContainer.yp_mol[LabYanSuan.chemContainer.GetYPIndex(Util.GetLabStr("85842"))] > 0)
            {
                SmokeController(yanSuanSmoke, 2);
            }
            else
            {
                // 关闭烟酸烟雾粒子
                SmokeController(yanSuanSmoke, 0);
            }
        }

        // 第一块棉花两种介质都有时出现白烟
        if (LabMianHua01.chemContainer.GetYPIndex(Util.GetLabStr("85842")) != -1 &&
            LabMianHua01.chemContainer.GetYPIndex(Util.GetLabStr("87495")) != -1)
        {
            float _as = LabMianHua01.chemContainer.yp_mol[LabMianHua01.chemContainer.GetYPIndex(Util.GetLabStr("85842"))];
            float _yxs = LabMianHua01.chemContainer.yp_mol[LabMianHua01.chemContainer.GetYPIndex(Util.GetLabStr("87495"))];

            if (_as > 0 && _yxs > 0)
            {
                SmokeController(mianHuaSmoke01, 2);
            }
            else
            {
                SmokeController(mianHuaSmoke01, 0);
            }
        }

        // 第二块棉花两种介质都有时出现白烟
        if (LabMianHua02.chemContainer.GetYPIndex(Util.GetLabStr("85842")) != -1 &&
            LabMianHua02.chemContainer.GetYPIndex(Util.GetLabStr("87495")) != -1)
        {
            float _as = LabMianHua02.chemContainer.yp_mol[LabMianHua02.chemContainer.GetYPIndex(Util.GetLabStr("85842"))];
            float _yxs = LabMianHua02.chemContainer.yp_mol[LabMianHua02.chemContainer.GetYPIndex(Util.GetLabStr("87495"))];

            if (_as > 0 && _yxs > 0)
            {
                SmokeController(mianHuaSmoke02, 2);
            }
            else
            {
                SmokeController(mianHuaSmoke02, 0);
            }
        }

        // 第一块棉花的连接
        if (LabMianHua01.linkedTos.Count > 0)
        {
            // The first link of type "85837" sets the flag and stops the loop. If no entry
            // matches, the flag ends false after the last entry.
            for (int i = 0; i < LabMianHua01.linkedTos.Count; i++)
            {
                if (LabMianHua01.linkedTos[i].linkType == Util.GetLabStr("85837"))
                {
                    isLink01 = true;
                    break;
                }
                isLink01 = false;
            }
        }

        // 第二块棉花的连接
        if (LabMianHua02.linkedTos.Count > 0)
        {
            for (int i = 0; i < LabMianHua02.linkedTos.Count; i++)
            {
                if (LabMianHua02.linkedTos[i].linkType == Util.GetLabStr("85837"))
                {
                    isLink02 = true;
                    break;
                }
                isLink02 = false;
            }
        }

        // 两块棉花都连接
        isLink = isLink01 && isLink02;

        // 第一块棉花的氨水与第二块棉花的烟酸互串
        if (LabMianHua01.chemContainer.GetYPIndex(Util.GetLabStr("85842")) != -1 &&
            LabMianHua02.chemContainer.GetYPIndex(Util.GetLabStr("87495")) != -1)
        {
            float _as = LabMianHua01.chemContainer.yp_mol[LabMianHua01.chemContainer.GetYPIndex(Util.GetLabStr("85842"))];
            float _yxs = LabMianHua02.chemContainer.yp_mol[LabMianHua02.chemContainer.GetYPIndex(Util.GetLabStr("87495"))];

            if (_as > 0 && _yxs > 0)
            {
                // 非连接状态 两块棉花相距小于0.05f则相融
                if (!isLink01 && !isLink02)
                {
                    // The distance is between the two transforms' world positions, and any gap
                    // under 0.05 counts as touching.
                    if (Vector3.Distance(gmeMianHua01.transform.position, gmeMianHua02.transform.position) < 0.05f)
                    {
                        SmokeController(mianHuaSmoke01, 2);
                        ReduceYP(LabMianHua01, Util.GetLabStr("85842"), LabMianHua02, Util.GetLabStr("87495"));
                    }
                    else
                    {
                        // 跟距大于0.05 关闭棉花1粒子
                        SmokeController(mianHuaSmoke01, 0);
                    }
                }

                // 连接状态
                if (isLink)
                {
                    // This logs the text for key "95092" to the console on every frame the
                    // condition holds.
                    print(Util.GetLabStr("95092"));
                    ReduceYP(LabMianHua01, Util.GetLabStr("85842"), LabMianHua02, Util.GetLabStr("87495"));
                }
            }
            else
            {
                SmokeController(mianHuaSmoke01, 0);
            }
        }

        // 第一块棉花的烟酸与第二块棉花的氨水互串
        if (LabMianHua01.chemContainer.GetYPIndex(Util.GetLabStr("87495")) != -1 &&
            LabMianHua02.chemContainer.GetYPIndex(Util.GetLabStr("85842")) != -1)
        {
            float _yxs = LabMianHua01.chemContainer.yp_mol[LabMianHua01.chemContainer.GetYPIndex(Util.GetLabStr("87495"))];
            float _as = LabMianHua02.chemContainer.yp_mol[LabMianHua02.chemContainer.GetYPIndex(Util.GetLabStr("85842"))];

            if (_yxs > 0 && _as > 0)
            {
                // 非连接状态 两块棉花相距小于0.05f则相融
                if (!isLink01 && !isLink02)
                {
                    if (Vector3.Distance(gmeMianHua01.transform.position, gmeMianHua02.transform.position) < 0.05f)
                    {
                        SmokeController(mianHuaSmoke02, 2);
                        ReduceYP(LabMianHua01, Util.GetLabStr("87495"), LabMianHua02, Util.GetLabStr("85842"));
                    }
                    else
                    {
                        SmokeController(mianHuaSmoke02, 0);
                    }
                }

                // 连接状态
                if (isLink)
                {
                    print(Util.GetLabStr("95130"));
                    ReduceYP(LabMianHua01, Util.GetLabStr("87495"), LabMianHua02, Util.GetLabStr("85842"));
                }
            }
            else
            {
                SmokeController(mianHuaSmoke02, 0);
            }
        }
    }
    #endregion

    #region 调用方法
    /// <summary>
    /// 粒子特效调用
    /// </summary>
    /// <param name="ps"></param>
    /// <param name="rate"></param>
    public void SmokeController(ParticleSystem ps, int rate)
    {
        // EmissionModule is a struct that forwards to its particle system, so setting rateOverTime
        // on this local copy changes the live emission without assigning it back. The int rate
        // becomes a constant rate.
        ParticleSystem.EmissionModule _emission = ps.emission;
        _emission.rateOverTime = rate;
    }

    /// <summary>
    /// 浓度更新
    /// </summary>
    /// <param name="lab01"></param>
    /// <param name="str01"></param>
    /// <param name="lab02"></param>
    /// <param name="str02"></param>
    public void ReduceYP(LabObjectChem lab01, string str01, LabObjectChem lab02, string str02)
    {
        // Each call takes 0.000001 from each named substance, and Update calls this at most once
        // per frame for each branch. At 60 frames per second that is 0.00006 per second, so an
        // amount of 1 lasts about 16,700 seconds. The > 0 checks in Update stop the calls once
        // either amount reaches 0 or below.
        lab01.chemContainer.AddYP(str01, -0.000001f);
        lab02.chemContainer.AddYP(str02, -0.000001f);
    }
    #endregion

    #region 按钮方法
    /// <summary>
    /// 重选实验调用函数
    /// </summary>
    public void CXSY()
    {
        // Lab3D is reached through its type rather than the scene, so its links and state are
        // reset before the load. Start in the reloaded scene then binds the objects again.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();

        SceneManager.LoadScene("garvetec_chu_098");
    }
    #endregion

}
