/*
 * Two per-frame helpers for containers on the bench. QiPaoXiuZhengFreeObject keeps a particle
 * system's particles inside another object's container profile. It drifts them outward from the
 * emitter, removes any that cross the tilted cut plane, and clamps the rest to the floor and to
 * the wall radius interpolated from HRStep. DealLouDouShuChu casts a ray down from a point above
 * labObj to find a container below. It compares a hydrostatic pressure estimate with that
 * container's fPa, then moves contents down with SendYaoPin and sizes the gmeLiuShui stream, moves
 * contents back up, or hides the stream. Both read the other container's labRongQi profile
 * (HRStep, HRCount, cutPlanePosition) in its gmeObj's local space.
 */
using UnityEngine;
using vJiGl01UUJfXfNWas3;

public partial class LabRongQi : MonoBehaviour
{
    /// <summary>
    /// Works in otherLabobj's local space so HRStep heights and radii compare directly; every live
    /// particle is read, adjusted and written back in one pass.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void QiPaoXiuZhengFreeObject(ParticleSystem ps, LabObjectChem otherLabobj)
    {
        // Keeps particles 0.0025 inside the walls, floor and surface rather than exactly on them.
        float margin = 0.0025f;
        Vector3 psLocalPos = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        // Buffer sized to the live count; only the first `particleCount` entries are read back and
        // written.
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
        int particleCount = ps.GetParticles(particles);
        float qingDaoRad = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
        for (int i = 0; i < particleCount; i++)
        {
            Vector3 localPos = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[i].position);
            float y = localPos.y;
            float dx = localPos.x - psLocalPos.x;
            float dz = localPos.z - psLocalPos.z;
            float emitterDist = Mathf.Sqrt(dx * dx + dz * dz);
            float emitterRad = Math3D.XYToRad(dx, dz);
            // Drift outward from the emitter in the XZ plane at 0.01 units per second, so a 0.02 s
            // frame adds 0.0002; height y is not changed by the drift.
            emitterDist += 0.01f * Time.deltaTime;
            float x = psLocalPos.x + emitterDist * Mathf.Cos(emitterRad);
            float z = psLocalPos.z + emitterDist * Mathf.Sin(emitterRad);
            bool isClamped = false;
            // Tests the point against the cut plane tilted by oldQingDaoDeg; with zero tilt this
            // reduces to y > cutPlanePosition.y - margin, so particles reaching the surface are
            // removed.
            if (x * Mathf.Sin(qingDaoRad) + y * Mathf.Cos(qingDaoRad) > -margin + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(qingDaoRad) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(qingDaoRad))
            {
                // Moving the particle far away and zeroing its lifetime removes it this frame.
                particles[i].position = new Vector3(0f, 1E+30f, 0f);
                particles[i].remainingLifetime = 0f;
                isClamped = true;
            }
            else if (y < otherLabobj.labRongQi.HRStep[0, 0] + margin)
            {
                // Below the lowest step the particle is pinned to the floor height plus margin,
                // its radius is capped at the bottom radius, and its vertical velocity is dropped
                // so it does not sink again.
                float dist = Mathf.Sqrt(x * x + z * z);
                float rad = Math3D.XYToRad(x, z);
                float maxR = otherLabobj.labRongQi.HRStep[0, 1] - margin;
                Vector3 clampedPos;
                if (dist > maxR)
                {
                    clampedPos = new Vector3(maxR * Mathf.Cos(rad), otherLabobj.labRongQi.HRStep[0, 0] + margin, maxR * Mathf.Sin(rad));
                }
                else
                {
                    clampedPos = new Vector3(x, otherLabobj.labRongQi.HRStep[0, 0] + margin, z);
                }
                particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(clampedPos);
                particles[i].velocity = new Vector3(particles[i].velocity.x, 0f, particles[i].velocity.z);
                isClamped = true;
            }
            else
            {
                float dist = Mathf.Sqrt(x * x + z * z);
                float rad = Math3D.XYToRad(x, z);
                // Finds the HRStep segment containing y; a y at or above the last step height
                // matches none and stays unclamped.
                for (int j = 0; j < otherLabobj.labRongQi.HRCount - 1; j++)
                {
                    if (y >= otherLabobj.labRongQi.HRStep[j, 0] && y < otherLabobj.labRongQi.HRStep[j + 1, 0])
                    {
                        // Linear interpolation of the wall radius between two steps: heights 0.02
                        // and 0.06 with radii 0.03 and 0.05 give, at y = 0.05, 0.03 + 0.75 × 0.02
                        // = 0.045, then minus margin 0.0425.
                        float maxR = otherLabobj.labRongQi.HRStep[j, 1] + (1f - (otherLabobj.labRongQi.HRStep[j + 1, 0] - y) / (otherLabobj.labRongQi.HRStep[j + 1, 0] - otherLabobj.labRongQi.HRStep[j, 0])) * (otherLabobj.labRongQi.HRStep[j + 1, 1] - otherLabobj.labRongQi.HRStep[j, 1]) - margin;
                        if (dist > maxR)
                        {
                            Vector3 clampedPos = new Vector3(maxR * Mathf.Cos(rad), y, maxR * Mathf.Sin(rad));
                            particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(clampedPos);
                            isClamped = true;
                        }
                        break;
                    }
                }
            }
            // Unclamped particles still get the drifted x and z written back.
            if (!isClamped)
            {
                particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
            }
        }
        ps.SetParticles(particles, particleCount);
    }

    /// <summary>
    /// Returns 1 when labObj's contents flow down into the container found below, -1 when the
    /// pressure test points the other way, and 0 when there is no target or transfer is blocked.
    /// With iType 0 it only reports the direction and moves nothing.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int DealLouDouShuChu(LabObjectChem labObj, float fixedHeight, int iType = 1)
    {
        if (labObj.gmeLiuShui == null)
        {
            // The stream object is created once per labObj and stays inactive until a downward
            // flow is drawn.
            labObj.gmeLiuShui = Instantiate(Resources.Load(DyyVDbaRvM1YfIq9il.KX0HrYNeb(73644)), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            labObj.gmeLiuShui.SetActive(false);
        }
        // Runs only when Lab3D.iPlayStation is 1 and labObj is not isQingDao.
        if (Lab3D.iPlayStation != 1 || labObj.labRongQi.isQingDao)
        {
            labObj.gmeLiuShui.SetActive(false);
            return 0;
        }
        Vector3 startPos = labObj.gmeObj.transform.position + new Vector3(0f, fixedHeight, 0f);
        RaycastHit hit;
        // Looks down at most 0.5 from fixedHeight above labObj's origin on one named layer; no hit
        // leads to the final return 0.
        if (Physics.Raycast(new Ray(startPos, Vector3.down), out hit, 0.5f, 1 << LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(2284))))
        {
            GameObject gmeRayObj = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
            // Hitting its own root counts as no target.
            if (gmeRayObj.name == labObj.name)
            {
                labObj.gmeLiuShui.SetActive(false);
                return 0;
            }
            LabObjectChem labOther = Lab3D.FindLabObjectByGameObject(gmeRayObj) as LabObjectChem;
            // A non-chemistry target returns without changing the stream's active state.
            if (labOther == null)
            {
                return 0;
            }
            // The target must not be isQingDao and must be within 1 degree of upright around z.
            if (labOther.labRongQi.isQingDao || !(Mathf.Abs(Mathf.DeltaAngle(0f, gmeRayObj.transform.eulerAngles.z)) < 1f))
            {
                labObj.gmeLiuShui.SetActive(false);
                return 0;
            }
            float bottomY = gmeRayObj.transform.TransformPoint(0f, labOther.labRongQi.yBottomQD, 0f).y;
            // The outlet must sit less than maxHeightQD above the target's bottom.
            if (!(startPos.y - bottomY < labOther.labRongQi.maxHeightQD))
            {
                labObj.gmeLiuShui.SetActive(false);
                return 0;
            }
            float liquidHeight = labObj.labRongQi.liquidHeight;
            float otherLiquidTop = labOther.labRongQi.liquidHeight + labOther.labRongQi.fRongQi_y + labOther.gmeObj.transform.position.y;
            float liquidDiffHeight;
            bool isUnderSurface;
            // Head height is the full liquidHeight when the outlet is above the target's liquid
            // top. Otherwise it is reduced by how far the outlet sits below that top, floored at
            // 0.
            if (startPos.y > otherLiquidTop)
            {
                liquidDiffHeight = liquidHeight;
                isUnderSurface = false;
            }
            else
            {
                liquidDiffHeight = liquidHeight - (otherLiquidTop - startPos.y);
                isUnderSurface = true;
                if (liquidDiffHeight < 0f)
                {
                    liquidDiffHeight = 0f;
                }
            }
            // Adds 9800 per unit of head to labObj's fPa, so a head of 0.05 adds 490.
            float srcAP = 9800f * liquidDiffHeight + labObj.chemContainer.fPa;
            if (srcAP > labOther.chemContainer.fPa)
            {
                if (iType == 0)
                {
                    return 1;
                }
                float sendFlow = Time.deltaTime * labObj.labRongQi.speedXiShuQD;
                SendYaoPin(DyyVDbaRvM1YfIq9il.KX0HrYNeb(32346), labObj.chemContainer, labOther.chemContainer, sendFlow);
                // Once labObj is nearly empty, a second SendYaoPin call with a different key runs
                // and the target is flagged isNeedInitSolid; if the target's pressure is lower,
                // gas is vented as well.
                if (labObj.labRongQi.liquidV < 0.001)
                {
                    labObj.gmeLiuShui.SetActive(false);
                    SendYaoPin(DyyVDbaRvM1YfIq9il.KX0HrYNeb(58508), labObj.chemContainer, labOther.chemContainer, sendFlow);
                    labOther.labRongQi.isNeedInitSolid = true;
                    if (labOther.chemContainer.fPa < labObj.chemContainer.fPa)
                    {
                        float freeV = labObj.chemContainer.fMaxV - (labObj.chemContainer.all_guti_tiji + labObj.chemContainer.all_yeti_tiji) * 1E-06f;
                        // gasV is the gas volume at the mean of the two pressures. ventShare is
                        // the part of it that does not fit in labObj's free volume (fMaxV less
                        // solids and liquids scaled by 1e-6). gasSendV turns that share of moles
                        // into a volume at Lab3D's standard conditions times 1e6, and
                        // floatDates[0] accumulates it.
                        float gasV = labObj.chemContainer.all_qiti_mol * Lab3D.standardR * labObj.chemContainer.wenduK / (labObj.chemContainer.fPa + labOther.chemContainer.fPa) * 2f;
                        float ventShare = (gasV - freeV) / gasV;
                        float gasSendV = labObj.chemContainer.all_qiti_mol * ventShare * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;
                        if (labOther.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(36166)))
                        {
                            gasSendV *= labOther.fSwitch2;
                        }
                        labObj.floatDates[0] += gasSendV;
                        SendYaoPin(DyyVDbaRvM1YfIq9il.KX0HrYNeb(66790), labObj.chemContainer, labOther.chemContainer, gasSendV);
                    }
                    return 1;
                }
                // Starts at the target's cut plane height, no lower than its bottom step, and
                // finds the profile radius there. While the outlet's x offset lies outside that
                // radius, the height rises by 0.001 and the search resumes from the current
                // segment, stopping at the last segment at the latest.
                float hitHeight = labOther.labRongQi.cutPlanePosition.y;
                if (hitHeight < labOther.labRongQi.HRStep[0, 0])
                {
                    hitHeight = labOther.labRongQi.HRStep[0, 0];
                }
                float offsetX = startPos.x - labOther.gmeObj.transform.position.x;
                float radius = 0f;
                int iStart = 0;
                while (true)
                {
                    int i = iStart;
                    for (; i < labOther.labRongQi.HRCount - 1; i++)
                    {
                        if (hitHeight >= labOther.labRongQi.HRStep[i, 0] && hitHeight <= labOther.labRongQi.HRStep[i + 1, 0])
                        {
                            radius = labOther.labRongQi.HRStep[i, 1] + (1f - (labOther.labRongQi.HRStep[i + 1, 0] - hitHeight) / (labOther.labRongQi.HRStep[i + 1, 0] - labOther.labRongQi.HRStep[i, 0])) * (labOther.labRongQi.HRStep[i + 1, 1] - labOther.labRongQi.HRStep[i, 1]);
                            break;
                        }
                    }
                    if (!(Mathf.Abs(offsetX) > radius) || i >= labOther.labRongQi.HRCount - 1)
                    {
                        break;
                    }
                    iStart = i;
                    hitHeight += 0.001f;
                }
                Vector3 targetPos = labOther.gmeObj.transform.TransformPoint(new Vector3(labOther.labRongQi.cutPlanePosition.x, hitHeight, labOther.labRongQi.cutPlanePosition.z) + new Vector3(0f, labOther.labRongQi.yRongQi, 0f));
                // The stream is centred halfway between the outlet and the landing point, with a y
                // scale of half the vertical gap.
                labObj.gmeLiuShui.transform.position = new Vector3(startPos.x, (startPos.y + targetPos.y) / 2f, startPos.z);
                // Thickness follows speedXiShuQD, clamped to 0.001–0.005; a speed of 4 gives
                // 0.002.
                float thickness = labObj.labRongQi.speedXiShuQD / 10f * 0.005f;
                if (thickness < 0.001f)
                {
                    thickness = 0.001f;
                }
                if (thickness > 0.005f)
                {
                    thickness = 0.005f;
                }
                labObj.gmeLiuShui.transform.localScale = new Vector3(thickness, (startPos.y - targetPos.y) / 2f, thickness);
                labObj.gmeLiuShui.GetComponent<MeshRenderer>().material.color = labObj.labRongQi.liquidColor;
                if (!labObj.gmeLiuShui.activeSelf)
                {
                    labObj.gmeLiuShui.SetActive(true);
                }
                return 1;
            }
            if (iType == 0)
            {
                return -1;
            }
            // Backflow needs the outlet under the target's liquid top and the target's pressure to
            // exceed srcAP by more than 100; otherwise the stream is hidden and 0 is returned.
            if (!isUnderSurface || !(srcAP + 100f < labOther.chemContainer.fPa))
            {
                labObj.gmeLiuShui.SetActive(false);
                return 0;
            }
            // Outside one named scene, liquid moves from the target into labObj at the target's
            // speedXiShuQD. The amount is capped at a quarter of labObj's remaining room (fMaxV
            // scaled by 1e6, less liquidV and 0.1) and is never negative.
            if (Lab3D.currentSceneName != DyyVDbaRvM1YfIq9il.KX0HrYNeb(65786))
            {
                float liuLiang = Time.deltaTime * labOther.labRongQi.speedXiShuQD;
                float maxLiuLiang = (labObj.chemContainer.fMaxV * 1E+06f - (labObj.chemContainer.liquidV + 0.1f)) / 4f;
                if (liuLiang > maxLiuLiang)
                {
                    liuLiang = maxLiuLiang;
                }
                if (liuLiang < 0f)
                {
                    liuLiang = 0f;
                }
                SendYaoPin(DyyVDbaRvM1YfIq9il.KX0HrYNeb(32346), labOther.chemContainer, labObj.chemContainer, liuLiang);
            }
            // The stream is hidden during backflow, and -1 is returned even when the named scene
            // skips the transfer.
            labObj.gmeLiuShui.SetActive(false);
            return -1;
        }
        labObj.gmeLiuShui.SetActive(false);
        return 0;
    }
}
