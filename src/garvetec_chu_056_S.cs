/*
 * Sets up a three-beaker dissolving scene and drives each beaker's temperature every frame. Start
 * configures the camera and scene labels, gives each beaker 60 g of one reagent with dissolving on
 * at doubled speed, and gives the three bottles 10 g each of different reagents. Update calls
 * WenDu for beakers A, B and C with indexes 0 to 2, which select each beaker's slot in isJiaoBan.
 * WenDu parks a glass rod off-screen while a beaker is stirred and returns it once no solid
 * remains. It then moves the temperature by the reagent present and drifts it back toward 20.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_chu_056_S : MonoBehaviour
{
    public GameObject gmeShaoBeiA;//烧杯A
    public GameObject gmeShaoBeiB;//烧杯B
    public GameObject gmeShaoBeiC;//烧杯C
    public LabObjectChem LabShaoBeiA;//烧杯A
    public LabObjectChem LabShaoBeiB;//烧杯B
    public LabObjectChem LabShaoBeiC;//烧杯C
    public GameObject gmeGuanKouPingA;
    public GameObject gmeGuanKouPingB;
    public GameObject gmeGuanKouPingC;
    public LabObjectChem LabGuanKouPingA;
    public LabObjectChem LabGuanKouPingB;
    public LabObjectChem LabGuanKouPingC;
    float OldNaOH;//溶解前的浓度 
    float OldNH4NO3;//溶解前的浓度 
    public GameObject[] gmeBoLiBang;//玻璃棒
    public Text restartText;
    /// <summary>
    /// Set once a rod has been parked for that beaker, and cleared when its solid is gone, so the
    /// parking step runs only once per stir.
    /// </summary>
    bool[] isJiaoBan = new bool[3];//每个烧杯的搅拌状态

    void Awake()
    {
        // Runs in Awake so the language load happens before Start reads Lab3D.languagesDic for the
        // restart label.
        Lab3D.LoadLanguages(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(23618));
    }
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.02f, 0.32f, -0.77f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.02f, 0.25f, 0.01f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        // The four camera fields above are assigned before initCamrea is called with slot 1.
        Lab3D.labScene.initCamrea(GameObject.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(272)).GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(23618);
        Lab3D.currentSceneTitleName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(98632);
        Lab3D.currentSceneNotesName = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(98658);
        Lab3D.titleNamePY = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(98744);

        //试剂加入
        foreach (LabObject lab in Lab3D.labObjs)
        {
            //烧杯A
            if (lab.gmeObj == gmeShaoBeiA)
            {
                // Matching is by GameObject reference, so the inspector field must point at the
                // same object registered in Lab3D.labObjs or this branch never runs.
                LabShaoBeiA = lab as LabObjectChem;
                LabShaoBeiA.chemContainer.AddYP_By_g(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32780), 60f);
                LabShaoBeiA.chemContainer.isDissolving = true;
                lab.isMenuEnable = false;
                // Doubles whatever dissolving rate the container already had.
                LabShaoBeiA.chemContainer.rongJieSpeed *= 2;
            }
            //烧杯B
            if (lab.gmeObj == gmeShaoBeiB)
            {
                LabShaoBeiB = lab as LabObjectChem;
                LabShaoBeiB.chemContainer.AddYP_By_g(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32780), 60f);
                LabShaoBeiB.chemContainer.isDissolving = true;
                lab.isMenuEnable = false;
                LabShaoBeiB.chemContainer.rongJieSpeed *= 2;
            }
            //烧杯C
            if (lab.gmeObj == gmeShaoBeiC)
            {
                LabShaoBeiC = lab as LabObjectChem;
                LabShaoBeiC.chemContainer.AddYP_By_g(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32780), 60f);
                LabShaoBeiC.chemContainer.isDissolving = true;
                lab.isMenuEnable = false;
                LabShaoBeiC.chemContainer.rongJieSpeed *= 2;
            }
            //玻璃瓶A
            if (lab.gmeObj == gmeGuanKouPingA)
            {
                LabGuanKouPingA = lab as LabObjectChem;
                LabGuanKouPingA.chemContainer.AddYP_By_g(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(90530), 10f);
            }
            //玻璃瓶B
            if (lab.gmeObj == gmeGuanKouPingB)
            {
                LabGuanKouPingB = lab as LabObjectChem;
                // The reagent keys given to bottles B and C are the same keys WenDu tests for the
                // cooling and heating branches.
                LabGuanKouPingB.chemContainer.AddYP_By_g(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(98770), 10f);
            }
            //玻璃瓶C
            if (lab.gmeObj == gmeGuanKouPingC)
            {
                LabGuanKouPingC = lab as LabObjectChem;
                LabGuanKouPingC.chemContainer.AddYP_By_g(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(25712), 10f);
            }
        }
        restartText.text = Lab3D.languagesDic[vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(80612)];

        Lab3D.mouseState = MouseState.UP;
    }
    void Update()
    {
        WenDu(LabShaoBeiA, 0);
        WenDu(LabShaoBeiB, 1);
        WenDu(LabShaoBeiC, 2);
    }
    void WenDu(LabObjectChem labobj, int index)
    {
        //开始搅拌：把玻璃棒从烧杯上移走并隐藏
        if (labobj.labRongQi.isJiaoBan && !isJiaoBan[index] && labobj.labRongQi.solidV > 0)
        {
            // Entered only on the first frame that stirring is reported while solid remains,
            // because isJiaoBan[index] is set right after; it switches on a named child of the
            // beaker.
            labobj.gmeObj.transform.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(90550)).gameObject.SetActive(true);
            isJiaoBan[index] = true;
            for (int a = 0; a < gmeBoLiBang.Length; a++)
            {
                // Takes the first rod on one named layer and moves it to another, then parks it at
                // y = 20*(index+1), e.g. beaker B (index 1) at (0, 40, 0), so each beaker has its
                // own spot to find its rod again.
                if (gmeBoLiBang[a].layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)))
                {
                    gmeBoLiBang[a].layer = LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(646));
                    Lab3D.mouseState = MouseState.UP;
                    ShowLine.IsResUse = true;
                    gmeBoLiBang[a].transform.position = new Vector3(0, 20 * (index + 1), 0);
                    ((MeshRenderer)gmeBoLiBang[a].GetComponentInChildren(typeof(MeshRenderer))).enabled = false;
                    break;
                }
            }
        }
        //搅拌中：固体溶解完后玻璃棒放回烧杯旁
        if (isJiaoBan[index])
        {
            // Holds the container's stirring flag on every frame while this script's flag is set,
            // so the faster stirred rates below keep applying until the solid is gone.
            labobj.labRongQi.isJiaoBan = true;
            if (labobj.labRongQi.solidV <= 0)
            {
                labobj.gmeObj.transform.Find(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(90550)).gameObject.SetActive(false);
                for (int b = 0; b < gmeBoLiBang.Length; b++)
                {
                    // Exact position equality finds the rod parked for this index; it is put back
                    // 0.1 to the right of and above the beaker.
                    if (gmeBoLiBang[b].transform.position == new Vector3(0, 20 * (index + 1), 0))
                    {
                        gmeBoLiBang[b].transform.position = labobj.gmeObj.transform.position + new Vector3(0.1f, 0.1f, 0);
                        ((MeshRenderer)gmeBoLiBang[b].GetComponentInChildren(typeof(MeshRenderer))).enabled = true;
                    }
                }
                // Both flags are cleared so a later stir can park a rod again.
                labobj.labRongQi.isJiaoBan = false;
                isJiaoBan[index] = false;
            }
        }
        //吸热过程
        if (labobj.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(98770)) != -1
            && labobj.chemContainer.yp_mol[labobj.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(98770))] > 0)
        {
            // Cools only while that reagent's amount is above zero: 0.8 per second when stirred,
            // 0.4 above 15, and 0.17 at or below 15.
            if (labobj.labRongQi.isJiaoBan)
            {
                labobj.chemContainer.wendu -= 0.8f * Time.deltaTime;
            }
            else if (labobj.chemContainer.wendu > 15)
            {
                labobj.chemContainer.wendu -= 0.4f * Time.deltaTime;
            }
            else
            {
                labobj.chemContainer.wendu -= 0.17f * Time.deltaTime;
            }
        }
        //放热过程
        if (labobj.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(25712)) != -1
            && labobj.chemContainer.yp_mol[labobj.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(25712))] > 0)
        {
            // Heats at 1 per second when stirred, 0.5 below 25, and 0.21 at or above 25.
            if (labobj.labRongQi.isJiaoBan)
            {
                labobj.chemContainer.wendu += 1f * Time.deltaTime;
            }
            else if (labobj.chemContainer.wendu < 25)
            {
                labobj.chemContainer.wendu += 0.5f * Time.deltaTime;
            }
            else
            {
                labobj.chemContainer.wendu += 0.21f * Time.deltaTime;
            }
        }
        //向室温20度回归
        if (labobj.chemContainer.wendu < 20)
        {
            // Below 20 the drift is added after the reagent term, so an unstirred beaker at 18
            // holding the cooling reagent nets −0.4 + 0.1 = −0.3 per second.
            if (labobj.chemContainer.wendu > 15)
            {
                labobj.chemContainer.wendu += Time.deltaTime * 0.1f;
            }
            else
            {
                labobj.chemContainer.wendu += Time.deltaTime * 0.13f;
            }
        }
        else if (labobj.chemContainer.wendu > 20)
        {
            // Above 25 it cools by 0.18 per second, and between 20 and 25 by 0.12.
            if (labobj.chemContainer.wendu > 25)
            {
                labobj.chemContainer.wendu -= Time.deltaTime * 0.18f;
            }
            else
            {
                labobj.chemContainer.wendu -= Time.deltaTime * 0.12f;
            }
        }
        // Snaps to 20 when it is within one frame's 0.1-per-second drift, so it settles exactly on
        // 20 instead of hovering around it.
        if (Mathf.Abs(labobj.chemContainer.wendu - 20) < Time.deltaTime * 0.1f)
        {
            labobj.chemContainer.wendu = 20;
        }
    }
    /// <summary>
    /// Clears links and reinitialises Lab3D before reloading the scene under the same key Awake
    /// passes to LoadLanguages.
    /// </summary>
    public void CXSY()
    {

        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(23618));
    }


    IEnumerator ChangeViewPos()
    {
        yield return new WaitForSeconds(0.1f);
    }




}
