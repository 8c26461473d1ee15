using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.Networking;

using UnityEngine.UI;
//No namespace

public class LvZhiSP_047_1 : MonoBehaviour {

    public LabObjectChem labObj;
    public Material MatBody;

    public GameObject gmeBodyCube,gmeFire;
    GameObject gmeSmoke;
    GameObject gmeGanGuoQian;
    
    ParticleSystem psFire;
    float _KongQiStartSize;
    float fCmol,smokeTime;

    float fRanShaoTime;

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        // The counter is read and then incremented, so showName uses the counter minus one to get
        // the same number as the name; with a counter of 5 the name ends in "5", the counter
        // becomes 6, and showName also ends in "5".
        gameObject.name = "Geometry.Cylinder" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "Geometry.Cylinder" + (Lab3D.ObjNameNO - 1);

        #region
        if (1 == 1)
        {
            labObj.parentName = "";
            labObj.isFreeObject = true;

            labObj.position0 = transform.position;
            labObj.eulerAngles0 = transform.eulerAngles;
            labObj.scale0 = transform.localScale;
            labObj.isCastShadows = true;

            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;

            //限制运动
            labObj.limitPXType = 2;
            labObj.limitPYType = 2;
            labObj.limitPZType = 2;

            // The lowest allowed y is 0.0018 above the desktop minimum, so the object rests just
            // above the desk surface instead of sinking into it.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0, Lab3D.labScene.desktopMin.y + 0.0018f, Lab3D.labScene.desktopMin.z + 0);
            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0);

            labObj.limitEXType = 0;
            labObj.limitEYType = 1;
            labObj.limitEZType = 1;

            labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        }
        #endregion

        #region 设置关联到其他对象的属性
        if(1==1)
        {
            Lab3D.LinkToProperty linkToProperty = null;

            linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = "Activeness";
            linkToProperty.linkNameSW = "Geometry.Cylinder";

            linkToProperty.position = new Vector3(0, 0, 0);

            linkToProperty.xRevType = 1;
            linkToProperty.yRevType = 1;
            linkToProperty.zRevType = 1;

            linkToProperty.rangeMin.x = 0;
            linkToProperty.rangeMin.y = 0;
            linkToProperty.rangeMax.y = 0.0f;
            // The underscored ranges allow x between -0.01 and 0.01 and y between -0.02 and 0.05,
            // while the plain ranges are all zero.
            linkToProperty._rangeMin.x = -0.01f;
            linkToProperty._rangeMax.x = 0.01f;
            linkToProperty._rangeMin.y = -0.02f;
            linkToProperty._rangeMax.y = 0.05f;

            linkToProperty.rangeMin.z = 0;

            labObj.linkToPropertys.Add(linkToProperty);
        }
        #endregion

        Lab3D.AddTCBoxA(labObj, "Geometry.Cylinder");
        labObj.isMenuEnable = false;

        labObj.labMenu = new LabMenu();
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "Heating";
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iCount = 2;
        labObj.labMenu.menuPosition = new Vector3(35, 0, 0);

        // Registering in Lab3D.labObjs makes this object visible to the other objects' scans,
        // including the one in FixedUpdate; the position and velocity are clamped only after the
        // limits above are set.
        Lab3D.labObjs.Add(labObj);
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        // Gives the link property the current position right away, so objects linking to it do not
        // start from the origin.
        UpdateLinkToPropertys();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start () {
        // The particle system is cached here and read on every physics step; it is stopped at once
        // so no flame shows before heating starts.
        psFire = gmeFire.GetComponent<ParticleSystem>();
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.iHeatingType = 0;

        psFire.Stop();
        gmeGanGuoQian = Lab3D.GetChildGameObjectStartsWith(gameObject, "Geometry.GanGuoQian");
        // fCmol is the amount that burning uses up; 0.05 is its full value, and Update scales the
        // body cube from it.
        fCmol = 0.05f;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // The scale is in proportion to fCmol/0.05: at 0.05 the cube is (0.02, 0.0001, 0.02), and
        // at 0.025 every axis is halved.
        gmeBodyCube.transform.localScale = new Vector3(fCmol / 0.05f * 0.02f, fCmol / 0.05f * 0.0001f, fCmol / 0.05f * 0.02f);
        // While the object is on layer 8 and the mouse is down, it is unparented and its local
        // rotation is zeroed so it can be dragged on its own.
        if (labObj.gmeObj.layer == 8 && Lab3D.mouseState == MouseState.DOWN)
        {
            if (labObj.gmeObj.transform.parent != null)
            {
                labObj.gmeObj.transform.parent = null;
                labObj.gmeObj.transform.localEulerAngles = Vector3.zero;
            }
        }

        // The order matters: publish the position, let Lab3D resolve links, snap to them, clamp,
        // then publish again so that others read the clamped position.
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkToPropertys();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void FixedUpdate()
    {
        bool isTouchingIgniter = false;

        // With more than one link the object uses temperature-driven burning and returns early,
        // skipping the heating-type logic below.
        if (labObj.linkedTos.Count > 1)
        {
            if (labObj.gmeObj.transform.parent != null)
            {
                labObj.gmeObj.transform.parent = null;
                labObj.gmeObj.transform.localEulerAngles = Vector3.zero;
            }

            foreach (LabObject m in Lab3D.labObjs)
            {
                LabObjectChem chem = m as LabObjectChem;
                if (chem == null)
                {
                    continue;
                }

                // Every chemistry object whose name starts with "Activeness" passes on its
                // temperature; if several match, the last one in the list wins.
                if (chem.gmeObj.name.StartsWith("Activeness"))
                {
                    labObj.chemContainer.wendu = chem.chemContainer.wendu;
                }
            }

            // Checked once per FixedUpdate, after the temperature has been taken from the
            // "Activeness" object.
            if (labObj.chemContainer.wendu > 220)
            {
                // At or below 220 nothing here runs, so the fire keeps whatever state it already
                // has.
                if (!gmeFire.activeInHierarchy)
                {
                    gmeFire.SetActive(true);
                }

                if (psFire.isPlaying)
                {
                    // On the step where Play is first called nothing is used up; after that fCmol
                    // falls by 0.001 per second.
                    if (fCmol > 0) fCmol -= 0.001f * Time.deltaTime;
                }
                else
                {
                    psFire.Play();
                }

                // Below 0.015 the flame shrinks by deltaTime each step until its size reaches
                // zero, then it stops and the body is hidden; otherwise it grows toward 0.12,
                // jumping from 0 to 0.03 first.
                if (fCmol < 0.015f)
                {
                    if (psFire.startSize > 0) psFire.startSize -= Time.deltaTime;
                    else
                    {
                        psFire.Stop();
                        gmeBodyCube.SetActive(false);
                    }
                }
                else if (psFire.startSize < 0.12f)
                {
                    if (psFire.startSize == 0)
                    {
                        psFire.startSize = 0.03f;
                    }
                    psFire.startSize += Time.deltaTime;
                }
            }
            return;
        }

        // Heating type 3 is set by OnTriggerStay while the object touches "Object.LXDJ".
        if (labObj.chemContainer.iHeatingType == 3)
        {
            gmeFire.SetActive(true);

            if (psFire.isPlaying)
            {
                if (fCmol > 0 && psFire.startSize > 0)
                {
                    fCmol -= 0.02f * Time.deltaTime;
                }
            }
            else
            {
                // The flame starts at size 0, and fCmol is used up only while the size is above 0,
                // so nothing burns until the size is raised.
                psFire.Play();
                psFire.startSize = 0;
            }

            fRanShaoTime += Time.deltaTime;

            // Below 0.03 the flame shrinks by 0.03 per second; at 0.01 or less the heating type
            // goes back to 0 and both the body and gmeGanGuoQian are hidden.
            if (fCmol < 0.03f)
            {
                psFire.startSize -= Time.deltaTime * 0.03f;
                if (psFire.startSize <= 0.01f)
                {
                    labObj.chemContainer.iHeatingType = 0;
                    gmeBodyCube.SetActive(false);
                    gmeGanGuoQian.SetActive(false);
                }
            }
            else if (fRanShaoTime > 2)
            {
                if (psFire.startSize == 0)
                {
                    psFire.startSize = 0.03f;
                }
            }
            else
            {
                // Within the first 2 seconds a tiny sphere at the fire is checked for
                // "Object.LXDJ"; if it is not there, the timer and the heating type reset, so the
                // contact must last more than 2 seconds without a break. After that, burning goes
                // on without it.
                isTouchingIgniter = false;
                Collider[] cols = Physics.OverlapSphere(gmeFire.transform.position, 0.0001f);
                for (int i = 0; i < cols.Length; i++)
                {
                    if (cols[i].name == "Object.LXDJ")
                    {
                        isTouchingIgniter = true;
                        break;
                    }
                }

                if (isTouchingIgniter == false)
                {
                    fRanShaoTime = 0;
                    labObj.chemContainer.iHeatingType = 0;
                }
            }
        }
        else if (labObj.chemContainer.iHeatingType == 0)
        {
            // Only type 0 clears the fire here; any other type except 3 leaves the fire as it is.
            psFire.startSize = 0;
            psFire.Stop();
            gmeFire.SetActive(false);

            fRanShaoTime = 0;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnTriggerStay(Collider other)
    {
        // This runs on every physics step while the colliders overlap, so it sets type 3 again
        // each step until contact ends.
        if (other.gameObject.name.Equals("Object.LXDJ"))
        {
            labObj.chemContainer.iHeatingType = 3;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // Every link property follows the object's world position, and linked objects add
            // their relative offsets to it.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // While the object is held on the RB-Held layer with the mouse down, links are not
        // applied, so they do not fight the drag.
        if (gameObject.layer == LayerMask.NameToLayer("RB-Held")
            && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For any other link type the object snaps to the linked property's position plus its
            // offset; it is made kinematic first so physics does not pull it away.
            if (linkedTo.linkType != "ParentIsMicroBialCard")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>())
                {
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                }
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // A "ParentIsMicroBialCard" link is applied only while the object is held or when it
            // is the only link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("RB-Held")
                && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
            {
                continue;
            }

            var linkTo = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            // Only z is taken from the linked object; x and y stay as they are.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                labObj.gmeObj.transform.position.y,
                linkTo.transform.position.z);
        }
    }
}
