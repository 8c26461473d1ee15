/*
 * Runs a two-container chemistry scene in which Update polls each container's isMiFeng flag every
 * frame. Start sets the camera and scene keys, finds and fills both lab objects, disables their
 * menus and sets both flags. Clearing the first container's flag starts its smoke and a coroutine
 * that moves the hand marker beside it, shows the marker, then shows a hint. Clearing the second's
 * flag does the same once per clearing. Both clear shows a combined hint, both set hides the
 * panel, and CXSY resets Lab3D state and reloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class garvetec_chu_065_S : MonoBehaviour
{
    public GameObject gmeHCl, gmeH2SO4;
    LabObjectChem  labHCl,  labH2SO4;
    ParticleSystem smoke_HCl;
    public GameObject Message;

    public Text TiShi;
    MeshRenderer          liquid;
    public   GameObject   shou;
    public   Text         buttonText;
    private  bool         isFirst;
    private  int          icount;
    private  Vector3      distance;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        liquid          = Lab3D.GetChildGameObjectByName(gmeH2SO4, "Liquid").GetComponent<MeshRenderer>();
        Lab3D.labScene.initCameraPosition1    = new Vector3(0, 0.26f, -0.56f);
        Lab3D.labScene.initLookAtPosition1    = new Vector3(0f, 0.23f, 0f);
        Lab3D.labScene.initfieldOfView1       = 60;
        Lab3D.labScene.backGroundColor1       = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName                = "garvetec_chu_065_S";
        Lab3D.currentSceneTitleName           = "18";
        Lab3D.currentSceneNotesName           = "19";
        Lab3D.titleNamePY                     = "25";


        // Lab objects are matched by GameObject; if either is missing or not a LabObjectChem its
        // field stays null, and later code in Start and Update dereferences both.
        foreach (var item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeHCl)
            {
                labHCl = (item) as LabObjectChem;
                labHCl.chemContainer.AddYP_By_ml("氯化氢", 90);
                //量筒分度值0.1
                labHCl.chemContainer.AddYP("分度值", 0.1f);

                labHCl.isMenuEnable = false;
                continue;
            }
            if (item.gmeObj == gmeH2SO4)
            {
                labH2SO4 = (item) as LabObjectChem;
                labH2SO4.chemContainer.AddYP("硫酸中的硫酸", 2);
                labH2SO4.chemContainer.AddYP_By_g("氯化氢", 90);
                labH2SO4.isMenuEnable = false;
            }
        }
        // The smoke comes from the HCl object's child named Water; its start speed is pinned near
        // zero and it is stopped, so it plays only after that flag clears.
        smoke_HCl = gmeHCl.transform.Find("Water").GetComponent<ParticleSystem>();
        var                main = smoke_HCl.main;
        main.startSpeed = new ParticleSystem.MinMaxCurve(0.0001f, 0.0001f);
        smoke_HCl.Stop();
        Lab3D.mouseState                      = MouseState.UP;
        shou.SetActive(false);
        Message.SetActive(false);
        // Hand-to-HCl offset taken once at startup; subtracting it from either container's
        // position puts the hand at the same relative spot beside that container.
        distance = gmeHCl.transform.position - shou.transform.position;
        // Both flags start set, so Update shows nothing until one is cleared.
        labHCl.chemContainer.isMiFeng   = true;
        labH2SO4.chemContainer.isMiFeng = true;
        buttonText.text = Lab3D.languagesDic["26"];
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
    {
        if (isFirst)
        {
            isFirst = false;
            return;
        }

        if (!labHCl.chemContainer.isMiFeng)
        {
            // The isPlaying check makes the hand move and coroutine run once per clearing rather
            // than every frame; setting the flag again stops the smoke, so a later clearing
            // triggers them again.
            if (!smoke_HCl.isPlaying)
            {
                smoke_HCl.Play();
                shou.transform.position = gmeHCl.transform.position - distance;
                StartCoroutine(waitForSec(Lab3D.languagesDic["21"]));
            }
        }
        else if (smoke_HCl.isPlaying)
        {
            smoke_HCl.Stop();
        }

        // icount is 1 while this flag is set; the first clear frame sees 1, starts the hint once
        // and drops it to 0, so later clear frames skip it.
        if (labH2SO4.chemContainer.isMiFeng)
        {
            icount = 1;
        }
        else
        {
            if (icount != 0)
            {
                shou.transform.position = gmeH2SO4.transform.position - distance;
                StartCoroutine(waitForSec(Lab3D.languagesDic["23"]));
            }
            icount = 0;
        }

        // Mixed states fall through and leave the panel as the coroutines last set it.
        if (labH2SO4.chemContainer.isMiFeng && labHCl.chemContainer.isMiFeng)
        {
            Message.SetActive(false);
            return;
        }
        if (!labH2SO4.chemContainer.isMiFeng && !labHCl.chemContainer.isMiFeng)
        {
            Message.SetActive(true);
            TiShi.text          = Lab3D.languagesDic["20"];
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    IEnumerator waitForSec(string tishi)
    {
        // Four seconds in all: the hand shows after two, and two later the message gets the given
        // text and the hand hides; coroutines for both containers can overlap, and the last one to
        // write sets the text.
        yield return new WaitForSeconds(2);
        shou.SetActive(true);

        yield return new WaitForSeconds(2);
        Message.SetActive(true);
        TiShi.text          = tishi;
        shou.SetActive(false);
    }



    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void CXSY()
    {
        // Lab3D state is reset before reloading so Start runs again on the new scene's objects.
        Lab3D.Init1();
        SceneManager.LoadScene("garvetec_chu_065_S");
    }
}
