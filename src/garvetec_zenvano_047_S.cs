/*
 * Sets up a Unity chemistry lab scene with three test tubes and three reagent bottles. Start
 * configures the shared Lab3D camera, background and titles. It then walks Lab3D.labObjs to bind
 * each inspector-assigned GameObject to its LabObjectChem, fill the bottles and block most menu
 * entries. Each frame, Update retunes every tube's reaction speed and bubble amount based on which
 * of its first two fcs entries still have moles left. CXSY reloads the scene through the name that
 * Start stores in Lab3D.currentSceneName.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public class garvetec_zenvano_047_S : MonoBehaviour {
    public GameObject gmeShiGuan_1;

    public GameObject gmeShiGuan_2;

    public GameObject gmeShiGuan_3;

    public GameObject gmeShiJiPing;

    public GameObject gmeGuangKouPing;

    public GameObject gmeXiKouPing;

    LabObjectChem labShiGuan_1;
    LabObjectChem labShiGuan_2;
    LabObjectChem labShiGuan_3;

    LabObjectChem labShiJiPing;

    LabObjectChem labGuangKouPing;
    LabObjectChem labXiKouPing;

    int chjForSg = 0;

    // Start is called before the first frame update
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start() {
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1);
        // CXSY passes this exact string to SceneManager.LoadScene, so it must match the scene's
        // path in the build.
        Lab3D.currentSceneName = "Chem0_20_22/garvetec_zenvano_047/garvetec_zenvano_047_S";

        Lab3D.titleNamePY = BioLabStaticL.Game_Name;
        Lab3D.currentSceneTitleName = "高中化学30-1";
        Lab3D.currentSceneNotesName = "操作说明";

        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        foreach (LabObject labObj in Lab3D.labObjs) {
            if (labObj.gmeObj == gmeShiGuan_1) {
                // Every menu entry except indices 5 and 6 gets state -1, and entries 5 and 6 keep
                // whatever state they already had.
                for (int i = 0; i < labObj.labMenu.iCount; i++) {
                    if (i == 5 || i == 6)
                        continue;
                    labObj.labMenu.iMenuState[i] = -1;
                }

                labShiGuan_1 = labObj as LabObjectChem;
                // Offline builds halve the tube's reaction speed. The online branch multiplies by
                // 1 and leaves it unchanged.
                if (AppSystem.isOffLine) {
                    labShiGuan_1.chemContainer.fanYingSpeed *= 0.5f;
                } else {
                    labShiGuan_1.chemContainer.fanYingSpeed *= 1f;
                }

            } else if (labObj.gmeObj == gmeShiGuan_2) {
                for (int i = 0; i < labObj.labMenu.iCount; i++) {
                    if (i == 5 || i == 6)
                        continue;
                    labObj.labMenu.iMenuState[i] = -1;
                }

                labShiGuan_2 = labObj as LabObjectChem;
                if (AppSystem.isOffLine) {
                    labShiGuan_2.chemContainer.fanYingSpeed *= 0.5f;
                } else {
                    labShiGuan_2.chemContainer.fanYingSpeed *= 1f;
                }

            } else if (labObj.gmeObj == gmeShiGuan_3) {
                for (int i = 0; i < labObj.labMenu.iCount; i++) {
                    if (i == 5 || i == 6)
                        continue;
                    labObj.labMenu.iMenuState[i] = -1;
                }

                labShiGuan_3 = labObj as LabObjectChem;
                if (AppSystem.isOffLine) {
                    labShiGuan_3.chemContainer.fanYingSpeed *= 0.5f;
                } else {
                    labShiGuan_3.chemContainer.fanYingSpeed *= 1f;
                }

            } else if (labObj.gmeObj == gmeShiJiPing) {
                labShiJiPing = labObj as LabObjectChem;
                // The reagent bottle starts with two substances, 2 and 0.06 units. Its menu is
                // switched off so it cannot be operated directly.
                labShiJiPing.chemContainer.AddYP("ShiYou-1", 2f);
                labShiJiPing.chemContainer.AddYP("CC3_1", 0.06f);
                labShiJiPing.isMenuEnable = false;

            } else if (labObj.gmeObj == gmeGuangKouPing) {
                labGuangKouPing = labObj as LabObjectChem;

                labGuangKouPing.chemContainer.AddYP("CC1-1", 1);
                labGuangKouPing.isMenuEnable = false;

            } else if (labObj.gmeObj == gmeXiKouPing) {
                labXiKouPing = labObj as LabObjectChem;

                labXiKouPing.chemContainer.AddYP("CH3COOH-5", 1.5f);
                if (AppSystem.isOffLine) {
                    // The factor compounds onto the existing speedXiShuQD, so an offline value
                    // ends at 0.15 times its start and an online one at 0.3 times.
                    labXiKouPing.labRongQi.speedXiShuQD *= 0.15f;
                } else {
                    labXiKouPing.labRongQi.speedXiShuQD *= 0.3f;
                }

                // Starting at 2 leaves menu entries 0 and 1 usable on this bottle.
                for (int i = 2; i < labXiKouPing.labMenu.iCount; i++)
                    labXiKouPing.labMenu.iMenuState[i] = -1;
            }
        }

        // 禁止晃动
        Lab3D.mouseState = MouseState.UP;
    }

    // Update is called once per frame
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update() {
        updateShiGuan(labShiGuan_1);
        updateShiGuan(labShiGuan_2);
        updateShiGuan(labShiGuan_3);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void updateShiGuan(LabObjectChem labShiGuan) {
        // The tube is skipped while it holds no liquid or has no fcs entries yet. The negated
        // comparison also skips a NaN volume.
        if (!(labShiGuan.labRongQi.liquidV > 0) || labShiGuan.chemContainer.fcs.Count <= 0)
            return;

        // The multiplications run every frame and compound. If only fcs[0] has moles left,
        // qi_pao_molB shrinks to 0.6, then 0.36 of its value over two frames. If both have moles
        // left, it doubles each frame. If neither does, speed and bubbles stay as they were.
        if (labShiGuan.chemContainer.fcs[0].fLastMol > 0 && labShiGuan.chemContainer.fcs[1].fLastMol == 0) {
            labShiGuan.chemContainer.fanYingSpeed = 0.3f;
            labShiGuan.chemContainer.qi_pao_molB *= 0.6f;
        } else if (labShiGuan.chemContainer.fcs[1].fLastMol > 0 && labShiGuan.chemContainer.fcs[0].fLastMol == 0) {
            labShiGuan.chemContainer.fanYingSpeed = 0.5f;
            labShiGuan.chemContainer.qi_pao_molB *= 1;
        } else if (labShiGuan.chemContainer.fcs[1].fLastMol > 0 && labShiGuan.chemContainer.fcs[0].fLastMol > 0) {
            labShiGuan.chemContainer.fanYingSpeed = 0.7f;
            labShiGuan.chemContainer.qi_pao_molB *= 2;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CXSY() {
        // Links are removed and Lab3D is reset before the reload, so the fresh scene starts from a
        // cleared shared state.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
