/*
 * Sets up one lab scene and then drives a timed change in the second test tube. Start configures
 * the shared camera, background and scene names in Lab3D, then scans Lab3D.labObjs for the lab
 * objects behind the three assigned GameObjects, fills their chemContainers and limits their
 * menus. Update looks up one reagent's index in the second tube and raises its chendian_mol_reduce
 * while the tube is shaken, and more slowly once chendian_mol_add has held still for over three
 * seconds. FixedUpdate adds a reagent in small steps while solid is present and isTrue is
 * positive, and CXSY restarts the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class garvetec_zenvano_023_S : MonoBehaviour
{

    public GameObject gmeShiGuan_1;
    public GameObject gmeShiGuan_2;
    public GameObject gmeShiJiPing;

    LabObjectChem labShiJiPing;
    LabObjectChem labShiGuan_1;
    LabObjectChem labShiGuan_2;

    int isTrue;
    bool HaveSolid;
    /// <summary>
    /// -1 means the reagent has not been found yet, so Update repeats GetYPIndex each frame until
    /// it returns another value.
    /// </summary>
    int index_gt = -1;
    /// <summary>
    /// Time.time at the last change of chendian_mol_add; 0 means no change has been seen yet.
    /// </summary>
    float time_Lz;
    /// <summary>
    /// Last seen chendian_mol_add value, used only to detect changes.
    /// </summary>
    float chenDian;
    // Use this for initialization
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;

        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1);

        Lab3D.labScene.initCamrea(GameObject.Find("WHG_new").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "scene_108250";
        Lab3D.currentSceneTitleName = "title_108276";
        Lab3D.currentSceneNotesName = "notes_108292";
        Lab3D.titleNamePY = "Gaoshiyanc_Hxxywdgl_sl";

        // Lab objects are matched by reference to the GameObjects assigned to the fields, and any
        // object that matches none is left untouched.
        foreach (LabObject lab in Lab3D.labObjs)
        {
            if (lab.gmeObj == gmeShiGuan_1)
            {
                labShiGuan_1 = lab as LabObjectChem;
                labShiGuan_1.chemContainer.AddYP("yp_108394", 0.02f);
                labShiGuan_1.chemContainer.AddYP("二氧化碳", 0.3f);
                // Every menu entry except index 2 is set to -1, so only entry 2 keeps its state.
                for (int i = 0; i < lab.labMenu.iCount; i++)
                {
                    if (i != 2)
                    {
                        lab.labMenu.iMenuState[i] = -1;
                    }
                }
            }
            else if (lab.gmeObj == gmeShiGuan_2)
            {
                labShiGuan_2 = lab as LabObjectChem;
                labShiGuan_2.chemContainer.AddYP("yp_108416", 0.02f);
                labShiGuan_2.chemContainer.AddYP("二氧化碳", 0.3f);
                for (int i = 0; i < lab.labMenu.iCount; i++)
                {
                    if (i != 2)
                    {
                        lab.labMenu.iMenuState[i] = -1;
                    }
                }
            }
            else if (lab.gmeObj == gmeShiJiPing)
            {
                // The bottle's menu is switched off completely rather than per entry.
                lab.isMenuEnable = false;
                labShiJiPing = lab as LabObjectChem;
                labShiJiPing.chemContainer.AddYP("yp_108438", 0.08f);
                labShiJiPing.chemContainer.AddYP("二氧化碳", 2f);
            }
        }

        Lab3D.mouseState = MouseState.UP;
    }
    // Update is called once per frame
    void Update()
    {
        if (index_gt == -1)
        {
            index_gt = labShiGuan_2.chemContainer.GetYPIndex("yp_108458");
        }
        if (index_gt != -1 && labShiGuan_2.labRongQi.isZhenDang)
        {
            // Scaled by deltaTime, so the rate does not depend on frame rate: 0.0005 per second of
            // shaking, about 8.3e-6 per frame at 60 fps.
            labShiGuan_2.chemContainer.chendian_mol_reduce[index_gt] += 0.0005f * Time.deltaTime;
        }
        if (index_gt != -1 && labShiGuan_2.chemContainer.yp_zhiliang[index_gt] > 0)
        {
            // Each new value restarts the three-second timer below.
            if (chenDian != labShiGuan_2.chemContainer.chendian_mol_add[index_gt])
            {
                chenDian = labShiGuan_2.chemContainer.chendian_mol_add[index_gt];
                time_Lz = Time.time;
            }
        }
        // If the last change came at Time.time 10, a reduction of 3e-05 per second applies from 13
        // onward; time_Lz > 0 holds this back until a change has been recorded.
        if (Time.time - time_Lz > 3f && time_Lz > 0)
        {
            labShiGuan_2.chemContainer.chendian_mol_reduce[index_gt] += 3e-05f * Time.deltaTime;
        }
    }

    void FixedUpdate()
    {
        if (labShiGuan_2.labRongQi.solidV > 0 && isTrue > 0)
        {
            // Each physics step adds 0.0005 and uses up one count, so a count of n adds n × 0.0005
            // in total.
            labShiGuan_2.chemContainer.AddYP("yp_108486", 0.0005f);
            isTrue--;
        }
    }

    #region 按钮事件
    ///<summary>
    ///<para>方法-重新实验</para>
    ///</summary>
    public void CXSY()
    {
        // Links are cleared and Lab3D is reinitialised before the scene named in Start is loaded
        // again.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
    #endregion
}
