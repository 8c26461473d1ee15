/*
 * Registers this object with Lab3D as a free chemistry object that holds potassium ("K"), then
 * tracks each frame which container it sits in and how it reacts there. Awake builds the
 * LabObjectChem record, adds it to Lab3D.labObjs and looks up the child particle system, so Awake
 * must run before Update. Start restores the saved transform and fills the container with K.
 * Update finds the parent container, plays a particle effect while submerged in H2O or H2O2, and
 * draws YP_A and YP_B into its own K. It then rescales itself by the K amount, recomputes mass and
 * rigidbody state, and keeps its link data in step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//=============================================================
// 钾
//=============================================================
public class _ZH_TiePian_S052: MonoBehaviour
{
    Mesh mesh;

    public GameObject gmeMeiTiao = null;
    public GameObject gmeIn = null;
    /// <summary>
    /// Scaled on Y together with this object whenever K is absorbed, so the collider's extent
    /// follows the visible size.
    /// </summary>
    public GameObject gmeCollider = null;

    /// <summary>
    /// Shared record: once added to Lab3D.labObjs, other lab code reads parent, mass and link lists
    /// from it.
    /// </summary>
    LabObjectChem labObj;
    GameObject gmePSZhiHuanMetal;
    /// <summary>
    /// Played and stopped only from Update; its tint colour is set only at the moment it starts.
    /// </summary>
    ParticleSystem psZhiHuanMetal;

    void Awake()
    {
        gameObject.name = "TiePian" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();

        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;

        labObj.showName = "_ZH_TiePian_S052" + (Lab3D.ObjNameNO - 1);

        labObj.parentName = "";

        labObj.prefabName = "_ZH_TiePian_S052";

        labObj.isFreeObject = true;

        // 持桌规格化处理 (必需回溯对象的当前位置与姿态)

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;

        // The rigidbody settings are captured here so Start and Update can restore them after the
        // object has been dragged.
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
            // Placeholder only; Start sets mass to 0.01 and Update recomputes it every frame.
            labObj.mass = 1.0f;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Position is clamped to the desktop bounds, with the minimum height raised by 0.005 above
        // the desktop.
        labObj.limitMinPosition = new Vector3(
            Lab3D.labScene.desktopMin.x + 0.0f,
            Lab3D.labScene.desktopMin.y + 0.005f,
            Lab3D.labScene.desktopMin.z + 0.0f
            );

        labObj.limitMaxPosition = new Vector3(
            Lab3D.labScene.desktopMax.x - 0.0f,
            Lab3D.labScene.desktopMax.y,
            Lab3D.labScene.desktopMax.z - 0.0f
            );

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        // The rotation lower limit is the pose at creation.
        labObj.limitMinEulerAngles = transform.localEulerAngles;

        // Two link properties are attached to "gmeSelect": a MOVE_X_Z one with minimum range
        // (0.03, 0.0011, 0) and an untyped one with (0, 0.003, 0). UpdateLinkToPropertys
        // overwrites their position every frame.
        Lab3D.LinkToProperty link = new Lab3D.LinkToProperty();
        link.linkType = Lab3D.LinkToProperty.MOVE_X_Z;
        link.linkNameSW = "gmeSelect";
        link.position = new Vector3(0, 0, 0);

        link.xRevType = 1;
        link.rangeMin.x = 0.03f;
        link.yRevType = 1;
        link.rangeMin.y = 0.0011f;
        link.zRevType = 1;
        link.rangeMin.z = 0;

        labObj.linkToPropertys.Add(link);


        link = new Lab3D.LinkToProperty();
        link.linkType = "";
        link.linkNameSW = "gmeSelect";
        link.position = new Vector3(0, 0, 0);
        link.xRevType = 1;
        link.rangeMin.x = 0.0f;
        link.yRevType = 1;
        link.rangeMin.y = 0.003f;
        link.zRevType = 1;
        link.rangeMin.z = 0;

        labObj.linkToPropertys.Add(link);

        Lab3D.AddTCBoxA(labObj, "gmeSelect");

        labObj.isMenuEnable = false;

        // The menu is built with three entries, each in state 2, even though isMenuEnable is
        // false.
        labObj.labMenu = new LabMenu();

        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.isShowing = false;

        labObj.labMenu.strMenu[0] = "管道释放";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "修改属性";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "删除对象";
        labObj.labMenu.iMenuState[2] = 2;

        labObj.settingDialogName = "";

        labObj.chemContainer.isShowWDAndQY = false;

        Lab3D.labObjs.Add(labObj);

        // The particle system is found by child name and cached for every Update.
        gmePSZhiHuanMetal = Lab3D.GetChildGameObjectByName(gameObject, "TiePianZhiHuanParticleSystem");
        psZhiHuanMetal = gmePSZhiHuanMetal.GetComponent<ParticleSystem>(); 
    }

    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        // Rotating from identity applies the saved Euler angles as an absolute pose.
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1.0f;
        labObj.chemContainer.iHeatingType = 0;
        // Clearing first makes K, added next at 0.05, the only substance in this container.
        labObj.chemContainer.ClearYP();

        labObj.mass = 0.01f;

        labObj.chemContainer.AddYP("K", 0.05f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("K")] = 1;
        labObj.chemContainer.fanYingSpeed = 0.3f;
    }

    void Update()
    {
        string oldParentName;
        oldParentName = labObj.parentName;

        float ZhongJIN_Z;
        ZhongJIN_Z = 0;

        LabObjectChem parentLabObj;
        // The out value decides the state: above zero counts as outside the parent's liquid, zero
        // or below counts as inside.
        parentLabObj = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gameObject.transform.position, out ZhongJIN_Z);
        if (parentLabObj != null)
        {
            labObj.parentName = parentLabObj.name;

            labObj.chemContainer.parentLabObj = parentLabObj;
            parentLabObj.chemContainer.sonLabObj = labObj;

            if (ZhongJIN_Z > 0.0f)
            {
                labObj.chemContainer.isInParentLiquid = false;
            } else {
                labObj.chemContainer.isInParentLiquid = true;

                // The effect starts only while K remains. H2O is checked first, and H2O2 is
                // considered only when H2O is absent from the parent's list. If H2O is listed but
                // at or below 0.00001, the effect is left as it is.
                float yp_mol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("K")];
                if (yp_mol > 0)
                {
                    if (parentLabObj.chemContainer.GetYPIndex("H2O") != -1) {
                        if ((parentLabObj.chemContainer.yp_mol[parentLabObj.chemContainer.GetYPIndex("H2O")] > 0.00001f) && (! psZhiHuanMetal.isPlaying)) {
                            psZhiHuanMetal.Play();
                            psZhiHuanMetal.GetComponent<ParticleSystemRenderer>().material.SetColor("_TintColor", new Color(218.0f / 255, 103.0f / 255, 13.0f / 255));
                        }
                    } else if (parentLabObj.chemContainer.GetYPIndex("H2O2") != -1) {
                        if ((parentLabObj.chemContainer.yp_mol[parentLabObj.chemContainer.GetYPIndex("H2O2")] > 0.00001f) && (! psZhiHuanMetal.isPlaying)) {
                            psZhiHuanMetal.Play();
                            psZhiHuanMetal.GetComponent<ParticleSystemRenderer>().material.SetColor("_TintColor", new Color(169.0f / 255, 169.0f / 255, 169.0f / 255, 1.0f));
                        }
                    } else {
                        psZhiHuanMetal.Stop();
                    }
                } else {
                    psZhiHuanMetal.Stop();
                }
            }
        }
        else
        {
            labObj.parentName = "";

            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
            parentLabObj = null;
        }

        if (oldParentName != labObj.parentName)
        {
            // Raised whenever the parent changes, so the reaction setup is rebuilt for the new
            // surroundings.
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        // Strictly below zero, so at exactly zero the object counts as in the liquid but absorbs
        // nothing.
        if (parentLabObj != null && ZhongJIN_Z < 0)
        {
            // Each YP_A entry adds half its amount as K and each YP_B entry adds its full amount.
            // The entry is then emptied by adding its negative; 0.02 of YP_A yields 0.01 of K.
            for (int e = 0; e < parentLabObj.chemContainer.yp.Count; e++)
            {
                if (parentLabObj.chemContainer.yp[e].symbol == "YP_A")
                {
                    labObj.chemContainer.AddYP("K", parentLabObj.chemContainer.yp_mol[e] / 2.0f);
                    parentLabObj.chemContainer.AddYP(parentLabObj.chemContainer.yp[e].symbol, -parentLabObj.chemContainer.yp_mol[e]);
                }
                else if (parentLabObj.chemContainer.yp[e].symbol == "YP_B")
                {
                    labObj.chemContainer.AddYP("K", parentLabObj.chemContainer.yp_mol[e]);
                    parentLabObj.chemContainer.AddYP(parentLabObj.chemContainer.yp[e].symbol, -parentLabObj.chemContainer.yp_mol[e]);
                }
            }

            float K_mol;
            K_mol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("K")];

            // Y scale is K divided by 0.1, so the starting 0.05 gives 0.5. X and Z are reset to 1
            // regardless of scale0.
            gameObject.transform.localScale = new Vector3(1.0f, K_mol / 0.1f, 1.0f);
            gmeCollider.transform.localScale = new Vector3(1.0f, K_mol / 0.1f, 1.0f);
        }

        // The effect stops once the Y scale is at or below 0.1, that is K at or below 0.01 when
        // the object was last rescaled in liquid.
        if (psZhiHuanMetal.isPlaying) {
            if (!(gameObject.transform.localScale.y > 0.1f)) {
                psZhiHuanMetal.Stop();
            }
        }

        // Reset each frame so nothing accumulates. Mass is the rigidbody mass, plus each gas-state
        // substance's yp_zhiliang times 0.001, plus each linking object's mass.
        labObj.mass = 0;

        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }

        for (int j = 0; j < labObj.chemContainer.yp.Count; j++)
        {
            if (labObj.chemContainer.yp[j].wutai == "g")
            {
                labObj.mass += labObj.chemContainer.yp_zhiliang[j] * 0.001f;
            }
        }

        foreach (Lab3D.LinkedBy i in labObj.linkedBys)
        {
            LabObject linkByLabObj = Lab3D.FindLabObjectByGuid(i.linkByGuid);

            // A linking object that is being dragged (layer obj_8 with the mouse down) is left out
            // of the sum.
            if (Lab3D.mouseState == MouseState.DOWN && linkByLabObj.gmeObj.layer == LayerMask.NameToLayer("obj_8")) {
                continue;
            }

            labObj.mass += linkByLabObj.mass;
        }

        // While this object is dragged, gravity is off and the body is put to sleep with zero
        // velocity. Otherwise the stored settings return and only vertical velocity is kept.
        if (gameObject.layer == LayerMask.NameToLayer("obj_8") && Lab3D.mouseState == MouseState.DOWN) {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        } else {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;

                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // The link updates run before and after FixPosition and FixVelocity, so link positions
        // reflect the clamped position in the same frame.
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

    void LateUpdate()
    {

    }

    /// <summary>
    /// Empty, so both calls from Update do nothing.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        // Copies the current world position into every link property.
        foreach (Lab3D.LinkToProperty i in labObj.linkToPropertys)
        {
            i.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Linked placement is skipped while this object is being dragged.
        if (gameObject.layer == LayerMask.NameToLayer("obj_8") && Lab3D.mouseState == MouseState.DOWN) {
            return;
        }

        GameObject linkByObj;

        foreach (Lab3D.LinkedTo i in labObj.linkedTos)
        {
            // LINK_Z only aligns Z to the linked object, and only when this object is in layer
            // obj_8 or has exactly one link.
            if (i.linkType == "LINK_Z") {
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("obj_8") || labObj.linkedTos.Count == 1) {
                    linkByObj = Lab3D.FindLabObjectByGuid(i.guid).gmeObj;

                    labObj.gmeObj.transform.position = new Vector3(
                        labObj.gmeObj.transform.position.x,
                        labObj.gmeObj.transform.position.y,
                        linkByObj.transform.position.z
                        );
                }
            } else {
                // Other link types pin the object: kinematic, placed at the linked property's
                // position plus the stored offset. MOVE_X_Z also fixes the angles at (90, 0, 90).
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                labObj.gmeObj.transform.position = i.linkByProperty.position + i.relativePosition;

                if (i.linkType == Lab3D.LinkToProperty.MOVE_X_Z) {
                    labObj.gmeObj.transform.localEulerAngles = new Vector3(90, 0, 90);
                }
            }
        }
    }
}
