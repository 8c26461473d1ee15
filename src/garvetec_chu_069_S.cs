/*
 * Sets up and runs one chemistry-lab scene with four containers: a wide-mouth bottle, a test tube,
 * a watch glass and a narrow-mouth bottle. Start finds each container's lab object in
 * Lab3D.labObjs, then sets the reagents, menu states and dissolving speeds. Update then changes
 * two containers each frame. It slowly adds water to any solid on the watch glass and darkens that
 * solid's mesh. It also heats or cools the test tube based on how much NaOH is dissolved against
 * its solubility. CXSY resets the lab and reloads this scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

public class garvetec_chu_069_S : MonoBehaviour
{
    public GameObject gmeGuangKouPing;//广口瓶
    public GameObject gmeShiGuan;//试管
    public GameObject gmeBiaoMianMin;//表面皿
    public GameObject gmeXiKouPing;//细口瓶
    LabObjectChem labGuangKouPing;//广口瓶
    LabObjectChem labShiGuan;//试管
    LabObjectChem labBiaoMianMin;//表面皿
    LabObjectChem labXiKouPing;//细口瓶
    public GameObject textMessage;
    private GameObject gmeSolidMeshFenMo_BMM;


    public Text buttonText;

    void Start()
    {
        Lab3D.currentSceneName = KX0HrYNeb(58414);
        Lab3D.currentSceneTitleName = KX0HrYNeb(91686);
        Lab3D.currentSceneNotesName = KX0HrYNeb(91712);
        textMessage.GetComponent<Text>().text = Lab3D.languagesDic[KX0HrYNeb(80492)];
        textMessage.transform.parent.gameObject.SetActive(false);
        Lab3D.titleNamePY = KX0HrYNeb(91798);

        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.25f, 0);
        Lab3D.labScene.initfieldOfView1 = 60.0f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        // Applies the camera position, look-at point, field of view and background colour set just
        // above to the camera found by name.
        Lab3D.labScene.initCamrea(GameObject.Find(KX0HrYNeb(272)).GetComponent<Camera>(), 1);


        Lab3D.mouseState = MouseState.UP;
        buttonText.text = Lab3D.languagesDic[KX0HrYNeb(80612)];
        // All four GameObjects must match an entry here, because the lines after the loop use the
        // lab objects without a null check.
        foreach (LabObject item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeGuangKouPing)
            {

                labGuangKouPing = item as LabObjectChem;
            }
            if (item.gmeObj == gmeShiGuan)
            {
                labShiGuan = item as LabObjectChem;
                // Disables every test-tube menu entry first, then enables only entry 2.
                for (int i = 0; i < labShiGuan.labMenu.iMenuState.Length; i++)
                {
                    labShiGuan.labMenu.iMenuState[i] = -1;
                }
                labShiGuan.labMenu.iMenuState[2] = 1;
                labShiGuan.chemContainer.isDissolving = true;

            }

            if (item.gmeObj == gmeBiaoMianMin)
            {
                labBiaoMianMin = item as LabObjectChem;
                labBiaoMianMin.isMenuEnable = false;//置灰
                labBiaoMianMin.chemContainer.isDissolving = true;
            }
            if (item.gmeObj == gmeXiKouPing)
            {
                labXiKouPing = item as LabObjectChem;
                labXiKouPing.chemContainer.AddYP("H2O", 2.0f);
                labXiKouPing.labRongQi.speedXiShuQD = 5;
                // Entries 0 and 1 of the narrow-mouth bottle's menu keep their states, and every
                // later entry is disabled.
                for (int i = 2; i < labXiKouPing.labMenu.iMenuState.Length; i++)
                {
                    labXiKouPing.labMenu.iMenuState[i] = -1;
                }

            }

        }
        labGuangKouPing.chemContainer.AddYP("H2SO4", 1);
        labGuangKouPing.isMenuEnable = false;//置灰

        labShiGuan.chemContainer.rongJieSpeed *= 2;
        labBiaoMianMin.chemContainer.rongJieSpeed *= 50;

        // Seeds the tracked solid volume so that Update's first comparison starts from the current
        // value.
        tiji_BMM = labBiaoMianMin.chemContainer.all_guti_tiji;
        gmeSolidMeshFenMo_BMM = Lab3D.GetChildGameObjectStartsWith(gmeBiaoMianMin, KX0HrYNeb(33062));



    }


    bool isCanShow = false;
    /// <summary>
    /// Time at which solid was first seen on the watch glass, or 0 until then.
    /// </summary>
    private float addYp_time;
    private float tiji_BMM;
    /// <summary>
    /// Stays -1 until the test tube first holds liquid, and Update does no heating or cooling until
    /// it is set.
    /// </summary>
    int index_NaOH = -1;
    int index_H2O;
    // Update is called once per frame
    void Update()
    {
        // While the solid volume is still changing, only the new value is recorded, and the
        // darkening branch runs only once it holds steady.
        if (tiji_BMM != labBiaoMianMin.chemContainer.all_guti_tiji)
        {
            tiji_BMM = labBiaoMianMin.chemContainer.all_guti_tiji;
        }
        else if (tiji_BMM != 0 && Time.time - addYp_time < 10)
        {
            if (Time.time > 2)
            {
                gmeSolidMeshFenMo_BMM.GetComponent<MeshRenderer>().material.color -= new Color(0.02f, 0.02f, 0.02f) * Time.deltaTime;
                labBiaoMianMin.chemContainer.AddYP("H2O", 0.0005f * Time.deltaTime);
            }
        }

        if (labBiaoMianMin.chemContainer.all_guti_tiji > 0)
        {
            if (addYp_time == 0)
            {
                addYp_time = Time.time;
            }
        }

        // The rate of water added to the watch glass falls with time since addYp_time. Per second
        // it is 0.0001 before 15 s, 0.00005 until 40 s, and 0.00001 after that. At 20 s this adds
        // 0.00005 per second.
        if (labBiaoMianMin.chemContainer.all_guti_tiji > 0)
        {
            if (Time.time - addYp_time < 15)
            {
                labBiaoMianMin.chemContainer.AddYP("H2O", 0.0001f * Time.deltaTime);
            }
            else if (Time.time - addYp_time < 40)
            {
                labBiaoMianMin.chemContainer.AddYP("H2O", 0.00005f * Time.deltaTime);
            }
            else
            {
                labBiaoMianMin.chemContainer.AddYP("H2O", 0.00001f * Time.deltaTime);
            }
        }

        if (labShiGuan.labRongQi.solidV > 0 && labShiGuan.chemContainer.liquidV > 0)
        {
            if (isCanShow)
            {
                isCanShow = false;
                textMessage.transform.parent.GetComponent<_Message_S>().ShowMessage(Lab3D.languagesDic[KX0HrYNeb(80492)], 0, 5);
            }
        }

        // Looks up the NaOH and H2O indices once, the first time the test tube holds liquid, and
        // then keeps them.
        if (labShiGuan.chemContainer.liquidV > 0)
        {
            if (index_NaOH == -1)
            {
                index_NaOH = labShiGuan.chemContainer.GetYPIndex("NaOH");
                index_H2O = labShiGuan.chemContainer.GetYPIndex("H2O");
            }
        }

        if (index_NaOH == -1)
        {
            return;
        }

        // Solubility at the current temperature is scaled by water mass over 100. For example, a
        // solubility of 109 with 2 units of water gives w = 2.18.
        float w = ChemKernel.rongjieduByWenDu(labShiGuan.chemContainer, "NaOH", labShiGuan.chemContainer.wendu) * labShiGuan.chemContainer.yp_zhiliang[index_H2O] / 100;
        if (labShiGuan.chemContainer.yp_zhiliang[index_NaOH] < w && labShiGuan.labRongQi.solidV > 0)
        {
            // Heating is inversely proportional to water mass, so 2 units of water warm by 10
            // degrees per second.
            labShiGuan.chemContainer.wendu += 20f * Time.deltaTime / labShiGuan.chemContainer.yp_zhiliang[index_H2O];
        }
        else if (labShiGuan.chemContainer.wendu > 20)
        {
            // Cools by 1 degree per second. It stops once the temperature is at or below 20, so
            // the last step can land slightly below 20.
            labShiGuan.chemContainer.wendu -= 1.0f * Time.deltaTime;
        }
    }


    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        // Reloads the scene under the same name that Start assigns to currentSceneName.
        SceneManager.LoadScene(KX0HrYNeb(58414));
    }
}
