/*
 * Sets up a chemistry scene with 40 g of NaCl dissolving in a beaker and 30 g of Na2CO3 in a
 * second container, then runs a timed stirring step each frame. Start must run first, because
 * Update reads the LabShaoBei and BoLiBangJB references that it assigns. While stirring, the loose
 * rod is hidden and the beaker's BoLiBang_JB child is shown in its place. CSXY reloads the home
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_053_S : MonoBehaviour
{
    public GameObject gmeShaoBei;
    public GameObject gmeTang;
    LabObjectChem LabShaoBei;
    LabObjectChem LabZheTang;

    public GameObject gmeBoLiBang;
    public Text buttonText;
    GameObject BoLiBangJB;
    /// <summary>
    /// Slot of NaCl in chemContainer.yp and yp_zhiliang, looked up when a stir begins.
    /// </summary>
    int index_NaCl;
    /// <summary>
    /// Threshold that the current NaCl mass is compared against to decide when stirring ends.
    /// </summary>
    float RJ_NaCl;
    /// <summary>
    /// Countdown in seconds between end checks; it starts at 0, so the first check runs on the
    /// first stirring frame, and it is reset to 2 after each stir ends.
    /// </summary>
    float time_JB;
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.25f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f);
        Lab3D.labScene.initCamrea(GameObject.Find("CameraDeputy").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "SliderHome";
        Lab3D.currentSceneTitleName = "实验";
        Lab3D.currentSceneNotesName = "NotesSliderHome";
        Lab3D.titleNamePY = "实验-化学";

        // Both objects must be found here, since Update dereferences LabShaoBei every frame.
        foreach (LabObject comp in Lab3D.labObjs)
        {
            if (comp.gmeObj == gmeShaoBei)
            {
                LabShaoBei = comp as LabObjectChem;
                LabShaoBei.chemContainer.AddYP_By_g("ypNaCl", 40f);
                LabShaoBei.chemContainer.isDissolving = true;
                LabShaoBei.chemContainer.rongJieSpeed = 0.0004f;
                LabShaoBei.isMenuEnable = false;
            }
            if (comp.gmeObj == gmeTang)
            {
                LabZheTang = comp as LabObjectChem;
                LabZheTang.chemContainer.AddYP_By_g("ypNa2CO3", 30f);
                LabZheTang.isMenuEnable = false;
            }
        }
        buttonText.text = Lab3D.languagesDic["ShiYanGuoChengDuZhuJiCun"];

        // Found by child name, so BoLiBang_JB must exist under the beaker.
        BoLiBangJB = gmeShaoBei.transform.Find("BoLiBang_JB").gameObject;
    }
    void Update()
    {
        // A stir starts only when undissolved solid remains, isJiaoBan is set and the child is not
        // yet active, so this block runs once per stir.
        if (LabShaoBei.labRongQi.solidV > 0 && LabShaoBei.labRongQi.isJiaoBan && !BoLiBangJB.activeSelf)
        {
            if (gmeBoLiBang.layer == 8 && Lab3D.mouseState == MouseState.DOWN)
            {
                gmeBoLiBang.layer = 0;
                ShowLine.IsResUse = true;
            }
            BoLiBangJB.SetActive(true);
            // Parks the loose rod out of view and hides its mesh, so only the animated child is
            // seen.
            gmeBoLiBang.transform.position = new Vector3(1f, 1f, 0f);
            gmeBoLiBang.GetComponentInChildren<MeshRenderer>().enabled = false;
            index_NaCl = LabShaoBei.chemContainer.GetYPIndex("NaCl");

            // Product of the NaCl mole entry, yp_shui.fenziliang and the NaCl d_rongjiedu scaled
            // by 0.01; for example, 1 × 18 × 36 × 0.01 = 6.48.
            RJ_NaCl = LabShaoBei.chemContainer.yp_mol[
                ChemCommon.ypname_to_index_in_ChemContainer(LabShaoBei.chemContainer, "ypNaCl"
                )] * ChemCommon.yp_shui.fenziliang * LabShaoBei.chemContainer.yp[index_NaCl].d_rongjiedu * 0.01f;
        }
        if (BoLiBangJB.activeSelf)
        {
            LabShaoBei.labRongQi.isJiaoBan = true;
            time_JB -= Time.deltaTime;
            if (time_JB <= 0)
            {
                // Stops when the NaCl mass is within 0.05 of RJ_NaCl or above it, or when no solid
                // is left; for example, 6.48 − 6.45 = 0.03 stops the stir.
                if (RJ_NaCl - LabShaoBei.chemContainer.yp_zhiliang[index_NaCl] < 0.05f || LabShaoBei.labRongQi.solidV <= 0)
                {
                    LabShaoBei.labRongQi.isJiaoBan = false;
                    time_JB = 2;
                    BoLiBangJB.SetActive(false);
                    // Returns the rod upright beside the beaker, offset 0.05 in x and 0.1 in y.
                    gmeBoLiBang.transform.position = new Vector3(0.05f, 0.1f, 0f) + gmeShaoBei.transform.position;
                    gmeBoLiBang.GetComponentInChildren<MeshRenderer>().enabled = true;
                    gmeBoLiBang.transform.eulerAngles = Vector3.zero;
                }
            }
        }
    }
    public void CSXY()
    {
        Lab3D.Init1();
        SceneManager.LoadScene("SliderHome");
    }
}
