/*
 * Sets up a lab scene with two test tubes of copper, a reagent bottle of HNO3 with a little water,
 * and two water beakers held at 5 and 40 degrees. Start sets the scene names and camera, then
 * finds each assigned GameObject among Lab3D.labObjs, keeps its LabObjectChem and fills its
 * container. Each frame, Update moves each tube's wendu toward the temperature of the beaker it
 * sits in, or back toward 20 otherwise. It then sets the tube's fanYingSpeed and scales its
 * qi_pao_molB from that temperature. Update needs Start to have found both tubes, and CXSY resets
 * Lab3D and reloads this scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 高中化学硝酸受热分解
/// </summary>
public class garvetec_zenvano_046_S : MonoBehaviour
{
    public GameObject gmeShiGuan_1;
    public GameObject gmeShiGuan_2;
    public GameObject gmeShiJiPing;
    public GameObject gmeShaoBei_5;
    public GameObject gmeShaoBei_40;

    /// <summary>
    /// These wrappers are filled only in Start, by matching the public GameObjects above, and stay
    /// null if no lab object matches.
    /// </summary>
    LabObjectChem labShiGuan_1;
    LabObjectChem labShiGuan_2;
    LabObjectChem labShiJiPing;
    LabObjectChem labShaoBei_5;
    LabObjectChem labShaoBei_40;
    float JiShi = 0f;

    private void Start()
    {
        Lab3D.currentSceneName = "garvetec_zenvano_046_S";
        Lab3D.currentSceneTitleName = "硝酸受热分解";
        Lab3D.currentSceneNotesName = "硝酸";
        Lab3D.titleNamePY = "硝酸受热分解";
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        // Matching is by GameObject reference, so any lab object not assigned above is left alone;
        // the `as` cast yields null if a match is not a LabObjectChem.
        foreach (var item in Lab3D.labObjs)
        {
            if(item.gmeObj== gmeShiGuan_2)
            {
                labShiGuan_2 = item as LabObjectChem;
                labShiGuan_2.chemContainer.AddYP("Cu", 0.2f);
                labShiGuan_2.isMenuEnable = false;
            }
            else if(item.gmeObj == gmeShiGuan_1)
            {
                labShiGuan_1 = item as LabObjectChem;
                labShiGuan_1.chemContainer.AddYP("Cu", 0.2f);
                labShiGuan_1.isMenuEnable = false;
            }
            else if(item.gmeObj== gmeShiJiPing)
            {
                labShiJiPing = item as LabObjectChem;
                labShiJiPing.chemContainer.AddYP("HNO3", 2f);
                labShiJiPing.chemContainer.AddYP("H2O", 0.06f);
                labShiJiPing.isMenuEnable = false;
            }
            else if(item.gmeObj== gmeShaoBei_5)
            {
                labShaoBei_5 = item as LabObjectChem;
                labShaoBei_5.chemContainer.AddYP("H2O", 4f);
                labShaoBei_5.isMenuEnable = false;
                // The beaker's wendu is set only here; Update does not read it and uses the fixed
                // limits 5 and 40 instead.
                labShaoBei_5.chemContainer.wendu = 5f;
            }
            else if(item.gmeObj== gmeShaoBei_40)
            {
                labShaoBei_40 = item as LabObjectChem;
                labShaoBei_40.chemContainer.AddYP("H2O", 4f);
                labShaoBei_40.isMenuEnable = false;
                labShaoBei_40.chemContainer.wendu = 40f;
            }
        }

        Lab3D.mouseState = MouseState.UP;

    }

    private void Update()
    {
        //试管1
        if (labShiGuan_1.gmeObj.layer != LayerMask.NameToLayer("Ignore Raycast") || Lab3D.mouseState != MouseState.DOWN)
        {
            // The probe point sits 0.003 above the tube's origin, and the container search is
            // given the tube itself.
            Vector3 iPos = labShiGuan_1.gmeObj.transform.position + new Vector3(0f, 0.003f, 0f);
            float iDis = 0f;
            LabObjectChem yaoPin = LabRongQi.WorldPositionInWitchRongQiByHRStep(labShiGuan_1, iPos, out iDis);

            // A negative distance counts as being inside the container found. If that container is
            // neither beaker, neither branch below runs and the temperature holds.
            if (yaoPin != null && iDis < 0f)
            {
                if (yaoPin.gmeObj == gmeShaoBei_5)
                {
                    if (labShiGuan_1.chemContainer.wendu <= 5f)
                    {
                        labShiGuan_1.chemContainer.wendu = 5f;
                    }
                    else
                    {
                        // Cooling runs at 3 per second and warming at 5. From 20 the tube takes 5
                        // seconds to reach 5, and 4 seconds to reach 40; the limit is then
                        // clamped.
                        labShiGuan_1.chemContainer.wendu -= 3f * Time.deltaTime;
                    }
                }
                else if (yaoPin.gmeObj == gmeShaoBei_40)
                {
                    if (labShiGuan_1.chemContainer.wendu >= 40f)
                    {
                        labShiGuan_1.chemContainer.wendu = 40f;
                    }
                    else
                    {
                        labShiGuan_1.chemContainer.wendu += 5f * Time.deltaTime;
                    }
                }
            }
            else if (labShiGuan_1.chemContainer.wendu != 20f)
            {
                if (labShiGuan_1.chemContainer.wendu < 20f)
                {
                    labShiGuan_1.chemContainer.wendu += 5f * Time.deltaTime;
                }
                else
                {
                    labShiGuan_1.chemContainer.wendu -= 5f * Time.deltaTime;
                }
                // Snap to exactly 20 once within 0.1, or within one frame's step when that is
                // larger, so the != 20 test above stops further drift. A 5-per-second step can
                // jump past a 0.1 band (0.25 at 20 frames a second) and would swing round 20.
                if (Mathf.Abs(labShiGuan_1.chemContainer.wendu - 20f) < Mathf.Max(0.1f, 5f * Time.deltaTime))
                {
                    labShiGuan_1.chemContainer.wendu = 20f;
                }
            }
        }

        //试管2
        if (labShiGuan_2.gmeObj.layer != LayerMask.NameToLayer("Ignore Raycast") || Lab3D.mouseState != MouseState.DOWN)
        {
            Vector3 iPos = labShiGuan_2.gmeObj.transform.position + new Vector3(0f, 0.003f, 0f);
            float iDis = 0f;
            LabObjectChem yaoPin = LabRongQi.WorldPositionInWitchRongQiByHRStep(labShiGuan_2, iPos, out iDis);

            if (yaoPin != null && iDis < 0f)
            {
                if (yaoPin.gmeObj == gmeShaoBei_5)
                {
                    if (labShiGuan_2.chemContainer.wendu <= 5f)
                    {
                        labShiGuan_2.chemContainer.wendu = 5f;
                    }
                    else
                    {
                        labShiGuan_2.chemContainer.wendu -= 3f * Time.deltaTime;
                    }
                }
                else if (yaoPin.gmeObj == gmeShaoBei_40)
                {
                    if (labShiGuan_2.chemContainer.wendu >= 40f)
                    {
                        labShiGuan_2.chemContainer.wendu = 40f;
                    }
                    else
                    {
                        labShiGuan_2.chemContainer.wendu += 5f * Time.deltaTime;
                    }
                }
            }
            else if (labShiGuan_2.chemContainer.wendu != 20f)
            {
                if (labShiGuan_2.chemContainer.wendu < 20f)
                {
                    labShiGuan_2.chemContainer.wendu += 5f * Time.deltaTime;
                }
                else
                {
                    labShiGuan_2.chemContainer.wendu -= 5f * Time.deltaTime;
                }
                if (Mathf.Abs(labShiGuan_2.chemContainer.wendu - 20f) < Mathf.Max(0.1f, 5f * Time.deltaTime))
                {
                    labShiGuan_2.chemContainer.wendu = 20f;
                }
            }
        }

        //计算速度值和气泡流速
        if (Mathf.Abs(labShiGuan_1.chemContainer.wendu - 20f) > 0.1f)
        {
            labShiGuan_1.chemContainer.fanYingSpeed = (labShiGuan_1.chemContainer.wendu - 20f) * 0.05f + 1f;
            // qi_pao_molB is multiplied every frame, so the factor compounds. At 40 it is 1.6 per
            // frame, and at 5 it is 0.55.
            labShiGuan_1.chemContainer.qi_pao_molB *= (labShiGuan_1.chemContainer.wendu - 20f) * 0.03f + 1f;
        }
        else
        {
            labShiGuan_1.chemContainer.fanYingSpeed = 1f;
            // At room temperature the bubble value shrinks by 0.6 each frame, so it falls toward
            // zero unless something else raises it.
            labShiGuan_1.chemContainer.qi_pao_molB *= 0.6f;
        }

        if (Mathf.Abs(labShiGuan_2.chemContainer.wendu - 20f) > 0.1f)
        {
            labShiGuan_2.chemContainer.fanYingSpeed = (labShiGuan_2.chemContainer.wendu - 20f) * 0.05f + 1f;
            // This tube uses a base of 0.6 instead of 1. At 40 the factor is 1.2, and at 5 it is
            // 0.15, so its bubbles fade faster than the first tube's at the same temperature.
            labShiGuan_2.chemContainer.qi_pao_molB *= (labShiGuan_2.chemContainer.wendu - 20f) * 0.03f + 0.6f;
        }
        else
        {
            labShiGuan_2.chemContainer.fanYingSpeed = 1f;
            labShiGuan_2.chemContainer.qi_pao_molB *= 0.6f;
        }
    }

    /// <summary>
    /// Lab3D.Init1 runs before the scene reloads, so the new Start registers the lab objects on
    /// reset shared state.
    /// </summary>
    public void CXSY()
    {
        Lab3D.Init1();
        SceneManager.LoadScene("garvetec_zenvano_046_S");
    }
}
