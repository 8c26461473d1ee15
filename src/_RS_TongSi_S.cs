/*
 * Simulates a burning metal wire in the 3D chemistry lab: it registers the object with Lab3D, then
 * each frame turns the amounts in its chemistry container into visible effects. Awake builds the
 * LabObjectChem record and Start fills its container with the "空气_mol" and "Cu_mol" entries.
 * Update reads those two amounts to shorten the wire mesh, move the flare and smoke, recolour the
 * material and switch reaction "P-3011". It also finds the container the wire's tip sits in, and
 * starts or stops burning from that container's "Gas_mol" share. LateUpdate and OnDestroy handle
 * the particle systems, which Start detached from this object.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class _RS_TongSi_S : MonoBehaviour
{
    /// <summary>
    /// Accessing MeshFilter.mesh gives this object its own mesh instance, so editing its vertices
    /// changes no other wire.
    /// </summary>
    private Mesh mesh;//网孔器
    /// <summary>
    /// Working copy of the mesh vertices, edited in Update and written back to the mesh each frame.
    /// </summary>
    private Vector3[] vertices;
    public GameObject gmeShapeTongsi;//将延生出来的形状附载到此对象上
    public GameObject gmePS;
    public GameObject gmeFlare;
    public GameObject gmeSparks;
    public GameObject gmeSmoke;
    public GameObject gmeIn;
    ParticleSystem psFlare;
    ParticleSystem psSparks;
    ParticleSystem psSmoke;
    LabObjectChem labObj;
    /// <summary>
    /// Burning state remembered between frames: 0 is idle and 3 is burning, matching the
    /// container's iHeatingType value.
    /// </summary>
    int iHeatingType_Cu = 0;
    void Awake()
    {
        this.mesh = gmeShapeTongsi.GetComponent<MeshFilter>().mesh;
        this.vertices = this.mesh.vertices;
        // Post-increment gives the name and showName the same number: if ObjNameNO is 5, the name
        // ends in 5, the counter becomes 6, and showName uses 6 - 1 = 5.
        this.gameObject.name = "RS_TongSi_Obj_" + Lab3D.ObjNameNO++;
        //定义基本属性------begin
        this.labObj = new LabObjectChem();
        this.labObj.gmeObj = this.gameObject;
        this.labObj.name = this.gameObject.name;
        this.labObj.showName = "ZZ_RS_TongSi_" + (Lab3D.ObjNameNO - 1);
        this.labObj.parentName = "";
        this.labObj.prefabName = "ZZ_RS_TongSi";
        this.labObj.settingDialogName = "";
        this.labObj.isKinematic = false;
        this.labObj.isUseGravity = false;
        this.labObj.isFreeObject = true;
        this.labObj.isRigidbody = false;
        this.labObj.isCastShadows = true;
        this.labObj.eulerAngles0 = this.gameObject.transform.eulerAngles;
        this.labObj.position0 = this.gameObject.transform.position;
        this.labObj.scale0 = this.gameObject.transform.localScale;
        this.labObj.labMenu = new LabMenu();
        this.labObj.labMenu.menuPosition = new Vector3(30.0f, 30.0f, 0.0f);
        this.labObj.labMenu.isShowing = false;
        this.labObj.labMenu.iCount = 3;
        this.labObj.labMenu.strMenu = new string[3];
        this.labObj.labMenu.strMenu[0] = "清空仪器";
        this.labObj.labMenu.strMenu[1] = "传送仪器到实验桌";
        this.labObj.labMenu.strMenu[2] = "仪器属性";
        this.labObj.labMenu.iMenuState = new int[3];
        this.labObj.labMenu.iMenuState[0] = 2;
        this.labObj.labMenu.iMenuState[1] = 2;
        this.labObj.labMenu.iMenuState[2] = 2;
        this.labObj.isMenuEnable = true;
        Lab3D.AddTCBoxA(this.labObj, "坩埚和坩埚钳");
        this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.0f);
        // The minimum height is 0.005 above the desktop minimum, so the wire cannot sink into the
        // table surface.
        this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.0f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.0f);

        // The current local rotation becomes the minimum Euler-angle limit.
        this.labObj.limitMinEulerAngles = this.gameObject.transform.localEulerAngles;
        this.labObj.limitEXType = 1;
        this.labObj.limitEYType = 1;
        this.labObj.limitEZType = 1;
        this.labObj.limitPXType = 2;
        this.labObj.limitPYType = 2;
        this.labObj.limitPZType = 2;
        this.labObj.chemContainer.isShowWDAndQY = false;
        //定义基本属性------end
        Lab3D.labObjs.Add(this.labObj);
    }
    void Start()
    {
        this.iHeatingType_Cu = 0;
        this.labObj.chemContainer.isMiFeng = true;
        this.labObj.chemContainer.fMaxV = 1.0f;
        this.labObj.chemContainer.iHeatingType = 0;
        this.labObj.chemContainer.ClearYP();
        this.labObj.mass = 0.01f;
        this.labObj.chemContainer.AddYP("空气_mol", 0.01f);
        // The "空气_mol" amount of 0.01 also serves as the full-length reference in Update, where
        // 0.01 total means the wire is uncut.
        this.labObj.chemContainer.iType[this.labObj.chemContainer.GetYPIndex("空气_mol")] = 1;
        this.labObj.chemContainer.AddYP("Cu_mol", 0);
        this.labObj.chemContainer.iType[this.labObj.chemContainer.GetYPIndex("Cu_mol")] = 1;
        this.psFlare = gmeFlare.GetComponent<ParticleSystem>();
        this.psSparks = gmeSparks.GetComponent<ParticleSystem>();
        this.psSmoke = gmeSmoke.GetComponent<ParticleSystem>();
        Material tmpM = Resources.Load("ZZP_RS_tongsi_fire", typeof(Material)) as Material;
        // Resources.Load returns the shared material asset, so this render queue applies wherever
        // that material is used.
        tmpM.renderQueue = 2010;
        // Detaching the particle root keeps it out of this object's transform. That is why Update
        // copies the position to it each frame and OnDestroy must destroy it separately.
        this.gmePS.transform.SetParent(null);
        this.labObj.gmeObj.transform.rotation = Quaternion.identity;
        // Resetting to identity before Rotate restores exactly the Awake-recorded rotation instead
        // of adding to the current one.
        this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
        this.labObj.gmeObj.transform.position = this.labObj.position0;
        this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
        // All three effects stay stopped until Update detects burning conditions.
        this.psFlare.Stop();
        this.psSparks.Stop();
        this.psSmoke.Stop();
        Lab3D.psWorlds.Add(this.psSmoke);
    }
    private void LateUpdate()
    {
        // Runs after Update, so the helper sees the particle systems after this frame's Play and
        // Stop calls.
        LabRongQi.PSXiuZheng_RS_Smoke(this.psSparks);
        LabRongQi.PSXiuZheng_RS_Smoke(this.psSmoke);
    }
    void Update()
    {
        float currCu;
        float currO2;
        float d;
        float fGasRatio;
        float fParentGas;
        int indexOfParentGas;
        float h = 0, s = 0, v = 0;
        Color c;
        float t;
        this.gmePS.transform.position = this.transform.position;
        currO2 = this.labObj.chemContainer.yp_mol[this.labObj.chemContainer.GetYPIndex("空气_mol")];
        currCu = this.labObj.chemContainer.yp_mol[this.labObj.chemContainer.GetYPIndex("Cu_mol")];
        // Flare depth follows the remaining amount: a total of 0.01 gives z = 0, 0.005 gives 0.02,
        // and 0 gives 0.04.
        this.gmeFlare.transform.localPosition = new Vector3(0, 0, 0.04f - 0.04f * (currO2 + currCu) / 0.01f);
        // Smoke sits 0.005 behind the flare on the same scale.
        this.gmeSmoke.transform.localPosition = new Vector3(0, 0, (0.04f - 0.04f * (currO2 + currCu) / 0.01f) - 0.005f);

        for (int ii = 0; ii < this.labObj.chemContainer.fcs.Count; ii++)
        {
            if (this.labObj.chemContainer.fcs[ii].name == "P-3011")
            {
                this.labObj.chemContainer.fcs[ii].fSpeed = 0.0001f;
                // The reaction is switched off once "Cu_mol" reaches 0.003, the same amount at
                // which the colour below reaches zero. Its speed is re-set every frame.
                if (currCu >= 0.003f)
                    this.labObj.chemContainer.fcs[ii].isEnabled = false;
                else
                    this.labObj.chemContainer.fcs[ii].isEnabled = true;
            }
        }

        for (int k = 0; k < mesh.vertexCount; k++)
        {
            // Vertices lying before the flare plane are collapsed onto the axis at that plane, so
            // the visible wire shortens as the flare advances.
            if (this.vertices[k].z < this.gmeFlare.transform.localPosition.z)
            {
                this.vertices[k].x = 0;
                this.vertices[k].y = 0;
                this.vertices[k].z = this.gmeFlare.transform.localPosition.z;
            }
        }
        this.mesh.vertices = this.vertices;

        // Each channel fades linearly with "Cu_mol". At 0 it is full, at 0.0015 it is halved, and
        // at 0.003 or more it is clamped to 0.
        h = 0.85490197f * (1 - currCu / 0.003f);
        if (h < 0)
            h = 0;
        s = 0.40392157f * (1 - currCu / 0.003f);
        if (s < 0)
            s = 0;
        v = 0.050980393f * (1 - currCu / 0.003f);
        if (v < 0)
            v = 0;
        // The three values are passed to Color as red, green and blue.
        c = new Color(h, s, v);
        if (this.labObj.chemContainer.wendu > 300)
        {
            // Above 300 only red rises: at wendu 427.5, t = 0.5, quartered to 0.125 and added to
            // c.r. From 555 upward the boost is capped at 0.25, and the final red is capped at 1.
            t = (this.labObj.chemContainer.wendu - 300) / 255;
            if (t > 1)
                t = 1;
            t /= 4;
            t += c.r;
            if (t > 1)
                t = 1;
            this.gmeShapeTongsi.GetComponent<MeshRenderer>().material.color = new Color(t, c.g, c.b);
        }
        else
        {
            this.gmeShapeTongsi.GetComponent<MeshRenderer>().material.color = c;
            h = 0.82f * (1 - currCu / 0.003f);
            if (h < 0)
                h = 0;
            this.gmeShapeTongsi.GetComponent<MeshRenderer>().material.SetFloat("_FloatA", h);
            h = 0.48f * (1 - currCu / 0.003f);
            if (h < 0)
                h = 0;
            this.gmeShapeTongsi.GetComponent<MeshRenderer>().material.SetFloat("_FloatB", h);
        }

        string oldParentName = this.labObj.parentName;
        d = 0;
        // Looks up the container that holds the gmeIn point. d > 0 is treated as above that
        // container's liquid, and any other value as in it.
        LabObjectChem wirqHRSPStepobj = LabRongQi.WorldPositionInWitchRongQiByHRStep(this.labObj, gmeIn.transform.position, out d);
        if (wirqHRSPStepobj != null)
        {
            this.labObj.parentName = wirqHRSPStepobj.name;
            this.labObj.chemContainer.parentLabObj = wirqHRSPStepobj;
            if (d > 0)
                this.labObj.chemContainer.isInParentLiquid = false;
            else
                this.labObj.chemContainer.isInParentLiquid = true;
        }
        else
        {
            this.labObj.parentName = "";
            this.labObj.chemContainer.parentLabObj = null;
            this.labObj.chemContainer.isInParentLiquid = false;
            wirqHRSPStepobj = null;
        }
        // A change of parent, including losing one, flags the container's automatic reactions for
        // refresh.
        if (oldParentName != this.labObj.parentName)
        {
            this.labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }
        fGasRatio = 0;
        if (wirqHRSPStepobj != null)
        {
            fParentGas = 0;
            indexOfParentGas = wirqHRSPStepobj.chemContainer.GetYPIndex("Gas_mol");
            if (indexOfParentGas != -1)
            {
                fParentGas = wirqHRSPStepobj.chemContainer.yp_mol[indexOfParentGas];
            }
            // Guards the division: with an empty gas total the ratio stays 0. A parent with 0.2
            // "Gas_mol" out of 1.0 total gas gives 0.2.
            if (wirqHRSPStepobj.chemContainer.all_qiti_mol < 1e-10)
                fGasRatio = 0;
            else
                fGasRatio = fParentGas / wirqHRSPStepobj.chemContainer.all_qiti_mol;
        }
        else
        {
            fGasRatio = 0;
        }
        if (this.labObj.chemContainer.isInParentLiquid)
        {
            // In liquid the wire cannot burn. Its wendu moves a tenth of the way to the parent's
            // each frame, so 100 against 20 becomes 92.
            fGasRatio = 0;
            if (wirqHRSPStepobj == null)
            {
                this.labObj.chemContainer.wendu -= (this.labObj.chemContainer.wendu - 20) / 10;
            }
            else
            {
                this.labObj.chemContainer.wendu -= (this.labObj.chemContainer.wendu - wirqHRSPStepobj.chemContainer.wendu) / 10;
            }
        }
        // Ignition needs a gas share above 0.1, some "空气_mol" and wendu over 200. While burning,
        // wendu is pinned to 1000, so burning then lasts until the share drops or "空气_mol" runs
        // out.
        if (fGasRatio > 0.1)
        {
            if (this.labObj.chemContainer.yp_mol[this.labObj.chemContainer.GetYPIndex("空气_mol")] > 0 && this.labObj.chemContainer.wendu > 200)
            {
                this.labObj.chemContainer.iHeatingType = 3;
                // Play is called only on the change from idle, so the effects do not restart every
                // frame.
                if (this.iHeatingType_Cu == 0)
                {
                    this.psFlare.Play();
                    this.psSparks.Play();
                    this.psSmoke.Play();
                }
                this.iHeatingType_Cu = 3;
            }
        }
        else
        {
            this.iHeatingType_Cu = 0;
            this.psFlare.Stop();
            this.psSparks.Stop();
            this.psSmoke.Stop();
        }
        // Also clamps a negative "空气_mol" back to 0 and ends burning.
        if (!(this.labObj.chemContainer.yp_mol[this.labObj.chemContainer.GetYPIndex("空气_mol")] > 0))
        {
            this.labObj.chemContainer.yp_mol[this.labObj.chemContainer.GetYPIndex("空气_mol")] = 0;
            this.iHeatingType_Cu = 0;
            this.psFlare.Stop();
            this.psSparks.Stop();
            this.psSmoke.Stop();
        }
        if (this.iHeatingType_Cu == 3)
        {
            this.labObj.chemContainer.iHeatingType = 3;
        }
        else
        {
            this.labObj.chemContainer.iHeatingType = 0;
        }
        if (this.iHeatingType_Cu == 3)
        {
            this.labObj.chemContainer.wendu = 1000;
        }
        // Link data is refreshed both before and after positions are corrected, so links read the
        // fixed position in the same frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(this.labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(this.labObj);
        Lab3D.FixVelocity(this.labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    public void UpdateLinkByPropertys()
    {

    }
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            // Each outgoing link point follows the object's current world position.
            ltp.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // While the object is on the ET_Freeze layer and the mouse is held down, links do not move
        // it.
        if (this.gameObject.layer == LayerMask.NameToLayer("ET_Freeze") && Lab3D.mouseState == MouseState.DOWN)
            return;
        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            if (lt.linkType != "节点")
            {
                // Any link other than "节点" makes the rigidbody kinematic and places the object at
                // the link position plus its stored offset.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
                continue;
            }
            // A "节点" link is applied only when the object is frozen or has exactly one link. It
            // then copies just the linked object's z coordinate.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("ET_Freeze") && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            GameObject tmpGme = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, tmpGme.transform.position.z);
        }
    }

    private void OnDestroy()
    {
        // Undoes the registration made in Start and destroys the detached particle root, which is
        // no longer destroyed with this object.
        Lab3D.psWorlds.Remove(this.psSmoke);
        UnityEngine.Object.DestroyImmediate(this.gmePS);
    }
}
