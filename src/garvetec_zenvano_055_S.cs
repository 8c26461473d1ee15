/*
 * Runs a chemistry lab scene. Start sets up the shared Lab3D camera and scene titles, then matches
 * each entry of Lab3D.labObjs against the GameObjects assigned in the inspector, keeping typed
 * handles and preloading reagents. Each frame, Update runs a hand-coded reaction in labShiGuan_1
 * and in labShiGuan_2 once that tube holds liquid at wendu 100 or more. When a reacting tube is
 * linked through labDaoGuanSai and a link centre sits over the other tube, product is also fed
 * into the receiving tube and a delayed hint is scheduled. CXSY resets Lab3D state and reloads the
 * scene, and Start must run before Update because Update dereferences the handles Start fills.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_zenvano_055_S : MonoBehaviour
{
    /// <summary>
    /// Start compares these references to each LabObject's gmeObj by identity, so they must be the
    /// same scene instances that Lab3D.labObjs wraps.
    /// </summary>
    public GameObject gmeYiChun, gmeYiSuan, gmeLiuSuan, gmeShiGuan_1, gmeShiGuan_2, gmeShiGuan_3, LinkToCenter_1, LinkToCenter_2;

    /// <summary>
    /// Filled only by Start. A handle with no matching object stays null, and Update reads
    /// labShiGuan_1, labShiGuan_2, labShiGuan_3 and labDaoGuanSai without null checks.
    /// </summary>
    LabObjectChem labYiChun, labYiSuan, labLiuSuan, labShiGuan_1, labShiGuan_2, labShiGuan_3;
    LabObject labDaoGuanSai;

    public Text textTiShi;

    void Start()
    {
        // These are the camera settings suffixed 1, which matches the index 1 passed to initCamrea
        // below.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);

        Lab3D.labScene.initfieldOfView1 = 60f;

        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find(StringTable.Get(272)).GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = StringTable.Get(110024);

        Lab3D.currentSceneTitleName = StringTable.Get(110050);
        Lab3D.currentSceneNotesName = StringTable.Get(110072);
        Lab3D.titleNamePY = StringTable.Get(110158);

        // The reference branches are tested before the name-prefix branches, so an object that
        // matches an assigned GameObject never reaches a prefix test.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeYiChun)
            {
                labYiChun = labObj as LabObjectChem;
                labYiChun.chemContainer.AddYP(StringTable.Get(67096), 0.5f);
                // Each of the three reagent sources gets a speedXiShuQD of one tenth of its former
                // value.
                labYiChun.labRongQi.speedXiShuQD *= 0.1f;
            }
            else if (labObj.gmeObj == gmeYiSuan)
            {
                labYiSuan = labObj as LabObjectChem;
                labYiSuan.chemContainer.AddYP(StringTable.Get(90748), 0.5f);
                labYiSuan.chemContainer.AddYP(StringTable.Get(32780), 2f);
                labYiSuan.labRongQi.speedXiShuQD *= 0.1f;
            }
            else if (labObj.gmeObj == gmeLiuSuan)
            {
                labLiuSuan = labObj as LabObjectChem;
                labLiuSuan.chemContainer.AddYP(StringTable.Get(90066), 2f);
                labLiuSuan.chemContainer.AddYP(StringTable.Get(32780), 2f);
                labLiuSuan.labRongQi.speedXiShuQD *= 0.1f;
            }
            else if (labObj.gmeObj == gmeShiGuan_2)
            {
                labShiGuan_2 = labObj as LabObjectChem;
                // Tube 2 starts with two species already in it, while tube 1 starts empty and must
                // be filled during the lab.
                labShiGuan_2.chemContainer.AddYP(StringTable.Get(83128), 0.1f);
                labShiGuan_2.chemContainer.AddYP(StringTable.Get(32780), 0.4f);
                labShiGuan_2.chemContainer.isAutoFanYing = false;
                labShiGuan_2.chemContainer.fcs.Add(ChemCommon.all_fcs[1]);
                labShiGuan_2.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeShiGuan_1)
            {
                labShiGuan_1 = labObj as LabObjectChem;
                labShiGuan_1.chemContainer.isAutoFanYing = false;
                labShiGuan_1.chemContainer.fcs.Add(ChemCommon.all_fcs[1]);
                // Tube 1's fanYingSpeed is cut to 0.2 times its former value. Tube 2 keeps its
                // default.
                labShiGuan_1.chemContainer.fanYingSpeed *= 0.2f;
            }
            else if (labObj.gmeObj == gmeShiGuan_3)
            {
                labShiGuan_3 = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj.name.StartsWith(StringTable.Get(58372)))
            {
                labDaoGuanSai = labObj;
            }
            else if (labObj.gmeObj.name.StartsWith(StringTable.Get(20750)))
            {
                // Applies to every object with this prefix, not only the first.
                labObj.intDates[2] = 0;
            }
        }
        Lab3D.mouseState = MouseState.UP;
    }

    void Update()
    {
        // -1 means the species was not found. An index stays -1 unless its tube has liquid and
        // wendu is at least 100.
        int iPos_CL = -1, iPos1 = -1, iPos_Cuaq = -1, iPos_NHg = -1, iPos2 = -1, iPos_Cuaq2 = -1;
        if (labShiGuan_1.chemContainer.liquidV > 0 && labShiGuan_1.chemContainer.wendu >= 100)
        {
            // If a symbol occurs more than once in yp, the last index wins.
            for (int i = 0; i < labShiGuan_1.chemContainer.yp.Count; i++)
            {
                if (labShiGuan_1.chemContainer.yp[i].symbol == StringTable.Get(90066))
                {
                    iPos_Cuaq = i;
                }
                else if (labShiGuan_1.chemContainer.yp[i].symbol == StringTable.Get(67096))
                {
                    iPos1 = i;
                }
                else if (labShiGuan_1.chemContainer.yp[i].symbol == StringTable.Get(90748))
                {
                    iPos_CL = i;
                }
            }
        }
        if (labShiGuan_2.chemContainer.liquidV > 0 && labShiGuan_2.chemContainer.wendu >= 100)
        {
            for (int i = 0; i < labShiGuan_2.chemContainer.yp.Count; i++)
            {
                if (labShiGuan_2.chemContainer.yp[i].symbol == StringTable.Get(90066))
                {
                    iPos_Cuaq2 = i;
                }
                else if (labShiGuan_2.chemContainer.yp[i].symbol == StringTable.Get(67096))
                {
                    iPos2 = i;
                }
                else if (labShiGuan_2.chemContainer.yp[i].symbol == StringTable.Get(90748))
                {
                    iPos_NHg = i;
                }
            }
        }
        // All three species must be present with positive moles. Each frame subtracts 0.001 ×
        // deltaTime from two of them, which at 60 fps is about 0.0000167 mol. Only the sign is
        // checked beforehand, so a value can end slightly below zero.
        if (iPos_Cuaq != -1 && iPos1 != -1 && iPos_CL != -1
            && labShiGuan_1.chemContainer.yp_mol[iPos_Cuaq] > 0
            && labShiGuan_1.chemContainer.yp_mol[iPos1] > 0
            && labShiGuan_1.chemContainer.yp_mol[iPos_CL] > 0)
        {
            labShiGuan_1.chemContainer.yp_mol[iPos1] -= Time.deltaTime * 0.001f;
            labShiGuan_1.chemContainer.yp_mol[iPos_CL] -= Time.deltaTime * 0.001f;
            labShiGuan_1.chemContainer.AddYP(StringTable.Get(110180), 0.001f * Time.deltaTime);
            if (labShiGuan_1.linkedBys.Count > 0 && labDaoGuanSai.linkedTos.Count > 0)
            {
                // Alignment test: the link centre must be within 0.02 horizontally of tube 2. Its
                // height above tube 2, minus tube 2's liquid height, must be under 0.04. For
                // example, a centre 0.05 above with liquidHeight 0.02 gives 0.03 and passes. The
                // vertical test is one-sided, so any point below also passes.
                if (Mathf.Abs(LinkToCenter_1.transform.position.x - gmeShiGuan_2.transform.position.x) < 0.02f
                    && LinkToCenter_1.transform.position.y - gmeShiGuan_2.transform.position.y - labShiGuan_2.labRongQi.liquidHeight < 0.04f)
                {
                    // The receiving tube gets 0.0004 per second, less than the 0.001 per second
                    // produced in the source. labShiGuan_3 is lifted to tube 2's liquid height.
                    labShiGuan_3.chemContainer.AddYP(StringTable.Get(110180), 0.0004f * Time.deltaTime);
                    labShiGuan_3.gmeObj.transform.localPosition = new Vector3(gmeShiGuan_3.transform.localPosition.x,
    labShiGuan_2.labRongQi.liquidHeight,
    0f);
                    // The hint is scheduled only while its panel is hidden. The check repeats each
                    // frame, so every frame of the one-second delay schedules another call.
                    if (textTiShi.transform.parent.parent.gameObject.activeSelf == false)
                    {
                        Invoke(StringTable.Get(110212), 1f);
                    }
                }
                else if (Mathf.Abs(LinkToCenter_2.transform.position.x - gmeShiGuan_2.transform.position.x) < 0.02f
                    && LinkToCenter_2.transform.position.y - gmeShiGuan_2.transform.position.y - labShiGuan_2.labRongQi.liquidHeight < 0.04f)
                {
                    labShiGuan_3.chemContainer.AddYP(StringTable.Get(110180), 0.0004f * Time.deltaTime);
                    labShiGuan_3.gmeObj.transform.localPosition = new Vector3(gmeShiGuan_3.transform.localPosition.x,
    labShiGuan_2.labRongQi.liquidHeight,
    0f);
                    if (textTiShi.transform.parent.parent.gameObject.activeSelf == false)
                    {
                        Invoke(StringTable.Get(110212), 1f);
                    }
                }
            }
        }

        // Tube 2's reaction uses early returns instead of nesting, so each return ends Update for
        // this frame.
        if (iPos_Cuaq2 == -1 || iPos2 == -1 || iPos_NHg == -1
            || labShiGuan_2.chemContainer.yp_mol[iPos_Cuaq2] <= 0
            || labShiGuan_2.chemContainer.yp_mol[iPos2] <= 0
            || labShiGuan_2.chemContainer.yp_mol[iPos_NHg] <= 0)
        {
            return;
        }
        labShiGuan_2.chemContainer.yp_mol[iPos2] -= Time.deltaTime * 0.001f;
        labShiGuan_2.chemContainer.yp_mol[iPos_NHg] -= Time.deltaTime * 0.001f;
        // Here the product is added at 0.0007 per second against 0.001 consumed from each
        // reactant.
        labShiGuan_2.chemContainer.AddYP(StringTable.Get(110180), 0.0007f * Time.deltaTime);
        if (labShiGuan_2.linkedBys.Count <= 0 || labDaoGuanSai.linkedTos.Count <= 0)
        {
            return;
        }
        // The same alignment test as above, aimed at tube 1. No object is repositioned in this
        // direction.
        if (Mathf.Abs(LinkToCenter_1.transform.position.x - gmeShiGuan_1.transform.position.x) < 0.02f
            && LinkToCenter_1.transform.position.y - gmeShiGuan_1.transform.position.y - labShiGuan_1.labRongQi.liquidHeight < 0.04f)
        {
            labShiGuan_1.chemContainer.AddYP(StringTable.Get(110180), 0.0004f * Time.deltaTime);
            if (textTiShi.transform.parent.parent.gameObject.activeSelf == false)
            {
                Invoke(StringTable.Get(110212), 1f);
            }
        }
        else if (Mathf.Abs(LinkToCenter_2.transform.position.x - gmeShiGuan_1.transform.position.x) < 0.02f
            && LinkToCenter_2.transform.position.y - gmeShiGuan_1.transform.position.y - labShiGuan_1.labRongQi.liquidHeight < 0.04f)
        {
            labShiGuan_1.chemContainer.AddYP(StringTable.Get(110180), 0.0004f * Time.deltaTime);
            if (textTiShi.transform.parent.parent.gameObject.activeSelf == false)
            {
                Invoke(StringTable.Get(110212), 1f);
            }
        }
    }

    /// <summary>
    /// Making the grandparent panel active is what stops Update from scheduling further hint calls.
    /// </summary>
    void tiShi()
    {
        textTiShi.text = StringTable.Get(110226);
        textTiShi.transform.parent.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Links are removed and Init1 runs before the reload, which uses the scene name Start stored
    /// in Lab3D.currentSceneName.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
