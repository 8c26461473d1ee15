/*
 * Sets up a Unity chemistry lab scene with six containers, fills them with starting reagents in
 * Start, and each frame recolors any liquid that holds FePht once its computed pH rises above 7.5.
 * Start binds each public GameObject to its matching LabObjectChem from Lab3D.labObjs. Update
 * relies on all six bindings and on the label children found in Start. GetPH derives a pH from the
 * H+ and OH- moles and the container's liquid volume, and YiQiColor, YanSe and BianSe use it to
 * switch the liquidMesh material color.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class garvetec_chu_010_S : MonoBehaviour
{
    public GameObject gmeShiJiPing;                    //试剂瓶
    public GameObject gmeShiGuanNa2CO3;           //试管
    public GameObject gmeLiangTong;             //量筒

    public GameObject gmeFenTai;                //酚酞

    public GameObject gmeShiGuan;                 //试管

    public GameObject gmeXiKouPing;                       //细口瓶
    GameObject BiaoQian_ShiJiPing;
    GameObject BiaoQian_ShiGuanNa2CO3;
    GameObject BiaoQian_FenTai;
    GameObject BiaoQian_XiKouPing;


    LabObjectChem labObjShiJiPing;
    LabObjectChem labObjShiGuanNa2CO3;
    LabObjectChem labObjLiangTong;
    LabObjectChem labObjFenTai;
    LabObjectChem labObjShiGuan;
    LabObjectChem labObjXiKouPing;

    GameObject _YS;

    public Text buttonText;

    bool _FindFenTai;

    int i;


    private void Awake()
    {
// Runs in Awake so Lab3D.languagesDic is filled before Start reads ButtonText from it.
Lab3D.LoadLanguages("garvetec_chuji_010");

    }

    private void Start()
    {
Lab3D.labScene.initCameraPosition1 = new Vector3(-0.02f, 0.22f, -0.54f);
Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.02f, 0.17f, -0.01f);
Lab3D.labScene.initfieldOfView1 = 60f;
Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
// The four fields ending in 1 are assigned before initCamrea is called with index 1 on the
// SceneCamera.
Lab3D.labScene.initCamrea(GameObject.Find("SceneCamera").GetComponent<Camera>(), 1);

Lab3D.currentSceneName = "garvetec_chuji_010";
Lab3D.currentSceneTitleName = "SceneTitle";
Lab3D.currentSceneNotesName = "SceneNotes";
Lab3D.titleNamePY = "Jingchu Shuiku";


// Matches each lab object by its gmeObj reference. An as cast leaves a field null if the entry is
// not a LabObjectChem, and Update uses all six fields without checks, so each one must be assigned
// here.
foreach (var obj in Lab3D.labObjs)
{
if (obj.gmeObj == gmeXiKouPing)
{
    labObjXiKouPing = obj as LabObjectChem;
    labObjXiKouPing.chemContainer.AddYP("Reagent", 0.2f);
    labObjXiKouPing.chemContainer.AddYP("H2O", 2);
    labObjXiKouPing.labRongQi.speedXiShuQD = 0.7f;
    labObjXiKouPing.chemContainer.isHydrogenion  = true;
}
if (obj.gmeObj == gmeShiJiPing)
{
    labObjShiJiPing = obj as LabObjectChem;
    // These amounts are given in grams through AddYP_By_g, unlike the AddYP calls on the other
    // containers.
    labObjShiJiPing.chemContainer.AddYP_By_g("NH42CO3", 31.0739f);
    labObjShiJiPing.chemContainer.AddYP_By_g("H2O", 54.06f);
    labObjShiJiPing.labRongQi.speedXiShuQD = 0.7f;
}
if (obj.gmeObj == gmeShiGuanNa2CO3)
{
    labObjShiGuanNa2CO3 = obj as LabObjectChem;
    labObjShiGuanNa2CO3.chemContainer.AddYP("Reagent2", 0.02f);


    // Menu entries 3 and 4 get state 2 and every other entry gets -1; the plain test tube below
    // uses the same pattern.
    for(int i = 0; i < labObjShiGuanNa2CO3.labMenu.iCount; i++)
    {
if (i == 3 || i == 4) {
labObjShiGuanNa2CO3.labMenu.iMenuState[i] = 2;
continue;
}
        labObjShiGuanNa2CO3.labMenu.iMenuState[i] = -1;
    }
}
if (obj.gmeObj == gmeLiangTong)
{
    labObjLiangTong = obj as LabObjectChem;
}
if (obj.gmeObj == gmeFenTai)
{
    labObjFenTai = obj as LabObjectChem;
    labObjFenTai.chemContainer.AddYP("FePht", 4);
    labObjFenTai.chemContainer.AddYP("H2O", 3);
}
if (obj.gmeObj == gmeShiGuan)
{

    labObjShiGuan = obj as LabObjectChem;
    // This height lasts only until the first Update, which sets this tube's maxHeightQD to
    // 0.1389983.
    labObjShiGuan.labRongQi.maxHeightQD = 0.0973f;
    labObjShiGuan.chemContainer.isHydrogenion = true;

    for(int i = 0; i < labObjShiGuan.labMenu.iCount; i++)
    {
if (i == 3 || i == 4) {
labObjShiGuan.labMenu.iMenuState[i] = 2;
continue;
}
        labObjShiGuan.labMenu.iMenuState[i] = -1;
    }
}

}

// Label children are looked up once by name prefix here and reused by BiaoQian_Rotate on every
// frame.
BiaoQian_ShiJiPing = Lab3D.GetChildGameObjectStartsWith(gmeShiJiPing, "BiaoQian");
BiaoQian_ShiGuanNa2CO3 = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanNa2CO3, "BiaoQian");
BiaoQian_FenTai = Lab3D.GetChildGameObjectStartsWith(gmeFenTai, "BiaoQian");
BiaoQian_XiKouPing = Lab3D.GetChildGameObjectStartsWith(gmeXiKouPing, "BiaoQian");

buttonText.text = Lab3D.languagesDic["ButtonText"];

}
private void Update()
{
// These heights are reassigned on every frame, not once.
labObjLiangTong.labRongQi.maxHeightQD = 0.1138188f;
labObjShiGuan.labRongQi.maxHeightQD = 0.1389983f;
labObjShiGuanNa2CO3.labRongQi.maxHeightQD = 0.1389983f;

// BianSe starts a one-second tween and YanSe then sets the color at once. A pH above 7.5 also
// passes YanSe's test of above 7, so the next frame already shows the 208,89,141 color and BianSe
// starts no further tween. Containers that fail the test keep their current color.
if (YiQiColor(labObjShiGuan.chemContainer)){
BianSe(Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "liquidMesh"));
YanSe(labObjShiGuan.chemContainer, gmeShiGuan);
}

if (YiQiColor(labObjShiGuanNa2CO3.chemContainer)){
BianSe(Lab3D.GetChildGameObjectStartsWith(gmeShiGuanNa2CO3, "liquidMesh"));
YanSe(labObjShiGuanNa2CO3.chemContainer, gmeShiGuanNa2CO3);
}

if (YiQiColor(labObjLiangTong.chemContainer)){
BianSe(Lab3D.GetChildGameObjectStartsWith(gmeLiangTong, "liquidMesh"));
    YanSe(labObjLiangTong.chemContainer, gmeLiangTong);
}

if (YiQiColor(labObjFenTai.chemContainer)){
BianSe(Lab3D.GetChildGameObjectStartsWith(gmeFenTai, "liquidMesh"));
YanSe(labObjFenTai.chemContainer, gmeFenTai);
}

if (YiQiColor(labObjXiKouPing.chemContainer))
{
BianSe(Lab3D.GetChildGameObjectStartsWith(gmeXiKouPing, "liquidMesh"));
YanSe(labObjXiKouPing.chemContainer, gmeXiKouPing);
}

if (YiQiColor(labObjShiJiPing.chemContainer))
{
BianSe(Lab3D.GetChildGameObjectStartsWith(gmeShiJiPing, "liquidMesh"));
YanSe(labObjShiJiPing.chemContainer, gmeShiJiPing);
}

    BiaoQian_Rotate(labObjXiKouPing, BiaoQian_XiKouPing);
BiaoQian_Rotate(labObjShiJiPing, BiaoQian_ShiJiPing);
BiaoQian_Rotate(labObjShiGuanNa2CO3, BiaoQian_ShiGuanNa2CO3);
    BiaoQian_Rotate(labObjFenTai, BiaoQian_FenTai);
}

public void CSXY()
{
    Lab3D.Init1();
    // Lab3D.Init1 runs before the reload. Loading the same scene runs Awake and Start again, so
    // every container is refilled from its starting amounts.
    SceneManager.LoadScene("garvetec_chuji_010");
}

private void RonQi_PH(ChemContainer chem, GameObject Gme)
{
bool isYS = false;

    for (int i = 0; i < chem.yp.Count; i++)
    {
        if (chem.yp[i].symbol == "FePht" && chem.yp_mol[i] > 0)
        {
            isYS = true;

        }
    }

      if(isYS)
      {
float  p = GetPH(chem);
Debug.Log(p);
if (p > 8.2 && Lab3D.GetChildGameObjectStartsWith(Gme, "liquidMesh").GetComponent<MeshRenderer>().material.GetColor("_BaseColor") != new Color32(208, 89, 141, 95))
{
BianSe(Lab3D.GetChildGameObjectStartsWith(Gme, "liquidMesh"));
}
if(p <= 7)
{
Lab3D.GetChildGameObjectStartsWith(Gme, "liquidMesh").GetComponent<MeshRenderer>().material.SetColor("_BaseColor", new Color32(180, 198, 204, 50)); 
}
      }

}



/// <summary>
/// Returns true if any entry is FePht with a positive mole amount and the container's pH is above
/// 7.5. An empty container returns false.
/// </summary>
private bool YiQiColor(ChemContainer chemContainer)
    {
bool isYS = false;
        for (int i = 0; i < chemContainer.yp.Count; i++)
        {
            if (chemContainer.yp[i].symbol == "FePht" && chemContainer.yp_mol[i] > 0 && GetPH(chemContainer) > 7.5f)
            {
                isYS = true;
            }

        }

        return isYS;

    }

    private float GetPH(ChemContainer chemContainer)
    {
// Defaults to 7, which is also returned when the liquid volume is at or below 1e-10.
float ph = 7;

float nm = 0, nmm = 0;

         for (int i = 0; i < chemContainer.yp.Count; i++)
        {
            string wutai = chemContainer.yp[i].wutai;
            // Only entries whose wutai matches one of these four values count. If several H+ or
            // OH- entries match, the last one read wins.
            if (wutai == "醋酸" || wutai == "醋酸根" || wutai == "Wutai3" || wutai == "Wutai4")
            {
                if (chemContainer.yp[i].symbol == "H+")
                {
                    nm = chemContainer.yp_mol[i];
                }

                if (chemContainer.yp[i].symbol == "OH-")
                {
                    nmm = chemContainer.yp_mol[i];
                }
            }
        }

        if (chemContainer.all_yeti_tiji > 0.0000000001)
        {
            if (nm > 0)
            {
                // Volume is scaled by 1e-3 before dividing. For example, nm = 1e-5 mol with
                // all_yeti_tiji = 10 gives 1e-5 / 0.01 = 1e-3 and a pH of 3. Values above 14 are
                // capped, and there is no lower cap.
                ph = -Mathf.Log10(nm / (chemContainer.all_yeti_tiji * 1e-3f));
                if (ph > 14)
                {
                    ph = 14;
                }
            }
            else if (nmm > 0)
            {
                ph = 14;
            }
            else
            {
                ph = 7;
            }

            // Equal nonzero amounts of H+ and OH- override the logarithm result and give 7.
            if (nm > 0 && nmm > 0 && nm == nmm)
            {
                ph = 7;
            }

            // Any excess of OH- over H+ forces 14 however small it is. The result is therefore
            // either the value from H+ alone, 7, or 14.
            if (nmm > nm)
            {
                ph = 14;
            }
        }

        return ph;
    }


    private void BianSe(GameObject _LiquidMesh)
    {
        // The color is compared with the target so a tween starts only while they differ;
        // iTween.ColorTo fades to the target over one second.
        if (_LiquidMesh.GetComponent<MeshRenderer>().material.GetColor("_BaseColor") != new Color32(208, 89, 141, 95))
        {
            iTween.ColorTo(_LiquidMesh, new Color32(208, 89, 141, 95), 1f);
        }
    }


    private void BiaoQian_Rotate(LabObjectChem Labobj, GameObject gameBiaoQian)
    {
        // The label is set to y = 270 while isQingDao is false and to y = 0 when it is true,
        // following the flag's value on each frame.
        if (Labobj.labRongQi.isQingDao == false)
        {
            gameBiaoQian.transform.localEulerAngles = new Vector3(0, 270, 0);
        }
        else
        {
            gameBiaoQian.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
    }

    private void YanSe(ChemContainer che, GameObject gme)
    {
 // A pH above 7 sets the 208,89,141 color and any other value sets the 180,198,204 one. The child
 // is found through GetChildGameObjectByName, while Update passes BianSe a child found by prefix.
 if (GetPH(che) > 7)
        {
           
             Lab3D.GetChildGameObjectByName(gme, "liquidMesh").GetComponent<MeshRenderer>().material.SetColor("_BaseColor", new Color32(208, 89, 141, 95));
        }
        else {
             Lab3D.GetChildGameObjectByName(gme, "liquidMesh").GetComponent<MeshRenderer>().material.SetColor("_BaseColor", new Color32(180, 198, 204, 50));
        }
    }
}
