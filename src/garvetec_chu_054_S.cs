/*
 * Sets up and runs one lab scene. Start points the camera, records the scene names, and walks
 * Lab3D.labObjs to bind the private lab fields to the inspector GameObjects. It also preloads
 * species amounts and sets menu entry states by object name prefix. Each frame, Update raycasts
 * below whichever of two containers has isQingDao set and hides the target's "qingdao" child,
 * while ShowMarker restores it. LateUpdate then moves OH- into H+ in "PY_" containers that hold
 * Na+ and tints their "qingdao" child. CSXY calls Lab3D.Init1 and then reloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class garvetec_chu_054_S : MonoBehaviour
{
    /// <summary>
    /// Assigned in the inspector; Start binds each one to its lab object by comparing references
    /// with gmeObj, so an unassigned field leaves its private counterpart null.
    /// </summary>
    public GameObject gmeShiGuanZhiJia, gmeYaoChi, gmeGuangKouPing1, gmeGuangKouPing2, gmeShaoBei1, gmeShaoBei2;
    public GameObject gmeShaoBei3, gmeShiGuan1, gmeShiGuan2, gmeShiGuan3, gmeShiGuan4;
    private LabObjectChem labYaoChi, labGuangKouPing1, labGuangKouPing2, labShaoBei1, labShaoBei2;
    private LabObjectChem labShaoBei3, labShiGuan1, labShiGuan2, labShiGuan3, labShiGuan4;
    private LabObject labShiGuanZhiJia;
    /// <summary>
    /// A single flag for every "PY_" container, and nothing here clears it. Once any of them is
    /// seen shaking, all containers holding H+ take the darker tint until the scene reloads.
    /// </summary>
    private bool bColorChange = false;
    public GameObject Canvas;
    private GameObject Tishi;
    private float fAppearTime;
    private bool isStartCount = false;
    public _Message_S message;
    /// <summary>
    /// Holds the last "qingdao" child hidden by UITiShi so ShowMarker can re-enable it once pouring
    /// ends or the ray misses.
    /// </summary>
    private GameObject tarQDbottom;

    public Text restartText;

    private void Awake()
    {
        // Awake runs before Start, so languagesDic is already filled when Start reads the
        // "Restart" entry.
        Lab3D.LoadLanguages("garvetec_chu_054_S");
    }
    private void Start()
    {
        //相机视角坐标
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);

        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        // Index 1 selects the camera slot that the *1 fields above configure.
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "garvetec_chu_054_S";
        Lab3D.currentSceneTitleName = "实验九";
        Lab3D.currentSceneNotesName = "garvetec_chu_054_S_Notes.txt";
        Lab3D.titleNamePY = "c-03-22-54v钠与水反应";

        // Each object is checked against every field and then against the name prefixes, so one
        // object can be bound and also have its menu states changed.
        foreach (LabObject labobj in Lab3D.labObjs)
        {
            if (labobj.gmeObj == gmeShaoBei3)
            {
                labShaoBei3 = labobj as LabObjectChem;
                // The same -1 that the prefix loops below use to switch a menu entry off.
                labShaoBei3.labMenu.iMenuState[2] = -1;
            }
            if (labobj.gmeObj == gmeShaoBei2)
            {
                labShaoBei2 = labobj as LabObjectChem;
                labShaoBei2.labMenu.iMenuState[2] = -1;
                labShaoBei2.chemContainer.AddYP("Na+", 0.4f);
                labShaoBei2.labRongQi.speedXiShuQD = 0.7f;
            }
            if (labobj.gmeObj == gmeShaoBei1)
            {
                labShaoBei1 = labobj as LabObjectChem;
                labShaoBei1.labRongQi.speedXiShuQD = 1;
                labShaoBei1.chemContainer.AddYP("Na+", 3);
                labShaoBei1.labMenu.iMenuState[2] = -1;
            }
            if (labobj.gmeObj == gmeGuangKouPing1)
            {
                labGuangKouPing1 = labobj as LabObjectChem;
                labGuangKouPing1.chemContainer.AddYP("OH-", 0.4f);
            }
            if (labobj.gmeObj == gmeShiGuan2)
            {
                labShiGuan2 = labobj as LabObjectChem;
                labShiGuan2.chemContainer.isDissolving = true;
            }
            if (labobj.gmeObj == gmeShiGuan1)
            {
                labShiGuan1 = labobj as LabObjectChem;
                labShiGuan1.chemContainer.isDissolving = true;
            }
            if (labobj.gmeObj == gmeShiGuan3)
            {
                labShiGuan3 = labobj as LabObjectChem;
                labShiGuan3.chemContainer.isDissolving = true;
            }
            if (labobj.gmeObj == gmeShiGuanZhiJia)
            {
                labShiGuanZhiJia = labobj;
            }
            if (labobj.gmeObj == gmeShiGuan4)
            {
                labShiGuan4 = labobj as LabObjectChem;
                labShiGuan4.chemContainer.isDissolving = true;
            }
            if (labobj.gmeObj == gmeGuangKouPing2)
            {
                labGuangKouPing2 = labobj as LabObjectChem;
                labGuangKouPing2.chemContainer.AddYP("SO42-", 0.15f);
            }
            if (labobj.gmeObj == gmeYaoChi)
            {
                labYaoChi = labobj as LabObjectChem;
            }

            // For example, with iCount 5 a "PartGJ_" object gets -1 at indices 0, 1, 3 and 4. A
            // "PartYP_" object gets -1 only at 2 to 4, and a "PartJBD" object gets 0 at 2 to 4.
            if (labobj.gmeObj.name.StartsWith("PartYP_"))
            {
                for (int i = 2; i < labobj.labMenu.iCount; i++)
                {
                    //关闭选定菜单开关
                    labobj.labMenu.iMenuState[i] = -1;
                }
            }
            else if (labobj.gmeObj.name.StartsWith("PartGJ_"))
            {
                for (int i = 0; i < labobj.labMenu.iCount; i++)
                {
                    if (i != 2)
                    {
                        //关闭选定菜单开关
                        labobj.labMenu.iMenuState[i] = -1;
                    }
                }
            }
            else if (labobj.gmeObj.name.StartsWith("PartJBD"))
            {
                for (int i = 2; i < labobj.labMenu.iCount; i++)
                {
                    labobj.labMenu.iMenuState[i] = 0;
                }
            }
        }
        
        message.gameObject.SetActive(false);
        restartText.text = Lab3D.languagesDic["Restart"];
    }

	void Update()
	{
        // gmeShaoBei1 takes precedence: if both containers report isQingDao, only the first one is
        // handled this frame.
        if (labShaoBei1.labRongQi.isQingDao)
        {
            UITiShi(labShaoBei1);
        }
        else if (labShaoBei2.labRongQi.isQingDao)
        {
            UITiShi(labShaoBei2);
        }
        else
        {
            ShowMarker();
        }
    }

    private void LateUpdate()
    {
        foreach (LabObject labobj in Lab3D.labObjs)
        {
            // The filter uses the LabObject's own name, and objects that are not LabObjectChem are
            // skipped by the null check.
            if (labobj.name.StartsWith("PY_"))
            {
                LabObjectChem lobjChem = labobj as LabObjectChem;
                if (lobjChem != null)
                {
                    RongJieGasonline(lobjChem);
                }
            }
        }
    }

    private void UITiShi(LabObjectChem labobj)
    {
        // qingDaoPoint is in the container's local space. It is converted to world space, and the
        // ray is cast 0.2 units straight down from there.
        Vector3 point = labobj.gmeObj.transform.TransformPoint(labobj.labRongQi.qingDaoPoint);
        RaycastHit hit;
        if (Physics.Raycast(new Ray(point, Vector3.down), out hit, 0.2f))
        {
            if (hit.collider.name == "qingdaobottom")
            {
                // A "qingdaobottom" hit counts only when its parent is one of the two pouring
                // containers. The hit object itself is a sibling of the "qingdao" child that gets
                // hidden.
                if (hit.collider.gameObject.transform.parent == gmeShaoBei1.transform)
                {
                    GameObject gmeShaoBei = hit.collider.gameObject.transform.parent.gameObject;
                    tarQDbottom = Lab3D.GetChildGameObjectByName(gmeShaoBei, "qingdao");
                    tarQDbottom.SetActive(false);
                    isStartCount = true;
                }
                else if (hit.collider.gameObject.transform.parent == gmeShaoBei2.transform)
                {
                    GameObject gmeShaoBei = hit.collider.gameObject.transform.parent.gameObject;
                    tarQDbottom = Lab3D.GetChildGameObjectByName(gmeShaoBei, "qingdao");
                    tarQDbottom.SetActive(false);
                    isStartCount = true;
                }
            }
            else
            {
                ShowMarker();
            }
        }
        else
        {
            ShowMarker();
        }

        // The timer only advances while UITiShi runs. Once it passes 2 seconds, both the flag and
        // the time are reset.
        if (isStartCount)
        {
            fAppearTime += Time.deltaTime;
            if (fAppearTime > 2)
            {
                isStartCount = false;
                fAppearTime = 0;
            }
        }
    }

    private void ShowMarker()
    {
        if (tarQDbottom != null && !tarQDbottom.activeInHierarchy)
        {
            tarQDbottom.SetActive(true);
        }
    }

    private void RongJieGasonline(LabObjectChem labobj)
    {
        float temp;
        // While Na+ is present, isDissolving is forced off every frame, so the flag set in Start
        // for the test tubes does not persist for these containers.
        if (labobj.chemContainer.GetYPIndex("Na+") != -1)
        {
            labobj.chemContainer.isDissolving = false;
            if (labobj.chemContainer.GetYPIndex("OH-") != -1)
            {
                if (labobj.chemContainer.yp_mol[labobj.chemContainer.GetYPIndex("OH-")] > 0)
                {
                    // The transfer is 0.001 mol per second whatever the frame rate. At 60 fps that
                    // is about 0.0000167 per frame, so the 0.4 preloaded in gmeGuangKouPing1 would
                    // take roughly 400 seconds to convert.
                    temp = 0.001f * Time.deltaTime;
                    labobj.chemContainer.AddYP("OH-", -temp);
                    labobj.chemContainer.AddYP("H+", temp);
                }
                // The light tint is applied whenever an OH- entry exists, even at zero amount. The
                // H+ branch below runs later in the same frame, so its darker alpha wins once
                // bColorChange is set.
                MeshRenderer one = Lab3D.GetChildGameObjectByName(labobj.gmeObj, "qingdao").GetComponent<MeshRenderer>();
                one.material.color = new Color(0.67f, 0.33f, 0.1f, 0.196f);
            }
            if (labobj.chemContainer.GetYPIndex("H+") != -1)
            {
                // Shaking only sets the flag; the darker tint is then kept on later frames without
                // further shaking.
                if (labobj.labRongQi.isZhenDang)
                {
                    bColorChange = true;
                }
                if (bColorChange)
                {
                    MeshRenderer one = Lab3D.GetChildGameObjectByName(labobj.gmeObj, "qingdao").GetComponent<MeshRenderer>();
                    one.material.color = new Color(0.67f, 0.33f, 0.1f, 0.46f);
                }
            }
        }
    }

    public void CSXY()
    {
        // Init1 is called before LoadScene so that Lab3D state is reset before the fresh scene's
        // Start runs.
        Lab3D.Init1();
        SceneManager.LoadScene("garvetec_chu_054_S");
    }

    private IEnumerator ChangeViewPos()
    {
        yield return new WaitForSeconds(0.1f);
    }

}
