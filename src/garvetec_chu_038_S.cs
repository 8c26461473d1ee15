/*
 * Prepares a lab scene: it sets the camera, finds five scene objects among Lab3D.labObjs, fills or
 * clears their containers, locks menus, tints four materials and makes sure a hint text object
 * exists. Each frame, a mouse-down raycast that hits a top-level "GuangNieZi" object, while the
 * tweezers lack a "CHU_038-26-B" child, shows a hint; Update then hides it after 5 seconds. CXSY
 * reloads the scene and calls Lab3D.Init1. Two helpers derive gas figures from container fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_chu_038_S : MonoBehaviour
{
    public GameObject gmeXiaoPenPing1;
    public GameObject gmeXiaoPenPing2;
    public GameObject gmeJiQiPing1;
    public GameObject gmeJiQiPing2;
    public GameObject gmeNieZi038;
    private GameObject point, GmeBoLiPian;
    private LabObjectChem LabXiaoPenPing1, LabXiaoPenPing2;
    private LabObjectChem LabJiQiPing1, LabJiQiPing2;
    private LabObject LabNieZi038;
    public Material matHuaBan1, matHuaBan2, matHuaBan3, matHuaBan4;

    private GameObject Tishi;

    public GameObject Canvas;   //无机材料及表层处理装置Canvas组件
    float fAppearTime;
    bool isStartCount;
    public Text buttonText;

    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.1f, 0.38f, -0.89f); //摄像机位置设置
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.1f, 0.3f, 0f);  //摄像机聚焦点位置设置
        Lab3D.labScene.initfieldOfView1 = 60f;//摄像机视野范围
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);  //背景色设置

        // The four "1"-suffixed settings above are written before this call, whose second argument
        // is also 1.
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "SpectrophotometerExperiment";
        Lab3D.currentSceneTitleName = "无机材料及表层处理";
        Lab3D.currentSceneNotesName = "CHU_038-12";

        Lab3D.titleNamePY = "开启后通入液体";

        // Every lab object is tested against all five fields, and objects matching none are
        // skipped. The "as" casts assume the matching objects are LabObjectChem.
        foreach (LabObject obj in Lab3D.labObjs)
        {
            if (obj.gmeObj == gmeXiaoPenPing1)
            {
                LabXiaoPenPing1 = obj as LabObjectChem;
                LabXiaoPenPing1.chemContainer.AddYP_By_ml("C6H10N6", 630f);
            }
            if (obj.gmeObj == gmeXiaoPenPing2)
            {
                LabXiaoPenPing2 = obj as LabObjectChem;
                LabXiaoPenPing2.chemContainer.AddYP_By_ml("C6H10N6", 630f);
                LabXiaoPenPing2.chemContainer.AddYP("Solute", 5f);
            }
            if (obj.gmeObj == gmeJiQiPing1)
            {
                LabJiQiPing1 = obj as LabObjectChem;
                // Clearing first leaves the container holding only the 0.025 of HNO3 added next.
                LabJiQiPing1.chemContainer.ClearYP();
                LabJiQiPing1.chemContainer.AddYP("HNO3", 0.025f);
                // Marks the first four menu states as -1, so iMenuState needs at least four
                // entries.
                LabJiQiPing1.labMenu.iMenuState[0] = -1;
                LabJiQiPing1.labMenu.iMenuState[1] = -1;
                LabJiQiPing1.labMenu.iMenuState[2] = -1;
                LabJiQiPing1.labMenu.iMenuState[3] = -1;
            }
            if (obj.gmeObj == gmeJiQiPing2)
            {
                LabJiQiPing2 = obj as LabObjectChem;
                LabJiQiPing2.chemContainer.ClearYP();
                LabJiQiPing2.chemContainer.AddYP("HNO3", 0.025f);
                LabJiQiPing2.labMenu.iMenuState[0] = -1;
                LabJiQiPing2.labMenu.iMenuState[1] = -1;
                LabJiQiPing2.labMenu.iMenuState[2] = -1;
                LabJiQiPing2.labMenu.iMenuState[3] = -1;
            }
            if (obj.gmeObj == gmeNieZi038)
            {
                LabNieZi038 = obj;
                LabNieZi038.isMenuEnable = false;
            }
        }

        // All four materials get the same tint.
        matHuaBan1.color = new Color(0.30980393f, 0.011764706f, 0.25882354f);
        matHuaBan2.color = new Color(0.30980393f, 0.011764706f, 0.25882354f);
        matHuaBan3.color = new Color(0.30980393f, 0.011764706f, 0.25882354f);
        matHuaBan4.color = new Color(0.30980393f, 0.011764706f, 0.25882354f);

        // An existing "Tishi" child of Canvas is reused. Otherwise one is loaded from Resources
        // and parented under "InterfaceCanvas".
        Tishi = Lab3D.GetChildGameObjectStartsWith(Canvas, "Tishi");
        if (Tishi == null)
        {
            Tishi = Instantiate(Resources.Load("garvetec_chu/Prefabs/Tishi"), new Vector3(0, 38.9f, 0), Quaternion.identity) as GameObject;
            Tishi.name = "Tishi";
            Tishi.transform.parent = GameObject.Find("InterfaceCanvas").transform;
            Tishi.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 38.9f, 0);
            // Reparenting can change local z, so z is reset to 0 while x and y are kept.
            Tishi.transform.localPosition = new Vector3(Tishi.transform.localPosition.x, Tishi.transform.localPosition.y, 0);
            Tishi.transform.localScale = new Vector3(1, 1, 1);
            Tishi.GetComponent<Text>().text = "";
        }
        buttonText.text = Lab3D.languagesDic["continue"];
        isStartCount = false;
    }

    void Update()
    {
        // Clicks are ignored while an object is selected.
        if (!Lab3D.isMouseSelected)
        {
            if (Lab3D.mouseState == MouseState.DOWN)
            {
                Ray myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hitInfo;

                if (Physics.Raycast(myRay, out hitInfo))
                {
                    if (hitInfo.collider.gameObject.name.StartsWith("GuangNieZi"))
                    {
                        if (Lab3D.GetChildGameObjectByName(gmeNieZi038, "CHU_038-26-B") == null)
                        {
                            // Only colliders with no parent, meaning top-level objects, trigger
                            // the hint.
                            if (hitInfo.collider.gameObject.transform.parent == null)
                            {
                                if (!Tishi.activeInHierarchy)
                                {
                                    Tishi.SetActive(true);
                                }
                                Tishi.GetComponent<Text>().text = Lab3D.languagesDic["Tishi4"];
                                // fAppearTime is not reset here, so a second click during the
                                // countdown rewrites the text without extending it.
                                isStartCount = true;
                            }
                        }
                    }
                }
            }
        }

        if (isStartCount)
        {
            fAppearTime += Time.deltaTime;

            // The timer accumulates frame times. At 60 fps (about 0.0167 s per frame) the hint
            // hides after about 300 frames.
            if (fAppearTime >= 5f)
            {
                isStartCount = false;
                Tishi.SetActive(false);
                fAppearTime = 0f;
            }
        }
    }

    public void CXSY()
    {
        SceneManager.LoadScene("SpectrophotometerExperiment");
        // SceneManager.LoadScene finishes on the next frame, so Init1 runs before the new scene
        // starts.
        Lab3D.Init1();
    }

    float CO2Gas(ChemContainer chemContainer)
    {
        // The result is fMaxV / (standardV × 0.001) × (standardT / wenduK) × 0.00031. For example,
        // fMaxV 500, standardV 22.4 and standardT equal to wenduK give 500 / 0.0224 × 1 × 0.00031
        // ≈ 6.92.
        return (chemContainer.fMaxV / (Lab3D.standardV * 0.001f)) * (Lab3D.standardT / chemContainer.wenduK) * 0.00031f;//CO2气体
    }
    float QiTitiji(ChemContainer ChemContainer, string symbol)
    {
        // Stays 0 when the symbol is absent, and if the symbol repeats, the last match wins.
        float tiji = 0f;
        for (int i = 0; i < ChemContainer.yp.Count; i++)
        {
            if (ChemContainer.yp[i].symbol == symbol)
                tiji = ChemContainer.yp_tiji[i];
        }

        // Returns a fraction: tiji 2 out of all_qiti_tiji 10 gives 0.2. A zero total gives
        // infinity, or NaN when tiji is also 0.
        return tiji / ChemContainer.all_qiti_tiji;
    }


}
