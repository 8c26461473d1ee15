/*
 * Sets up a chemistry lab scene: on start it places the camera, finds the lab objects for its
 * assigned tubes and beakers, fills them with starting reagents and locks some beaker menus. Each
 * frame it fades the liquid color of a tube flagged by its _ShiGuan_S057 component. While the
 * third beaker is pouring, it casts a ray down from its pour point to see whether the stream lands
 * in the first or second beaker. If so, it hides that beaker's liquid surface and shows a timed
 * hint. ShowHiddenSurface restores the hidden surface once pouring stops or the stream misses.
 * CSXY resets lab state and loads a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class garvetec_chu_057_S : MonoBehaviour
{

    //-----------------------
    public GameObject gmeShiGuanZhiJia;
    public GameObject gmeShiGuan1;
    public GameObject gmeShiGuan2;
    public GameObject gmeShaoBei1;
    public GameObject gmeShaoBei2;
    public GameObject gmeShaoBei3;
    /// <summary>
    /// Filled in Start by matching entries of Lab3D.labObjs against the GameObjects above; a field
    /// stays null if no entry matches.
    /// </summary>
    private LabObjectChem labShiGuan1;
    private LabObjectChem labShiGuan2;
    private LabObjectChem labShaoBei1;
    private LabObjectChem labShaoBei2;
    private LabObjectChem labShaoBei3;
    private LabObject labShiGuanZhiJia;
    /// <summary>
    /// Divisor for the tube liquid's alpha; starts at 1 and grows by one each time a tube's
    /// OBJECTKEY_04 volume drops to zero.
    /// </summary>
    private int iWaterFlush;
    /// <summary>
    /// Latch so that one emptying is counted once; it is cleared when the volume rises above zero
    /// again.
    /// </summary>
    private bool bCount;
    //---------------------
    //提示
    public GameObject Canvas;
    private GameObject Tishi;
    //定时器
    private float fAppearTime;
    private bool isStartCount;
    /// <summary>
    /// Liquid surface last hidden by the pour check, kept so ShowHiddenSurface can enable it again.
    /// </summary>
    private GameObject tarQDbottom;
    // Start is called before the first frame update
    public Text buttonText;

    void Start()
    {

        iWaterFlush = 1;
        // Tishi stays hidden until the pour check shows a message through it.
        Tishi = Lab3D.GetChildGameObjectStartsWith(Canvas, "Tishi");
        Tishi.SetActive(false);
        //-------------
        //----------设置实验相关UI界面参数
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60.0f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("CameraRig").GetComponent<Camera>(), 1);
        //-------------
        Lab3D.currentSceneName = CSConst.JinRuSceneName;
        //通知中心背景文字要标注的文字名称
        Lab3D.currentSceneNotesName = CSConst.CurrentSceneNotesPY;
        Lab3D.currentSceneTitleName = CSConst.CurrentScenetitleNamePY;

        foreach (LabObject labobj in Lab3D.labObjs)
        {

            if (labobj.gmeObj == gmeShiGuanZhiJia)
            {
                labShiGuanZhiJia = labobj;

            }
            else if (labobj.gmeObj == gmeShiGuan1)
            {
                labShiGuan1 = labobj as LabObjectChem;
                labShiGuan1.chemContainer.AddYP_By_ml(CSConst.OBJECTKEY_04, 5);
                labShiGuan1.chemContainer.AddYP_By_ml(CSConst.HE_H2O, 0.00001f);
                labShiGuan1.chemContainer.AddYP_By_ml(CSConst.HE_Solution, 0.0000001f);
            }
            else if (labobj.gmeObj == gmeShiGuan2)
            {
                labShiGuan2 = labobj as LabObjectChem;
                labShiGuan2.chemContainer.AddYP_By_ml(CSConst.OBJECTKEY_04, 5);
                labShiGuan2.chemContainer.AddYP_By_ml(CSConst.HE_H2O, 0.00001f);
                labShiGuan2.chemContainer.AddYP_By_ml(CSConst.HE_Solution, 0.0000001f);
            }
            else if (labobj.gmeObj == gmeShaoBei1)
            {
                labShaoBei1 = labobj as LabObjectChem;
                labShaoBei1.chemContainer.AddYP_By_ml(CSConst.HE_H2O, 60);
                // The first two beakers get menu states 0 to 2 set to -1 and menus turned off,
                // while the third beaker only has state 2 set to -1.
                labShaoBei1.labMenu.iMenuState[2] = -1;
                labShaoBei1.labMenu.iMenuState[0] = -1;
                labShaoBei1.labMenu.iMenuState[1] = -1;
                labShaoBei1.isMenuEnable = false;

            }
            else if (labobj.gmeObj == gmeShaoBei2)
            {
                labShaoBei2 = labobj as LabObjectChem;
                labShaoBei2.labMenu.iMenuState[2] = -1;
                labShaoBei2.labMenu.iMenuState[0] = -1;
                labShaoBei2.labMenu.iMenuState[1] = -1;
                labShaoBei2.chemContainer.AddYP_By_ml(CSConst.HE_Solution, 60);
                labShaoBei2.isMenuEnable = false;
            }
            else if (labobj.gmeObj == gmeShaoBei3)
            {
                labShaoBei3 = labobj as LabObjectChem;
                labShaoBei3.chemContainer.AddYP_By_ml(CSConst.OBJECTKEY_04, 60);
                labShaoBei3.labMenu.iMenuState[2] = -1;

            }






        }
        //---------------------------------------
        gmeShiGuan1.GetComponent<_ShiGuan_S057>().isNeedLayer = true;
        gmeShiGuan2.GetComponent<_ShiGuan_S057>().isNeedLayer = true;


        buttonText.text = Lab3D.languagesDic[CSConst.jn1];

        Lab3D.titleNamePY = CSConst.CurrentScenetitleNamePY;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 point;
        RaycastHit hit;
        GameObject childObject;
        // Only one tube is processed per frame, so if both are flagged, tube 2 waits until tube 1
        // is no longer flagged.
        if (gmeShiGuan1.GetComponent<_ShiGuan_S057>().isRuHua)
        {
            WaterFlush(labShiGuan1);
        }
        else if (gmeShiGuan2.GetComponent<_ShiGuan_S057>().isRuHua)
        {
            WaterFlush(labShiGuan2);
        }
        // While the beaker is not pouring, the ray check is skipped and any surface hidden earlier
        // is restored.
        if (!labShaoBei3.labRongQi.isQingDao)
        {
            ShowHiddenSurface();
            return;
        }
        // qingDaoPoint is local to the beaker, so it is turned into a world point before casting
        // 0.5 units straight down.
        point = gmeShaoBei3.transform.TransformPoint(labShaoBei3.labRongQi.qingDaoPoint);

        if (Physics.Raycast(new Ray(point, Vector3.down), out hit, 0.5f))
        {
            if (hit.collider.name == "HeSolutionJian")
            {
                // A hit on HeSolutionJian ends the frame even when its parent is neither beaker,
                // so the surface is not restored in that case; while the hit holds, the message is
                // shown again and isStartCount set on every frame.
                if (hit.collider.gameObject.transform.parent == gmeShaoBei1.transform
                    || hit.collider.gameObject.transform.parent == gmeShaoBei2.transform)
                {
                    childObject = hit.collider.gameObject.transform.parent.gameObject;
                    tarQDbottom = Lab3D.GetChildGameObjectByName(childObject, "HeSolution");
                    tarQDbottom.SetActive(false);
                    Tishi.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic[CSConst.jn2], 0, 3f);
                    isStartCount = true;
                }
                return;
            }
        }
        ShowHiddenSurface();
    }

    private void ShowHiddenSurface()
    {
        if (tarQDbottom != null && !tarQDbottom.activeInHierarchy)
        {
            tarQDbottom.SetActive(true);
        }
    }

    private void WaterFlush(LabObjectChem labobj)
    {

        // The remaining volume of OBJECTKEY_04 is looked up through the container's reagent index.
        float fAmount = labobj.chemContainer.yp_tiji[labobj.chemContainer.GetYPIndex(CSConst.OBJECTKEY_04)];
        if (fAmount == 0 && !bCount)
        {
            bCount = true;
            iWaterFlush++;
        }
        else if (fAmount > 0)
        {
            bCount = false;
        }

        // Alpha is 120/255 divided by iWaterFlush: about 0.47 at first, 0.24 after one emptying
        // and 0.16 after two. The mesh on the tube's child at index 6 takes the color.
        labobj.gmeObj.transform.GetChild(6).gameObject.GetComponent<MeshRenderer>().material.color = new Color(253f / 255, 249f / 255, 229f / 255, 120f / 255 / iWaterFlush);

    }

    /// <summary>
    /// 返回菜单页面
    /// </summary>
    public void CSXY()
    {
        // Lab3D state is reset before the scene named by JinRuSceneName is loaded, the same name
        // Start stores in currentSceneName.
        Lab3D.Init1();
        SceneManager.LoadScene(CSConst.JinRuSceneName);
    }
}
