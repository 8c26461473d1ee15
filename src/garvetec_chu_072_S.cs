/*
 * Sets up and drives a lab scene with a beaker, three bottles, a measuring cylinder, a stirring
 * rod and a stirring object. Start sets the camera and scene names, binds each LabObjectChem whose
 * gmeObj matches an assigned GameObject, fills the containers and restricts their menus. Update
 * then runs every frame on the labShaoBei container. It caches the HCl and NaOH indices, keeps a
 * Cu2(OH)2CO3(s) entry at the NaOH amount, and swaps the rod for gmeJiaoBan on a 3-second timer
 * while HCl reports fLastMol above zero. Unity runs Start before the first Update, so labShaoBei
 * is bound by then.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_chu_072_S : MonoBehaviour
{
    public GameObject gmeShaoBei;
    public GameObject gmeXiKouPing_1;
    public GameObject gmeXiKouPing_2;
    public GameObject gmeXiKouPing_3;
    public GameObject gmeLiangTong;
    LabObjectChem labShaoBei;
    LabObjectChem labXiKouPing_1;
    LabObjectChem labXiKouPing_2;
    LabObjectChem labXiKouPing_3;
    LabObjectChem labLiangTong;
    public GameObject gmeBoLiBang;
    public GameObject gmeJiaoBan;
    public Text buttonText;
    /// <summary>
    /// -1 means not found yet. Update searches each frame until a real index is stored, then reuses
    /// it.
    /// </summary>
    int index_NaOH = -1;
    int index_HCl = -1;
    /// <summary>
    /// Seconds left before gmeJiaoBan is hidden again. Zero or less means no stirring is shown.
    /// </summary>
    float time_JiaoBan;
    void Start()
    {
		// These values fill camera slot 1, which initCamrea then applies because it is passed 1.
		Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.19f, -0.44f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.17f, -0.01f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);//初始化摄像机
        Lab3D.currentSceneName = "garvetec_chu_072_SY";
        Lab3D.currentSceneTitleName = "garvetec_chu_072";
        Lab3D.currentSceneNotesName = "garvetec_chu_072";//当前场景备注名
        Lab3D.titleNamePY = "garvetec_chu_072 碱式碳酸亚铜和量筒-SY";

        foreach (LabObject obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == gmeShaoBei)
            {
                labShaoBei = obj as LabObjectChem;
                labShaoBei.chemContainer.isAutoFanYing = false;
                // The beaker starts holding the HCl solution taken from the shared ChemCommon
                // list.
                labShaoBei.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("HCl(aq-2mol/L)")]);
                for (int i = 0; i < labShaoBei.labMenu.iCount; i++)
                {
                    // Only menu entries 3 and 4 get state 2. Every other entry is set to -1.
                    if (i == 3 || i == 4)
                        labShaoBei.labMenu.iMenuState[i] = 2;
                    else
                        labShaoBei.labMenu.iMenuState[i] = -1;
                }
            }
            else if (obj.gmeObj == gmeXiKouPing_1)
            {
                labXiKouPing_1 = obj as LabObjectChem;
                // The three bottles differ only in their first addition: 0.06, 4 g of a solid, and
                // 0.02. Each then gets 2 of the same NaOH entry.
                labXiKouPing_1.chemContainer.AddYP("NaOH(aq-(1/2)mol/L)", 0.06f);
                labXiKouPing_1.chemContainer.AddYP("NaOH(aq-(1/2)mol/L)", 2);
                labXiKouPing_1.labRongQi.speedXiShuQD = 1;
                // The loop starts at 2, so menu entries 0 and 1 keep their existing state.
                for (int i = 2; i < labXiKouPing_1.labMenu.iMenuState.Length; i++)
                {
                    labXiKouPing_1.labMenu.iMenuState[i] = 0;
                }
            }
            else if (obj.gmeObj == gmeXiKouPing_2)
            {
                labXiKouPing_2 = obj as LabObjectChem;
                labXiKouPing_2.chemContainer.AddYP_By_g("XiKouPing_2_Solid", 4);
                labXiKouPing_2.chemContainer.AddYP("NaOH(aq-(1/2)mol/L)", 2);
                labXiKouPing_2.labRongQi.speedXiShuQD = 1;
                for (int i = 2; i < labXiKouPing_2.labMenu.iMenuState.Length; i++)
                {
                    labXiKouPing_2.labMenu.iMenuState[i] = 0;
                }
            }
            else if (obj.gmeObj == gmeXiKouPing_3)
            {
                labXiKouPing_3 = obj as LabObjectChem;
                labXiKouPing_3.chemContainer.AddYP("NaOH(aq-(1/2)mol/L)", 0.02f);
                labXiKouPing_3.chemContainer.AddYP("NaOH(aq-(1/2)mol/L)", 2);
                labXiKouPing_3.labRongQi.speedXiShuQD = 1;
                for (int i = 2; i < labXiKouPing_3.labMenu.iMenuState.Length; i++)
                {
                    labXiKouPing_3.labMenu.iMenuState[i] = 0;
                }
            }
            else if (obj.gmeObj == gmeLiangTong)
            {
                labLiangTong = obj as LabObjectChem;
                for (int i = 2; i < labLiangTong.labMenu.iMenuState.Length; i++)
                {
                    labLiangTong.labMenu.iMenuState[i] = 0;
                }
            }
            else if (obj.gmeObj.name.StartsWith("GmeChemSy_T"))//记数菜单
            {
                for (int i = 2; i < obj.labMenu.iCount; i++)
                {
                    obj.labMenu.iMenuState[i] = 0;
                }
            }
        }

        buttonText.text = Lab3D.languagesDic["视图"];
        Lab3D.environmentQiTi = "G20";
		Lab3D.mouseState = MouseState.UP;//0自由视角，1绕物体旋转
    }

    void Update()
    {
        if (index_HCl == -1)
        {
            if (labShaoBei.chemContainer.fcs.Count > 0)
            {
                int a;
                // The loop has no break, so if the name appears more than once, the last match is
                // kept.
                for (a = 0; a < labShaoBei.chemContainer.fcs.Count; a++)
                {
                    if (labShaoBei.chemContainer.fcs[a].name == "HCl(aq-2mol/L)")
                    {
                        index_HCl = a;
                    }
                }
            }
        }
        if (index_NaOH == -1)
        {
            // GetYPIndex gives -1 until NaOH has been poured into the beaker, so the lookup
            // repeats every frame until then.
            index_NaOH = labShaoBei.chemContainer.GetYPIndex("NaOH(aq-(1/2)mol/L)");
        }
        // The carbonate entry copies the NaOH mole amount. For example, with 0.3 NaOH, the first
        // frame adds Cu2(OH)2CO3(s) at 0.3 and later frames overwrite it with the current NaOH
        // value.
        if (labShaoBei.chemContainer.GetYPIndex("NaOH(aq-(1/2)mol/L)") != -1)
        {
            if (labShaoBei.chemContainer.GetYPIndex("Cu2(OH)2CO3(s)") != -1)
            {
                labShaoBei.chemContainer.yp_mol[labShaoBei.chemContainer.GetYPIndex("Cu2(OH)2CO3(s)")] = labShaoBei.chemContainer.yp_mol[labShaoBei.chemContainer.GetYPIndex("NaOH(aq-(1/2)mol/L)")];
            }
            else
            {
                labShaoBei.chemContainer.AddYP("Cu2(OH)2CO3(s)", labShaoBei.chemContainer.yp_mol[labShaoBei.chemContainer.GetYPIndex("NaOH(aq-(1/2)mol/L)")]);
            }
        }
        if (index_HCl != -1 && index_NaOH != -1)
        {
            // Each frame with positive fLastMol resets the timer to 3. Stirring therefore lasts
            // until 3 seconds after fLastMol stops being positive.
            if (labShaoBei.chemContainer.fcs[index_HCl].fLastMol > 0)
            {
                if (!gmeJiaoBan.activeSelf)
                {
                    gmeJiaoBan.SetActive(true);
                    // The rod is moved off to (1,1,0) and its mesh hidden, so only gmeJiaoBan is
                    // seen while stirring.
                    gmeBoLiBang.transform.position = new Vector3(1, 1, 0);
                    ((MeshRenderer)gmeBoLiBang.GetComponentInChildren(typeof(MeshRenderer))).enabled = false;
                    gmeBoLiBang.transform.eulerAngles = new Vector3(0, 0, 0);
                }
                time_JiaoBan = 3;
            }
        }
        if (time_JiaoBan > 0)
        {
            time_JiaoBan -= Time.deltaTime;
            if (time_JiaoBan <= 0)
            {
                gmeJiaoBan.SetActive(false);
                // The rod reappears at a fixed offset from the beaker's current position.
                gmeBoLiBang.transform.position = labShaoBei.gmeObj.transform.position + new Vector3(0.05f, 0.07f, 0);
                ((MeshRenderer)gmeBoLiBang.GetComponentInChildren(typeof(MeshRenderer))).enabled = true;
            }
        }
    }


    void BiaoQian_Rotate(LabObjectChem Labobj, GameObject gmeobject)
    { 
        // A bottle with isQingDao set gets its "biaoqian" child turned to 90 degrees on the x
        // side. Otherwise the child is turned to 180 degrees on the negative z side.
        if (Labobj.labRongQi.isQingDao)
        {
            GameObject gmeTmp = Labobj.gmeObj.transform.Find("biaoqian").gameObject;
            gmeTmp.transform.localPosition = new Vector3(0.0204f, 0.0385f, 0);
            gmeTmp.transform.localEulerAngles = new Vector3(0, 90, 0);
            return;
        }
        // The passed gmeobject value is ignored and replaced by the found child.
        gmeobject = Labobj.gmeObj.transform.Find("biaoqian").gameObject;
        if (gmeobject != null)
        { 

            gmeobject.transform.localPosition = new Vector3(0, 0.0385f, -0.0204f);
            gmeobject.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
    }

    public void CXSY()
    {
        // Links are cleared first. LoadScene swaps scenes only at frame end, so Init1 runs before
        // the reloaded scene's Start.
        Lab3D.RemoveAllLinkeds();
        SceneManager.LoadScene("garvetec_chu_072_SY");
        Lab3D.Init1();
    }

    
    public void nDisable()
    {
        // Start sets this to "G20"; this method changes it to "G13".
        Lab3D.environmentQiTi = "G13";
    }
}
