using System.Collections.Generic;
using UnityEngine;
using vJiGl01UUJfXfNWas3;

public partial class LabRongQi : MonoBehaviour
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void QiPaoXiuZhengFreeObject(ParticleSystem ps, LabObjectChem otherLabobj)
    {
        // Margin kept between a bubble and the walls, the bottom and the surface, in vessel-local
        // units.
        float num = 0.0025f;
        Vector3 vector = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        // Buffer sized to the live count; only the first `particles` entries are read back and
        // written.
        ParticleSystem.Particle[] array = new ParticleSystem.Particle[ps.particleCount];
        int particles = ps.GetParticles(array);
        // Tilt angle converted from degrees to radians (pi/180), e.g. 30 degrees gives about
        // 0.5236.
        float num3 = otherLabobj.labRongQi.oldQingDaoDeg * 0.017453292f;
        for (int i = 0; i < particles; i++)
        {
            Vector3 vector5 = otherLabobj.gmeObj.transform.InverseTransformPoint(array[i].position);
            float num4 = vector5.y;
            float dx = vector5.x - vector.x;
            float dz = vector5.z - vector.z;
            float num2 = Mathf.Sqrt(dx * dx + dz * dz);
            float X = Math3D.XYToRad(dx, dz);
            // Each frame the bubble drifts outward from the emitter's axis by 0.01 units per
            // second, keeping its angle around that axis.
            num2 += 0.01f * Time.deltaTime;
            float x = vector.x + num2 * Mathf.Cos(X);
            float z = vector.z + num2 * Mathf.Sin(X);
            bool flag = false;
            // Surface test in the tilted frame: the point is projected onto the tilted normal and
            // compared with the cut plane projected the same way. Bubbles past the surface minus
            // the margin are sent far away with zero lifetime so the system drops them.
            if (x * Mathf.Sin(num3) + num4 * Mathf.Cos(num3) > -num + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(num3) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(num3))
            {
                array[i].position = new Vector3(0f, 1E+30f, 0f);
                array[i].remainingLifetime = 0f;
                flag = true;
            }
            else if (num4 < otherLabobj.labRongQi.HRStep[0, 0] + num)
            {
                float num5 = Mathf.Sqrt(x * x + z * z);
                float num7 = Math3D.XYToRad(x, z);
                // HRStep rows hold a height in column 0 and a wall radius in column 1; the allowed
                // radius is the wall radius minus the margin.
                float num6 = otherLabobj.labRongQi.HRStep[0, 1] - num;
                Vector3 vector3;
                if (num5 > num6)
                {
                    vector3 = new Vector3(num6 * Mathf.Cos(num7), otherLabobj.labRongQi.HRStep[0, 0] + num, num6 * Mathf.Sin(num7));
                }
                else
                {
                    vector3 = new Vector3(x, otherLabobj.labRongQi.HRStep[0, 0] + num, z);
                }
                array[i].position = otherLabobj.gmeObj.transform.TransformPoint(vector3);
                // Vertical velocity is cleared so the bubble does not keep sinking through the
                // bottom after being lifted.
                array[i].velocity = new Vector3(array[i].velocity.x, 0f, array[i].velocity.z);
                flag = true;
            }
            else
            {
                float num5 = Mathf.Sqrt(x * x + z * z);
                float num8 = Math3D.XYToRad(x, z);
                for (int j = 0; j < otherLabobj.labRongQi.HRCount - 1; j++)
                {
                    if (num4 >= otherLabobj.labRongQi.HRStep[j, 0] && num4 < otherLabobj.labRongQi.HRStep[j + 1, 0])
                    {
                        // Wall radius is interpolated linearly between the two bracketing steps.
                        // With steps (0, 0.04) and (0.1, 0.06) at height 0.05, the factor is 1 -
                        // 0.05/0.1 = 0.5, giving 0.05 minus the margin.
                        float num6 = otherLabobj.labRongQi.HRStep[j, 1] + (1f - (otherLabobj.labRongQi.HRStep[j + 1, 0] - num4) / (otherLabobj.labRongQi.HRStep[j + 1, 0] - otherLabobj.labRongQi.HRStep[j, 0])) * (otherLabobj.labRongQi.HRStep[j + 1, 1] - otherLabobj.labRongQi.HRStep[j, 1]) - num;
                        if (num5 > num6)
                        {
                            Vector3 vector4 = new Vector3(num6 * Mathf.Cos(num8), num4, num6 * Mathf.Sin(num8));
                            array[i].position = otherLabobj.gmeObj.transform.TransformPoint(vector4);
                            flag = true;
                        }
                        // Only the first bracketing step is used; a height above the last step
                        // gets no wall clamp.
                        break;
                    }
                }
            }
            // Unclamped bubbles still take the drifted x and z.
            if (!flag)
            {
                array[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, num4, z));
            }
        }
        // The per-particle edits take effect only when written back here.
        ps.SetParticles(array, particles);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int DealLouDouShuChu(LabObjectChem labObj, float fixedHeight, int iType = 1)
    {
        if (labObj.gmeLiuShui == null)
        {
            // The stream object is created lazily once per object and stays hidden until a
            // transfer is drawn.
            labObj.gmeLiuShui = Instantiate(Resources.Load(DyyVDbaRvM1YfIq9il.KX0HrYNeb(73644)), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            labObj.gmeLiuShui.SetActive(false);
        }
        if (Lab3D.iPlayStation != 1 || labObj.labRongQi.isQingDao)
        {
            labObj.gmeLiuShui.SetActive(false);
            return 0;
        }
        // The outlet sits fixedHeight above the vessel origin; the ray looks at most 0.5 units
        // down for a receiving vessel.
        Vector3 vector = labObj.gmeObj.transform.position + new Vector3(0f, fixedHeight, 0f);
        RaycastHit raycastHit;
        if (Physics.Raycast(new Ray(vector, Vector3.down), out raycastHit, 0.5f, 1 << LayerMask.NameToLayer(DyyVDbaRvM1YfIq9il.KX0HrYNeb(2284))))
        {
            GameObject rootGameObjectFormChild = Lab3D.GetRootGameObjectFormChild(raycastHit.transform.gameObject, 1);
            // A hit on the pouring vessel itself counts as no target.
            if (rootGameObjectFormChild.name == labObj.name)
            {
                labObj.gmeLiuShui.SetActive(false);
                return 0;
            }
            LabObjectChem labObjectChem = Lab3D.FindLabObjectByGameObject(rootGameObjectFormChild) as LabObjectChem;
            if (labObjectChem == null)
            {
                return 0;
            }
            // The receiver must be upright (z tilt under 1 degree) and not tipped over.
            if (labObjectChem.labRongQi.isQingDao || !(Mathf.Abs(Mathf.DeltaAngle(0f, rootGameObjectFormChild.transform.eulerAngles.z)) < 1f))
            {
                labObj.gmeLiuShui.SetActive(false);
                return 0;
            }
            float num3 = rootGameObjectFormChild.transform.TransformPoint(0f, labObjectChem.labRongQi.yBottomQD, 0f).y;
            if (!(vector.y - num3 < labObjectChem.labRongQi.maxHeightQD))
            {
                labObj.gmeLiuShui.SetActive(false);
                return 0;
            }
            float liquidHeight = labObj.labRongQi.liquidHeight;
            float num4 = labObjectChem.labRongQi.liquidHeight + labObjectChem.labRongQi.fRongQi_y + labObjectChem.gmeObj.transform.position.y;
            float num5;
            bool flag;
            // If the outlet is below the receiver's liquid surface, the submerged depth reduces
            // the effective liquid head. The head never goes below zero.
            if (vector.y > num4)
            {
                num5 = liquidHeight;
                flag = false;
            }
            else
            {
                num5 = liquidHeight - (num4 - vector.y);
                flag = true;
                if (num5 < 0f)
                {
                    num5 = 0f;
                }
            }
            // Hydrostatic pressure rho*g*h with rho*g = 9800, added to the gas pressure of this
            // vessel.
            float num2 = 9800f * num5 + labObj.chemContainer.fPa;
            if (num2 > labObjectChem.chemContainer.fPa)
            {
                if (iType == 0)
                {
                    return 1;
                }
                float num6 = Time.deltaTime * labObj.labRongQi.speedXiShuQD;
                SendYaoPin(DyyVDbaRvM1YfIq9il.KX0HrYNeb(32346), labObj.chemContainer, labObjectChem.chemContainer, num6);
                // Once the liquid is nearly used up, gas follows. The volume sent is the fraction
                // of gas that would exceed the free space at the mean pressure, expressed at
                // standard conditions.
                if (labObj.labRongQi.liquidV < 0.001)
                {
                    labObj.gmeLiuShui.SetActive(false);
                    SendYaoPin(DyyVDbaRvM1YfIq9il.KX0HrYNeb(58508), labObj.chemContainer, labObjectChem.chemContainer, num6);
                    labObjectChem.labRongQi.isNeedInitSolid = true;
                    if (labObjectChem.chemContainer.fPa < labObj.chemContainer.fPa)
                    {
                        float num8 = labObj.chemContainer.fMaxV - (labObj.chemContainer.all_guti_tiji + labObj.chemContainer.all_yeti_tiji) * 1E-06f;
                        float num9 = labObj.chemContainer.all_qiti_mol * Lab3D.standardR * labObj.chemContainer.wenduK / (labObj.chemContainer.fPa + labObjectChem.chemContainer.fPa) * 2f;
                        float num10 = (num9 - num8) / num9;
                        float num13 = labObj.chemContainer.all_qiti_mol * num10 * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;
                        if (labObjectChem.name.StartsWith(DyyVDbaRvM1YfIq9il.KX0HrYNeb(36166)))
                        {
                            num13 *= labObjectChem.fSwitch2;
                        }
                        List<float> floatDates = labObj.floatDates;
                        floatDates[0] = floatDates[0] + num13;
                        SendYaoPin(DyyVDbaRvM1YfIq9il.KX0HrYNeb(66790), labObj.chemContainer, labObjectChem.chemContainer, num13);
                    }
                    return 1;
                }
                float num12 = labObjectChem.labRongQi.cutPlanePosition.y;
                // The stream end is found by raising the target height from the receiver's surface
                // (no lower than its bottom step) until the inner radius covers the horizontal
                // offset of the outlet. The search restarts from the last step so that it never
                // rescans lower rows.
                if (num12 < labObjectChem.labRongQi.HRStep[0, 0])
                {
                    num12 = labObjectChem.labRongQi.HRStep[0, 0];
                }
                float num14 = vector.x - labObjectChem.gmeObj.transform.position.x;
                float num15 = 0f;
                int num16 = 0;
                while (true)
                {
                    int i = num16;
                    for (; i < labObjectChem.labRongQi.HRCount - 1; i++)
                    {
                        if (num12 >= labObjectChem.labRongQi.HRStep[i, 0] && num12 <= labObjectChem.labRongQi.HRStep[i + 1, 0])
                        {
                            num15 = labObjectChem.labRongQi.HRStep[i, 1] + (1f - (labObjectChem.labRongQi.HRStep[i + 1, 0] - num12) / (labObjectChem.labRongQi.HRStep[i + 1, 0] - labObjectChem.labRongQi.HRStep[i, 0])) * (labObjectChem.labRongQi.HRStep[i + 1, 1] - labObjectChem.labRongQi.HRStep[i, 1]);
                            break;
                        }
                    }
                    if (!(Mathf.Abs(num14) > num15) || i >= labObjectChem.labRongQi.HRCount - 1)
                    {
                        break;
                    }
                    num16 = i;
                    // The height is raised in steps of 0.001; the loop ends at the top step if the
                    // offset is never covered.
                    num12 += 0.001f;
                }
                Vector3 vector2 = labObjectChem.gmeObj.transform.TransformPoint(new Vector3(labObjectChem.labRongQi.cutPlanePosition.x, num12, labObjectChem.labRongQi.cutPlanePosition.z) + new Vector3(0f, labObjectChem.labRongQi.yRongQi, 0f));
                // A unit-height mesh is centred between the outlet and the landing point, with a y
                // scale of half the gap, so it spans both.
                labObj.gmeLiuShui.transform.position = new Vector3(vector.x, (vector.y + vector2.y) / 2f, vector.z);
                // The thickness follows the transfer speed and is clamped to the range 0.001 to
                // 0.005.
                float num17 = labObj.labRongQi.speedXiShuQD / 10f * 0.005f;
                if (num17 < 0.001f)
                {
                    num17 = 0.001f;
                }
                if (num17 > 0.005f)
                {
                    num17 = 0.005f;
                }
                labObj.gmeLiuShui.transform.localScale = new Vector3(num17, (vector.y - vector2.y) / 2f, num17);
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
            // Back flow needs the outlet to be submerged and the receiver's pressure to exceed
            // this side by more than 100 Pa.
            if (!flag || !(num2 + 100f < labObjectChem.chemContainer.fPa))
            {
                labObj.gmeLiuShui.SetActive(false);
                return 0;
            }
            if (Lab3D.currentSceneName != DyyVDbaRvM1YfIq9il.KX0HrYNeb(65786))
            {
                float num11 = Time.deltaTime * labObjectChem.labRongQi.speedXiShuQD;
                // Back flow is capped at a quarter of the remaining free volume (minus 0.1) per
                // frame and never goes negative.
                float num18 = (labObj.chemContainer.fMaxV * 1E+06f - (labObj.chemContainer.liquidV + 0.1f)) / 4f;
                if (num11 > num18)
                {
                    num11 = num18;
                }
                if (num11 < 0f)
                {
                    num11 = 0f;
                }
                SendYaoPin(DyyVDbaRvM1YfIq9il.KX0HrYNeb(32346), labObjectChem.chemContainer, labObj.chemContainer, num11);
            }
            labObj.gmeLiuShui.SetActive(false);
            return -1;
        }
        labObj.gmeLiuShui.SetActive(false);
        return 0;
    }
}
