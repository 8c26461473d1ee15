/*
 * Runs one lab scene built on the Lab3D framework. Start finds the LabObjectChem record for each
 * linked GameObject, gives gmeShaoBeiC and gmeShiJiPing their starting substances, and looks up
 * the FX_Hand_Fire_1 flame child of each LaZhu object. Each frame, Update does two things. It
 * stops any flame under gmeShiJiPing's pour point while that object is tipped and losing liquid.
 * It also holds gmeShaoBeiA upside down, and while A sits low it seals A and uses up YC01001 over
 * a lit LaZhu; when A is raised, its contents are cleared instead. CXSY reloads the scene, and the
 * other helpers work out gas fractions and a gas-level height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class garvetec_chu_041_S : MonoBehaviour
{
    /// <summary>
    /// 气瓶A、气瓶B、气瓶C
    /// </summary>
    public GameObject gmeShaoBeiA;
    public GameObject gmeShaoBeiB;
    public GameObject gmeShaoBeiC;
    public GameObject gmeShiJiPing;

    public GameObject gmeLaZhuA;
    public GameObject gmeLaZhuB;
    public GameObject gmeLaZhuC;

    /// <summary>
    /// The flame children of gmeLaZhuA/B/C are found in Start by name prefix. Update stops their
    /// ParticleSystems when liquid is poured over them.
    /// </summary>
    GameObject gmeAFire, gmeBFire, gmeCFire;

    /// <summary>
    /// 标签
    /// </summary>
    GameObject BiaoQian;

    LabObjectChem LabShaoBeiA;
    LabObjectChem LabShaoBeiB;
    LabObjectChem LabShaoBeiC;
    LabObjectChem LabShiJiPing;
    /// <summary>
    /// Both lists are filled in Start in A, B, C order. Update walks _LaZhu to test each LaZhu
    /// against gmeShaoBeiA.
    /// </summary>
    List<GameObject> _LaZhu = new List<GameObject>();
    List<GameObject> _ShaoBei = new List<GameObject>();


    public Text restartText;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Awake()
    {
        // Awake runs before Start, so the language table is already loaded when Start reads
        // languagesDic["Restart"].
        Lab3D.LoadLanguages("garvetec_chu_041_S");
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.31f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.25f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("SceneCamera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "garvetec_chu_041_S";
        Lab3D.currentSceneTitleName = "SceneTitle";
        Lab3D.currentSceneNotesName = "SceneNotes";
        Lab3D.titleNamePY = "SceneTitlePY";

        foreach (LabObject item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeShaoBeiA)
            {
                LabShaoBeiA = item as LabObjectChem;
                LabShaoBeiA.isMenuAutoControl = false;
            }
            if (item.gmeObj == gmeShaoBeiB)
            {
                LabShaoBeiB = item as LabObjectChem;
            }
            if (item.gmeObj == gmeShaoBeiC)
            {
                LabShaoBeiC = item as LabObjectChem;
                LabShaoBeiC.chemContainer.AddYP("ZB02001", 0.1f);
                LabShaoBeiC.chemContainer.isDissolving = true;
                LabShaoBeiC.chemContainer.fanYingSpeed *= 3;
            }
            if (item.gmeObj == gmeShiJiPing)
            {
                LabShiJiPing = item as LabObjectChem;
                LabShiJiPing.chemContainer.AddYP_By_g("ZB26030", 72.08f);
                LabShiJiPing.chemContainer.AddYP_By_g("YC01020", 41.431816f);
            }
        }

        gmeAFire = Lab3D.GetChildGameObjectStartsWith(gmeLaZhuA, "FX_Hand_Fire_1");
        gmeBFire = Lab3D.GetChildGameObjectStartsWith(gmeLaZhuB, "FX_Hand_Fire_1");
        gmeCFire = Lab3D.GetChildGameObjectStartsWith(gmeLaZhuC, "FX_Hand_Fire_1");

        _LaZhu.Add(gmeLaZhuA);
        _LaZhu.Add(gmeLaZhuB);
        _LaZhu.Add(gmeLaZhuC);

        _ShaoBei.Add(gmeShaoBeiA);
        _ShaoBei.Add(gmeShaoBeiB);
        _ShaoBei.Add(gmeShaoBeiC);

        BiaoQian = Lab3D.GetChildGameObjectStartsWith(gmeShiJiPing, "BiaoQian");

        LabShaoBeiA.labMenu.iMenuState[0] = 0;

        restartText.text = Lab3D.languagesDic["Restart"];
    }
    /// <summary>
    /// This holds the gmeShiJiPing liquid volume from the previous frame. A value of 0 means there
    /// is no earlier reading.
    /// </summary>
    float _oldtiji;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
    {
        // This is set again every frame, so anything that clears isJiaoBan is undone on the next
        // Update.
        LabShaoBeiC.labRongQi.isJiaoBan = true;

        bool _canUp = false;
        Vector3 MaZenvanoYanA = LabShiJiPing.gmeObj.transform.TransformPoint(LabShiJiPing.labRongQi.qingDaoPoint);
        float tiji = LabShiJiPing.chemContainer.all_yeti_tiji;
        float deltatiji = 0;
        // With no earlier reading, deltatiji stays 0, so the first frame, or any frame after a
        // zero volume, never counts as pouring.
        if (_oldtiji != 0)
        {
            deltatiji = tiji - _oldtiji;
        }
        _oldtiji = tiji;
        // Only a drop in volume counts as pouring. For example, a volume of 0.050 then 0.048 gives
        // deltatiji = -0.002, and flames can then be put out.
        if (deltatiji < 0)
        {
            _canUp = true;
        }

        if (LabShiJiPing.labRongQi.isQingDao && _canUp)
        {
            // A flame is stopped when the pour point's world x lies strictly within 0.006 of the
            // flame's x. The y and z positions are not compared.
            if (MaZenvanoYanA.x > gmeAFire.transform.position.x - 0.006f && MaZenvanoYanA.x < gmeAFire.transform.position.x + 0.006f)
            {
                gmeAFire.GetComponent<ParticleSystem>().Stop();
            }
            if (MaZenvanoYanA.x > gmeBFire.transform.position.x - 0.006f && MaZenvanoYanA.x < gmeBFire.transform.position.x + 0.006f)
            {
                gmeBFire.GetComponent<ParticleSystem>().Stop();
            }
            if (MaZenvanoYanA.x > gmeCFire.transform.position.x - 0.006f && MaZenvanoYanA.x < gmeCFire.transform.position.x + 0.006f)
            {
                gmeCFire.GetComponent<ParticleSystem>().Stop();
            }
        }

        // Because z is forced to 180 and y is clamped to at least 0.09710053 on every frame,
        // gmeShaoBeiA stays upside down and never drops below that height.
        gmeShaoBeiA.transform.localEulerAngles = new Vector3(0, 0, 180);
        if (gmeShaoBeiA.transform.position.y < 0.09710053f)
        {
            gmeShaoBeiA.transform.position = new Vector3(gmeShaoBeiA.transform.position.x, 0.09710053f, gmeShaoBeiA.transform.position.z);
        }

        bool _isBurning = false;
        // While y is between the clamp floor 0.09710053 and 0.1021007, A counts as resting over
        // the LaZhu objects, and its gas is sealed in.
        if (gmeShaoBeiA.transform.position.y <= 0.1021007f && gmeShaoBeiA.transform.localEulerAngles.z >= 180f)
        {
            LabShaoBeiA.chemContainer.isMiFeng = true;

            for (int i = 0; i < _LaZhu.Count; i++)
            {
                // The LaZhu x is shifted by -0.00705 before the test. For example, A at x 0.100
                // and a LaZhu at 0.120 give |0.100 - 0.11295| = 0.01295, which is within 0.0339,
                // so that LaZhu counts as under A.
                if (Mathf.Abs(gmeShaoBeiA.transform.position.x - (_LaZhu[i].transform.position.x - 0.00705f)) <= 0.0339f)
                {
                    if (Lab3D.GetChildGameObjectStartsWith(_LaZhu[i], "FX_Hand_Fire_1").GetComponent<ParticleSystem>().isPlaying
                        && _LaZhu[i].transform.position.y < gmeShaoBeiA.transform.position.y)
                    {
                        _isBurning = true;
                    }
                    // When the mouse is up and a LaZhu reaches A's height or above, it is snapped
                    // down to A's y. Its Rigidbody is then made non-kinematic, so physics moves it
                    // from there.
                    if (_LaZhu[i].transform.position.y >= gmeShaoBeiA.transform.position.y && Lab3D.mouseState == MouseState.UP)
                    {
                        _LaZhu[i].transform.position = new Vector3(_LaZhu[i].transform.position.x, gmeShaoBeiA.transform.position.y, _LaZhu[i].transform.position.z);
                        if (_LaZhu[i].transform.position.y == gmeShaoBeiA.transform.position.y)
                        {
                            _LaZhu[i].GetComponent<Rigidbody>().isKinematic = false;
                        }
                    }
                }
            }

            if (_isBurning)
            {
                // While burning, 0.000005 mol of YC01001 is removed each frame, without scaling by
                // frame time. UpdateChemContainer runs after each change so the container's
                // derived values stay current.
                for (int i = 0; i < LabShaoBeiA.chemContainer.yp.Count; i++)
                {
                    if (LabShaoBeiA.chemContainer.yp[i].symbol == "YC01001" && LabShaoBeiA.chemContainer.yp_mol[i] > 0)
                    {
                        LabShaoBeiA.chemContainer.yp_mol[i] -= 0.000005f;
                        LabRongQi.UpdateChemContainer(LabShaoBeiA.chemContainer, 0);
                    }
                }
            }
        }
        else
        {
            // While A is above 0.1021007, its contents are cleared and its gas is reset on every
            // frame, so nothing builds up until it is lowered again.
            LabShaoBeiA.chemContainer.isMiFeng = false;
            LabShaoBeiA.chemContainer.ClearYP();
            LabRongQi.initGasDX(LabShaoBeiA.chemContainer);
        }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void CXSY()
    {
        // LoadScene finishes on the next frame, so Init1 runs while the current scene is still
        // loaded.
        SceneManager.LoadScene("garvetec_chu_041_S");
        Lab3D.Init1();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    float QiTitiji(ChemContainer ChemContainer, string symbol)
    {
        float zhihsu = 0;
        for (int i = 0; i < ChemContainer.yp.Count; i++)
        {
            if (ChemContainer.yp[i].symbol == symbol)
            {
                zhihsu = ChemContainer.yp_tiji[i];
            }
        }
        return zhihsu / ChemContainer.all_qiti_tiji;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    float CO2Gas(ChemContainer chemContainer)
    {//在当前容器气体总体积下，二氧化碳表面气压环境
        return chemContainer.fMaxV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK) * 0.00031f;//每升溶液水中二氧化碳0.000310
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    float Height(LabObjectChem Labobject)
    {
        bool hasExcessGas = false;
        for (int i = 0; i < Labobject.chemContainer.yp.Count; i++)
        {
            if (Labobject.chemContainer.yp[i].symbol == "ZB01001"
                && Labobject.chemContainer.yp_mol[i] > CO2Gas(Labobject.chemContainer))
            {
                hasExcessGas = true;
            }
        }
        if (!hasExcessGas)
            return 0f;
        if (Labobject.labRongQi.liquidHeight > 0)
            return Labobject.labRongQi.liquidHeight + QiTitiji(Labobject.chemContainer, "ZB01001") * Labobject.labRongQi.HVStep[Labobject.labRongQi.HVCount - 1, 0];
        return QiTitiji(Labobject.chemContainer, "ZB01001") * Labobject.labRongQi.HVStep[Labobject.labRongQi.HVCount - 1, 0];

    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    float fpersent(LabObjectChem Labobject)
    {
        float thh = 0.0f;
        for (int i = 0; i < Labobject.chemContainer.yp.Count; i++)
        {
            if (Labobject.chemContainer.yp[i].symbol == "ZB01001")
            {
                thh = Labobject.chemContainer.yp_mol[i];
            }
        }
        return thh / Labobject.chemContainer.all_qiti_mol;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    IEnumerator ChangeViewPos()
    {
        yield return new WaitForSeconds(0.1f);
    }
}
