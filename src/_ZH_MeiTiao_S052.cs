/*
 * Registers this GameObject as a free-moving lab object holding a single reagent, "C(炭)", with
 * link rules and a three-entry menu, and resets its transform and contents in Start. Each frame,
 * Update finds the vessel the object sits in, records parent and in-liquid state, and plays a
 * particle effect when it is in a vessel's liquid that holds CuSO4, Pb(NO3)2 or Hg(NO3)2. It then
 * stretches the object to match the remaining C(炭), rebuilds its mass, and handles the rigidbody
 * while dragged. Last, it runs the link and position-correction passes twice.
 */
using UnityEngine;

public class _ZH_MeiTiao_S052 : MonoBehaviour {
    private Mesh mesh;
    public GameObject gmeMeiTiao; // 煤块本体
    public GameObject gmeIn; // 里层
    public GameObject gmeCollider;
    private LabObjectChem labObj;
    private GameObject gmePSZhiHuanMetal;
    private ParticleSystem psZhiHuanMetal;

    private void Awake() {
        // ObjNameNO is read and then incremented, so the display name uses ObjNameNO - 1 to repeat
        // the same number: with ObjNameNO = 5, name and showName are both "碳5" and the counter
        // ends at 6.
        gameObject.name = "碳" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "碳" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.prefabName = "states_meitiao_S052";
        labObj.isFreeObject = true;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;

        // The rigidbody flags are saved here because Start restores them and Update reapplies them
        // after a drag; with no rigidbody the mass falls back to 1.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null) {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rigidbody.useGravity;
            labObj.isKinematic = rigidbody.isKinematic;
            labObj.mass = rigidbody.mass;
        } else {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1f;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The lower y limit sits 0.005 above desktopMin.y, while the other bounds match the
        // desktop box exactly.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.00f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.00f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.00f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.00f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        // The minimum rotation limit is the rotation the object starts with.
        labObj.limitMinEulerAngles = transform.localEulerAngles;

        // Two link rules are appended in order: an "Attach" rule named "煤块" and a "Contain" rule
        // named "1C对象", each with its own rangeMin values.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "Attach";
        linkToProperty.linkNameSW = "煤块";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0.03f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0.0011f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "Contain";
        linkToProperty.linkNameSW = "1C对象";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0.003f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "1C对象");
        labObj.isMenuEnable = false;
        labObj.labMenu = new LabMenu();

        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        // iCount, strMenu and iMenuState must agree in length; all three entries get state 2.
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.isShowing = false;
        labObj.labMenu.strMenu[0] = "属性";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "联系";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "释放";
        labObj.labMenu.iMenuState[2] = 2;

        labObj.settingDialogName = "";
        labObj.chemContainer.isShowWDAndQY = false;

        // Registering in Lab3D.labObjs lets the guid lookups used in Update find this object.
        Lab3D.labObjs.Add(labObj);
        gmePSZhiHuanMetal = Lab3D.GetChildGameObjectByName(gameObject, "PSZhiHuanMetal");
        psZhiHuanMetal = gmePSZhiHuanMetal.GetComponent<ParticleSystem>();
    }

    private void Start() {
        // Rotation is reset to identity before Rotate so the saved Euler angles are applied from
        // zero instead of being added to any prefab rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1;
        labObj.chemContainer.iHeatingType = 0;
        // Contents are cleared, then 0.05 of C(炭) is added. The mass of 0.01 set here is replaced
        // by the recount in every Update.
        labObj.chemContainer.ClearYP();
        labObj.mass = 0.01f;
        labObj.chemContainer.AddYP("C(炭)", 0.05f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("C(炭)")] = 1;
        psZhiHuanMetal.Stop();
        labObj.chemContainer.fanYingSpeed = 0.9f;
    }

    private void Update() {
        LabObjectChem rq = null;
        string strParentLast = labObj.parentName;
        float zuida = 0;
        // The call returns the vessel under this position, or null, and writes zuida; a positive
        // zuida is treated as being above the vessel's liquid.
        rq = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, this.gameObject.transform.position, out zuida);

        if (rq != null) {
            labObj.parentName = rq.name;
            labObj.chemContainer.parentLabObj = rq;
            // The parent and son references are set both ways so each container can reach the
            // other.
            rq.chemContainer.sonLabObj = labObj;
            if (zuida > 0) {
                labObj.chemContainer.isInParentLiquid = false;
            } else {
                labObj.chemContainer.isInParentLiquid = true;

                // The salts are checked in a fixed order. If the vessel lists CuSO4 at all, the
                // later branches are skipped even when its CuSO4 is at or below 1e-05. In that
                // case the effect is neither started nor stopped.
                if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("C(炭)")] > 0) {
                    if (rq.chemContainer.GetYPIndex("CuSO4") != -1) {
                        if (rq.chemContainer.yp_mol[rq.chemContainer.GetYPIndex("CuSO4")] > 1e-05f && psZhiHuanMetal.isPlaying == false) {
                            psZhiHuanMetal.Play();
                            // The tint is set only when playback starts, so it keeps the colour of
                            // the salt that started it.
                            psZhiHuanMetal.GetComponent<ParticleSystemRenderer>().material.SetColor("_TintColor", new Color(218f / 255f, 103f / 255f, 13f / 255f));
                        }
                    } else if (rq.chemContainer.GetYPIndex("Pb(NO3)2") != -1) {
                        if (rq.chemContainer.yp_mol[rq.chemContainer.GetYPIndex("Pb(NO3)2")] > 1e-05f && psZhiHuanMetal.isPlaying == false) {
                            psZhiHuanMetal.Play();
                            psZhiHuanMetal.GetComponent<ParticleSystemRenderer>().material.SetColor("_TintColor", new Color(169f / 255f, 169f / 255f, 169f / 255f, 1));
                        }
                    } else if (rq.chemContainer.GetYPIndex("Hg(NO3)2") != -1) {
                        if (rq.chemContainer.yp_mol[rq.chemContainer.GetYPIndex("Hg(NO3)2")] > 1e-05f && psZhiHuanMetal.isPlaying == false) {
                            psZhiHuanMetal.Play();
                            psZhiHuanMetal.GetComponent<ParticleSystemRenderer>().material.SetColor("_TintColor", new Color(169f / 255f, 169f / 255f, 169f / 255f, 1));
                        }
                    } else {
                        psZhiHuanMetal.Stop();
                    }
                } else {
                    psZhiHuanMetal.Stop();
                }
            }
        } else {
            // Outside any vessel, the parent link and in-liquid flag are cleared.
            labObj.parentName = "";
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
            rq = null;
        }

        // A change of parent, including leaving a vessel, flags the container for an automatic
        // reaction update.
        if (strParentLast != labObj.parentName) {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        float r = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("C(炭)")];
        // The y scale is the C(炭) amount divided by 0.1, so the starting 0.05 gives a scale of
        // 0.5. The collider is scaled the same way.
        base.gameObject.transform.localScale = new Vector3(1F, r / 0.1f, 1F);
        gmeCollider.transform.localScale = new Vector3(1F, r / 0.1f, 1F);
        // The effect stops once the y scale is 0.1 or less, meaning 0.01 or less of C(炭) remains.
        if (psZhiHuanMetal.isPlaying && !(base.gameObject.transform.localScale.y > 0.1f)) {
            psZhiHuanMetal.Stop();
        }

        // Mass is rebuilt from zero each frame: the rigidbody mass, plus each "固态" reagent's
        // yp_zhiliang × 0.001, plus the mass of every object linked to this one. A yp_zhiliang of
        // 0.6 adds 0.0006.
        labObj.mass = 0;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null) {
            labObj.mass = rigidbody.mass;
        }
        for (int i = 0; i < labObj.chemContainer.yp.Count; i++) {
            if (labObj.chemContainer.yp[i].wutai != "固态") {
                continue;
            }
            labObj.mass += labObj.chemContainer.yp_zhiliang[i] * 0.001f;
        }
        foreach (Lab3D.LinkedBy curLinkedBy in labObj.linkedBys) {
            LabObject linkByObj = Lab3D.FindLabObjectByGuid(curLinkedBy.linkByGuid);
            // A linked object being dragged with the mouse held down adds no mass.
            if (Lab3D.mouseState == MouseState.DOWN && linkByObj.gmeObj.layer == LayerMask.NameToLayer("moveobject")) {
                continue;
            }
            labObj.mass += linkByObj.mass;
        }

        // While this object is dragged with the mouse down, gravity is turned off, the body
        // sleeps, and velocity is zeroed so physics does not fight the drag.
        if (base.gameObject.layer == LayerMask.NameToLayer("moveobject") && Lab3D.mouseState == MouseState.DOWN) {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        } else if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
            // Otherwise the saved gravity and kinematic flags are restored, and only vertical
            // velocity is kept, so the object falls without sliding.
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Link properties and the linked transform are updated before and after FixPosition and
        // FixVelocity, so the final position comes from the corrected state.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        UpdateTransFormForLink();
    }

    public void UpdateLinkByPropertys() {
    }

    /// <summary>
    /// Each link-to property follows the object's current world position, so objects linked to it
    /// use up-to-date coordinates.
    /// </summary>
    public void UpdateLinkToPropertys() {
        foreach (Lab3D.LinkToProperty curLinkByProperty in labObj.linkToPropertys) {
            curLinkByProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink() {
        // Link positioning is skipped while this object is being dragged, letting the drag move it
        // freely.
        if (base.gameObject.layer == LayerMask.NameToLayer("moveobject") && Lab3D.mouseState == MouseState.DOWN) {
            return;
        }
        foreach (Lab3D.LinkedTo curLinkedTo in labObj.linkedTos) {
            // Any link other than "Connect" makes the body kinematic and snaps it to the linker's
            // position plus relativePosition. "Attach" links also force the Euler angles to (90,
            // 0, 90).
            if (curLinkedTo.linkType != "Connect") {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = curLinkedTo.linkByProperty.position + curLinkedTo.relativePosition;
                if (curLinkedTo.linkType == "Attach") {
                    labObj.gmeObj.transform.localEulerAngles = new Vector3(90, 0, 90);
                }
                continue;
            }
            // A "Connect" link is applied only while the object is being dragged or has exactly
            // one link-to.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("moveobject") && labObj.linkedTos.Count != 1) {
                continue;
            }
            GameObject goTo = Lab3D.FindLabObjectByGuid(curLinkedTo.guid).gmeObj;
            // A "Connect" link copies only the target's z, leaving x and y as they are.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, goTo.transform.position.z);
        }
    }

}
