/*
 * A Unity component that registers its GameObject with Lab3D as a lab object, with movement
 * limits, a menu and one link property. Each frame it moves gmeHuoChai toward a point beside the
 * object and shows gmeFire once it arrives. It then checks whether the fire's position lies inside
 * a container, reads that container's oxygen fraction (0.21 in open air) and puts the flame out
 * below 0.06. Physics, link syncing and Lab3D position and velocity fixes run after that.
 * Collisions with certain named neighbours make its collider a trigger once they line up on x.
 */
using UnityEngine;

public partial class garvetec_chu_039_LaZhu_S : MonoBehaviour {

    /// <summary>
    /// gmeHuoChai is animated during ignition, gmeFire is shown when ignition finishes, and
    /// gmeSmoke plays when a flame with heating type 3 goes out.
    /// </summary>
    public GameObject gmeHuoChai;
    public GameObject gmeFire;
    public GameObject gmeSmoke;

    /// <summary>
    /// 0 before ignition, 1 while gmeHuoChai travels, 2 once the fire is shown; nothing in this
    /// class sets it back to 0.
    /// </summary>
    public int iDianRanState = 0;
    private LabObjectChem labObj;

    /// <summary>
    /// Oxygen mole fraction around the fire, recomputed every frame from fO2mol and the container's
    /// total gas.
    /// </summary>
    float fpersent;
    float fO2mol;
    int state;
    Vector3 oldHuoChai;

    void Awake()
    {
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;

        // The counter is read and then incremented, so showName uses ObjNameNO - 1 to repeat the
        // same number: a counter of 5 gives LabObject_5 and Box0065.
        gameObject.name = "LabObject_" + Lab3D.ObjNameNO++;
        labObj.name = gameObject.name;
        labObj.showName = "Box006" + (Lab3D.ObjNameNO - 1);

        labObj.isFreeObject = true;
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;

        labObj.chemContainer.fMaxV = 1f;

        labObj.limitPZType = 2;
        labObj.limitEZType = 1;
        labObj.limitVZType = 1;
        labObj.limitAVZType = 1;
        labObj.limitPXType = 2;
        labObj.limitEXType = 1;
        labObj.limitVXType = 1;
        labObj.limitAVXType = 1;
        labObj.limitPYType = 2;
        labObj.limitEYType = 1;
        labObj.limitVYType = 2;
        labObj.limitAVYType = 1;

        // Position is limited to the desktop bounds; the zero offsets leave them unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f,
                                                Lab3D.labScene.desktopMin.y,
                                                Lab3D.labScene.desktopMin.z + 0f);

        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f,
                                                Lab3D.labScene.desktopMax.y,
                                                Lab3D.labScene.desktopMax.z - 0f);

        // Vertical velocity may range from -10 up to 0, so the object can fall but never gets
        // pushed upward.
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);
        labObj.limitMinVelocity = new Vector3(0, -10, 0);


        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        labObj.limitMinAngleVelocity = Vector3.zero;

        labObj.isUseGravity = false;

        labObj.isKinematic = false;

        labObj.isSeparateXZ = false;

        labObj.labMenu = new LabMenu();
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "取下酒精灯";
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iCount = 2;

        labObj.labMenu.menuPosition = new Vector3(35, 0, 0);
        labObj.labMenu.isShowing = false;

        labObj.isMenuEnable = true;

        labObj.parentName = "";

        // UpdateLinkToPropertys copies the object's position into this link property every frame.
        Lab3D.LinkToProperty ltp = new Lab3D.LinkToProperty();
        ltp.position = new Vector3(0f, 0f, 0f);
        ltp.linkType = "记录h";

        ltp.rangeMax.x = 0.03f;
        ltp.rangeMin.x = -0.03f;
        ltp.xRevType = 2;

        ltp.rangeMin.y = 0.001f;
        ltp.yRevType = 1;

        ltp.rangeMin.z = 0f;
        ltp.zRevType = 1;
        ltp.linkNameSW = "新柱体1";


        labObj.linkToPropertys.Add(ltp);

        Lab3D.AddTCBoxA(labObj, "Box006");

        Lab3D.labObjs.Add(labObj);


        // The start position is recorded while gmeHuoChai is still active, then the match and the
        // fire are hidden until ignition.
        oldHuoChai = gmeHuoChai.transform.position;
        gmeFire.SetActive(false);
        gmeHuoChai.SetActive(false);
    }

    void Update()
    {
        // When state is 0, the next block runs in the same frame, resets localPosition and
        // restarts the tween, so that block decides the real starting point.
        if (labObj.isDianRaning && iDianRanState == 0)
        {
            gmeHuoChai.transform.position += new Vector3(0.02f, 0.0372f, 0);
            gmeHuoChai.SetActive(true);
            iTween.MoveTo(gmeHuoChai, this.transform.localPosition + new Vector3(0.025f, 0.0372f, 0), 1f);
        }

        if (labObj.isDianRaning)
        {
            if (iDianRanState == 0)
            {
                gmeHuoChai.transform.localPosition = new Vector3(0.08f, 0.0372f, 0);
                gmeHuoChai.SetActive(true);
                iTween.MoveTo(gmeHuoChai, this.gameObject.transform.position + new Vector3(0.025f, 0.0372f, 0), 1f);
                iDianRanState = 1;
            }
            else if (iDianRanState == 1)
            {
                // The target is 0.025 right of and 0.0372 above the object; arrival means being
                // within 0.001 of it, and until then the tween is issued again each frame.
                if (UnityEngine.Vector3.Distance(gmeHuoChai.transform.position, this.gameObject.transform.position + new Vector3(0.025f, 0.0372f, 0)) < 0.001f)
                {
                    labObj.isDianRaning = false;
                    gmeHuoChai.SetActive(false);
                    // After it is hidden, gmeHuoChai is moved far out of the scene so it cannot
                    // sit near anything.
                    gmeHuoChai.transform.position = new Vector3(1e+08f, 1e+08f, 1e+08f);
                    gmeFire.SetActive(true);
                    iDianRanState = 2;
                    iTween.Stop(gmeHuoChai);
                }
                else
                {
                    iTween.MoveTo(gmeHuoChai, this.gameObject.transform.position + new Vector3(0.025f, 0.0372f, 0), 1f);
                }
            }
        }

        // While lit, the hidden match and the visible fire are set again every frame in case
        // something else changed them.
        if (iDianRanState == 2)
        {
            if (gmeHuoChai.activeSelf)
            {
                gmeHuoChai.SetActive(false);
                gmeHuoChai.transform.position = new Vector3(1e+08f, 1e+08f, 1e+08f);
            }

            if (gmeFire.activeSelf == false)
            {
                gmeFire.SetActive(true);
            }
        }


        // While the object is being dragged, its rigidbody is stopped and gravity is turned off.
        if (this.gameObject.layer == LayerMask.NameToLayer("TCMove") && Lab3D.mouseState == MouseState.DOWN)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            // At or below y 0.002 the body turns kinematic and snaps to y 0.002 with z reset to 0;
            // above that it falls under gravity.
            if (labObj.gmeObj.transform.position.y <= 0.002f)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                                                                    0.002f, 0);
            }
            else
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = true;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
            }

            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            // Horizontal velocity is cleared and vertical velocity kept, so the object only falls
            // straight down.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }


        // The parent from before this frame is kept so a change of container can be detected
        // below.
        string curParentName = labObj.parentName;

        // The lookup uses the fire's position, not the object's; a positive fH means the fire is
        // above the liquid, otherwise it is submerged.
        LabObjectChem labChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeFire.transform.position, out float fH);

        if (labChem != null)
        {
            labObj.parentName = labChem.name;
            labObj.chemContainer.parentLabObj = labChem;

            if(fH > 0)
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else
            {
                // A submerged flame stops heating and its particles stop.
                labObj.chemContainer.isInParentLiquid = true;
                labObj.chemContainer.iHeatingType = 0;
                gmeFire.GetComponent<ParticleSystem>().Stop();
            }
        }
        else
        {
            labObj.parentName = "";
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;

            labChem = null;
        }

        if(curParentName != labObj.parentName)
        {
            // Moving into or out of a container flags the reactions for recomputation.
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        if (labChem != null)
        {
            int iYP = labChem.chemContainer.GetYPIndex("OXYGEN");
            if (iYP != -1)
            {
                fO2mol = labChem.chemContainer.yp_mol[iYP];
            }
            else
            {
                fO2mol = 0;
            }

            // A near-empty gas total is treated as no oxygen, which avoids dividing by zero; 0.02
            // mol O2 in 0.1 mol of gas gives 0.2.
            if (labChem.chemContainer.all_qiti_mol < 1E-10)
            {
                fpersent = 0;
            }
            else
            {
                fpersent = fO2mol / labChem.chemContainer.all_qiti_mol;
            }
        }
        else
        {
            // Outside any container the flame is given ordinary air.
            fpersent = 0.21f;
        }

        // Example: 0.005 mol O2 in 0.1 mol of gas gives 0.05, below 0.06, so heating stops; smoke
        // plays only if the heating type was 3 just before.
        if (fpersent < 0.06f)
        {
            if (labObj.chemContainer.iHeatingType == 3)
            {
                gmeSmoke.GetComponent<ParticleSystem>().Play();
            }

            labObj.chemContainer.iHeatingType = 0;
            gmeFire.GetComponent<ParticleSystem>().Stop();
        }

        // Link values are refreshed, links applied, the transform moved, position and velocity
        // limited, then links are refreshed again so other objects see the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    private void OnCollisionStay(Collision collision)
    {
        // Once the collider is a trigger, this method returns early; nothing in this class turns
        // the trigger off again.
        if (gameObject.GetComponent<BoxCollider>().isTrigger)
        {
            return;
        }

        // Each neighbour name prefix has its own x tolerance; within it the collider becomes a
        // trigger, so the object passes into or over that neighbour.
        if (collision.gameObject.name.StartsWith("BoxGas"))
        {
            if (Mathf.Abs(gameObject.transform.position.x - collision.transform.position.x) <= 0.0205f)
            {
                gameObject.GetComponent<BoxCollider>().isTrigger = true;
            }
        }
        else
        {
            if (collision.gameObject.name.StartsWith("新试剂瓶5_"))
            {
                if(Mathf.Abs(gameObject.transform.position.x - collision.transform.position.x) <= 0.0246f)
                {
                    gameObject.GetComponent<BoxCollider>().isTrigger = true;
                }
            }
            else
            {
                if (collision.gameObject.name.StartsWith("新试剂瓶3_"))
                {
                    if (Mathf.Abs(gameObject.transform.position.x - collision.transform.position.x) <= 0.028f)
                    {
                        gameObject.GetComponent<BoxCollider>().isTrigger = true;
                    }
                }
                else
                {
                    if (collision.gameObject.name.StartsWith("试管架1_"))
                    {
                        if (Mathf.Abs(gameObject.transform.position.x - collision.transform.position.x) <= 0.0305f)
                        {
                            gameObject.GetComponent<BoxCollider>().isTrigger = true;
                        }
                    } else
                    {
                        if (collision.gameObject.name.StartsWith("酒精灯_"))
                        {
                            if (Mathf.Abs(gameObject.transform.position.x - collision.transform.position.x) <= 0.04f)
                            {
                                gameObject.GetComponent<BoxCollider>().isTrigger = true;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Empty; Update still calls it twice per frame.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            ltp.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// 更新 需要连接对象的 Transform
    /// </summary>
    public void UpdateTransFormForLink()
    {
        // While the object is being dragged, links do not move it.
        if (this.gameObject.layer == LayerMask.NameToLayer("TCMove"))
        {
            if (Lab3D.mouseState == MouseState.DOWN)
            {
                return;
            }
        }

        foreach (Lab3D.LinkedTo xj in labObj.linkedTos)
        {
            // Any link other than "定位2" makes the body kinematic and places it at the linked
            // position plus its offset; with several such links, the last one in the list sets the
            // position.
            if (xj.linkType != "定位2")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = xj.linkByProperty.position + xj.relativePosition;;
            }
            else
            {
                // A "定位2" link only copies the linked object's z, and only while dragging or when
                // it is the sole link.
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("TCMove") || labObj.linkedTos.Count == 1)
                {
                    GameObject gme = Lab3D.FindLabObjectByGuid(xj.guid).gmeObj;

                    labObj.gmeObj.transform.position = new Vector3(
                            labObj.gmeObj.transform.position.x,
                            labObj.gmeObj.transform.position.y,
                            gme.transform.position.z);
                }
            }
        }
    }
}
