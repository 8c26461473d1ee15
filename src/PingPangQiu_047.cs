/*
 * Simulates a burning ball as a draggable lab object. Awake registers it with Lab3D with desktop
 * position limits, one link point and a menu. Start caches its smoke, fire and residue children
 * and stops both particle systems. Update rescales the body from the remaining amount fCmol and
 * keeps link positions in step with the transform. FixedUpdate burns it in one of two ways: with
 * more than one link it follows a linked Chem0 object's temperature, and otherwise contact with a
 * Fire trigger lights it directly until fCmol runs low and it hides.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PingPangQiu_047 : MonoBehaviour
{
    /// <summary>
    /// Record that Lab3D tracks for this object; it is created in Awake and every other method
    /// reads or writes it.
    /// </summary>
    public LabObjectChem labObj = null;
    public Material MatBody;
    public GameObject gmeBodyCube;
    public GameObject gmeFire = null;
    private GameObject gmeSmokePingPang = null;
    private GameObject gmeGanGuoQian = null;
    private GameObject gmeRanJin = null;
    private ParticleSystem psFire;
    private ParticleSystem psPingPangSmoke;

    private float _KongQiStartSize;
    /// <summary>
    /// Remaining amount of ball, starting at 0.05; Update scales the body in proportion to it and
    /// both burning modes end once it drops below their thresholds.
    /// </summary>
    private float fCmol = 0.05f;
    private float smokeTime = 0f;
    /// <summary>
    /// Seconds spent under a direct flame; during the first second the ball must stay in a Fire
    /// collider or it goes out.
    /// </summary>
    private float fRanShaoTime = 0f;
    /// <summary>
    /// Stays true until the first linked step that finds a Chem0 object.
    /// </summary>
    private bool isFirstOnCu = true;
    private bool isCanShowGGQ = false;

    void Awake()
    {
        // ObjNameNO is post-incremented, so each instance gets its own suffix, and showName below
        // subtracts one to reuse that same number.
        this.gameObject.name = "PingPangQiu_047" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        labObj.isMenuEnable = false;

        //--自动设置参数属性--//
        labObj.name = this.gameObject.name;
        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The 0.0018 lift on the minimum y keeps the ball resting on the desktop surface rather
        // than sinking into it.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.0018f, Lab3D.labScene.desktopMin.z + 0f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        labObj.isCastShadows = true;

        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.parentName = "";

        // Offers a single link point of type Chem0, whose position UpdateLinkToPropertys keeps
        // equal to this object's position.
        Lab3D.LinkToProperty ltp = new Lab3D.LinkToProperty();
        ltp.position = new Vector3(0f, 0f, 0f);
        ltp.xRevType = 1;
        ltp.yRevType = 1;
        ltp.zRevType = 1;
        ltp.rangeMin.x = 0f;
        ltp.rangeMin.y = 0f;
        ltp.rangeMax.y = 0f;
        ltp._rangeMin.x = -0.01f;
        ltp._rangeMax.x = 0.01f;
        ltp._rangeMin.y = -0.02f;
        ltp._rangeMax.y = 0.05f;
        ltp.rangeMin.z = 0f;
        ltp.linkNameSW = "PingPangQiu_047";
        ltp.linkType = "Chem0";
        labObj.linkToPropertys.Add(ltp);

        Lab3D.AddTCBoxA(labObj, "PingPangQiu_047");

        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "菜  单";
        labObj.labMenu.iCount = 2;
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.showName = "PingPangQiu_047" + (Lab3D.ObjNameNO-1);

        Lab3D.labObjs.Add(labObj);

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Moves the link point to the spawn position so it is not left at the origin until the
        // first Update.
        UpdateLinkToPropertys();
    }

    void Start()
    {
        fCmol = 0.05f;

        gmeSmokePingPang = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Smoke0");
        gmeRanJin = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "RanJin0");
        gmeRanJin.SetActive(false);
        gmeGanGuoQian = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "GanGuoQian0");
        // gmeFire is not looked up among the children like the others, so it must already be
        // assigned before Start runs.
        psFire = gmeFire.GetComponent<ParticleSystem>();
        psFire.Stop();
        psPingPangSmoke = gmeSmokePingPang.GetComponent<ParticleSystem>();
        psPingPangSmoke.Stop();

        // Heating type 0 sends FixedUpdate into its idle branch, which keeps fire and smoke off
        // until a Fire trigger is touched.
        labObj.chemContainer.iHeatingType = 0;
        labObj.chemContainer.isMiFeng = true;

        UpdateLinkToPropertys();
    }

    void Update()
    {
        // Size is proportional to fCmol; for example fCmol 0.025 gives half size, 0.01 by 0.00005
        // by 0.01.
        gmeBodyCube.transform.localScale = new Vector3(fCmol / 0.05f * 0.02f, fCmol / 0.05f * 0.0001f, fCmol / 0.05f * 0.02f);

        // While the object is held with the mouse down, it is detached from any parent, such as
        // the one DelayTime sets, and its rotation is levelled.
        if (labObj.gmeObj.layer == 8 && Lab3D.mouseState == MouseState.DOWN)
        {
            if (labObj.gmeObj.transform.parent != null)
            {
                labObj.gmeObj.transform.parent = null;
                labObj.gmeObj.transform.localEulerAngles = Vector3.zero;
            }
        }
        // Link points are refreshed before Lab3D resolves links and again after position fixing,
        // so other objects see the final position for this frame.
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkToPropertys();
    }
    public void FixedUpdate()
    {
        // With more than one link the ball is heated through what it is linked to, and
        // direct-flame logic is skipped.
        if (labObj.linkedTos.Count > 1)
        {
            if (labObj.gmeObj.transform.parent != null)
            {
                labObj.gmeObj.transform.parent = null;
                labObj.gmeObj.transform.localEulerAngles = Vector3.zero;
            }
            foreach (LabObject labObjTemp in Lab3D.labObjs)
            {
                LabObjectChem labOjbTemp = labObjTemp as LabObjectChem;
                if (labOjbTemp == null)
                {
                    continue;
                }
                if (labOjbTemp.gmeObj.name.StartsWith("Chem0"))
                {
                    // On the first pass own temperature is not copied; it is only capped to 179
                    // when the Chem0 object is already at 180 or more, so the ball goes through
                    // the smoking stage before burning.
                    if (isFirstOnCu)
                    {
                        if (labOjbTemp.chemContainer.wendu >= 180f)
                        {
                            labObj.chemContainer.wendu = 179f;
                        }
                        isFirstOnCu = false;
                    }
                    else
                    {
                        labObj.chemContainer.wendu = labOjbTemp.chemContainer.wendu;
                    }
                }
            }

            // Between 100 and 180 exclusive it smokes, and fire is started with size 0 so it stays
            // invisible; at exactly 180 neither branch runs and the previous state holds.
            if (labObj.chemContainer.wendu > 100f && labObj.chemContainer.wendu < 180f)
            {
                gmeSmokePingPang.SetActive(true);
                if (!psPingPangSmoke.isPlaying)
                {
                    psPingPangSmoke.Play();
                }
                if (gmeFire.activeInHierarchy == false)
                {
                    gmeFire.SetActive(true);
                }
                if (psFire.isPlaying == false)
                {
                    psFire.Play();
                }
                psFire.startSize = 0f;
            }
            else if (labObj.chemContainer.wendu > 180f)
            {
                psPingPangSmoke.startSize = 0f;
                // Material is used up only while smoke plays; from 0.05 at 0.002 per second it
                // takes 17.5 seconds to reach 0.015.
                if (psPingPangSmoke.isPlaying && fCmol > 0f)
                {
                    fCmol -= 0.002f * Time.deltaTime;
                }
                if (fCmol < 0.015f)
                {
                    // Below 0.015 the flame shrinks by 1 per second; once at zero the effects
                    // stop, the residue object appears and the body is hidden.
                    if (psFire.startSize > 0f)
                    {
                        psFire.startSize -= Time.deltaTime;
                    }
                    else
                    {
                        psFire.Stop();
                        psPingPangSmoke.Stop();
                        gmeRanJin.SetActive(true);
                        gmeBodyCube.SetActive(false);
                    }
                }
                else if (psFire.startSize < 0.12f)
                {
                    // A zero size jumps to 0.03 so the flame appears at once, then grows by 1 per
                    // second until it passes 0.12.
                    if (psFire.startSize == 0f)
                    {
                        psFire.startSize = 0.03f;
                    }
                    psFire.startSize += Time.deltaTime;
                }
            }
            return;
        }

        // Heating type 3 is set by OnTriggerStay while touching a collider named Fire.
        if (labObj.chemContainer.iHeatingType == 3)
        {
            gmeFire.SetActive(true);
            gmeSmokePingPang.SetActive(true);
            if (!psFire.isPlaying)
            {
                psFire.Play();
                // Size is reset only when the flame starts, so later steps keep the size built up
                // below.
                psFire.startSize = 0f;
            }
            if (!psPingPangSmoke.isPlaying)
            {
                psPingPangSmoke.Play();
            }
            fRanShaoTime += Time.deltaTime;
            if (psPingPangSmoke.isPlaying && fCmol > 0f)
            {
                // At 0.01 per second, fCmol falls from 0.05 to 0.00625 in 4.375 seconds of
                // burning.
                fCmol -= 0.01f * Time.deltaTime;
            }

            if (fCmol < 0.00625f)
            {
                if (psFire.startSize > 0f)
                {
                    psFire.startSize -= Time.deltaTime * 0.03f;
                    psPingPangSmoke.startSize -= Time.deltaTime * 0.02f;
                }
                else
                {
                    // Returning to type 0 hands control to the idle branch, which turns fire and
                    // smoke off on the next step.
                    labObj.chemContainer.iHeatingType = 0;
                    gmeBodyCube.SetActive(false);
                    gmeGanGuoQian.SetActive(false);
                }
            }
            else if (fRanShaoTime > 1f)
            {
                if (psFire.startSize < 0.06f)
                {
                    // Growth is five times faster here; with a 0.02 second step the size goes from
                    // 0 to 0.03 and then to 0.13, past the 0.06 cap, in a single step.
                    if (psFire.startSize == 0f)
                    {
                        psFire.startSize = 0.03f;
                    }
                    psFire.startSize += Time.deltaTime * 5;
                }
            }
            else
            {
                // In the first second the tiny sphere at the smoke position must still overlap a
                // collider named Fire; if not, smoke stops, the timer resets and heating returns
                // to 0, so the ball fails to catch.
                bool isInFire = false;
                Collider[] colliders = Physics.OverlapSphere(gmeSmokePingPang.transform.position, 0.0001f);
                for (int i = 0; i < colliders.Length; i++)
                {
                    if (colliders[i].name == "Fire")
                    {
                        isInFire = true;
                        break;
                    }
                }
                if (!isInFire && psPingPangSmoke.isPlaying)
                {
                    psPingPangSmoke.Stop();
                    fRanShaoTime = 0f;
                    labObj.chemContainer.iHeatingType = 0;
                }
            }
        }
        else if (labObj.chemContainer.iHeatingType == 0)
        {
            // Runs every step while unheated, so fire and smoke stay off and the burn timer stays
            // at zero.
            psPingPangSmoke.Stop();
            gmeFire.SetActive(false);
            gmeSmokePingPang.SetActive(false);
            psFire.startSize = 0f;
            psFire.Stop();
            fRanShaoTime = 0f;
        }
    }

    /// <summary>
    /// After 0.1 seconds, puts the ball on LabObjectLayer, parents it to trm and places it at a
    /// fixed local offset.
    /// </summary>
    IEnumerator DelayTime(Transform trm)
    {
        yield return new WaitForSeconds(0.1f);
        this.gameObject.layer = LayerMask.NameToLayer("LabObjectLayer");
        this.gameObject.transform.parent = trm;
        this.gameObject.transform.localPosition = new Vector3(-0.4f, -2f, 0);
    }


    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name.Equals("Fire"))
        {
            // Each step spent in a Fire trigger sets heating type 3 again, which keeps the
            // direct-flame branch active.
            labObj.chemContainer.iHeatingType = 3;
        }
    }

    /// <summary>
    /// Copies the transform position into every link point this object offers, so linked objects
    /// read its current location.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            ltp.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // Skipped while this object is being dragged, so the mouse and not the links decides its
        // position.
        if (base.gameObject.layer == LayerMask.NameToLayer("LabObjectLayer") && Lab3D.mouseState == MouseState.DOWN) return;
        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            if (lt.linkType != "TCBoxA")
            {
                // A non-TCBoxA link snaps the ball to the linked point plus its stored offset, and
                // any rigidbody is made kinematic so physics does not pull it away.
                if (labObj.gmeObj.GetComponent<Rigidbody>())
                {
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                }
                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("LabObjectLayer") || labObj.linkedTos.Count == 1)
            {
                // A TCBoxA link only lines up the z coordinate with the linked object; a guid with
                // no matching object is skipped.
                if (Lab3D.FindLabObjectByGuid(lt.guid) == null)
                {
                    continue;
                }

                GameObject linkTmp = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkTmp.transform.position.z);
            }
        }
    }
}
