/*
 * Simulates a piece of lab equipment that burns down. Awake registers a LabObjectChem for it in
 * Lab3D.labObjs, and Start seeds its container with 0.02 mol of one substance. Each Update ties
 * the flare position and the mesh length to the amount left, tints the material by temperature,
 * and finds which other container's mouth region holds the flare. It then reads the gas share
 * there and starts or stops burning. Update records that container in labObj.parentName, and
 * LateUpdate uses it to keep spark particles inside the container's wall profile.
 */
using UnityEngine;

public partial class _TieSiA_S : MonoBehaviour
{
    /// <summary>
    /// Update edits the cached vertices array in place and reassigns it, so vertices collapsed in
    /// one frame stay collapsed in every later frame.
    /// </summary>
    private Mesh mesh;
    private Vector3[] vertices;
    public GameObject gmeFlare;
    public GameObject gmeSparks;
    public GameObject gmeMuTiaoDuan;
    public GameObject gmeFe3O4;
    private _MuTiaoDuan_S scriptMuTiaoDuan;
    private ParticleSystem psFlare;
    private ParticleSystem psSparks;
    private LabObjectChem labObj;
    private bool _IsiTween;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Awake()
    {
        mesh = this.gameObject.GetComponent<MeshFilter>().mesh;
        vertices = mesh.vertices;
        this.gameObject.name = $"{vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(84014)}{Lab3D.ObjNameNO++}";
        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        labObj.showName = $"{vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(84014)}{Lab3D.ObjNameNO - 1}";
        // An empty parentName means the flare is in no container, and LateUpdate skips all
        // particle work in that case.
        labObj.parentName = string.Empty;
        labObj.isFreeObject = true;
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Position is held to the desktop box, with the minimum y raised 0.005 above the desktop;
        // the +0f and -0f leave x and z at the desktop bounds.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        // This starts as the spawn rotation, and RotateTo later overwrites it with (270, 0, 0).
        labObj.limitMinEulerAngles = this.transform.localEulerAngles;
        Lab3D.AddTCBoxA(labObj, vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(84014));
        // Update and LateUpdate find objects by searching this shared list by name.
        Lab3D.labObjs.Add(labObj);
    }
    // Start is called before the first frame update
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        // gmeFlare and gmeSparks are used without a null check, so both must be assigned.
        psFlare = gmeFlare.GetComponent<ParticleSystem>();
        psSparks = gmeSparks.GetComponent<ParticleSystem>();
        if (gmeMuTiaoDuan != null)
        {
            scriptMuTiaoDuan = gmeMuTiaoDuan.GetComponent<_MuTiaoDuan_S>();
        }
        labObj.chemContainer.isMiFeng = true;
        // The 0.02 mol seeded here is the full length that Update measures the flare position
        // against.
        labObj.chemContainer.AddYP(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(49876), 0.02f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(49876))] = 1;
        // Heating type 0 is the idle state; Update switches it between 0 and 3 only.
        labObj.chemContainer.iHeatingType = 0;
        psFlare.Stop();
        psSparks.Stop();
        if (gmeFe3O4 != null)
        {
            // gmeFe3O4 stays hidden until burning ends in Update.
            gmeFe3O4.SetActive(false);
        }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        if (!psSparks.isPlaying)
        {
            return;
        }
        if (labObj.parentName == string.Empty)
        {
            return;
        }
        ParticleSystem par = psSparks;
        LabObjectChem labObjectChem = null;
        // parentName is only ever set in Update from a LabObjectChem in this list, and the search
        // relies on finding it here.
        foreach (LabObject labObject in Lab3D.labObjs)
        {
            if (labObject.name == labObj.parentName)
            {
                labObjectChem = labObject as LabObjectChem;
                break;
            }
        }
        // Sparks are pushed outward about a vertical axis through the emitter, measured in the
        // container's local space.
        Vector3 emitterLocalPos = labObjectChem.gmeObj.transform.InverseTransformPoint(par.transform.position);
        ParticleSystem.Particle[] particleBuffer = new ParticleSystem.Particle[par.particleCount];
        int particleCount = par.GetParticles(particleBuffer);
        for (int i = 0; i < particleCount; i++)
        {
            Vector3 localPos = labObjectChem.gmeObj.transform.InverseTransformPoint(particleBuffer[i].position);
            float y = localPos.y;
            float x = localPos.x;
            float z = localPos.z;
            float margin = 0.001f;
            // The radius grows by 0.01 × deltaTime each frame at a fixed angle, and x and z are
            // rebuilt from it with cos and sin. At deltaTime 0.02, each spark moves 0.0002
            // outward.
            float dx = x - emitterLocalPos.x;
            float dz = z - emitterLocalPos.z;
            float radius = Mathf.Sqrt(dx * dx + dz * dz);
            float angle = Math3D.XYToRad(dx, dz);
            radius += 0.01f * Time.deltaTime;
            x = emitterLocalPos.x + radius * Mathf.Cos(angle);
            z = emitterLocalPos.z + radius * Mathf.Sin(angle);
            bool isOutside = false;
            // HRStep rows hold a height and a wall radius. A spark below the lowest height plus
            // the margin counts as outside.
            if (y < labObjectChem.labRongQi.HRStep[0, 0] + margin)
            {
                isOutside = true;
            }
            else
            {
                // The wall test measures from the container's local y axis, not from the emitter.
                float axisDistance = Mathf.Sqrt(x * x + z * z);
                for (int j = 0; j < labObjectChem.labRongQi.HRCount - 1; j++)
                {
                    // When y is at or above the last row's height, no segment matches and the
                    // spark stays inside.
                    if (y >= labObjectChem.labRongQi.HRStep[j, 0] && y < labObjectChem.labRongQi.HRStep[j + 1, 0])
                    {
                        // Linear interpolation of the wall radius between two rows, pulled in by
                        // margin. With heights 0 and 0.1, radii 0.03 and 0.05, and y = 0.05, the
                        // radius is 0.04 - 0.001 = 0.039.
                        float wallRadius = labObjectChem.labRongQi.HRStep[j, 1] + (1f - (labObjectChem.labRongQi.HRStep[j + 1, 0] - y) / (labObjectChem.labRongQi.HRStep[j + 1, 0] - labObjectChem.labRongQi.HRStep[j, 0])) * (labObjectChem.labRongQi.HRStep[j + 1, 1] - labObjectChem.labRongQi.HRStep[j, 1]) - margin;
                        isOutside = axisDistance > wallRadius;
                        break;
                    }
                }
            }
            if (isOutside)
            {
                // An outside spark gets zero remaining lifetime and is moved far off, so it
                // disappears.
                particleBuffer[i].position = new Vector3(0f, 1E+30f, 0f);
                particleBuffer[i].remainingLifetime = 0f;
            }
            else
            {
                // An inside spark is stored back in world space with its pushed x and z.
                particleBuffer[i].position = labObjectChem.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
            }
        }
        // Only the first particleCount particles are written back, matching the count GetParticles returned.
        par.SetParticles(particleBuffer, particleCount);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
    {
        RotateTo();
        // The flare's local z runs from 0 at a full 0.02 mol to 0.04 when empty: 0.01 mol gives
        // 0.02, and the 0.0002 floor gives 0.0396.
        float wireMol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(49876))];
        gmeFlare.transform.localPosition = new Vector3(0f, 0f, 0.04f - 0.04f * (wireMol / 0.02f));
        // Vertices behind the flare collapse onto a point on the axis at the flare's z, which
        // shortens the visible mesh.
        for (int m = 0; m < mesh.vertexCount; m++)
        {
            if (vertices[m].z < gmeFlare.transform.localPosition.z)
            {
                vertices[m].x = 0f;
                vertices[m].y = 0f;
                vertices[m].z = gmeFlare.transform.localPosition.z;
            }
        }
        mesh.vertices = vertices;
        // Above 300 degrees the red channel rises from 0.5 to at most 1. At 427.5, red = 127.5 /
        // 255 = 0.5, halved to 0.25, which gives 0.75; at 555 and above, red reaches 1.
        if (labObj.chemContainer.wendu > 300f)
        {
            float red = (labObj.chemContainer.wendu - 300f) / 255f;
            if (red > 1f)
            {
                red = 1f;
            }
            red /= 2f;
            base.gameObject.GetComponent<MeshRenderer>().material.color = new Color(red + 0.5f, 0.5f, 0.5f);
        }
        else
        {
            base.gameObject.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f);
        }
        Vector3 position = gmeFlare.transform.position;
        if (gmeMuTiaoDuan == null)
        {
            return;
        }
        LabObjectChem labObjectChem = null;
        // The loop skips this object and any non-LabObjectChem and stops at the first container
        // whose region holds the flare. That region is between daoGuanAxisMin.y and
        // daoGuanAxisMax.y - 0.02 and within daoGuanAxisR of the local y axis.
        foreach (LabObject labObject in Lab3D.labObjs)
        {
            if (labObject.name == labObj.name)
            {
                continue;
            }
            labObjectChem = labObject as LabObjectChem;
            if (labObjectChem == null)
            {
                continue;
            }
            Vector3 flareLocalPos = labObjectChem.gmeObj.transform.InverseTransformPoint(position);
            bool isInJarMouth = flareLocalPos.y >= labObjectChem.labRongQi.daoGuanAxisMin.y && flareLocalPos.y <= labObjectChem.labRongQi.daoGuanAxisMax.y - 0.02f && flareLocalPos.x * flareLocalPos.x + flareLocalPos.z * flareLocalPos.z <= labObjectChem.labRongQi.daoGuanAxisR * labObjectChem.labRongQi.daoGuanAxisR;
            if (isInJarMouth)
            {
                labObj.parentName = labObjectChem.name;
                break;
            }
            // If the last object checked does not contain the flare, parentName ends empty and
            // labObjectChem ends null.
            labObj.parentName = string.Empty;
            labObjectChem = null;
        }
        // With no container the share is 0.21, which never passes the 0.3 threshold. Otherwise it
        // is the looked-up substance's mol over all gas mol, and it is 0 when the total gas is
        // below 1e-10.
        float o2Fraction = 0f;
        if (labObjectChem == null)
        {
            o2Fraction = 0.21f;
        }
        else
        {
            float o2Mol = 0f;
            int o2Index = labObjectChem.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39506));
            if (o2Index != -1)
            {
                o2Mol = labObjectChem.chemContainer.yp_mol[o2Index];
            }
            if (labObjectChem.chemContainer.all_qiti_mol < 1E-10)
            {
                o2Fraction = 0f;
            }
            else
            {
                o2Fraction = o2Mol / labObjectChem.chemContainer.all_qiti_mol;
            }
        }
        if (o2Fraction > 0.3)
        {
            if (scriptMuTiaoDuan.labObj.chemContainer.iHeatingType == 3)
            {
                // Particles play only on the change from heating type 0 to 3, so they are not
                // restarted every frame.
                if (labObj.chemContainer.iHeatingType == 0)
                {
                    psFlare.Play();
                    psSparks.Play();
                }
                labObj.chemContainer.iHeatingType = 3;
            }
        }
        else
        {
            // gmeFe3O4 is shown only when burning actually ends, that is, when the heating type
            // drops from 3.
            if (labObj.chemContainer.iHeatingType == 3 && gmeFe3O4 != null)
            {
                gmeFe3O4.SetActive(true);
            }
            labObj.chemContainer.iHeatingType = 0;
            psFlare.Stop();
            psSparks.Stop();
        }
        // The amount is clamped at 0.0002 mol. Reaching that floor ends burning the same way a low
        // gas share does.
        if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(49876))] <= 0.0002f)
        {
            labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(49876))] = 0.0002f;
            if (labObj.chemContainer.iHeatingType == 3 && gmeFe3O4 != null)
            {
                gmeFe3O4.SetActive(true);
            }
            labObj.chemContainer.iHeatingType = 0;
            psFlare.Stop();
            psSparks.Stop();
        }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // While this object is on the named layer and the mouse is held down, links do not move
        // it.
        if (this.gameObject.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) && Lab3D.mouseState == MouseState.DOWN)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Links of any other type switch the Rigidbody to kinematic and place the object at
            // the linked position plus the stored offset, so a Rigidbody component must be
            // present.
            if (linkedTo.linkType != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(716))
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588)) || labObj.linkedTos.Count == 1)
            {
                GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                // Only z is copied from the linked object, and only when this object is on the
                // named layer or has a single link.
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
            }
        }
    }
    // 该方法使用iTween库将物体旋转到指定角度，旋转过程持续一定时间
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void RotateTo()
    {
        // Below this height nothing happens. Above it, an off-target rotation starts a 0.3 s tween
        // and clears _IsiTween so the tween is not restarted each frame. Once the rotation
        // matches, or the flag is false, only the stored minimum angles are updated.
        bool isBelowMinHeight = base.transform.position.y < 0.08620571f;
        if (!isBelowMinHeight)
        {
            if (base.transform.localEulerAngles != new Vector3(270f, 0f, 0f) && _IsiTween)
            {
                _IsiTween = false;
                iTween.RotateTo(base.gameObject, new Vector3(270f, 0f, 0f), 0.3f);
            }
            else
            {
                labObj.limitMinEulerAngles = new Vector3(270f, 0f, 0f);
            }
        }
    }
}
