/*
 * Runs one lab object in a 3D chemistry scene. Awake builds and registers its LabObjectChem record
 * with a position clamp box, a menu and two link-to properties. Start resets its transform and
 * loads its own container with 0.05 of symbol "C". Each frame, Update asks LabRongQi which
 * container encloses the object and records that parent on both sides. When the object is
 * submerged, Update moves the parent's Fe, Zn and Mg amounts into its own "C" amount and scales
 * its height to match. Update also recomputes mass, freezes physics while the object is in the
 * Dish layer with the mouse down, and refreshes link positions before and after Lab3D clamps
 * position and velocity.
 */
using UnityEngine;

public class _ZH_LvPian_S052 : MonoBehaviour
{
    Mesh mesh;
    public GameObject gmeMeiTiao;
    public GameObject gmeIn;
    public GameObject gmeCollider;

    LabObjectChem labObj;
    private GameObject gmePSZhiHuanMetal;
    private ParticleSystem psZhiHuanMetal;

    void Awake()
    {
        // The counter is read, then incremented. If ObjNameNO is 4, the name gets suffix 4 and the
        // counter becomes 5.
        gameObject.name = "ËùÁ½Æ¬" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();

        // These rigidbody settings are a snapshot that Start and Update reapply later. Without a
        // rigidbody, mass defaults to 1.
        Rigidbody rigid = gameObject.GetComponent<Rigidbody>();
        if (rigid != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rigid.useGravity;
            labObj.isKinematic = rigid.isKinematic;
            labObj.mass = rigid.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1f;
        }

        // The clamp box is the desktop bounds, with the minimum height raised by 0.005 above
        // desktopMin.y.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.0f);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.0f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.0f);

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        // The starting local rotation is captured here as the lower Euler-angle limit.
        labObj.limitMinEulerAngles = this.transform.localEulerAngles;
        labObj.gmeObj = gameObject;
        labObj.prefabName = "_ZH_LvPian_S052";
        labObj.isCastShadows = true;
        labObj.parentName = "";
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.isMenuEnable = false;
        labObj.settingDialogName = "";
        labObj.scale0 = this.transform.localScale;

        labObj.name = gameObject.name;
        // The counter was already incremented, so subtracting 1 gives the same number as the
        // object name. With a counter of 5, the suffix is 4.
        labObj.showName = "ËùÁ½Æ¬" + (Lab3D.ObjNameNO - 1);
        labObj.isFreeObject = true;



        // Both arrays are sized 3 to match iCount. Each of the three entries gets state 2.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.strMenu[0] = "ÒÆ¶¯";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "Ïê¼¼";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "É³ºÐ";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.iCount = 3;
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.isShowing = false;

        labObj.chemContainer.isShowWDAndQY = false;


        // This first link-to property is of type "Yaw". Its position is overwritten with the
        // object's world position on every UpdateLinkToPropertys call.
        Lab3D.LinkToProperty lk = new Lab3D.LinkToProperty();
        lk.linkType = "Yaw";
        lk.linkNameSW = "XuanZhuanPanSW";
        lk.position = new Vector3(0, 0, 0);
        lk.xRevType = 1;
        lk.rangeMin.x = 0.03f;
        lk.yRevType = 1;
        lk.rangeMin.y = 0.0011f;
        lk.zRevType = 1;
        lk.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(lk);

        lk = new Lab3D.LinkToProperty();
        lk.linkType = "µã»÷";
        lk.linkNameSW = "TCBoxA";
        lk.position = new Vector3(0, 0, 0);
        lk.xRevType = 1;
        lk.rangeMin.x = 0f;
        lk.yRevType = 1;
        lk.rangeMin.y = 0.003f;
        lk.zRevType = 1;
        lk.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(lk);

        // The box is registered under the same name that the second link property uses as
        // linkNameSW.
        Lab3D.AddTCBoxA(labObj, "TCBoxA");

        Lab3D.labObjs.Add(labObj);

        // The prefab must contain a child with this name. Update uses the particle system every
        // frame without a null check.
        gmePSZhiHuanMetal = Lab3D.GetChildGameObjectByName(gameObject, "SZhiHuanMetalPS");
        psZhiHuanMetal = gmePSZhiHuanMetal.GetComponent<ParticleSystem>();
    }

    void Start()
    {
        // This reapplies the gravity and kinematic flags captured in Awake.
        if(labObj.isRigidbody == true)
        {
             labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
             labObj.gmeObj.GetComponent<Rigidbody>().isKinematic =  labObj.isKinematic;
        }
        

        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity before Rotate makes the final rotation exactly eulerAngles0,
        // whatever the rotation was before.
        labObj.gmeObj.transform.rotation =  Quaternion.identity;      
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1.0f;
        labObj.chemContainer.iHeatingType = 0;
        // The container is cleared first, so "C" becomes its only entry and GetYPIndex("C") below
        // finds it.
        labObj.chemContainer.ClearYP();
        // Update recomputes mass every frame, so this value only holds until the first frame.
        labObj.mass = 0.01f;
        labObj.chemContainer.AddYP("C", 0.05f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("C")] = 1;
        labObj.chemContainer.fanYingSpeed = 0.3f;
    }

    void Update()
    {
        LabObjectChem otherLabObj = null;
        float v = 0;

        float fWaterDistance = 0;

        // The old parent is kept so that a change of container can be detected after the lookup.
        string oldParent = labObj.parentName;

        // The call returns the enclosing container, or null. It also writes the signed distance to
        // that container's liquid into fWaterDistance.
        otherLabObj = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, this.gameObject.transform.position, out fWaterDistance);

        if (otherLabObj != null)
        {
            labObj.parentName = otherLabObj.name;
            labObj.chemContainer.parentLabObj = otherLabObj;
            // The back-reference lets the container reach this object through its sonLabObj.
            otherLabObj.chemContainer.sonLabObj = labObj;

            // A positive fWaterDistance means the strip is inside the container but above its liquid.
            if (fWaterDistance > 0)
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else
            {
                labObj.chemContainer.isInParentLiquid = true;
                // The particle effect runs only while this object still holds some "C" and the
                // parent holds more than 0.00001 of Na, Al or Fe.
                if(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("C")] > 0)
                {
                    // Na is checked first, then Al, then Fe, and only the first symbol the
                    // container lists decides the outcome. The colour is set only when playback
                    // starts, so it stays fixed while the effect keeps playing.
                    if(otherLabObj.chemContainer.GetYPIndex("Na") != -1)
                    {
                        if (otherLabObj.chemContainer.yp_mol[otherLabObj.chemContainer.GetYPIndex("Na")] > 0.00001f)
                        {
                            if (!psZhiHuanMetal.isPlaying)
                            {
                                psZhiHuanMetal.Play();
                                psZhiHuanMetal.GetComponent<ParticleSystemRenderer>().material.SetColor("_Color",new Color(218f/255.0f, 103f/255.0f, 13f/255.0f));                                
                            }
                            
                        } 
                    }
                    else if(otherLabObj.chemContainer.GetYPIndex("Al") != -1)
                    {
                        if (otherLabObj.chemContainer.yp_mol[otherLabObj.chemContainer.GetYPIndex("Al")] > 0.00001f)
                        {
                            if (!psZhiHuanMetal.isPlaying)
                            {
                                psZhiHuanMetal.Play();
                                psZhiHuanMetal.GetComponent<ParticleSystemRenderer>().material.SetColor("_Color",new Color(169f/255.0f, 169f/255.0f, 169f/255.0f, 1f));
                            }
                            
                        }
                    }
                    else if(otherLabObj.chemContainer.GetYPIndex("Fe") != -1)
                    {
                        if (otherLabObj.chemContainer.yp_mol[otherLabObj.chemContainer.GetYPIndex("Fe")] > 0.00001f)
                        {
                            if (!psZhiHuanMetal.isPlaying)
                            {
                                psZhiHuanMetal.Play();
                                psZhiHuanMetal.GetComponent<ParticleSystemRenderer>().material.SetColor("_Color",new Color(169f/255.0f, 169f/255.0f, 169f/255.0f, 1f));
                            }
                            
                        }
                    }
                    else
                    {
                        // The effect stops when the container lists none of the three symbols.
                        psZhiHuanMetal.Stop();
                    }
                }
                else
                {
                    psZhiHuanMetal.Stop();
                }
            }
        }
        else
        {
            labObj.parentName = "";
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
            otherLabObj = null;
        }

        // Moving into, out of, or between containers marks the automatic reaction state as needing
        // a refresh.
        if (oldParent != labObj.parentName)
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        // The comparison is strict. A distance of exactly zero sets isInParentLiquid above but
        // skips this transfer.
        if (otherLabObj != null && fWaterDistance < 0)
        {
            for (int i = 0; i < otherLabObj.chemContainer.yp.Count; i++)
            {
                if (otherLabObj.chemContainer.yp[i].symbol == "Fe")
                {
                    // Each Fe amount is fully removed from the parent, and a third of it is added
                    // as "C". For example, 0.3 Fe adds 0.1.
                    labObj.chemContainer.AddYP("C", otherLabObj.chemContainer.yp_mol[i] / 3f);
                    otherLabObj.chemContainer.AddYP(otherLabObj.chemContainer.yp[i].symbol, -otherLabObj.chemContainer.yp_mol[i]);
                }
                else if (otherLabObj.chemContainer.yp[i].symbol == "Zn")
                {
                    // Zn converts at two thirds: 0.3 Zn is removed and 0.2 is added to "C". Mg
                    // below uses the same ratio.
                    labObj.chemContainer.AddYP("C", otherLabObj.chemContainer.yp_mol[i] / 3f * 2f);
                    otherLabObj.chemContainer.AddYP(otherLabObj.chemContainer.yp[i].symbol, -otherLabObj.chemContainer.yp_mol[i]);
                }
                else if (otherLabObj.chemContainer.yp[i].symbol == "Mg")
                {
                    labObj.chemContainer.AddYP("C", otherLabObj.chemContainer.yp_mol[i] / 3f * 2f);
                    otherLabObj.chemContainer.AddYP(otherLabObj.chemContainer.yp[i].symbol, -otherLabObj.chemContainer.yp_mol[i]);
                }
            }

            v = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("C")];

            // Height scales linearly with the "C" amount, with 0.1 giving scale 1. The starting
            // 0.05 gives 0.5, and the collider child is scaled the same way.
            gameObject.transform.localScale = new Vector3(1, v / 0.1f, 1);
            gmeCollider.transform.localScale = new Vector3(1, v / 0.1f, 1);
        }

        // A y scale of 0.1 or less means the "C" amount has fallen to 0.01 or below, which ends
        // the particle effect.
        if (psZhiHuanMetal.isPlaying == true && gameObject.transform.localScale.y <= 0.1f)
        {
            psZhiHuanMetal.Stop();
        }

        // Mass is rebuilt every frame from three sources: the rigidbody mass (or 0 without a
        // rigidbody), tracked contents, and linked objects.
        labObj.mass = 0f;
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }
        for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
        {
            if (labObj.chemContainer.yp[i].wutai == "CSZhiHuangS")
            {
                // Only entries with this wutai value count, each scaled by 0.001. For example,
                // yp_zhiliang of 2 adds 0.002.
                labObj.mass += labObj.chemContainer.yp_zhiliang[i] * 0.001f;
            }
        }

        // Objects linked to this one add their mass. While the mouse is down, those in the Dish
        // layer are skipped.
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject srcLabObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState != MouseState.DOWN)
            {
                labObj.mass += srcLabObj.mass;
            }
            else
            {
                if (srcLabObj.gmeObj.layer != LayerMask.NameToLayer("Dish"))
                {
                    labObj.mass += srcLabObj.mass;
                }
            }
        }

        // While the object is in the Dish layer and the mouse is down, the body is put to sleep
        // with no gravity and no velocity.
        if (gameObject.layer == LayerMask.NameToLayer("Dish") && Lab3D.mouseState == MouseState.DOWN)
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
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            // Horizontal velocity is cleared while the vertical component is kept, so the object
            // can still fall.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // The link updates run before the Lab3D clamping and again after it, so linked positions
        // reflect the clamped transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(this.labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        UpdateTransFormForLink();
    }

   

    public void UpdateLinkByPropertys()
    {

    }

    public void UpdateLinkToPropertys()
    {
        // Each link-to property follows the object's current world position. This is the position
        // that objects linked to it read.
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            ltp.position = labObj.gmeObj.transform.position;
        }

    }

    public void UpdateTransFormForLink()
    {
        // Links are not applied while the object is in the Dish layer with the mouse down,
        // matching the frozen physics state in Update.
        if (gameObject.layer == LayerMask.NameToLayer("Dish") && Lab3D.mouseState == MouseState.DOWN)
            return;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "Î»ÒÆ")
            {
                // Any link type other than this string pins the object to the source property's
                // position plus a stored offset. This requires a rigidbody on the object.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;

                if (linkedTo.linkType == "Yaw")
                {
                    // A "Yaw" link also forces a fixed local rotation of (90, 0, 90).
                    labObj.gmeObj.transform.localEulerAngles = new Vector3(90, 0, 90);
                }

                continue;
            }

            // For the remaining link type, outside the Dish layer, the object is only adjusted
            // when it has exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Dish") && labObj.linkedTos.Count != 1)
                continue;

            // Only the z coordinate is copied from the linked object, so x and y keep their
            // current values.
            GameObject og = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, og.transform.position.z);
        }
    }
}
