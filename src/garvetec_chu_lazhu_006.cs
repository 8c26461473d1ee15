/*
 * Runs a handheld lab lamp object. Awake registers its LabObjectChem: movement limits, two link
 * properties and a one-item menu. Each frame, Update keeps the animator and the menu state in step
 * with the fire particle system, and shrinks the flame while isXiMieing is set. It also finds
 * which container the wick point sits in and adjusts that container's O2 and CO2. Start and the
 * end of Update both run the same link sequence (link properties, linked objects, transform,
 * position and velocity fixes).
 */
using UnityEngine;
using static Lab3D;

public class garvetec_chu_lazhu_006 : MonoBehaviour
{
    public GameObject gmeFire;
    public GameObject gmeShuiCao;
    private GameObject gmeSmoke;
    private GameObject gmeZhuXing;
    private GameObject gmedot;
    private LabObjectChem labObj;
    /// <summary>
    /// Remembers the last container the wick was found in, so the ShaoBei state can be restored
    /// after the lamp leaves it.
    /// </summary>
    private LabObjectChem LastParentLaobject;
    private Animator AniLaZhu;
    /// <summary>
    /// Set only in the low-O2 ShaoBei branch of Update; cleared once the restore for
    /// LastParentLaobject has run.
    /// </summary>
    private bool InShaoBei;
    private ParticleSystem smoke_End;
    public GameObject gmeBoLiPian;


    private float fpersent;
    private float fO2mol;

    private int state;
    private bool _Yanwu;

    private void Awake()
    {
        LinkToProperty linkToProperty;

        // The object is renamed before labObj.name copies the name, so the registered name is
        // always "ChuQi1".
        gameObject.name = "ChuQi1";
        labObj = new LabObjectChem();
        {
            labObj.gmeObj = gameObject;
            labObj.name = gameObject.name;

            labObj.showName = "小云灯";
            labObj.parentName = "";

            labObj.position0 = gameObject.transform.position;
            labObj.eulerAngles0 = gameObject.transform.eulerAngles;
            labObj.scale0 = gameObject.transform.localScale;

            labObj.isCastShadows = true;
            labObj.isRigidbody = false;
            labObj.isUseGravity = true;
            labObj.isKinematic = false;

            labObj.limitPXType = 2;
            labObj.limitPYType = 2;
            labObj.limitPZType = 2;
            // The X and Z bounds are the desktop bounds with zero offsets; Y uses the desktop min
            // and max directly.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.0F, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.0F);
            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.0F, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.0F);

            labObj.limitEXType = 1;

            labObj.limitEYType = 1;

            labObj.limitEZType = 1;
            labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

            // The first link property has a Y rangeMin of 0.001; the second, ShuiCao-type property
            // uses ry 0.1 instead.
            linkToProperty = new LinkToProperty();
            linkToProperty.linkType = "小云灯";
            linkToProperty.linkNameSW = "小云灯";
            linkToProperty.position = new Vector3(0, 0, 0);
            linkToProperty.xRevType = 1;
            linkToProperty.rangeMin.x = 0;
            linkToProperty.yRevType = 1;
            linkToProperty.rangeMin.y = 0.001f;
            linkToProperty.zRevType = 1;
            linkToProperty.rangeMin.z = 0;
            labObj.linkToPropertys.Add(linkToProperty);

            linkToProperty = new LinkToProperty();
            linkToProperty.linkType = "ShuiCao";
            linkToProperty.linkNameSW = "小云灯";
            linkToProperty.position = new Vector3(0, 0, 0);
            linkToProperty.yRevType = 1;
            linkToProperty.ryRevType = 1;
            linkToProperty.rangeMin.y = 0;
            linkToProperty.ry = 0.1f;
            labObj.linkToPropertys.Add(linkToProperty);


            AddTCBoxA(labObj, "shouchi");
        }
        Lab3D.labObjs.Add(labObj);

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(35, 0, 0);

        // This one-entry menu has its state, iMenuState[0], rewritten every frame in Update from
        // whether the fire is playing.
        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.strMenu[0] = "划燃";

        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.iMenuState[0] = 0;

        // Requires at least one child; the Animator is read from the first child's transform.
        AniLaZhu = transform.GetChild(0).transform.GetComponent<Animator>();

    }

    //Start is called before the first frame update
    void Start()
    {
        // Runs after Awake, so labObj and its chemContainer already exist here.
        labObj.chemContainer.isMiFeng = true;

        labObj.chemContainer.iHeatingType = 3;

        gmeSmoke = GetChildGameObjectStartsWith(gameObject, "smoke");
        // Smoke starts stopped; Update plays it only when an extinguish finishes.
        gmeSmoke.GetComponent<ParticleSystem>().Stop();
        gmeZhuXing = GetChildGameObjectStartsWith(gameObject, "zhu");
        gmedot = GetChildGameObjectStartsWith(gameObject, "bian");

        // UpdateLinkByPropertys is empty, so both calls to it in this sequence have no effect.
        UpdateLinkByPropertys();

        UpdateLinkToPropertys();

        UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        FixPosition(labObj);

        FixVelocity(labObj);

        UpdateLinkByPropertys();

        UpdateLinkToPropertys();
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps gmeZhuXing pinned to the gmedot marker every frame.
        gmeZhuXing.transform.position = gmedot.transform.position;

        if (gmeFire.GetComponent<ParticleSystem>().isPlaying)
        {
            // While burning, the animation advances at speed 0.01; speed 0 freezes it when the
            // fire is out.
            AniLaZhu.SetBool("划燃", true);
            AniLaZhu.speed = 0.01f;
        }
        else
        {
            AniLaZhu.SetBool("划燃", false);
            AniLaZhu.speed = 0f;
        }

        if (gmeFire.GetComponent<ParticleSystem>().isPlaying)
        {
            labObj.labMenu.iMenuState[0] = 1;
        }
        else
        {
            labObj.labMenu.iMenuState[0] = 0;
        }

        // Shrinks the flame by 0.15 per second. For example, a startSize of 0.3 reaches zero after
        // about 2 seconds, and then the fire is stopped. On a later frame, once the fire no longer
        // reports playing, the flag is cleared and the smoke starts.
        if (labObj.isXiMieing)
        {
            if (gmeFire.GetComponent<ParticleSystem>().isPlaying)
            {
                if (gmeFire.GetComponent<ParticleSystem>().startSize > 0)
                {
                    gmeFire.GetComponent<ParticleSystem>().startSize -= Time.deltaTime * 0.15f;
                }
                else
                {
                    gmeFire.GetComponent<ParticleSystem>().Stop();
                }
            }
            else
            {
                labObj.isXiMieing = false;
                gmeSmoke.GetComponent<ParticleSystem>().Play();
            }
        }

        // Clamps the lamp so it never sinks below y = 0.
        if (base.transform.position.y < 0)
        {
            base.transform.position = new Vector3(base.transform.position.x, 0, base.transform.position.z);
        }

        // Only applies when the lamp has no parent: it is kinematic while being dragged on the
        // handle layer and non-kinematic otherwise.
        if (base.transform.parent == null)
        {
            if (gameObject.layer == LayerMask.NameToLayer("handle") && Lab3D.mouseState == MouseState.DOWN)
            {
                base.GetComponent<Rigidbody>().isKinematic = true;
            }
            else
            {
                base.GetComponent<Rigidbody>().isKinematic = false;
            }
        }

        float temp = 0f;
        // Probes 0.02 above the wick point. A positive temp is treated as being above the
        // container's liquid, and zero or less as being inside it.
        var tempLabObj = LabRongQi.WorldPositionInWitchRongQi(gmedot.transform.position + new Vector3(0, 0.02f, 0), out temp);
        if (tempLabObj != null)
        {
            LastParentLaobject = tempLabObj;
            labObj.parentName = tempLabObj.name;
            labObj.chemContainer.parentLabObj = tempLabObj;

            if (temp > 0)
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else
            {
                labObj.chemContainer.isInParentLiquid = true;
            }

            if (tempLabObj.name.StartsWith("ShaoBei") && gmeFire.GetComponent<ParticleSystem>().isPlaying)
            {
                // While the ShaoBei's O2 is below 0.0005, each frame adds 0.0001 O2 and 0.0001
                // CO2. Starting from 0, about five frames reach the threshold. The else branch
                // then clears every species and leaves 0.00001 O2, so the low-O2 branch runs again
                // on the next frame and the cycle repeats.
                if (tempLabObj.chemContainer.yp_mol[tempLabObj.chemContainer.GetYPIndex("O2")] < 0.0005f)
                {
                    InShaoBei = true;

                    if (gmeBoLiPian.activeSelf)
                    {
                        gmeBoLiPian.SetActive(false);
                    }

                    // The ShaoBei's GameObject must carry a garvetec_chu_006_ShaoBei component and
                    // a child whose name starts with "csp001052", or these calls fail.
                    tempLabObj.gmeObj.GetComponent<garvetec_chu_006_ShaoBei>()._Stop = false;
                    Lab3D.GetChildGameObjectStartsWith(tempLabObj.gmeObj, "csp001052").SetActive(true);

                    tempLabObj.chemContainer.AddYP("O2", 0.0001f);
                    tempLabObj.chemContainer.AddYP("CO2", 0.0001f);
                }
                else
                {
                    tempLabObj.chemContainer.ClearYP();
                    tempLabObj.chemContainer.AddYP("O2", 0.00001f);

                    LabRongQi.UpdateChemContainer(tempLabObj.chemContainer, 0);
                }
            }
        }
        else
        {
            // Wick point within ±0.0966 in X of the water trough and below y 0.0598: heating is
            // set to 0 and both fire and smoke stop with no fade. Unlike the else branch, the
            // parent fields are left unchanged.
            if (gmedot.transform.position.x > (gmeShuiCao.transform.position.x - 0.0966f)
                && gmedot.transform.position.x < (gmeShuiCao.transform.position.x + 0.0966f)
                && gmedot.transform.position.y < 0.0598f)
            {
                labObj.chemContainer.iHeatingType = 0;
                gmeFire.GetComponent<ParticleSystem>().Stop();
                gmeSmoke.GetComponent<ParticleSystem>().Stop();
            }
            else
            {
                labObj.parentName = "";
                labObj.chemContainer.parentLabObj = null;
                labObj.chemContainer.isInParentLiquid = false;
            }

            // Runs once after leaving a ShaoBei. The glass child is shown again, _Stop is set, and
            // the species are cleared and the container updated before 0.0005 O2 is added back.
            // That amount is not below the threshold, so the next entry starts in the reset
            // branch.
            if (LastParentLaobject != null && InShaoBei)
            {
                // transform.Find only searches direct children, so "BoLiPian" must be an immediate
                // child of the container.
                LastParentLaobject.gmeObj.transform.Find("BoLiPian").gameObject.SetActive(true);
                LastParentLaobject.gmeObj.GetComponent<garvetec_chu_006_ShaoBei>()._Stop = true;

                LastParentLaobject.chemContainer.ClearYP();
                LabRongQi.UpdateChemContainer(LastParentLaobject.chemContainer, 0);
                LastParentLaobject.chemContainer.AddYP("O2", 0.0005f);

                InShaoBei = false;
            }
        }

        // While dragged, gravity is turned off and velocity zeroed. Otherwise gravity and
        // kinematic are restored from labObj, and only the vertical velocity is kept.
        if (gameObject.layer == LayerMask.NameToLayer("handle") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Same link sequence as in Start, run after the physics flags above have been set for this
        // frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        FixPosition(labObj);
        FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    private void fun(Color value)
    {
        // Renderer.material gives this renderer its own material instance, so only this object's
        // first child changes color.
        gmeZhuXing.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = value;
    }

    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// Copies the lamp's current world position into every link property, so objects linked to it
    /// follow it.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Skipped while the lamp is being dragged, so the drag is not overridden by links.
        if (gameObject.layer == LayerMask.NameToLayer("handle") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        foreach (LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any link other than ZhuoMian snaps the lamp to the linked property's position plus
            // the stored offset and makes it kinematic.
            if (linkedTo.linkType != "ZhuoMian")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("handle") || labObj.linkedTos.Count == 1)
            {
                var linkedLabObj = Lab3D.FindLabObjectByGuid(linkedTo.guid);
                if (linkedLabObj != null)
                {
                    GameObject gmeLinked = linkedLabObj.gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
                }
            }
        }
    }
}
