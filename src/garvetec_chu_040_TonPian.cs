/*
 * Registers a tabletop lab container with the shared Lab3D scene and simulates a timed burning
 * reaction inside it. Awake builds the LabObjectChem record that every other method reads and
 * writes, and adds it to Lab3D.labObjs. Start fills the labRongQi geometry tables and then runs
 * one Update pass. Each frame, Update pins the object to Dot, redraws its contents, recomputes its
 * mass, sets the rigidbody and resolves links. LateUpdate then drives iHeatingType, the fire,
 * light and smoke from the H2, HCl and Cl2 amounts here and in any container found at the "In"
 * child.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using IEM;

public partial class garvetec_chu_040_TonPian : MonoBehaviour
{
    /// <summary>
    /// Anchor object: Awake and every Update copy its world position onto this object, so physics
    /// and links only move it within a frame.
    /// </summary>
    public GameObject Dot;
    float initMeshScale = 1;
    GameObject gmeQingDaoPoint;
    GameObject gmeLiquidMesh, gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
    /// <summary>
    /// Holds ten child meshes, named SolidMeshKeLi-0 through SolidMeshKeLi-9, which Update passes
    /// by reference to DrawAll.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB, gmePSChenDianTypeA, gmePSChenDianTypeB;

    LabObjectChem labObj;
    string mlType;
    float halfR;
    GameObject gmeFire_P;
    ParticleSystem psFire_P;
    GameObject gmePointLight;
    GameObject gmeIn;
    ParticleSystem psSmoke_P2O5;
    Vector3 eularAngle;

    void Awake()
    {
        // Detaches the object from any parent, so its transform is in world space before positions
        // and limits are recorded.
        base.gameObject.transform.parent = null;

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSQiPaoTypeA-");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSQiPaoTypeB-");
        gmePSChenDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSChenDianTypeA-");
        gmePSChenDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSChenDianTypeB-");

        gmeFire_P = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Fire_P");
        psFire_P = gmeFire_P.GetComponent<ParticleSystem>();
        gmePointLight = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PointLight");
        psSmoke_P2O5 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Smoke_P2O5").GetComponent<ParticleSystem>();
        gmeIn = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "In");

        // The smoke starts stopped; LateUpdate plays it once burning is under way.
        psSmoke_P2O5.Stop();

        this.gameObject.name = "garvetec_chu_040_TonPian-" + (Lab3D.ObjNameNO++);

        initMeshScale = 1;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "GasMesh");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "SolidMesh-");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "SolidMeshFenMo");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "SolidMeshKeLi-" + i);
        }

        labObj = new LabObjectChem();

        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        labObj.showName = this.gameObject.name + "-" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.chemContainer.labObj = labObj;
        labObj.prefabName = "";

        labObj.type = "garvetec_chu_040_TonPian";

        // Margin used by the position limits below; it moves the x and z bounds 0.05 inside the
        // desktop edges and leaves y alone.
        halfR = 0.05f;

        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        // Physics flags and mass are copied from an existing Rigidbody; without one, the object is
        // marked non-physical with a mass of 1.
        var gme_Rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (gme_Rigidbody != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = gme_Rigidbody.useGravity;
            labObj.isKinematic = gme_Rigidbody.isKinematic;
            labObj.mass = gme_Rigidbody.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1f;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // With desktopMin.x = -1 and halfR = 0.05, the minimum x is -0.95; y takes the desktop
        // bounds unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        // Only a minimum angle is set in this method; no maximum is assigned here.
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;

        // The y velocity range runs from -10 to 0, and both the x and z bounds are 0.
        labObj.limitMinVelocity = new Vector3(0, -10f, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0f, 0f);

        Lab3D.AddTCBoxA(labObj, "garvetec_chu_040_TonPian");

        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();
        // Since initMeshScale is 1, the menu sits at (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        // iCount must match the length of strMenu and iMenuState, which are both 2.
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.strMenu[0] = "Lab2D/Nes/garvetec_chu_040_TonPian/QieGeZhen.lua";
        // Both menu entries start with a state of -1.
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.strMenu[1] = "Lab2D/Nes/garvetec_chu_040_TonPian/XiangXing.lua";
        labObj.labMenu.iMenuState[1] = -1;

        Lab3D.labObjs.Add(labObj);

        this.transform.position = Dot.transform.position;
        labObj.chemContainer.fanYingSpeed = 1;
    }

    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        // Each link-to property is given this object's current world position, so linked objects
        // read where it is now.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // While the object is being dragged on the UI layer, links do not move it.
        if (this.gameObject.layer == LayerMask.NameToLayer("UI") && Lab3D.mouseState == MouseState.DOWN)  //被移动后不受link作用
            return;
        // Links are applied in list order, so when several links set the position, the last one
        // wins.
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            GameObject gmeDZT;
            // For this link type, only z is aligned to the linked object, and only while on the UI
            // layer or when this is the only link.
            if (linkedTo.linkType == "天秤盒A")
            {
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("UI") || labObj.linkedTos.Count == 1)
                {
                    gmeDZT = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeDZT.transform.position.z);
                }
            }
            else
            {
                // Other link types make the body kinematic and place it at the linked property's
                // position plus the stored offset, so gravity cannot pull it away.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
        }
    }

    void Start()
    {
        labObj.labRongQi.HRCount = 3;
        labObj.labRongQi.degStep = 3f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        // Each HRStep row is a pair scaled by initMeshScale; all three rows share the second value
        // 0.02.
        labObj.labRongQi.HRStep[0, 0] = 0.000025f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.02f * initMeshScale;

        labObj.labRongQi.HRStep[1, 0] = 0.000030f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.02f * initMeshScale;

        labObj.labRongQi.HRStep[2, 0] = 0.000035f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.02f * initMeshScale;

        // Called only after HRCount, degStep and HRStep are filled.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.qingDaoPoint = new Vector3(-0.04f * initMeshScale, (0.000050f) * initMeshScale, 0);

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

        // The first column of the rows runs -30, 0, 30, and the second column runs 0.02, 0, -0.02.
        labObj.labRongQi.QDSolidStep[0, 0] = -30;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.02f * initMeshScale;

        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;

        labObj.labRongQi.QDSolidStep[2, 0] = 30;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.02f * initMeshScale;

        labObj.labRongQi.yBottomQD = 0.00105f * initMeshScale;
        // Only the first term is scaled, so with scale 1 this is 0.00105 + 0.05 = 0.05105.
        labObj.labRongQi.maxHeightQD = 0.00105f * initMeshScale + 0.05f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0.0f, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0.0f, 0.007185f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.04f * initMeshScale;

        labObj.labRongQi.HVCount = 8;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        // First column rises from 0.000525 to 0.025, and the second rises from 0 to 100, so the
        // rows form an increasing table.
        labObj.labRongQi.HVStep[0, 0] = 0.000525f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0f;

        labObj.labRongQi.HVStep[1, 0] = 0.001f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 0.5f;

        labObj.labRongQi.HVStep[2, 0] = 0.0015f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 1;

        labObj.labRongQi.HVStep[3, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 2.5f;

        labObj.labRongQi.HVStep[4, 0] = 0.0025f * initMeshScale;
        labObj.labRongQi.HVStep[4, 1] = 4;

        labObj.labRongQi.HVStep[5, 0] = 0.003f * initMeshScale;
        labObj.labRongQi.HVStep[5, 1] = 5;

        labObj.labRongQi.HVStep[6, 0] = 0.0035925f * initMeshScale;
        labObj.labRongQi.HVStep[6, 1] = 7.525f;

        labObj.labRongQi.HVStep[7, 0] = 0.025f * initMeshScale;
        labObj.labRongQi.HVStep[7, 1] = 100;

        labObj.labRongQi.QDCount = 5;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        // First column falls by 6 from 30 to 6, and the second rises by 0.02 from 0.02 to 0.1. The
        // third is always 0, and unlike the tables above, none of these is scaled by
        // initMeshScale.
        labObj.labRongQi.QDStep[0, 0] = 30;
        labObj.labRongQi.QDStep[0, 1] = 0.02f;
        labObj.labRongQi.QDStep[0, 2] = 0;

        labObj.labRongQi.QDStep[1, 0] = 24;
        labObj.labRongQi.QDStep[1, 1] = 0.04f;
        labObj.labRongQi.QDStep[1, 2] = 0;

        labObj.labRongQi.QDStep[2, 0] = 18;
        labObj.labRongQi.QDStep[2, 1] = 0.06f;
        labObj.labRongQi.QDStep[2, 2] = 0;

        labObj.labRongQi.QDStep[3, 0] = 12;
        labObj.labRongQi.QDStep[3, 1] = 0.08f;
        labObj.labRongQi.QDStep[3, 2] = 0;

        labObj.labRongQi.QDStep[4, 0] = 6;
        labObj.labRongQi.QDStep[4, 1] = 0.1f;
        labObj.labRongQi.QDStep[4, 2] = 0;

        labObj.chemContainer.fMaxV = 0.000016f;
        labObj.chemContainer.fMaxSolidV = 0.000008f;

        // Runs after fMaxV and fMaxSolidV are set on the same container.
        LabRongQi.initGasDX(labObj.chemContainer);

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Registers the smoke system in the shared Lab3D.psWorlds list.
        Lab3D.psWorlds.Add(psSmoke_P2O5);

        // Runs one Update pass at once, so position, scale, meshes, mass and links are set by the
        // end of Start.
        Update();
    }

    void LateUpdate()
    {
        // Burning begins when the temperature is above 40 and the container holds a positive
        // amount of H2. The coroutine is started only when iHeatingType is 0, and then the type is
        // set to 3.
        if (labObj.chemContainer.wendu > 40)
        {
            if (labObj.chemContainer.GetYPIndex(ChemFormula.Instance.H2) != -1 && labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(ChemFormula.Instance.H2)] > 0)
            {
                if (labObj.chemContainer.iHeatingType == 0)
                {
                    StartCoroutine(startPlay());
                }
                labObj.chemContainer.iHeatingType = 3;
            }
        }

        if (labObj.chemContainer.GetYPIndex(ChemFormula.Instance.H2) != -1)
        {
            // xTX is filled by the container lookup below; a positive value marks the "In" point
            // as outside the parent's liquid.
            float xTX; xTX = 0f;
            LabObjectChem linkObjB;
            linkObjB = null;
            // Saves the previous parent name so a change of parent can be detected after the
            // lookup.
            string guidB = labObj.parentName;

            linkObjB = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out xTX);
            if (linkObjB != null)
            {
                labObj.parentName = linkObjB.name;
                labObj.chemContainer.parentLabObj = linkObjB;
                if (xTX > 0)
                {
                    labObj.chemContainer.isInParentLiquid = false;
                }
                else
                {
                    labObj.chemContainer.isInParentLiquid = true;
                }
            }
            else
            {
                labObj.parentName = "";
                labObj.chemContainer.parentLabObj = null;
                labObj.chemContainer.isInParentLiquid = false;
                linkObjB = null;
            }

            // Moving into a different container, or out of one, sets isAutoFanYingNeedUpdate.
            if (guidB != labObj.parentName)
            {
                labObj.chemContainer.isAutoFanYingNeedUpdate = true;
            }

            float airV = 0f;
            if (linkObjB != null)
            {
                float molB = 0f;
                int indexB = linkObjB.chemContainer.GetYPIndex(ChemFormula.Instance.HCl);
                if (indexB != -1)
                {
                    molB = linkObjB.chemContainer.yp_mol[indexB];
                }
                // The 1e-10 guard avoids dividing by a near-zero gas total; airV then stays 0.
                if (linkObjB.chemContainer.all_qiti_mol < 1e-10)
                {
                    airV = 0f;
                }
                else
                {
                    // Example: 0.3 mol HCl in a parent holding 1 mol of gas gives airV = 0.3.
                    airV = molB / linkObjB.chemContainer.all_qiti_mol;
                }

                if (!labObj.chemContainer.isMiFeng && airV < 0.21f)
                {
                    // If the ratio is below 0.21, this object's own container gets HCl equal to
                    // 0.21 times the parent's total gas moles.
                    labObj.chemContainer.AddYP(ChemFormula.Instance.HCl, 0.21f * linkObjB.chemContainer.all_qiti_mol);
                }
            }
            else
            {
                // With no HCl entry of its own, airV stays at 0.21, which is not below 0.21, so
                // nothing is added.
                airV = 0.21f;
                int index = labObj.chemContainer.GetYPIndex(ChemFormula.Instance.HCl);
                if (index != -1)
                {
                    airV = labObj.chemContainer.yp_mol[index] / labObj.chemContainer.all_qiti_mol;
                }

                if (!labObj.chemContainer.isMiFeng && airV < 0.21f)
                {
                    labObj.chemContainer.AddYP(ChemFormula.Instance.HCl, 0.21f * labObj.chemContainer.all_qiti_mol);
                }
            }

            // The visual effects depend on the parent's ratio: above 0.22, light on and smoke at a
            // rate of 75; between 0.05 and 0.22, light off and smoke at 30; at 0.05 or below,
            // heating is cleared and fire and smoke stop. With no parent, nothing here changes.
            if (labObj.chemContainer.iHeatingType == 3)
            {
                labObj.chemContainer.wendu = 500f;
                if (linkObjB != null)
                {
                    if (airV > 0.22f)
                    {
                        gmePointLight.GetComponent<Light>().enabled = true;
                        if (psSmoke_P2O5.isPlaying)
                        {
                            ParticleSystem.EmissionModule emiss = psSmoke_P2O5.emission;
                            emiss.enabled = true;
                            emiss.type = ParticleSystemEmissionType.Time;
                            emiss.rate = new ParticleSystem.MinMaxCurve(75f);
                        }
                        else
                        {
                            psSmoke_P2O5.Play();
                        }
                    }
                    else if (airV > 0.05f)
                    {
                        gmePointLight.GetComponent<Light>().enabled = false;
                        ParticleSystem.EmissionModule emiss = psSmoke_P2O5.emission;
                        emiss.enabled = true;
                        emiss.type = ParticleSystemEmissionType.Time;
                        emiss.rate = new ParticleSystem.MinMaxCurve(30f);
                    }
                    else
                    {
                        labObj.chemContainer.iHeatingType = 0;
                        gmePointLight.GetComponent<Light>().enabled = false;
                        psFire_P.Stop();
                        psSmoke_P2O5.Stop();
                    }
                }
            }

            // Once H2 is used up, a Cl2 entry raises fanYingSpeed to 10 and keeps burning until
            // the Cl2 runs out. Without a Cl2 entry, the fire stops at once.
            if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(ChemFormula.Instance.H2)] > 0))
            {
                if (labObj.chemContainer.GetYPIndex(ChemFormula.Instance.Cl2) != -1)
                {
                    labObj.chemContainer.fanYingSpeed = 10f;
                    if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(ChemFormula.Instance.Cl2)] <= 0)
                    {
                        labObj.chemContainer.iHeatingType = 0;
                        gmePointLight.GetComponent<Light>().enabled = false;
                        psFire_P.Stop();
                    }
                }
                else
                {
                    labObj.chemContainer.iHeatingType = 0;
                    gmePointLight.GetComponent<Light>().enabled = false;
                    psFire_P.Stop();
                }
            }

            if (gmePointLight.GetComponent<Light>().enabled)
            {
                // Gives the light a random intensity between 0.5 and 1 every frame, so it
                // flickers.
                gmePointLight.GetComponent<Light>().intensity = Random.Range(0.5f, 1f);
            }
        }

        // Runs whether or not there is an H2 entry. While the type is 3, the temperature is held
        // at 500, and if fcs is non-empty, 0.0001 HCl is added each frame; at 60 fps that is 0.006
        // per second.
        if (labObj.chemContainer.iHeatingType == 3)
        {
            labObj.chemContainer.wendu = 500f;
            if (labObj.chemContainer.fcs.Count > 0)
            {
                labObj.chemContainer.AddYP(ChemFormula.Instance.HCl, 0.0001f);
            }
        }

        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_P2O5);
    }

    void Update()
    {
        // Position and local rotation are overwritten every frame, so any movement from physics
        // lasts only until the next frame.
        this.transform.position = Dot.transform.position;
        this.transform.localEulerAngles = eularAngle;

        if (this.transform.parent == null)
        {
            // With no parent, the object takes a fixed flat scale, with equal x and z and a much
            // smaller y.
            this.transform.localScale = new Vector3(0.1283817f, 0.0008225358f, 0.1283817f);
        }
        else
        {
            this.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        // isMiFeng is cleared every frame, so the HCl top-up in LateUpdate sees it as false unless
        // something in between sets it.
        labObj.chemContainer.isMiFeng = false;

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        labObj.mass = 0f;
        var gme_Rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (gme_Rigidbody != null)
        {
            labObj.mass = gme_Rigidbody.mass;
        }
        // Example: a rigidbody mass of 0.2 with all_zhi_liang 50 and all_fuli 0.01 gives 0.2 +
        // 0.05 - 0.01 = 0.24.
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject labObjB = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);

            // Linked objects add their mass, except one being dragged on the UI layer while the
            // mouse is down.
            if (Lab3D.mouseState != MouseState.DOWN || labObjB.gmeObj.layer != LayerMask.NameToLayer("UI"))
            {
                labObj.mass += labObjB.mass;
            }
        }

        // While being dragged or while isQingDao is set, the body floats with zero velocity.
        // Otherwise its stored flags come back and its x and z velocity is zeroed each frame, so
        // only vertical motion remains.
        if ((this.gameObject.layer == LayerMask.NameToLayer("UI") && Lab3D.mouseState == MouseState.DOWN) || labObj.labRongQi.isQingDao)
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
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // iHeatingType is cleared whenever the fire is not playing. Update runs before LateUpdate,
        // so type 3 only lasts across frames while psFire_P is playing.
        if (!psFire_P.isPlaying)
        {
            labObj.chemContainer.iHeatingType = 0;
        }

        // Link properties are refreshed before and after the links and limits are applied, so
        // linked objects read the final clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    IEnumerator startPlay()
    {
        // The fire starts 1.5 seconds after the burn is triggered, and the light and smoke logic
        // in LateUpdate takes over from there.
        yield return new WaitForSeconds(1.5f);
        psFire_P.Play();
    }
}
