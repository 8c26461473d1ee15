/*
 * Simulates a lump of charcoal on the lab bench that burns when hot and starves when oxygen runs
 * out. Awake registers a LabObjectChem with bench position limits, and Start loads 0.2 mol of
 * carbon and stops both particle effects. Each Update scales and colours the charcoal cubes from
 * the remaining carbon and temperature, finds which container's tube axis holds the flare, and
 * reads that container's oxygen fraction to start or stop the flame and sparks. LateUpdate, while
 * sparks play inside a container, pushes each spark outward and kills any that cross the container
 * wall. UpdateTransFormForLink moves the object to follow its links.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _MuTan_S : MonoBehaviour
{
    //------------------------------------------------------------------------------
    public GameObject gmeFlare;
    public GameObject gmeSparks;

    /// <summary>
    /// Both cubes take the glow colour; only the first is also shrunk as carbon is consumed.
    /// </summary>
    public GameObject gmeCubeMuTan1;
    public GameObject gmeCubeMuTan2;

    private _MuTiaoDuan_S scriptMuTiaoDuan;

    private ParticleSystem psFlare;
    private ParticleSystem psSparks;

    /// <summary>
    /// Shared chemistry record: Update and LateUpdate both read its parentName, and its
    /// chemContainer holds carbon amount, temperature and heating state.
    /// </summary>
    private LabObjectChem labObj;
    //------------------------------------------------------------------------------
    void Awake()
    {
        //-----------
        gameObject.name = "木炭" + (Lab3D.ObjNameNO++);
        // The name takes the counter before the increment and showName subtracts one, so both get
        // the same number: with ObjNameNO at 5 both become 木炭5 and the counter moves to 6.
        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        //-------------------
        labObj.name = gameObject.name;//初始的名字
        labObj.showName = "木炭" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        //----------
        labObj.isFreeObject = true;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        //---------
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        //---------
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Keeps the object 0.005 above the desktop's minimum height so it does not sink into the
        // bench.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0f,
            Lab3D.labScene.desktopMin.y + 0.005f,
            Lab3D.labScene.desktopMin.z + 0f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0f,
            Lab3D.labScene.desktopMax.y,
            Lab3D.labScene.desktopMax.z - 0f);
        //------
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        //----
        Lab3D.AddTCBoxA(labObj, "木炭");
        Lab3D.labObjs.Add(labObj);
    }
    //------------------------------------------------------------------------------
    void Start()
    {
        psFlare = gmeFlare.GetComponent<ParticleSystem>();
        psSparks = gmeSparks.GetComponent<ParticleSystem>();
        //---
        labObj.chemContainer.isMiFeng = true;
        //--
        labObj.chemContainer.AddYP("C", 0.2f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("C")] = 1;
        labObj.chemContainer.fanYingSpeed = 3f;
        labObj.chemContainer.iHeatingType = 0;
        //-----
        psFlare.Stop();
        psSparks.Stop();

        //-------
    }
    //------------------------------------------------------------------------------
    void LateUpdate()
    {
        List<LabObject>.Enumerator eLabObj;
        LabObjectChem labObjTemp;
        int i;
        float x, y, z, axisDistance, gamma, l, wallRadius, dx, dz;
        ParticleSystem psSth; Vector3 emitterLocalPos, localPos;
        ParticleSystem.Particle[] ps; int numPs, iParticle;
        bool isCulled;
        //-----
        if (!psSparks.isPlaying) return;
        if (labObj.parentName == "") return;
        psSth = psSparks;
        labObjTemp = null;
        eLabObj = Lab3D.labObjs.GetEnumerator();
        while (eLabObj.MoveNext())
        {
            if (eLabObj.Current.name == labObj.parentName)
            {
                labObjTemp = eLabObj.Current as LabObjectChem;
                break;
            }
        }
        // Positions are compared in the container's local space, where its wall profile HRStep is
        // defined.
        emitterLocalPos = labObjTemp.gmeObj.transform.InverseTransformPoint(psSth.transform.position);
        // The array is sized from particleCount and GetParticles reports how many were actually
        // filled, so only numPs entries are processed.
        ps = new ParticleSystem.Particle[psSth.particleCount];
        numPs = psSth.GetParticles(ps);
        //--------
        for (iParticle = 0; iParticle < numPs; iParticle++)
        {
            localPos = labObjTemp.gmeObj.transform.InverseTransformPoint(ps[iParticle].position);
            y = localPos.y; x = localPos.x; z = localPos.z;
            dx = x - emitterLocalPos.x;
            dz = z - emitterLocalPos.z;
            // l and gamma are the spark's horizontal polar coordinates around the emitter.
            l = Mathf.Sqrt(dx * dx + dz * dz);
            gamma = Math3D.XYToRad(dx, dz);
            // Grows the radius by 0.01 per second, drifting sparks outward without changing
            // height.
            l += 0.01f * Time.deltaTime;
            x = emitterLocalPos.x + l * Mathf.Cos(gamma);
            z = emitterLocalPos.z + l * Mathf.Sin(gamma);
            isCulled = false;
            // Sparks below the lowest profile step plus 0.001 are inside the floor and are
            // removed.
            if (y < labObjTemp.labRongQi.HRStep[0, 0] + 0.001f)
            {
                isCulled = true;
            }
            else
            {
                // Wall radius is measured from the container's own vertical axis, not from the
                // emitter.
                axisDistance = Mathf.Sqrt(x * x + z * z);
                //--------
                for (i = 0; i < labObjTemp.labRongQi.HRCount - 1; i++)
                {
                    if (y >= labObjTemp.labRongQi.HRStep[i, 0] && y < labObjTemp.labRongQi.HRStep[i + 1, 0])
                    {
                        // Linear interpolation of the wall radius between two profile steps, less
                        // a 0.001 margin: with steps (0, 0.02) and (0.1, 0.03) and y 0.05, the
                        // fraction is 0.5, giving 0.025 − 0.001 = 0.024. Above the last step no
                        // segment matches and the spark is kept.
                        wallRadius = labObjTemp.labRongQi.HRStep[i, 1] +
                            (1f - (labObjTemp.labRongQi.HRStep[i + 1, 0] - y) / (labObjTemp.labRongQi.HRStep[i + 1, 0] - labObjTemp.labRongQi.HRStep[i, 0])) *
                            (labObjTemp.labRongQi.HRStep[i + 1, 1] - labObjTemp.labRongQi.HRStep[i, 1]) - 0.001f;
                        if (axisDistance > wallRadius)
                        {
                            isCulled = true;
                        }
                        break;
                    }
                }
            }
            if (isCulled)
            {
                // Culled sparks are thrown far off and given zero lifetime so the system discards
                // them instead of drawing them for a frame at the wall.
                ps[iParticle].position = new Vector3(0f, 1e+30f, 0f);
                ps[iParticle].remainingLifetime = 0f;
            }
            else
            {
                ps[iParticle].position = labObjTemp.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
            }
        }
        //-----
        psSth.SetParticles(ps, numPs);
    }
    //------------------------------------------------------------------------------
    void Update()//reaction control
    {
        float zenvanoDu;
        Vector3 position;
        LabObjectChem labObjTemp;
        Vector3 pos;
        float gamma, l, ll, yangMol, yangRate;
        MeshRenderer mr;List<LabObject>.Enumerator eLabObj;int index;float relative;
        //---------------

        mr = gmeCubeMuTan1.GetComponent<MeshRenderer>();
        zenvanoDu = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("C")];

        // Scales the cube by remaining carbon: at 0.1 mol relative is 0.5, giving 0.006 × 0.009 ×
        // 0.004.
        relative = zenvanoDu / 0.2f; gmeCubeMuTan1.transform.localScale = new Vector3(0.012f * relative, 0.018f * relative , 0.008f * relative);
        //颜色
        if (labObj.chemContainer.wendu > 300f)
        {
            // Above 400 with carbon left the charcoal enters heating type 3, which the rest of
            // Update treats as burning.
            if (zenvanoDu > 0.001f && labObj.chemContainer.wendu > 400f)
            {
                labObj.chemContainer.iHeatingType = 3;
            }
            // While burning, temperature is held at 400 or more, so cooling alone does not put it
            // out; only lack of oxygen or carbon does.
            if (labObj.chemContainer.iHeatingType == 3 && labObj.chemContainer.wendu < 400f)
            {
                labObj.chemContainer.wendu = 400f;
            }
            // Glow ramps from 300 to 500 degrees: at 400, l is 0.5, giving red (58.5 + 18) / 255 ≈
            // 0.30 and green (14.5 + 18) / 255 ≈ 0.13; at 500 and above l stays 1.
            l = (labObj.chemContainer.wendu - 300f) / 200f;
            if (l > 1f) l = 1f;
            gamma = (117f * l + 18f) / 255f;
            ll = (29f * l + 18f) / 255f;
            mr.material.color = new Color(gamma, ll, 0f);
            gmeCubeMuTan2.GetComponent<MeshRenderer>().material.color = new Color(gamma, ll, 0f);
        }
        else if (labObj.chemContainer.iHeatingType != 3)
        {
            // Cold, unlit charcoal returns to dark grey; a burning piece at 300 or below keeps its
            // last colour.
            mr.material.color = new Color(0.0706f, 0.0706f, 0.0706f);
            gmeCubeMuTan2.GetComponent<MeshRenderer>().material.color = new Color(0.0706f, 0.0706f, 0.0706f);
        }
        position = gmeFlare.transform.position;
        labObjTemp = null;
        eLabObj = Lab3D.labObjs.GetEnumerator();
        while (eLabObj.MoveNext())
        {
            // Skips itself and any object without chemistry data when looking for an enclosing
            // container.
            if (eLabObj.Current.name == this.labObj.name) continue;
            labObjTemp = eLabObj.Current as LabObjectChem;
            if (labObjTemp == null) continue;
            pos = labObjTemp.gmeObj.transform.InverseTransformPoint(position);//比较之前先统一坐标系
            // The flare must lie between the tube axis bottom and 0.02 below its top, and within
            // daoGuanAxisR of the axis, to count as inside.
            if (pos.y < labObjTemp.labRongQi.daoGuanAxisMin.y || pos.y > labObjTemp.labRongQi.daoGuanAxisMax.y - 0.02f)
            {
                labObj.parentName = "";
            }
            else if (pos.x * pos.x + pos.z * pos.z <= labObjTemp.labRongQi.daoGuanAxisR * labObjTemp.labRongQi.daoGuanAxisR)
            {
                labObj.parentName = labObjTemp.name;
                break;
            }
            else
            {
                labObj.parentName = "";
            }
            // Clearing after each non-match means labObjTemp ends as the matching container or
            // null.
            labObjTemp = null;
        }
        labObj.chemContainer.parentLabObj = labObjTemp;
        //氧气比例
        yangRate = 0.21f;
        if (labObjTemp != null)
        {
            yangMol = 0f;
            index = labObjTemp.chemContainer.GetYPIndex("O2");
            if (index != -1)
            {
                yangMol = labObjTemp.chemContainer.yp_mol[index];
            }
            // A container with essentially no gas gives zero oxygen instead of dividing by zero.
            if (labObjTemp.chemContainer.all_qiti_mol < 1e-10)
            {
                yangRate = 0f;
            }
            else
            {
                yangRate = yangMol / labObjTemp.chemContainer.all_qiti_mol;
            }
        }
        // Above 30% oxygen a burning piece shows flame and sparks; from 10% to 30% they stop but
        // the burning state stays; at 10% or less burning ends entirely.
        if (yangRate > 0.3f)
        {
            if (labObj.chemContainer.iHeatingType == 3 && !psFlare.isPlaying)
            {
                psFlare.Play();
                psSparks.Play();
            }
        }
        else if (yangRate > 0.1f)
        {
            if (labObj.chemContainer.iHeatingType == 3)
            {
                psFlare.Stop();
                psSparks.Stop();
            }
        }
        else
        {
            if (labObj.chemContainer.iHeatingType == 3)
            {
                psFlare.Stop();
                psSparks.Stop();
            }
            labObj.chemContainer.iHeatingType = 0;
        }
        // Carbon is floored at 0.0002 instead of zero, and reaching it ends burning and its
        // effects.
        if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("C")] <= 0.0002f)
        {
            labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("C")] = 0.0002f;
            labObj.chemContainer.iHeatingType = 0;
            psFlare.Stop();
            psSparks.Stop();
        }
    }
    //------------------------------------------------------------------------------
    public void UpdateTransFormForLink()
    {
        List<Lab3D.LinkedTo>.Enumerator eLinkedto;
        Lab3D.LinkedTo linkedTo;
        Vector3 newPosition;
        GameObject gmeObjTemp;

        // While the mouse is held and the object is on PhysicsLayer it is being dragged, so links
        // do not move it.
        if (Lab3D.mouseState == MouseState.DOWN &&
            this.gameObject.layer == LayerMask.NameToLayer("PhysicsLayer"))
        {
            return;
        }
        eLinkedto = labObj.linkedTos.GetEnumerator();
        while (eLinkedto.MoveNext())
        {
            linkedTo = eLinkedto.Current;
            // Links other than NEAR_TO_LINK pin the object kinematically at the linked property's
            // position plus the stored offset.
            if (linkedTo.linkType != Lab3D.NEAR_TO_LINK)
            {
                this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = newPosition = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("PhysicsLayer") || labObj.linkedTos.Count == 1)
            {
                gmeObjTemp = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                  labObj.gmeObj.transform.position.y, gmeObjTemp.transform.position.z);
            }
        }
    }
    //------------------------------------------------------------------------------	
}
