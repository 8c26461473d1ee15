/*
 * Registers a lab object with the shared Lab3D list when the component wakes, and gives its
 * chemistry container 0.1 mol of "C". Each frame it may animate gmeHuoChai toward the body; when
 * gmeHuoChai arrives, gmeFire is switched on. While that fire is on, the body shrinks as "C" is
 * used up, and the object looks for a container around the flame. The oxygen share of that
 * container, or 0.21 in open air, decides whether the flame keeps burning or goes out with smoke.
 * UpdateTransFormForLink snaps the object to whatever it is linked to.
 */
using UnityEngine;

public class MuTiaoHuoxin : MonoBehaviour
{
    public Material Huox;
    public GameObject gmeHuoXin;
    public GameObject gmeBodyCube;
    public GameObject gmeFire;
    GameObject gmeSmoke;
    public GameObject gmeHuoChai;
    /// <summary>
    /// Update steps this from 0 to 1 when the animation starts, then to 2 once gmeFire is on; it
    /// drops back to 0 if the request is cancelled. Everything after the early return in Update
    /// needs state 2.
    /// </summary>
    public int iDianRanState;

    private LabObjectChem labObj;

    void Awake()
    {
        gmeHuoChai.SetActive(false);
        labObj = new LabObjectChem();
        {
            labObj.showName = "Ì¿¾Æµå" + Lab3D.ObjNameNO;

            // The post-increment makes showName and name share one number, and the next instance
            // gets the next number.
            gameObject.name = "Ì¿¾Æµå" + Lab3D.ObjNameNO++;
        }
        labObj.name = gameObject.name;
        labObj.parentName = "";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        {
            // The lowest allowed height is 0.2 above the desktop minimum; x and z use the desktop
            // bounds unchanged.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0,
                                                  Lab3D.labScene.desktopMin.y + 0.2f,
                                                  Lab3D.labScene.desktopMin.z + 0);
            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0,
                                                  Lab3D.labScene.desktopMax.y,
                                                  Lab3D.labScene.desktopMax.z - 0);

            labObj.limitPXType = 2; labObj.limitPYType = labObj.limitPZType = 2;

            labObj.limitMinEulerAngles = new Vector3(0f,
                                                           0f,
                                                         0f);

            labObj.limitEXType = labObj.limitEYType = 1;
            labObj.limitEZType = 0;
            labObj.labMenu = new LabMenu();

            labObj.labMenu.menuPosition = new Vector3(35, 0, 0);
            labObj.labMenu.strMenu = new string[2];
            labObj.labMenu.strMenu[0] = "½«Ï¨µÆÖÃÓÚ»ðÑæÉÏ";
            labObj.labMenu.iCount = 2;

            labObj.labMenu.iMenuState = new int[2];

            labObj.labMenu.iMenuState[0] = 1;

            labObj.isMenuEnable = true;
        }
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isCastShadows = true;

        labObj.gmeObj = gameObject;
        Lab3D.labObjs.Add(labObj);

        Lab3D.AddTCBoxA(labObj, "Ì¿¾Æµå"); 
    }

    void Start()
    {
        labObj.chemContainer.isMiFeng = true;

        // 0.1 mol counts as full: Update divides the current amount by 0.1 to scale the body.
        labObj.chemContainer.AddYP("C", 0.1f);

        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("C")] = 1;

        // Update reads 3 as "burning in the open" and sets it to 0 when the flame is put out.
        labObj.chemContainer.iHeatingType = 3;

        // The smoke child is found by the name prefix "yan" and stays stopped until the flame goes
        // out.
        gmeSmoke = Lab3D.GetChildGameObjectStartsWith(gameObject, "yan");

        gmeSmoke.GetComponent<ParticleSystem>().Stop();

        // This is the same emission colour Update restores whenever the flame is not inside a
        // container.
        gmeFire.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(1, 1, 1, 0.0863f));
    }

    void Update()
    {
        float a, b, c, d, e;

        Vector3 temPos;

        Vector3 firePos;

        LabObjectChem labObjBySee = null;

        bool isZhuRanQiTi = false;

        float qitiMol = 0;

        // These four values form the emission colour used while a "QITI_SYMBOL" gas is present.
        a = 0.212f;
        b = 0.766f;
        c = 0.867f;
        d = (0.0863f);

        if (labObj.isDianRaning)
        {
            // With exactly one linkedBys entry, the request is dropped and the state resets to 0.
            if (labObj.linkedBys.Count == 1)
            {
                labObj.isDianRaning = false;

                iDianRanState = 0;
            }
            else
            {
                if (iDianRanState == 0)
                {
                    // gmeHuoChai starts at a fixed local point and is tweened over 1 second to a
                    // world target beside the body.
                    gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0);

                    gmeHuoChai.SetActive(true);

                    iTween.MoveTo(gmeHuoChai, gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0), 1f);

                    iDianRanState = 1;
                }

                // Arrival counts as being within 0.001 of that target; the tween is then stopped
                // and gmeHuoChai is parked back at its start.
                if ((iDianRanState == 1)
                    && (Vector3.Distance(gmeHuoChai.transform.position, gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0)) < 0.001f))
                {
                    labObj.isDianRaning = false;

                    gmeHuoChai.SetActive(false);

                    gmeFire.SetActive(true);

                    gmeHuoXin.GetComponent<MeshRenderer>().material = Huox;

                    gmeFire.GetComponent<ParticleSystem>().startSize = 0.04f;

                    iDianRanState = 2;

                    iTween.Stop(gmeHuoChai);

                    gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0);
                }
            }
        }

        if (iDianRanState != 2)
        {
            return;
        }

        // e is the remaining "C". For example, e = 0.05 gives a body y-scale of 0.5 and a
        // gmeHuoXin local y of -0.2*0.5+0.0025 = -0.0975; a full 0.1 gives -0.1975.
        e = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("C")];

        gmeBodyCube.transform.localScale = new Vector3(1, e / 0.1f, 1);

        gmeHuoXin.transform.localPosition = new Vector3(0, (-0.2f) * (e / (0.1f)) + 0.0025f, 0);

        gmeFire.transform.position = gmeHuoXin.transform.position;

        firePos = gmeFire.transform.position;

        // Each other chemistry object is tested by moving the flame position into its local space.
        // The flame must be inside a cylinder of radius daoGuanAxisR on x/z, with y between
        // daoGuanAxisMin.y and daoGuanAxisMax.y minus 0.02.
        foreach (LabObject labObj1 in Lab3D.labObjs)
        {
            if (labObj1.name == labObj.name)
            {
                continue;
            }

            labObjBySee = labObj1 as LabObjectChem;

            if (labObjBySee == null)
            {
                continue;
            }

            temPos = labObjBySee.gmeObj.transform.InverseTransformPoint(firePos);

            bool isInAxisR = (temPos.x * temPos.x + temPos.z * temPos.z) <=
                             (labObjBySee.labRongQi.daoGuanAxisR * labObjBySee.labRongQi.daoGuanAxisR);

            if ((temPos.y >= labObjBySee.labRongQi.daoGuanAxisMin.y)
                && (temPos.y <= (labObjBySee.labRongQi.daoGuanAxisMax.y - 0.02f)))
            {
                // isDaoZhi flips which side of cutPlanePosition counts as the gas region.
                bool isInQiTi = labObjBySee.labRongQi.isDaoZhi
                                ? (temPos.y < labObjBySee.labRongQi.cutPlanePosition.y)
                                : (temPos.y > labObjBySee.labRongQi.cutPlanePosition.y);

                if (isInQiTi)
                {
                    if (isInAxisR)
                    {
                        // This is the only break that keeps labObjBySee non-null after the loop.
                        labObj.parentName = labObjBySee.name;
                        break;
                    }
                }
                else if (isInAxisR)
                {
                    // Inside the cylinder but on the other side of the cut plane, the flame is put
                    // out. labObjBySee is cleared so the open-air branch below runs.
                    labObj.chemContainer.iHeatingType = 0;

                    gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);

                    gmeFire.GetComponent<ParticleSystem>().Stop();

                    labObj.parentName = "";

                    labObjBySee = null;
                    break;
                }
            }

            // Any object that does not match clears labObjBySee. A later object can still match,
            // because the loop continues.
            labObj.parentName = "";

            labObjBySee = null;
        }

        // Only in this scene, any positive "QITI_SYMBOL" entry above 1e-7 mol keeps the flame
        // large. "C" then burns at 0.002 mol per second, twice the open-air rate, and only while
        // it is above 0.0002.
        if ((Lab3D.currentSceneName == "garvetec_chu_049")
            && (labObjBySee != null))
        {
            for (int n = 0; n < labObjBySee.chemContainer.yp.Count; n++)
            {
                if ((labObjBySee.chemContainer.yp[n].symbol == "QITI_SYMBOL")
                    && (labObjBySee.chemContainer.yp_mol[n] > 1e-07f))
                {
                    isZhuRanQiTi = true;
                }
            }

            if (isZhuRanQiTi)
            {
                gmeFire.GetComponent<ParticleSystem>().startSize = 0.04f;

                labObj.chemContainer.fanYingSpeed = 1;

                int iC = labObj.chemContainer.GetYPIndex("C");

                if (labObj.chemContainer.yp_mol[iC] > 0.0002f)
                {
                    labObj.chemContainer.yp_mol[iC] -= 0.002f * Time.deltaTime;
                }

                gmeFire.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(a, b, c, d));
            }
        }

        qitiMol = 0;

        // In open air the oxygen share is fixed at 0.21. While heating type is 3, "C" falls by
        // 0.001 mol per second while it is above 0.0002.
        if (labObjBySee == null)
        {
            qitiMol = 0.21f;

            if (labObj.chemContainer.iHeatingType == 3)
            {
                int iCKongQi = labObj.chemContainer.GetYPIndex("C");

                if (labObj.chemContainer.yp_mol[iCKongQi] > 0.0002f)
                {
                    gmeFire.GetComponent<ParticleSystem>().startSize = 0.02f;

                    labObj.chemContainer.yp_mol[iCKongQi] -= 0.001f * Time.deltaTime;
                }
            }
        }
        else
        {
            float yangQiMol = 0;

            // Inside a container the share is O mol over all gas mol. For example, 0.02 over 0.1
            // gives 0.2. When the total gas is below 1e-10, the share is taken as 0 to avoid
            // dividing by it.
            int iQiT = labObjBySee.chemContainer.GetYPIndex("O");//yang qi

            if (iQiT != -1)
            {
                yangQiMol = labObjBySee.chemContainer.yp_mol[iQiT];
            }

            if (labObjBySee.chemContainer.all_qiti_mol < 1e-10)
            {
                qitiMol = 0;
            }
            else
            {
                qitiMol = yangQiMol / labObjBySee.chemContainer.all_qiti_mol;
            }
        }

        // Below a 0.1 share, with no "QITI_SYMBOL" gas, the flame goes out. Smoke plays only on
        // the frame heating type changes from 3 to 0, so it starts once.
        if ((qitiMol < 0.1f) && !isZhuRanQiTi)
        {
            if (labObj.chemContainer.iHeatingType == 3)
            {
                gmeSmoke.GetComponent<ParticleSystem>().Play();
            }

            labObj.chemContainer.iHeatingType = 0;

            gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);

            gmeFire.GetComponent<ParticleSystem>().Stop();
        }

        // When "C" reaches 0.001 or less, it is held at 0.001 and the fire and gmeHuoXin are
        // hidden.
        if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("C")] > 0.001f))
        {
            labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("C")] = 0.001f;

            gmeFire.SetActive(false);

            gmeHuoXin.SetActive(false);
        }

        // Outside any container, the emission goes back to the colour set in Start.
        if (labObjBySee == null)
        {
            gmeFire.GetComponent<Renderer>().material.SetColor("_EmissionColor", new Color(1, 1, 1, 0.0863f));
        }
    }



    /// <summary>
    /// This does nothing while the object is on MYOutLineLayer and the mouse is down. A link of
    /// type "0" copies only the z position of the linked object, and only when the object is
    /// highlighted or has a single link. Any other link type makes the Rigidbody kinematic and
    /// places the object at the linked position plus its stored offset.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if ((gameObject.layer == LayerMask.NameToLayer("MYOutLineLayer"))
            && (Lab3D.mouseState == MouseState.DOWN))
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType == "0")
            {
                if ((labObj.gmeObj.layer == LayerMask.NameToLayer("MYOutLineLayer"))
                    || (labObj.linkedTos.Count == 1))
                {
                    GameObject gmeObjO = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                                                              labObj.gmeObj.transform.position.y,
                                                                    gmeObjO.transform.position.z);
                }
            }
            else
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                labObj.gmeObj.transform.position = labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
        }

    }
}
