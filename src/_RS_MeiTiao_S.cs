/*
 * Simulates a strip of Mg in the lab scene. Awake registers a LabObjectChem with its menu,
 * movement limits and container. Start loads 0.05 mol of Mg and stops the effects. Each Update
 * shrinks the strip to match the Mg left and finds which container, if any, holds its tip. It then
 * switches flame, sparks, smoke and light on or off from the gas ratios and temperature, and ramps
 * the particle settings over several frames. Each frame ends by syncing links and clamping
 * position through Lab3D helpers.
 */
using UnityEngine;

public class _RS_MeiTiao_S : MonoBehaviour
{
    private Mesh mesh;

    public GameObject gmeMeiTiao;

    public GameObject gmePS;

    /// <summary>
    /// Marks the tip of the strip; Update lowers it as Mg is used up, and the particle root and
    /// gmeCanBeFired follow it.
    /// </summary>
    public GameObject gmeIn;

    public GameObject gmeFlare;

    public GameObject gmeSparks;

    public GameObject gmeSmoke_Mg_O2;

    public GameObject gmeSmoke_Mg_Cl2;

    public GameObject gmePointLight;

    public GameObject gmeCanBeFired;

    public GameObject gmeCollider;

    private ParticleSystem psFlare;

    private ParticleSystem psSparks;

    private ParticleSystem psSmoke_Mg_O2;

    private ParticleSystem psSmoke_Mg_Cl2;

    /// <summary>
    /// Plays only while the flare plays and the strip is outside every container.
    /// </summary>
    public ParticleSystem psSmoke_Smoke;

    private LabObjectChem labObj;

    /// <summary>
    /// 0 when idle, 3 while the flame is active; the change from 0 to 3 starts the particle effects
    /// once.
    /// </summary>
    private int iHeatingType_Mg = 0;

    /// <summary>
    /// Stopping and starting ramps; when both are set, Update runs only the stopping ramp.
    /// </summary>
    private bool isPSStoping = false;

    private bool isPSStarting = false;

    private void Awake()
    {
        // The counter is read and then incremented, so showName below uses ObjNameNO - 1 to get
        // the same number: with a counter of 7, both names end in 7 and the counter becomes 8.
        base.gameObject.name = "OBJ_" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.labMenu = new LabMenu();
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.strMenu[0] = "Light";
        labObj.labMenu.strMenu[1] = "TouChuXiaoHui";
        labObj.labMenu.strMenu[2] = "PO";
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.isShowing = false;
        labObj.labMenu.iCount = 3;
        labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
        labObj.settingDialogName = "";
        labObj.isMenuEnable = true;
        labObj.isFreeObject = true;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMinEulerAngles = base.transform.localEulerAngles;
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
        // The lowest allowed height is 0.005 above the desktop; Update lowers this limit as the
        // strip shortens.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0f);
        labObj.name = base.gameObject.name;
        labObj.showName = "OBJ_" + (Lab3D.ObjNameNO - 1);
        labObj.gmeObj = base.gameObject;
        labObj.prefabName = "_Prefab_MeiTiao";
        labObj.parentName = "";
        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        labObj.scale0 = base.transform.localScale;
        labObj.position0 = base.transform.position;
        labObj.eulerAngles0 = base.transform.eulerAngles;
        labObj.isCastShadows = true;
        labObj.chemContainer.isShowWDAndQY = false;
        Lab3D.AddTCBoxA(labObj, "");
        Lab3D.labObjs.Add(labObj);
    }

    private void Start()
    {
        // Detached so the particles do not take the strip's rotation and scale; Update moves it by
        // hand, and OnDestroy must destroy it because it is no longer a child.
        gmePS.transform.SetParent(null);
        (Resources.Load("Particles/Standard Surface", typeof(Material)) as Material).renderQueue = 2010;
        base.gameObject.transform.position = labObj.position0;
        // Rotation is reset first so eulerAngles0 is applied from zero and not added to the
        // current rotation.
        base.gameObject.transform.rotation = Quaternion.identity;
        base.gameObject.transform.Rotate(labObj.eulerAngles0);
        base.gameObject.transform.localScale = labObj.scale0;
        iHeatingType_Mg = 0;
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1f;
        labObj.chemContainer.iHeatingType = 0;
        labObj.chemContainer.ClearYP();
        labObj.mass = 0.01f;
        // 0.05 mol is the full-length reference that Update divides by to scale the strip.
        labObj.chemContainer.AddYP("Mg", 0.05f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("Mg")] = 1;

        psFlare = gmeFlare.GetComponent<ParticleSystem>();
        psSparks = gmeSparks.GetComponent<ParticleSystem>();
        psSmoke_Mg_O2 = gmeSmoke_Mg_O2.GetComponent<ParticleSystem>();
        psSmoke_Mg_Cl2 = gmeSmoke_Mg_Cl2.GetComponent<ParticleSystem>();
        psFlare.Stop();
        psSparks.Stop();
        psSmoke_Mg_O2.Stop();
        gmePointLight.GetComponent<Light>().enabled = false;

        // Registered here and removed in OnDestroy.
        Lab3D.psWorlds.Add(psSmoke_Mg_O2);
        Lab3D.psWorlds.Add(psSmoke_Mg_Cl2);
    }

    private void LateUpdate()
    {
        // Runs after every Update, so the corrections see this frame's particle positions.
        LabRongQi.PSXiuZheng_RS_Smoke(psSparks);
        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_Mg_O2);
        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_Mg_Cl2);
    }

    private void Update()
    {
        gmePS.transform.position = base.transform.position;
        // fMg / 0.05 is the fraction of the strip left: at 0.025 mol the scale is 0.5 and gmeIn
        // sits at y = 0.0735 - 0.03675 = 0.03675.
        float fMg = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")];
        gmeMeiTiao.transform.localScale = new Vector3(1f, fMg / 0.05f, 1f);
        gmeCollider.transform.localScale = new Vector3(1f, fMg / 0.05f, 1f);
        gmeIn.transform.localPosition = new Vector3(0f, 0.0735f - 0.0735f * fMg / 0.05f, 0f);
        // Lowers the height limit by the same distance the tip has moved up, so the shortened
        // strip can still reach the desktop.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.005f - (0.0735f - 0.0735f * fMg / 0.05f), Lab3D.labScene.desktopMin.z + 0f);
        // Overrides the earlier assignment so effects start at the tip, not at the object's
        // origin.
        gmePS.transform.position = gmeIn.transform.position;
        gmeCanBeFired.transform.localPosition = gmeIn.transform.localPosition;

        LabObjectChem labObjectChem = null;
        string parent = labObj.parentName;
        float fAboveLiquid = 0f;
        // A positive fAboveLiquid means the tip is inside the container but above its liquid.
        labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmePS.transform.position, out fAboveLiquid);
        if (labObjectChem != null)
        {
            labObj.parentName = labObjectChem.name;
            labObj.chemContainer.parentLabObj = labObjectChem;
            if (fAboveLiquid > 0f)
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
            labObjectChem = null;
        }
        // A change of container marks the reactions for recalculation.
        if (parent != labObj.parentName)
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        float fRatioGas1 = 0f;
        float fRatioGas2 = 0f;
        if (labObjectChem == null)
        {
            // In open air the first ratio is taken as 0.21 and the second as 0.
            fRatioGas1 = 0.21f;
            fRatioGas2 = 0f;
        }
        else
        {
            float fMolGas1 = 0f;
            float fMolGas2 = 0f;
            int index = labObjectChem.chemContainer.GetYPIndex("");
            if (index != -1)
            {
                fMolGas1 = labObjectChem.chemContainer.yp_mol[index];
            }
            index = labObjectChem.chemContainer.GetYPIndex("");
            if (index != -1)
            {
                fMolGas2 = labObjectChem.chemContainer.yp_mol[index];
            }
            // Keeps the ratios at 0 and avoids dividing by almost nothing when the container holds
            // no gas.
            if (labObjectChem.chemContainer.all_qiti_mol < 1e-10)
            {
                fRatioGas1 = 0f;
                fRatioGas2 = 0f;
            }
            else
            {
                fRatioGas1 = fMolGas1 / labObjectChem.chemContainer.all_qiti_mol;
                fRatioGas2 = fMolGas2 / labObjectChem.chemContainer.all_qiti_mol;
            }
        }

        // In liquid no flame can start, and the temperature closes one tenth of the gap each
        // frame: 400 against 20 gives 362, then 327.8.
        if (labObj.chemContainer.isInParentLiquid)
        {
            fRatioGas1 = 0f;
            fRatioGas2 = 0f;
            if (labObjectChem != null)
            {
                labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - labObjectChem.chemContainer.wendu) / 10f;
            }
            else
            {
                labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - 20f) / 10f;
            }
        }

        // A flame needs a ratio above 0.1, Mg left and a temperature above 300; with enough gas
        // but 300 or less, the current state stays as it is.
        if (fRatioGas1 > 0.1f || fRatioGas2 > 0.1f)
        {
            if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")] > 0f && labObj.chemContainer.wendu > 300f)
            {
                labObj.chemContainer.iHeatingType = 3;
                if (iHeatingType_Mg == 0)
                {
                    psFlare.Play();
                    psSparks.Play();
                    if (fRatioGas1 > 0.1f)
                    {
                        psSmoke_Mg_O2.Play();
                    }
                    if (fRatioGas2 > 0.1f)
                    {
                        psSmoke_Mg_Cl2.Play();
                    }
                    // Small starting values that the starting ramp grows from.
                    psFlare.startSize = 0.03f;
                    psFlare.startSpeed = 0.015f;
                    psFlare.gravityModifier = -0.21f;
                    psSparks.startSpeed = 0.15f;
                    isPSStoping = false;
                    isPSStarting = true;
                    gmePointLight.GetComponent<Light>().enabled = true;
                }
                iHeatingType_Mg = 3;
                // Restarts a smoke system that is not playing while the flame goes on, for example
                // after a ratio rises above 0.1.
                if (fRatioGas1 > 0.1f && !psSmoke_Mg_O2.isPlaying)
                {
                    psSmoke_Mg_O2.Play();
                }
                if (fRatioGas2 > 0.1f && !psSmoke_Mg_Cl2.isPlaying)
                {
                    psSmoke_Mg_Cl2.Play();
                }
            }
        }
        else
        {
            // With neither ratio above 0.1, the stopping ramp begins and the light goes off.
            iHeatingType_Mg = 0;
            isPSStoping = true;
            gmePointLight.GetComponent<Light>().enabled = false;
        }

        // The negated test also catches NaN; a spent or invalid amount is set to 0 and the effects
        // stop.
        if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")] > 0f))
        {
            labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")] = 0f;
            iHeatingType_Mg = 0;
            isPSStoping = true;
            gmePointLight.GetComponent<Light>().enabled = false;
        }

        if (isPSStoping)
        {
            // Size falls by 0.1 per second, so from 0.1 it drops below 0.01 after about 0.9 s, and
            // then all four systems stop.
            psFlare.startSize -= 0.1f * Time.deltaTime;
            psFlare.startSpeed -= 0.05f * Time.deltaTime;
            psFlare.gravityModifier += 0.7f * Time.deltaTime;
            psSparks.startSpeed -= 0.5f * Time.deltaTime;
            if (psFlare.startSize < 0.01f)
            {
                psFlare.Stop();
                psSparks.Stop();
                psSmoke_Mg_O2.Stop();
                psSmoke_Mg_Cl2.Stop();
                isPSStoping = false;
            }
        }
        else if (isPSStarting)
        {
            // From 0.03 the size passes 0.1 after about 0.7 s, and the values are then clamped to
            // their steady levels.
            psFlare.startSize += 0.1f * Time.deltaTime;
            psFlare.startSpeed += 0.05f * Time.deltaTime;
            psFlare.gravityModifier -= 0.7f * Time.deltaTime;
            psSparks.startSpeed += 0.5f * Time.deltaTime;
            if (psFlare.startSize > 0.1f)
            {
                psFlare.startSize = 0.1f;
                psFlare.startSpeed = 0.05f;
                psFlare.gravityModifier = -0.7f;
                psSparks.startSpeed = 0.5f;
                isPSStarting = false;
            }
        }

        if (psFlare.isPlaying && !isPSStoping && !isPSStarting)
        {
            // In the steady state, size and spark speed grow with the first ratio: 0.21 gives 0.1
            // and 0.5, and 1.0 gives 0.2 and 1.0.
            psFlare.startSize = 0.1f + (fRatioGas1 - 0.21f) / 0.79f * 0.1f;
            psSparks.startSpeed = 0.5f + (fRatioGas1 - 0.21f) / 0.79f * 0.5f;
        }

        if (psFlare.isPlaying)
        {
            if (labObjectChem != null)
            {
                psSmoke_Smoke.Stop();
            }
            else if (!psSmoke_Smoke.isPlaying)
            {
                psSmoke_Smoke.Play();
            }
        }
        else
        {
            psSmoke_Smoke.Stop();
        }

        if (gmePointLight.GetComponent<Light>().enabled)
        {
            // A new random intensity each frame makes the light flicker.
            gmePointLight.GetComponent<Light>().intensity = Random.Range(1f, 2f);
        }

        if (iHeatingType_Mg == 3)
        {
            labObj.chemContainer.iHeatingType = 3;
            // Holding 310 keeps the temperature above the 300 threshold, so the flame keeps itself
            // going until the gas ratio or the Mg drops.
            labObj.chemContainer.wendu = 310f;
        }
        else
        {
            labObj.chemContainer.iHeatingType = 0;
        }

        // Links are synced, then positions are moved to follow links and clamped, and then synced
        // again so links see the corrected position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // Passes the object's current position to every link that follows it.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Skips following while the object is on layer "1" and the mouse is down.
        if (base.gameObject.layer == LayerMask.NameToLayer("1") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "ByPosition")
            {
                // Non-"ByPosition" links make the Rigidbody kinematic and snap the object to the
                // linked position plus its offset; this needs a Rigidbody component.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("1") || labObj.linkedTos.Count == 1)
            {
                GameObject Target = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, Target.transform.position.z);
            }
        }
    }

    private void OnDestroy()
    {
        // Undoes the registration from Start and destroys the detached particle root.
        Lab3D.psWorlds.Remove(psSmoke_Mg_O2);
        Lab3D.psWorlds.Remove(psSmoke_Mg_Cl2);
        Object.DestroyImmediate(gmePS);
    }
}
