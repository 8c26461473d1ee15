/*
 * Runs one lab scene on the Lab3D framework. Start places the camera and names the scene. It also
 * binds scene GameObjects to their LabObjectChem objects, preloads the two bottles and trims the
 * menus. Each frame, and only while Lab3D.iPlayStation is 1, Update stirs beakers B and C through
 * JiaoBan. It then steps through the stages that OnButtonAdd3gNaClDown starts, trimming the
 * measuring cylinder's water to set volumes. A later beaker step uses TmpLab and TmpGme, which
 * raycast down from a tilted container's pour point, to find the container beneath it, send liquid
 * and move the beaker. CXSY resets Lab3D and reloads the menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class garvetec_chu_062_S : MonoBehaviour
{
    public GameObject gmeShaoBeiA;
    public GameObject gmeShaoBeiB;
    public GameObject gmeLiangTong;
    public GameObject gmeShaoBeiC;
    public GameObject gmeGuangKouPing;
    public GameObject gmeXiKouPingA;
    public GameObject gmeXiKouPingB;
    public GameObject gmeXiKouPing;
    public GameObject gmeYaoChi;
    public GameObject gmeYan;
    LabObjectChem LabShaoBeiA;
    LabObjectChem LabShaoBeiB;
    LabObjectChem LabLiangTong;
    LabObjectChem LabShaoBeiC;
    LabObjectChem LabGuangKouPing;
    LabObjectChem LabXiKouPingA;
    LabObjectChem LabXiKouPingB;
    LabObjectChem LabXiKouPing;
    GameObject[] _gmeShaoBei = new GameObject[2];//添加药品的烧杯
    /// <summary>
    /// Index into _gmeShaoBei of the beaker last found holding 47 of water; when both match in one
    /// frame the later one, C, wins.
    /// </summary>
    int _ShaoBeii;
    /// <summary>
    /// Stirring rods: element 0 is shown for beaker B and element 1 for beaker C by the two JiaoBan
    /// calls in Update.
    /// </summary>
    public GameObject[] gmeBoLiBangs;
    /// <summary>
    /// Set once either beaker holds 47 of water; nothing in this class clears it, so the pour step
    /// keeps running on later frames after that volume changes.
    /// </summary>
    bool _CanBeQinDao;

    //---------------------------------------
    #region Unity Callback
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.25f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80.0f / 255, 80.0f / 255, 80.0f / 255, 1.0f);
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);//初始化摄像机位置，进场动画，场景可移动的时候才能使用
        // The same scene name that CXSY reloads.
        Lab3D.currentSceneName = "SceneMenu_664";
        Lab3D.currentSceneTitleName = "SceneTitle_garvetec_chu_062";
        Lab3D.currentSceneNotesName = "garvetec_chu_062";
        Lab3D.titleNamePY = Lab3D.namePd;
        // Start positions of the small-mouth water bottle and beaker B; ShaoBeiPos reuses the
        // bottle's y and z when sliding it beside the measuring cylinder.
        _ShaoBeiH2O = gmeXiKouPing.transform.position;
        _ShaoBeiB = gmeShaoBeiB.transform.position;
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            // Each labObj is tested against every GameObject field, so an object matching none of
            // them only gets the menu trimming further down.
            if (labObj.gmeObj == gmeShaoBeiA)
            {
                LabShaoBeiA = labObj as LabObjectChem;
                // Beakers A, B and C get the same dissolving setup: dissolving on, rongJieSpeed
                // 0.005 and speedXiShuQD 2.5.
                LabShaoBeiA.chemContainer.isDissolving = true;
                LabShaoBeiA.chemContainer.rongJieSpeed = 0.005f;
                LabShaoBeiA.labRongQi.speedXiShuQD = 2.5f;
            }
            if (labObj.gmeObj == gmeShaoBeiB)
            {
                LabShaoBeiB = labObj as LabObjectChem;
                LabShaoBeiB.chemContainer.isDissolving = true;
                LabShaoBeiB.chemContainer.rongJieSpeed = 0.005f;
                LabShaoBeiB.labRongQi.speedXiShuQD = 2.5f;
            }
            if (labObj.gmeObj == gmeLiangTong)
            {
                LabLiangTong = labObj as LabObjectChem;
                // The measuring cylinder keeps menu entries 0 to 2; the skip further down stops
                // the generic pass from also clearing entry 2.
                for (int i = 3; i < labObj.labMenu.iCount; ++i)
                    labObj.labMenu.iMenuState[i] = 0;
            }
            if (labObj.gmeObj == gmeShaoBeiC)
            {
                LabShaoBeiC = labObj as LabObjectChem;
                LabShaoBeiC.chemContainer.isDissolving = true;
                LabShaoBeiC.chemContainer.rongJieSpeed = 0.005f;
                LabShaoBeiC.labRongQi.speedXiShuQD = 2.5f;
            }
            if (labObj.gmeObj == gmeGuangKouPing)
            {
                LabGuangKouPing = labObj as LabObjectChem;
                // The wide-mouth bottle starts with 100 g of NaCl and the small-mouth bottle with 90
                // g of water to measure from.
                LabGuangKouPing.chemContainer.AddYP_By_g("NaCl", 100f);
            }
            if (labObj.gmeObj == gmeXiKouPingA)
            {
                LabXiKouPingA = labObj as LabObjectChem;
                LabXiKouPingA.labRongQi.speedXiShuQD = 1f;
            }
            if (labObj.gmeObj == gmeXiKouPingB)
            {
                LabXiKouPingB = labObj as LabObjectChem;
                LabXiKouPingB.labRongQi.speedXiShuQD = 1f;
            }
            if (labObj.gmeObj == gmeXiKouPing)
            {
                LabXiKouPing = labObj as LabObjectChem;
                LabXiKouPing.chemContainer.AddYP_By_g("H2O", 90f);
                LabXiKouPing.labRongQi.speedXiShuQD = 4.5f;
            }
            // Menu-enabled objects other than the measuring cylinder keep only menu entries 0 and
            // 1.
            if (labObj.isMenuEnable == false) continue;
            if (labObj.gmeObj == gmeLiangTong) continue;
            for (int j = 2; j < labObj.labMenu.iCount; ++j)
                labObj.labMenu.iMenuState[j] = 0;
        }
        // Beakers B and C are the only candidates in the beaker pour step of Update.
        _gmeShaoBei[0] = gmeShaoBeiB;
        _gmeShaoBei[1] = gmeShaoBeiC;
        buttonText.text = Lab3D.languagesDic["Growth"];
    }
    bool isAdding;
    float fAdded;
    int state;//装置反应的阶段标识
    /// <summary>
    /// Stage of the beaker pour step; only the value 1 lets that step run, and the step sets it to
    /// 2 when it finishes.
    /// </summary>
    int StateShaoBei;
    // Update is called once per frame
    void Update()
    {
        int i, j;
        // Nothing below runs, stirring included, unless Lab3D.iPlayStation is 1.
        if (Lab3D.iPlayStation != 1)
        {
            return;
        }
        // Both calls share isJiaoBan, time_JB, index_NaCl and RJ_NaCl, so while one beaker is
        // stirring the other cannot start a stir.
        JiaoBan(LabShaoBeiB, gmeBoLiBangs[0]);
        JiaoBan(LabShaoBeiC, gmeBoLiBangs[1]);
        ////第一阶段
        if (state == 1)
        {
            // Stage 1 keeps the small-mouth bottle parked beside the cylinder while the cylinder
            // holds more than 47 of water, and sends off the surplus.
            ShaoBeiPos(47f);
            for (i = 0; i < LabLiangTong.chemContainer.yp.Count; i++)
            {
                if (LabLiangTong.chemContainer.yp[i].symbol != "H2O")
                    continue;
                if (LabLiangTong.chemContainer.yp_tiji[i] > 47f)
                {
                    float fDaoChu = LabLiangTong.chemContainer.yp_tiji[i] - 47f;
                    // The surplus goes to SendYaoPin with the small-mouth bottle's container; for
                    // example, 50 in the cylinder sends 3.
                    LabRongQi.SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, LabLiangTong.chemContainer, LabXiKouPing.chemContainer, fDaoChu);
                }
                else if (Mathf.Abs(LabLiangTong.chemContainer.yp_tiji[i] - 47f) <= 0.001f)
                {
                    // The 0.001 tolerance absorbs float error; once the volume sits at 47, the
                    // stage advances.
                    state = 2;
                }
            }
        }//第二阶段
        else if (state == 2)
        {
            for (i = 0; i < LabLiangTong.chemContainer.yp.Count; i++)
            {
                // Stage 2 waits until the cylinder's water entry reads exactly 0, meaning it has
                // been emptied while the entry still exists.
                if (LabLiangTong.chemContainer.yp[i].symbol == "H2O" && LabLiangTong.chemContainer.yp_tiji[i] == 0f)
                {
                    state = 3;
                }
            }
        }
        else if (state == 3)
        {
            // Stage 3 repeats stage 1 with a target of 25.
            ShaoBeiPos(25f);
            for (j = 0; j < LabLiangTong.chemContainer.yp.Count; j++)
            {
                // Any NaCl above 0.1 in the cylinder ends the whole Update for this frame, so the
                // beaker step below is skipped too.
                if (LabLiangTong.chemContainer.yp[j].symbol == "NaCl" && LabLiangTong.chemContainer.yp_tiji[j] > 0.1f)
                {
                    return;
                }
                if (LabLiangTong.chemContainer.yp[j].symbol == "H2O")
                {
                    if (LabLiangTong.chemContainer.yp_tiji[j] > 25f)
                    {
                        float fDaoChu = LabLiangTong.chemContainer.yp_tiji[j] - 25f;
                        LabRongQi.SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, LabLiangTong.chemContainer, LabXiKouPing.chemContainer, fDaoChu);
                    }
                    else if (LabLiangTong.chemContainer.yp_tiji[j] == 25f)
                    {
                        // State 4 is set only when the volume equals 25 exactly; no branch here
                        // acts on state 4.
                        state = 4;
                    }
                }
            }
        }
        if (StateShaoBei != 1)
        {
            return;
        }
        float fTiJi = 0f;
        // Looks through beakers B and C for one holding water within 0.001 of 47.
        for (int g = 0; g < 2; g++)
        {
            LabObjectChem labObjShaoBei = Lab3D.FindLabObjectByGameObject(_gmeShaoBei[g]) as LabObjectChem;
            for (int h = 0; h < labObjShaoBei.chemContainer.yp.Count; h++)
            {
                if (labObjShaoBei.chemContainer.yp[h].symbol == "H2O" && Mathf.Abs(labObjShaoBei.chemContainer.yp_tiji[h] - 47f) <= 0.001f)
                {
                    _CanBeQinDao = true;
                    _ShaoBeii = g;
                }
            }
        }

        if (!_CanBeQinDao)
        {
            return;
        }
        LabObjectChem labObjSrc = Lab3D.FindLabObjectByGameObject(_gmeShaoBei[_ShaoBeii]) as LabObjectChem;
        // labObjDest is the container under the beaker's pour point; TmpGme repeats the same
        // raycast to get its GameObject, and a null or non-beaker target ends the step.
        LabObjectChem labObjDest = TmpLab(labObjSrc);
        if (TmpGme(labObjSrc) != _gmeShaoBei[0] && TmpGme(labObjSrc) != _gmeShaoBei[1])
        {
            return;
        }
        for (int m = 0; m < labObjSrc.chemContainer.yp.Count; m++)
        {
            if (labObjSrc.chemContainer.yp[m].symbol == "H2O")
            {
                fTiJi = labObjSrc.chemContainer.yp_tiji[m];
            }
        }
        // Continues only once the source beaker's water is below 23.5; fDaoRu is the shortfall, so
        // 20 left gives 3.5.
        if (!(fTiJi < 23.5f))
        {
            return;
        }
        float fDaoRu = 23.5f - fTiJi;
        if (labObjSrc != null && labObjDest != null)
        {
            LabRongQi.SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, labObjDest.chemContainer, labObjSrc.chemContainer, fDaoRu);
        }
        // Puts the source beaker 0.127 to the right of the target on x, at y 0, keeping its own z.
        _gmeShaoBei[_ShaoBeii].transform.position = new Vector3(TmpGme(labObjSrc).transform.position.x + 0.127f, 0f, _gmeShaoBei[_ShaoBeii].transform.position.z);
        StateShaoBei = 2;
    }
    #endregion
    //---------------------------------------
    Vector3 _ShaoBeiB;
    Vector3 _ShaoBeiH2O;
    //---------------------------------------
    #region 函数实现
    //---------------------------------------
    #region 胶班的状态数据
    public GameObject gmeBoLiBang;
    public Text buttonText;
    public MeshRenderer mat3;
    public MeshRenderer mat6;
    #endregion

    /// <summary>
    /// Index of NaCl in the stirred container, or -1 when there is none; it is set when a stir
    /// starts and read when the stir is checked for stopping.
    /// </summary>
    int index_NaCl;
    /// <summary>
    /// Set when a stir starts: the water entry's yp_mol times ChemCommon.yp_shui.fenziliang times
    /// NaCl's d_rongjiedu over 100. For example, a product of 50 for the first two and d_rongjiedu
    /// 36 gives 18.
    /// </summary>
    float RJ_NaCl;

    float time_JB;//加冷却时间
    bool isJiaoBan;//胶班状态

    void JiaoBan(LabObjectChem labObj, GameObject gmeBLB)
    {
        // Containers reporting a negative liquidV are not stirred.
        if (labObj.labRongQi.liquidV < 0)
        {
            return;
        }
        // A stir starts when the container's labRongQi.isJiaoBan is raised and no stir is running.
        // The per-beaker rod appears, and the shared gmeBoLiBang is moved below the scene with its
        // renderer off.
        if (labObj.labRongQi.isJiaoBan && !isJiaoBan)
        {
            gmeBLB.SetActive(true);
            isJiaoBan = true;
            // If gmeBoLiBang is on layer 8 while the mouse is down, it moves to layer 0 and
            // ShowLine.IsResUse is set.
            if (gmeBoLiBang.layer == 8)
            {
                if (Lab3D.mouseState == MouseStateT.MOUSE_DOWN)
                {
                    gmeBoLiBang.layer = 0;
                    ShowLine.IsResUse = true;
                }
            }
            gmeBoLiBang.transform.position = new Vector3(0, -1, 0);
            gmeBoLiBang.GetComponentInChildren<MeshRenderer>().enabled = false;
            index_NaCl = labObj.chemContainer.GetYPIndex("NaCl");
            if (index_NaCl != -1)
            {
                RJ_NaCl = labObj.chemContainer.yp_mol[ChemCommon.ypname_to_index_in_ChemContainer(labObj.chemContainer, "H2O")] * ChemCommon.yp_shui.fenziliang * labObj.chemContainer.yp[index_NaCl].d_rongjiedu / 100f;
            }
        }
        // Without an active per-beaker rod, this container has no stir in progress.
        if (!gmeBLB.activeSelf)
        {
            return;
        }
        // Keeps the container's isJiaoBan raised for the whole stir.
        labObj.labRongQi.isJiaoBan = true;
        // time_JB starts at 0, so the first stir is tested on its first frame; each stop resets it
        // to 2 seconds for the next stir.
        time_JB -= Time.deltaTime;
        if (!(time_JB < 0))
        {
            return;
        }
        // The stir ends when there is no NaCl, when the NaCl mass is within 0.05 of RJ_NaCl or
        // above it, or when no solid remains. Otherwise this test repeats every frame, because
        // time_JB stays below zero.
        if (index_NaCl == -1 || (RJ_NaCl - labObj.chemContainer.yp_zhiliang[index_NaCl]) < 0.05f || labObj.labRongQi.solidV <= 0)
        {
            labObj.labRongQi.isJiaoBan = false;//溶解状态
            time_JB = 2f;
            isJiaoBan = false;
            gmeBLB.SetActive(false);
            // The shared rod returns beside the container, offset 0.1 on x and y.
            gmeBoLiBang.transform.position = labObj.gmeObj.transform.position + new Vector3(0.1f, 0.1f, 0);
            gmeBoLiBang.GetComponentInChildren<MeshRenderer>().enabled = true;
        }
    }
    //---------------------------------------
    public void OnButtonAdd3gNaClDown()
    {
        isAdding = true;
        fAdded = 0;
        // Setting state to 1 starts the cylinder stages in Update.
        state = 1;
        gmeYaoChi.SetActive(true);
        Lab3D.isMouseCtrlButton = true;
    }
    //初始化
    public void CXSY()
    {
        // Clears links and Lab3D state before the scene reloads.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("SceneMenu_664");
    }
    //---------------------------------------
    //---------------------------------------
    #region 移动瓶子
    void ShaoBeiPos(float zhiliang)
    {
        // For every water entry in the cylinder whose mass (yp_zhiliang) exceeds zhiliang, the
        // small-mouth bottle moves 0.127 right of the cylinder at its start y and z. The
        // cylinder's pouring and tilt flags are also cleared, a full redraw is requested and its
        // menu is hidden.
        int i = 0;
        for (; i < LabLiangTong.chemContainer.yp.Count; i++)
        {
            if (LabLiangTong.chemContainer.yp[i].symbol != "H2O")
                continue;
            if (LabLiangTong.chemContainer.yp_zhiliang[i] <= zhiliang)
                continue;
            gmeXiKouPing.transform.position = new Vector3(gmeLiangTong.transform.position.x + 0.127f, _ShaoBeiH2O.y, _ShaoBeiH2O.z);
            LabLiangTong.labRongQi.isQingDao = false;
            LabLiangTong.labRongQi.isDaoZhi = false;
            LabLiangTong.labRongQi.isReDrawAll = true;
            LabLiangTong.labMenu.isShowing = false;
        }
    }//移置小口瓶
    #endregion
    #region 调容器
    /// <summary>
    /// Returns the LabObjectChem that a pouring container would pour into, or null.
    /// </summary>
    LabObjectChem TmpLab(LabObjectChem labObj)
    {
        if (Lab3D.iPlayStation != 1)
            return null;
        if (!labObj.labRongQi.isQingDao)//没有倾倒，Drag
            return null;
        if (labObj.chemContainer.isMiFeng)
            return null;
        // The ray starts at qingDaoPoint in world space and runs 0.5 straight down, hitting only
        // the ObjTouchSmall layer.
        Ray ray = new Ray(labObj.gmeObj.transform.TransformPoint(labObj.labRongQi.qingDaoPoint), -Vector3.up);
        int i = 1 << LayerMask.NameToLayer("ObjTouchSmall");
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 0.5f, i))
        {
            GameObject go = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
            // A hit whose root has the pourer's own name gives null.
            if (go.name != labObj.name)
            {
                LabObjectChem labObj1 = Lab3D.FindLabObjectByGameObject(go) as LabObjectChem;
                if (labObj1 != null)
                {
                    if (labObj1.labRongQi.isQingDao)
                        return null;
                    if (labObj1.chemContainer.isMiFeng)
                        return null;
                    // The target must stand within 1 degree of upright about z; eulerAngles.z of
                    // 359.5 gives DeltaAngle -0.5 and is accepted, while 2 is not.
                    if (Mathf.Abs(Mathf.DeltaAngle(0f, go.transform.eulerAngles.z)) >= 1f)
                        return null;
                    return labObj1;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Same checks and raycast as TmpLab, but returns the target's root GameObject; the two must
    /// stay in step for the beaker step in Update to agree on its target.
    /// </summary>
    GameObject TmpGme(LabObjectChem labObj)
    {
        if (Lab3D.iPlayStation != 1)
            return null;
        if (!labObj.labRongQi.isQingDao)//没有倾倒，Drag
            return null;
        if (labObj.chemContainer.isMiFeng)
            return null;
        Ray ray = new Ray(labObj.gmeObj.transform.TransformPoint(labObj.labRongQi.qingDaoPoint), -Vector3.up);
        int i = 1 << LayerMask.NameToLayer("ObjTouchSmall");
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 0.5f, i))
        {
            GameObject go = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
            if (go.name != labObj.name)
            {
                LabObjectChem labObj1 = Lab3D.FindLabObjectByGameObject(go) as LabObjectChem;
                if (labObj1 != null)
                {
                    if (labObj1.labRongQi.isQingDao)
                        return null;

                    if (labObj1.chemContainer.isMiFeng)
                        return null;

                    if (Mathf.Abs(Mathf.DeltaAngle(0f, go.transform.eulerAngles.z)) >= 1f)
                        return null;
                    return go;
                }
            }
        }
        return null;
    }
    #endregion
    #endregion
}
