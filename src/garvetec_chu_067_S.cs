/*
 * Runs one chemistry lab scene in which an H_2SO_4 container and a water container are poured into
 * two beakers. Start fills the containers, binds the scene's lab objects to the fields by
 * comparing GameObjects, and limits their menus. Update then works each frame: it raycasts down
 * from a tilted container's pour point, moves water between the beakers by the ratio
 * UpdateH2SO4_ND returns, runs a three-second stirring-rod animation, and raises or lowers beaker
 * 1's wendu. Start must bind all four lab objects before Update runs, or the field reads fail.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_chu_067_S : MonoBehaviour
{
    public GameObject gmeH2SO4;
    public GameObject gmeH2O;
    public GameObject gmeShaoBei_1;
    public GameObject gmeShaoBei_2;
    LabObjectChem labH2SO4;
    LabObjectChem labH2O;
    LabObjectChem labShaoBei_1;
    LabObjectChem labShaoBei_2;
    public Text TiShi_text;
    public GameObject gmeBoLiBang;
    public GameObject gmeBoLiBangJiaoBan;
    public Text buttonText;
    float old_h2o_shaobei = 0.0f;
    /// <summary>
    /// Beaker 1's liquidV, captured on the first frame the water ray hits; 0 means no baseline yet,
    /// and it is cleared when the ray misses.
    /// </summary>
    float old_liquid = 0.0f;
    /// <summary>
    /// Seconds left on the stirring animation; pouring acid sets it to 3.0, and Update counts it
    /// down.
    /// </summary>
    float time_JiaoBan = 0;
    IEnumerator ChangeViewPos()
    {
        yield return new WaitForSeconds(0.1f);
    }
    public void CXSY()
    {
        // Linked state is cleared and reinitialized before the reload, so the new scene instance
        // starts without leftover links.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("garvetec_chu_067_S");
    }
    // Start is called before the first frame update
    void Start()
    {
        Lab3D.titleNamePY = "chmhxfy_hxsycl_10";
        buttonText.text = Lab3D.languagesDic["Languages_chmhxfy_hxsycl_10"];
        //下面是必需的设置
        Lab3D.currentSceneName = "garvetec_chu_067_S";
        Lab3D.currentSceneTitleName = "chmhxfy_hxsycl_10";
        Lab3D.currentSceneNotesName = "chmhxfy_hxsycl_10_1";
        //附加的设置
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.31f,-0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0,0.25f,0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f,0.3137255f,0.3137255f,1);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.mouseState = MouseState.UP;
        // Each lab object is matched by its GameObject, so a beaker with no match leaves its field
        // null.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShaoBei_1)
            {
                labShaoBei_1 = labObj as LabObjectChem;
                labShaoBei_1.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeShaoBei_2)
            {
                labShaoBei_2 = labObj as LabObjectChem;
                labShaoBei_2.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeH2SO4)
            {
                labH2SO4 = labObj as LabObjectChem;
                labH2SO4.chemContainer.AddYP_By_ml("H_2O",100);
                // Water is added in ml, but this amount goes through AddYP, whose unit is not
                // shown.
                labH2SO4.chemContainer.AddYP("H_2SO_4",9.2f);
                labH2SO4.labRongQi.speedXiShuQD = 5;
            }
            else if (labObj.gmeObj == gmeH2O)
            {
                labH2O = labObj as LabObjectChem;
                labH2O.chemContainer.AddYP_By_ml("H_2O",100);                
            }
        }
        // Menu entries from index 2 up are set to 0, and entries 0 and 1 keep their state.
        // labH2O's menu must be at least as long as labH2SO4's.
        for (int i = 2; i < labH2SO4.labMenu.iCount; i++)
        {
            labH2SO4.labMenu.iMenuState[i] = 0;
            labH2O.labMenu.iMenuState[i] = 0;
        }
        // The hint is shown or hidden through its parent panel, not through the Text itself.
        TiShi_text.transform.parent.gameObject.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        if (labH2O.labRongQi.isQingDao)
        {
            if (labH2O.chemContainer.liquidV>0)
            {
                Vector3 endPos = labH2O.gmeObj.transform.TransformPoint(labH2O.labRongQi.qingDaoPoint);
                Ray ray = new Ray(endPos, Vector3.down);
                int layerMask = 1 << LayerMask.NameToLayer("unUse");
                RaycastHit raycastHit;
                if (Physics.Raycast(ray, out raycastHit, 0.5f, layerMask))
                {
                    // If beaker 1 is empty, the baseline stays 0 and is taken again on every
                    // frame.
                    if (old_liquid == 0)
                    {
                        old_liquid = labShaoBei_1.chemContainer.liquidV;
                    }
                    if (Lab3D.GetRootGameObjectFormChild(raycastHit.transform.gameObject, 1).name == gmeShaoBei_1.name)
                    {
                        // A ratio above 0.8 moves the water poured since the baseline into beaker
                        // 2. Beaker 2 is then placed just below beaker 1's liquid surface, its
                        // wendu is set to 100 and hint 0_3 is shown. The water container is also
                        // moved by 0.05 in x and y on every frame this holds.
                        if (UpdateH2SO4_ND(labShaoBei_1) > 0.8f)
                        {
                            LabRongQi.SendYaoPin("H_2O", labShaoBei_1.chemContainer, labShaoBei_2.chemContainer, labShaoBei_1.chemContainer.liquidV - old_liquid);
                            labShaoBei_2.gmeObj.transform.position = new Vector3(gmeShaoBei_2.transform.position.x, gmeShaoBei_1.transform.position.y + labShaoBei_1.labRongQi.liquidHeight - 0.002f, 0);
                            labShaoBei_2.chemContainer.wendu = 100;
                            TiShi_text.transform.parent.gameObject.SetActive(true);
                            TiShi_text.text = Lab3D.languagesDic["Languages_TiSHi_0_3"];
                            labH2O.gmeObj.transform.position += new Vector3(0.05f, 0.05f, 0);
                        }
                        else
                        {
                            labShaoBei_2.gmeObj.transform.position = new Vector3(gmeShaoBei_2.transform.position.x, gmeShaoBei_1.transform.position.y + labShaoBei_1.labRongQi.liquidHeight - 0.002f, 0);
                            labShaoBei_2.chemContainer.wendu = 20;
                            // Above 4, beaker 2 returns liquidV times deltaTime each frame. For
                            // example, 10 at 60 fps sends about 0.167. At 4 or below, the rest
                            // goes at once.
                            if (labShaoBei_2.chemContainer.liquidV > 4)
                            {
                                LabRongQi.SendYaoPin("H_2O", labShaoBei_2.chemContainer, labShaoBei_1.chemContainer, labShaoBei_2.chemContainer.liquidV * Time.deltaTime);
                            }
                            else if (labShaoBei_2.chemContainer.liquidV > 0)
                            {
                                LabRongQi.SendYaoPin("H_2O", labShaoBei_2.chemContainer, labShaoBei_1.chemContainer, labShaoBei_2.chemContainer.liquidV);
                            }
                        }
                    }
                }
                else
                {
                    old_liquid = 0;
                }
            }
        }

        if (labH2SO4.labRongQi.isQingDao && labH2SO4.chemContainer.liquidV > 0)
        {
            Vector3 endPos = labH2SO4.gmeObj.transform.TransformPoint(labH2SO4.labRongQi.qingDaoPoint);
            Ray ray = new Ray(endPos, Vector3.down);
            int layerMask = 1 << LayerMask.NameToLayer("unUse");
            RaycastHit raycastHit;
            if (Physics.Raycast(ray, out raycastHit, 0.5f, layerMask))
            {
                float nd = UpdateH2SO4_ND(labShaoBei_1);
                // Compares the pour point's x offset from beaker 1's center with 0.027. An offset
                // of 0.027 or less always starts stirring and shows hint 0_2.
                if (endPos.x - gmeShaoBei_1.transform.position.x > 0.027f)
                {
                    if (nd < 0.85f && labShaoBei_1.chemContainer.liquidV > 2)
                    {
                        // The static rod's first-child mesh is hidden and the animated rod is
                        // shown instead. If the rod is the object in use, it is flagged and moved
                        // to the unUse layer.
                        if (!gmeBoLiBangJiaoBan.activeSelf)
                        {
                            gmeBoLiBangJiaoBan.SetActive(true);
                            gmeBoLiBang.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                            if (ShowLine.UseObj == gmeBoLiBang)
                            {
                                ShowLine.IsResUse = true;
                                gmeBoLiBang.layer = LayerMask.NameToLayer("unUse");
                            }
                        }
                        // This is reset on every frame of pouring, so stirring lasts three seconds
                        // after pouring stops.
                        time_JiaoBan = 3.0f;
                    }
                    TiShi_text.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    if (!gmeBoLiBangJiaoBan.activeSelf)
                    {
                        gmeBoLiBangJiaoBan.SetActive(true);
                        gmeBoLiBang.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
                        if (ShowLine.UseObj == gmeBoLiBang)
                        {
                            ShowLine.IsResUse = true;
                            gmeBoLiBang.layer = LayerMask.NameToLayer("unUse");
                        }
                    }
                    time_JiaoBan = 3.0f;
                    TiShi_text.text = Lab3D.languagesDic["Languages_TiSHi_0_2"];
                    TiShi_text.transform.parent.gameObject.SetActive(true);
                }
            }
            else
            {
                // Hint 0_2 is hidden only when it is the text on screen and the water container is
                // not on the DefaultObj layer.
                if (labH2O.gmeObj.layer != LayerMask.NameToLayer("DefaultObj") && TiShi_text.text.StartsWith(Lab3D.languagesDic["Languages_TiSHi_0_2"]))
                {
                    TiShi_text.transform.parent.gameObject.SetActive(false);
                }
            }
        }

        if (labShaoBei_2.chemContainer.liquidV > 0 && labShaoBei_2.chemContainer.wendu == 100)
        {
            // While beaker 2's wendu is 100, it loses H_2O at 2 per second, with no destination
            // container.
            LabRongQi.SendYaoPin("H_2O", labShaoBei_2.chemContainer, null, 2 * Time.deltaTime);
        }

        if (time_JiaoBan > 0)
        {
            time_JiaoBan -= Time.deltaTime;
            // wendu rises 3 per second while stirring. It can end up one step above 32 because the
            // check comes before the add.
            if (labShaoBei_1.chemContainer.wendu < 32)
            {
                labShaoBei_1.chemContainer.wendu += 3 * Time.deltaTime;
            }
            if (time_JiaoBan <= 0)
            {
                time_JiaoBan = 0;
                // When the timer runs out, the static rod is restored with zero rotation at the
                // animated rod's position.
                gmeBoLiBangJiaoBan.SetActive(false);
                gmeBoLiBang.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
                gmeBoLiBang.transform.eulerAngles = Vector3.zero;
                gmeBoLiBang.transform.position = gmeBoLiBangJiaoBan.transform.position;
            }
        }
        else if (labShaoBei_1.chemContainer.wendu > 20)
        {
            // Without stirring, wendu falls 0.1 per second, so going from 32 back to 20 takes 120
            // seconds.
            labShaoBei_1.chemContainer.wendu -= 0.1f * Time.deltaTime;
        }
    }

    /// <summary>
    /// 更新硫酸液体的浓度
    /// </summary>
    float UpdateH2SO4_ND(LabObjectChem tmplabObj)
    {
        float H2SO4_zhiliang = 0;
        // yp and yp_zhiliang are parallel lists, matched by index. The first H_2SO_4 entry found
        // is the one used.
        for (int i = 0; i < tmplabObj.chemContainer.yp.Count; i++)
        {
            if (tmplabObj.chemContainer.yp[i].symbol == "H_2SO_4")
            {
                H2SO4_zhiliang = tmplabObj.chemContainer.yp_zhiliang[i];
                break;
            }
            else
            {
                H2SO4_zhiliang = 0;
            }
        }
        // The H_2SO_4 mass is divided by the total mass. For example, 9.2 out of 109.2 gives about
        // 0.084. If nothing is present, 0/0 gives NaN, and every comparison made with NaN is
        // false.
        return H2SO4_zhiliang / tmplabObj.chemContainer.all_zhi_liang;
    }
}
