/*
 * Sets up and runs one chemistry lab scene. Awake loads the scene's language table, so Start can
 * read the reset label from Lab3D.languagesDic. Start sets the camera, the scene names and the
 * camera bounds, and configures two lab objects found in Lab3D.labObjs. Update keeps loose grabbed
 * objects inside a box while the mouse is down, and slowly lowers the O2 in labJiQiPing's
 * container. OnDisable puts back other camera bounds, and CSXY resets Lab3D and reloads this
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class garvetec_chu_016_S : MonoBehaviour
{
    public GameObject gmeJiQiPingO2;

    bool isFirstUpdate;
    LabObjectChem labJiQiPing;
    LabObjectChem labYaoChi;
    /// <summary>
    /// Index of "O2" in labJiQiPing's container, found once in Start and used by Update to read and
    /// lower yp_mol.
    /// </summary>
    int O2_num;
    public UnityEngine.UI.Text buttonTex;
    void Awake()
    {
        Lab3D.LoadLanguages("garvetec_chu_016_S");
    }
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255, 80f / 255, 80f / 255);
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "garvetec_chu_016_S";
        Lab3D.currentSceneTitleName = "氧气的工业制法与A装置";
        Lab3D.currentSceneNotesName = "氧气的制法与性质(一)";
        Lab3D.titleNamePY = "化学 - 初中 - 氧气 - A装置";

        foreach (LabObject item in Lab3D.labObjs)
        {
            if(item.gmeObj==gmeJiQiPingO2)
            {
                labJiQiPing = item as LabObjectChem;
                // Clearing first means the container holds only the two substances added below,
                // whatever it started with.
                labJiQiPing.chemContainer.ClearYP();
                labJiQiPing.chemContainer.AddYP("O2", 0.29166666f / Lab3D.standardV * 0.9317755f);
                labJiQiPing.chemContainer.AddYP("yp_unreadable", 1.3f);
                O2_num = labJiQiPing.chemContainer.GetYPIndex("O2");
                // Only menu entry 6 gets state 2, and every other entry gets -1.
                for (int i = 0; i < labJiQiPing.labMenu.iCount; i++)
                {
                    if (i == 6)
                    {
                        labJiQiPing.labMenu.iMenuState[i] = 2;
                    }
                    else
                    {
                        labJiQiPing.labMenu.iMenuState[i] = -1;
                    }
                }
                labJiQiPing.chemContainer.isAutoFanYing = false;

                labJiQiPing.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("garvetec_fc_qi_li_0")]);
                labJiQiPing.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("garvetec_fc_gaiB")]);

                // Index 1 is the "garvetec_fc_gaiB" entry only if fcs was empty before the two
                // Adds, because ClearYP does not touch fcs.
                labJiQiPing.chemContainer.fcs[1].canBeShow = false;
            }
            else if (item.gmeObj.name.StartsWith("yqch_otherHide"))
            {
                labYaoChi = item as LabObjectChem;
                labYaoChi.isMenuEnable = true;
                for (int i = 0; i < labYaoChi.labMenu.iCount; i++)
                {
                    if (i == 2)
                    {
                        labYaoChi.labMenu.iMenuState[i] = 2;
                    }
                    else
                    {
                        labYaoChi.labMenu.iMenuState[i] = 0;
                    }
                }
                labYaoChi.chemContainer.isAutoFanYing = false;
                labYaoChi.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("garvetec_fc_qi_li_0")]);

                labYaoChi.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("garvetec_fc_gaiB")]);

                labYaoChi.chemContainer.fcs[1].canBeShow = false;
            }
        }
        // OnDisable replaces these bounds when the component is disabled.
        Lab3D.labScene.minCameraPosition1 = new Vector3(-6.8f, -0.6f, -7.15f);

        Lab3D.labScene.maxCameraPosition1 = new Vector3(4.35f, 1.2f, 0.04f);

        buttonTex.text = Lab3D.languagesDic["reset_"];
    }
    void OnDisable()
    {
        Lab3D.labScene.minCameraPosition1 = new Vector3(-3, -0.6f, -8.5f);
        Lab3D.labScene.maxCameraPosition1 = new Vector3(3, 1.2f, 2.6f);
    }
    void Update()
    {
        if (Lab3D.mouseState == MouseState.DOWN)
        {
            foreach (LabObject iEM_LABOBJS in Lab3D.labObjs)
            {
                // Only objects on the "IemGrabObj" layer with no parent are clamped, so objects
                // attached to something else are left where they are.
                if (iEM_LABOBJS.gmeObj.layer == LayerMask.NameToLayer("IemGrabObj")&&iEM_LABOBJS.gmeObj.transform.parent==null)
                {
                    float minX = -0.41f;

                    float ml = 0.24f, rotation = 0.5f;
                    if (iEM_LABOBJS.gmeObj.name.StartsWith("yqch_otherHide"))
                    {
                        minX = -0.43f;
                        ml = 0.25f;
                    }
                    // x is held within [minX, ml]. For example, a plain object at x = 0.3 moves to
                    // 0.24, and a "yqch_otherHide" object at x = -0.5 moves to -0.43.
                    if (iEM_LABOBJS.gmeObj.transform.position.x > ml)
                    {
                        iEM_LABOBJS.gmeObj.transform.position = new Vector3(ml, iEM_LABOBJS.gmeObj.transform.position.y, iEM_LABOBJS.gmeObj.transform.position.z);
                    }
                    else if (iEM_LABOBJS.gmeObj.transform.position.x < minX)
                    {
                        iEM_LABOBJS.gmeObj.transform.position = new Vector3(minX, iEM_LABOBJS.gmeObj.transform.position.y, iEM_LABOBJS.gmeObj.transform.position.z);
                    }
                    // The variable named rotation is only a height cap: y above 0.5 is set to 0.5.
                    if (iEM_LABOBJS.gmeObj.transform.position.y > rotation)
                    {
                        iEM_LABOBJS.gmeObj.transform.position = new Vector3(iEM_LABOBJS.gmeObj.transform.position.x, rotation, iEM_LABOBJS.gmeObj.transform.position.z);
                    }
                }
            }
        }
        // Update needs Start to have found the object matching gmeJiQiPingO2, because labJiQiPing
        // and O2_num come from it.
        if (!labJiQiPing.chemContainer.isMiFeng)
        {
            if (labJiQiPing.chemContainer.yp_mol[O2_num] > 0.004f)
            {
                // O2 falls by 0.00033 per second and stops once it is no longer above 0.004. Going
                // from 0.01 takes about 18 s, and the last step can end slightly below 0.004.
                labJiQiPing.chemContainer.yp_mol[O2_num] -= 0.00033f * Time.deltaTime;
            }
        }
    }

    public void CSXY()
    {
        // Lab3D.Init1 runs before the reload, and the reload then runs Awake and Start again.
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene("garvetec_chu_016_S");
    }


    //移动 位置
    IEnumerator ChangeViewPos()
    {
        yield return new WaitForSeconds(0.1f);
    }
}
