/*
 * Sets up a chemistry scene by pointing the shared Lab3D camera and title values at it and
 * matching each lab object to an assigned GameObject, which seeds water in one beaker and 0.1, 0.5
 * and 2 g of NaCl in the three LvZhi containers. Each frame, JiaoBan runs for beakers A, B and C
 * in turn. When a beaker's stir flag rises, its Soln001 child is shown and glass rods are parked
 * out of sight until stirring may end. CXSY clears and reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_chu_060_S : MonoBehaviour
{
    // 仪器对象
    private LabObjectChem LabLianTong;
    private LabObjectChem LabShaoBei;
    private LabObjectChem LabShaoBeiA;
    private LabObjectChem LabShaoBeiB;
    private LabObjectChem LabShaoBeiC;
    public GameObject gmeShaoBei;
    public GameObject gmeLianTong;
    public GameObject gmeShaoBeiA;
    public GameObject gmeShaoBeiB;
    public GameObject gmeShaoBeiC;
    private LabObjectChem LabLvZhiA;
    private LabObjectChem LabLvZhiB;
    private LabObjectChem LabLvZhiC;
    public GameObject gmeLvZhiA;
    public GameObject gmeLvZhiB;
    public GameObject gmeLvZhiC;
    /// <summary>
    /// Rods parked while stirring sit at (index, index, 0), which is how they are later matched
    /// back to their beaker.
    /// </summary>
    public GameObject[] gmeBoLiBang;
    public Text buttonText;
    /// <summary>
    /// Both values are shared by all three beakers and hold whatever the last stir start computed.
    /// </summary>
    private int index_NaCl;
    private float RJ_NaCl;
    /// <summary>
    /// Per-beaker countdowns start at 0, so a first stir can stop on its first counted frame.
    /// </summary>
    private float[] time_JB = new float[3];
    private bool[] isJiaoBan = new bool[3];
    void Start()
    {
        Lab3D.currentSceneNotesName = "化学分析1-1";

        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.currentSceneName = "chemistry_Electrolyis";
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);

        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.currentSceneTitleName = "化学分析1";
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.titleNamePY = "titleNamePY";
        foreach (var item in Lab3D.labObjs)
        {

            if (item.gmeObj == gmeShaoBei)
            {
                LabShaoBei = item as LabObjectChem;
                LabShaoBei.chemContainer.AddYP_By_g("H2O", 120);
                LabShaoBei.labRongQi.speedXiShuQD = 3;
            }
            if (item.gmeObj == gmeLianTong)
            {
                // Menu entries from index 2 on are set to 0, leaving the first two unchanged.
                for (int i = 2; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = 0;
                }
                LabLianTong = item as LabObjectChem;
                LabLianTong.labRongQi.speedXiShuQD = 3;
            }
            if (item.gmeObj == gmeShaoBeiA)
            {
                LabShaoBeiA = item as LabObjectChem;
                LabShaoBeiA.chemContainer.isDissolving = true;
                LabShaoBeiA.chemContainer.rongJieSpeed = 0.001f;
                item.isMenuEnable = false;
            }
            if (item.gmeObj == gmeShaoBeiB)
            {
                item.isMenuEnable = false;
                LabShaoBeiB = item as LabObjectChem;
                LabShaoBeiB.chemContainer.isDissolving = true;
                LabShaoBeiB.chemContainer.rongJieSpeed = 0.001f;
            }
            if (item.gmeObj == gmeShaoBeiC)
            {
                item.isMenuEnable = false;
                LabShaoBeiC = item as LabObjectChem;
                LabShaoBeiC.chemContainer.isDissolving = true;
                LabShaoBeiC.chemContainer.rongJieSpeed = 0.001f;
            }
            if (item.gmeObj == gmeLvZhiA)
            {
                for (int i = 2; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = 0;
                }
                LabLvZhiA = item as LabObjectChem;
                LabLvZhiA.chemContainer.isDissolving = true;
                LabLvZhiA.chemContainer.rongJieSpeed = 0.001f;
                LabLvZhiA.chemContainer.AddYP_By_g("NaCl", 0.1f);
            }
            if (item.gmeObj == gmeLvZhiB)
            {
                for (int i = 2; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = 0;
                }
                LabLvZhiB = item as LabObjectChem;
                LabLvZhiB.chemContainer.isDissolving = true;
                LabLvZhiB.chemContainer.rongJieSpeed = 0.001f;
                LabLvZhiB.chemContainer.AddYP_By_g("NaCl", 0.5f);
            }
            if (item.gmeObj == gmeLvZhiC)
            {
                for (int i = 2; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = 0;
                }
                LabLvZhiC = item as LabObjectChem;
                LabLvZhiC.chemContainer.isDissolving = true;
                LabLvZhiC.chemContainer.rongJieSpeed = 0.001f;
                LabLvZhiC.chemContainer.AddYP_By_g("NaCl", 2);
            }

        }
        buttonText.text = Lab3D.languagesDic["EXP_CZLSS5"];

    }

    


    void Update()
    {
        JiaoBan(LabShaoBeiA, 0);
        JiaoBan(LabShaoBeiB, 1);
        JiaoBan(LabShaoBeiC, 2);
    }
    void JiaoBan(LabObjectChem labShaoBei, int index)
    {
        // An empty beaker is skipped entirely, even in the middle of a stir.
        if (labShaoBei.chemContainer.liquidV <= 0)
        {
            return;
        }
        // This runs only on the frame the container's stir flag turns on while this beaker is not
        // already marked as stirring.
        if (labShaoBei.labRongQi.isJiaoBan && !isJiaoBan[index])
        {
            labShaoBei.gmeObj.transform.Find("Soln001").gameObject.SetActive(true);
            isJiaoBan[index] = true;

            for (int i = 0; i < gmeBoLiBang.Length; i++)
            {
                // Only rods on the Ignore Raycast layer are taken; each moves to Interactable and
                // is hidden at its park spot.
                if (gmeBoLiBang[i].layer != LayerMask.NameToLayer("Ignore Raycast")) continue;
                ShowLine.IsResUse = true;
                gmeBoLiBang[i].layer = LayerMask.NameToLayer("Interactable");
                // Park spots are (0,0,0) for A, (1,1,0) for B and (2,2,0) for C.
                gmeBoLiBang[i].transform.position = new Vector3(1 * index, 1 * index, 0);
                gmeBoLiBang[i].GetComponentInChildren<MeshRenderer>().enabled = false;
            }
            // A result of -1 means there is no NaCl entry, and the stop check below is then
            // skipped.
            index_NaCl = labShaoBei.chemContainer.GetYPIndex("NaCl");
            if (index_NaCl != -1)
            {
                // Dissolvable mass is the water's moles times its molecular weight times the
                // solubility, per 100 g. Example: 5.55 mol × 18 ≈ 100 g, so solubility 36 gives
                // 36 g.
                RJ_NaCl = labShaoBei.chemContainer.yp_mol[ChemCommon.ypname_to_index_in_ChemContainer(labShaoBei.chemContainer, "H2O")] * ChemCommon.yp_shui.fenziliang * labShaoBei.chemContainer.yp[index_NaCl].d_rongjiedu * 0.01f;
            }
        }
        if (!isJiaoBan[index])
        {
            return;
        }
        // The flag is set again every frame so the container stays in stirring mode until this
        // method clears it.
        labShaoBei.labRongQi.isJiaoBan = true;
        time_JB[index] -= Time.deltaTime;
        if (time_JB[index] <= 0)
        {
            if (index_NaCl != -1)
            {
                // Stirring holds while at least 0.05 g more could still dissolve and solid
                // remains. For example, a limit of 36 with 30 g present leaves 6, so the timer
                // stays at or below 0 and the check repeats each frame.
                if (RJ_NaCl - labShaoBei.chemContainer.yp_zhiliang[index_NaCl] >= 0.05f && labShaoBei.labRongQi.solidV > 0)
                {
                    return;
                }
            }
            labShaoBei.labRongQi.isJiaoBan = false;
            // After reset, later stirs of this beaker last at least 2 seconds.
            time_JB[index] = 2;
            isJiaoBan[index] = false;
            labShaoBei.gmeObj.transform.Find("Soln001").gameObject.SetActive(false);

            for (int i = 0; i < gmeBoLiBang.Length; i++)
            {
                if (index == 2)
                {
                    // Among the park spots, only C's height of 2 is above 1.
                    if (gmeBoLiBang[i].transform.position.y > 1)
                    {
                        gmeBoLiBang[i].transform.position = labShaoBei.gmeObj.transform.position + new Vector3(0.1f, 0.1f, 0);
                        gmeBoLiBang[i].GetComponentInChildren<MeshRenderer>().enabled = true;
                    }
                }
                else if (gmeBoLiBang[i].transform.position == new Vector3(1 * index, 1 * index, 0))
                {
                    gmeBoLiBang[i].transform.position = labShaoBei.gmeObj.transform.position + new Vector3(0.1f, 0.1f, 0);
                    gmeBoLiBang[i].GetComponentInChildren<MeshRenderer>().enabled = true;
                }
            }
        }
    }
    public void CXSY()
    {
        //按下按钮销毁场景所有物体重新加载
        Lab3D.RemoveAllLinkeds();
        // Linked objects are removed and Lab3D is reinitialised before the scene is reloaded.
        Lab3D.Init1();
        SceneManager.LoadScene("chemistry_Electrolyis");

    }
}
