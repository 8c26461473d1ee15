/*
 * Drives a stick-shaped lab object that is registered with Lab3D, lit by an animated match object,
 * and then burns down by using up the "O2($l)" amount stored in its own chemContainer. Awake
 * builds and registers the LabObjectChem, and Start fills its container, so Start depends on Awake
 * having run first. Update runs the ignition state machine held in iDianRanState. While the stick
 * burns, each frame shrinks the body, looks through Lab3D.labObjs for a container around the
 * flame, and sizes or puts out the flame from that container's gas fraction.
 * UpdateTransFormForLink repositions the stick from its linkedTos entries.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class garvetec_chu_039_MuTiao : MonoBehaviour
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        // The counter is post-incremented, so showName below reuses the number just taken. For
        // example, with ObjNameNO at 5 the name becomes "木条5", the counter becomes 6, and showName
        // is also "木条5".
        base.gameObject.name = "木条" + Lab3D.ObjNameNO++;
        this.gmeHuoChai.SetActive(false);
        this.labObj = new LabObjectChem();
        this.labObj.gmeObj = base.gameObject;
        this.labObj.name = base.gameObject.name;
        this.labObj.showName = "木条" + (Lab3D.ObjNameNO - 1);
        this.labObj.parentName = "";
        this.labObj.isFreeObject = true;
        this.labObj.position0 = base.transform.position;
        this.labObj.eulerAngles0 = base.transform.eulerAngles;
        this.labObj.scale0 = base.transform.localScale;
        this.labObj.isCastShadows = true;
        this.labObj.isRigidbody = false;
        this.labObj.isUseGravity = false;
        this.labObj.isKinematic = false;
        this.labObj.limitPXType = 2;
        this.labObj.limitPYType = 2;
        this.labObj.limitPZType = 2;
        // The lower y bound sits 0.005 above the desktop minimum, which keeps the stick just above
        // the desk surface.
        this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0f);
        this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
        this.labObj.limitEXType = 1;
        this.labObj.limitEYType = 1;
        this.labObj.limitEZType = 1;
        this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        Lab3D.AddTCBoxA(this.labObj, "木条");
        this.labObj.isMenuEnable = true;
        this.labObj.labMenu = new LabMenu();
        this.labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
        this.labObj.labMenu.iCount = 2;
        this.labObj.labMenu.strMenu = new string[2];
        this.labObj.labMenu.strMenu[0] = "移动";
        this.labObj.labMenu.iMenuState = new int[2];
        this.labObj.labMenu.iMenuState[0] = 1;
        // Registering here puts this object in the list that every burning stick's Update scans
        // for surrounding containers.
        Lab3D.labObjs.Add(this.labObj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        this.labObj.chemContainer.isMiFeng = true;
        // The stored 0.1 is the full-length reference: Update divides the remaining amount by 0.1
        // to scale the body.
        this.labObj.chemContainer.AddYP("O2($l)", 0.1f);
        this.labObj.chemContainer.fMaxV = 1f;
        this.labObj.chemContainer.iType[this.labObj.chemContainer.GetYPIndex("O2($l)")] = 1;
        this.labObj.chemContainer.iHeatingType = 0;
        this.gmeSmoke = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "huojianSoot");
        this.gmeSmoke.GetComponent<ParticleSystem>().Stop();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        // While the object is in the TCShuiJi layer and the mouse is down, a tilted stick is
        // snapped upright and moved to a fixed height.
        if (base.gameObject.layer == LayerMask.NameToLayer("TCShuiJi") && Lab3D.mouseState == MouseState.DOWN && base.gameObject.transform.localEulerAngles.x != 0f)
        {
            base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            base.transform.position = new Vector3(base.transform.position.x + 0.02f, 0.218878f, 0f);
        }
        if (this.labObj.isDianRaning)
        {
            // With exactly one entry in linkedBys, the pending ignition is cancelled and the state
            // is reset to idle.
            if (this.labObj.linkedBys.Count == 1)
            {
                this.labObj.isDianRaning = false;
                this.iDianRanState = 0;
            }
            else
            {
                if (this.iDianRanState == 0)
                {
                    this.gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0f);
                    this.gmeHuoChai.SetActive(true);
                    // The match moves to its target over one second. The next block detects
                    // arrival by distance, not by a callback.
                    iTween.MoveTo(this.gmeHuoChai, base.gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0f), 1f);
                    this.iDianRanState = 1;
                }
                // The target is recomputed from the stick's current position on every frame, so
                // arrival is judged against where the stick is now.
                if (this.iDianRanState == 1 && Vector3.Distance(this.gmeHuoChai.transform.position, base.gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0f)) < 0.001f)
                {
                    this.labObj.isDianRaning = false;
                    this.gmeHuoChai.SetActive(false);
                    this.gmeFire.SetActive(true);
                    this.gmeHuoXin.GetComponent<MeshRenderer>().material = this.Huox;
                    this.gmeFire.GetComponent<ParticleSystem>().startSize = 0.1f;
                    this.iDianRanState = 2;
                    iTween.Stop(this.gmeHuoChai);
                }
            }
        }
        // Everything below runs only while the stick is burning (state 2). States 0, 1 and 3 stop
        // here.
        if (this.iDianRanState != 2)
        {
            return;
        }
        float remain = this.labObj.chemContainer.yp_mol[this.labObj.chemContainer.GetYPIndex("O2($l)")];
        // The body scales linearly with the remaining amount. For example, at 0.05 the y scale is
        // 0.5, and the flame core moves to y = -0.2 × 0.5 + 0.0025 = -0.0975.
        this.gmeBodyCube.transform.localScale = new Vector3(1f, remain / 0.1f, 1f);
        this.gmeHuoXin.transform.localPosition = new Vector3(0f, -0.2f * (remain / 0.1f) + 0.0025f, 0f);
        this.gmeFire.transform.position = this.gmeHuoXin.transform.position;
        Vector3 firePos = this.gmeFire.transform.position;
        LabObjectChem container = null;
        // The first container in list order that claims the flame wins. A flame that no container
        // claims ends with container set to null.
        foreach (LabObject labObject in Lab3D.labObjs)
        {
            if (labObject.name == this.labObj.name)
            {
                continue;
            }
            container = labObject as LabObjectChem;
            if (container == null)
            {
                continue;
            }
            Vector3 localPos = container.gmeObj.transform.InverseTransformPoint(firePos);
            // The flame must lie in the container's axis span, trimmed by 0.02 at the top. Which
            // side of cutPlanePosition counts as inside depends on isDaoZhi.
            if (localPos.y >= container.labRongQi.daoGuanAxisMin.y && localPos.y <= container.labRongQi.daoGuanAxisMax.y - 0.02f)
            {
                bool inRadius = localPos.x * localPos.x + localPos.z * localPos.z <= container.labRongQi.daoGuanAxisR * container.labRongQi.daoGuanAxisR;
                if (container.labRongQi.isDaoZhi ? (localPos.y < container.labRongQi.cutPlanePosition.y) : (localPos.y > container.labRongQi.cutPlanePosition.y))
                {
                    if (inRadius)
                    {
                        this.labObj.parentName = container.name;
                        break;
                    }
                }
                else if (inRadius)
                {
                    this.labObj.chemContainer.iHeatingType = 0;
                    this.gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
                    this.gmeFire.GetComponent<ParticleSystem>().Stop();
                    this.labObj.parentName = "";
                    container = null;
                    this.iDianRanState = 3;
                    break;
                }
            }
            else if (container.gmeObj == this.gmeJiQiPing)
            {
                // This test uses world coordinates: within 0.026 horizontally of the linked bottle
                // and at or below 0.127 in height.
                if (Mathf.Abs(this.gmeFire.transform.position.x - this.gmeJiQiPing.transform.position.x) <= 0.026f && this.gmeFire.transform.position.y <= 0.127f)
                {
                    this.labObj.parentName = container.name;
                    break;
                }
            }
            // A container that does not claim the flame clears the parent, and the search goes on
            // to the next object.
            this.labObj.parentName = "";
            container = null;
        }
        float o2Ratio = 0f;
        if (container == null)
        {
            o2Ratio = 0.21f;
        }
        else
        {
            float gasMol = 0f;
            int gasIndex = container.chemContainer.GetYPIndex("O2($l)");
            if (gasIndex != -1)
            {
                gasMol = container.chemContainer.yp_mol[gasIndex];
            }
            // This threshold avoids dividing by a near-zero total gas amount, and a container with
            // no gas counts as having no oxygen.
            if (container.chemContainer.all_qiti_mol < 1E-10)
            {
                o2Ratio = 0f;
            }
            else
            {
                o2Ratio = gasMol / container.chemContainer.all_qiti_mol;
            }
        }
        if (o2Ratio > 0.22)
        {
            // The flame size grows with the surplus over 0.21. For example, a ratio of 1.0 gives
            // 0.05 × 0.79 + 0.02 = 0.0595.
            this.gmeFire.GetComponent<ParticleSystem>().startSize = 0.05f * (o2Ratio - 0.21f) + 0.02f;
            this.labObj.chemContainer.fanYingSpeed = 1f;
            return;
        }
        // Fractions above 0.125 and up to 0.22 keep a small, slower flame. Lower fractions fall
        // through and put the stick out.
        if (o2Ratio > 0.125f)
        {
            this.gmeFire.GetComponent<ParticleSystem>().startSize = 0.02f;
            this.labObj.chemContainer.fanYingSpeed = 0.3f;
            return;
        }
        // Smoke plays only if the container's heating type is 3 at the moment the flame goes out.
        if (this.labObj.chemContainer.iHeatingType == 3)
        {
            this.gmeSmoke.GetComponent<ParticleSystem>().Play();
        }
        this.labObj.chemContainer.iHeatingType = 0;
        this.gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
        this.gmeFire.GetComponent<ParticleSystem>().Stop();
        this.iDianRanState = 3;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Link positioning is skipped while the stick is in the TCShuiJi layer and the mouse is
        // down.
        if (base.gameObject.layer == LayerMask.NameToLayer("TCShuiJi") && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
        {
            // Links of any type other than "RQ" pin the stick kinematically at an offset from the
            // linked property.
            if (linkedTo.linkType != "RQ")
            {
                this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer("TCShuiJi") || this.labObj.linkedTos.Count == 1)
            {
                GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
            }
        }
    }

    public Material Huox;

    public GameObject gmeHuoXin;

    public GameObject gmeBodyCube;

    public GameObject gmeFire;

    private GameObject gmeSmoke;

    public GameObject gmeHuoChai;

    /// <summary>
    /// Ignition state: 0 idle, 1 match moving, 2 burning, 3 out. Only Update's cancel path returns
    /// it to 0.
    /// </summary>
    public int iDianRanState;

    private LabObjectChem labObj;

    /// <summary>
    /// The bottle that gets the extra position check when the flame lies outside its axis span.
    /// </summary>
    public GameObject gmeJiQiPing;
}
