/*
 * Brings a container's gas back to standard pressure, sends a computed vent volume to SendYaoPin
 * or adds environment gas, and finds which chemistry container a world point falls inside. The
 * three lookups scan Lab3D.labObjs in order and return the first match. They skip non-chemistry
 * objects and names containing "标签", and test the point in the container's local space against
 * either a per-height radius table or a fixed-radius cylinder. Load and Save move the same
 * instance fields through a binary stream in one fixed order.
 */
using System;
using UnityEngine;
public partial class LabRongQi : MonoBehaviour
{
    public static void ToStandardAPGasDX(ChemContainer chemContainer)
    {
        // UpdateChemContainer runs first so that fPa and the solid, liquid and gas totals read
        // below are current, and again at the end after gas has been changed.
        UpdateChemContainer(chemContainer, 0f);
        //pv = nRT
        if (chemContainer.fPa > Lab3D.standardAP)
        {
            //加压
            float freeV = chemContainer.fMaxV - (chemContainer.all_guti_tiji + chemContainer.all_yeti_tiji) * 0.000001f;
            // gasV is the volume the gas would take at standard pressure and the container's own
            // temperature, by V = nRT / P. The solid and liquid totals are scaled by 0.000001
            // before they are taken from fMaxV.
            float gasV = chemContainer.all_qiti_mol * Lab3D.standardR * chemContainer.wenduK / Lab3D.standardAP;
            // This is the share of the gas that does not fit in the free space. For example, gasV = 2
            // and freeV = 1.5 give 0.25 of the moles to vent.
            float ventShare = (gasV - freeV) / gasV;
            //标准压中的体积
            float ventMol = chemContainer.all_qiti_mol * ventShare;
            // The vented moles become a volume at standardT rather than at the container's
            // temperature, scaled by 1000000.
            float ventV = ventMol * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1000000f;
            // The vent is passed to SendYaoPin as a volume, not as moles, with the label "加压" and
            // a null third argument.
            SendYaoPin("加压", chemContainer, null, ventV);
        }
        else if (chemContainer.fPa < Lab3D.standardAP)
        {
            //减压
            float freeV = chemContainer.fMaxV - (chemContainer.all_guti_tiji + chemContainer.all_yeti_tiji) * 0.000001f;
            // These are the same free-space and gas-volume formulas as in the over-pressure
            // branch.
            float gasV = chemContainer.all_qiti_mol * Lab3D.standardR * chemContainer.wenduK / Lab3D.standardAP;
            // Gas is added only when free space exceeds the gas volume; otherwise a pressure below
            // standard leaves the container unchanged.
            if (freeV > gasV)
            {
                // The missing volume is divided by standardV * 0.001 and scaled by standardT /
                // wenduK. For example, a missing volume equal to standardV * 0.001 at wenduK =
                // standardT gives addMol = 1.
                float addMol = (freeV - gasV) / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK);
                // An environment named "真空" puts all of addMol in as H2O; any environment value
                // other than the two tested adds nothing.
                if(Lab3D.environmentQiTi == "真空")
                {
                    chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("H2O")], addMol);
                }
                else if (Lab3D.environmentQiTi == "空气")
                {
                    // The five shares sum to exactly 1.0, so all of addMol is added.
                    float N2_mol = addMol * 0.78f;
                    float O2_mol = addMol * 0.21f;
                    float H2O_mol = addMol * 0.0094f;
                    float Ar_mol = addMol * 0.00031f;
                    float CO2_mol = addMol * 0.00029f;
                    chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("N2")], N2_mol);
                    chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("O2")], O2_mol);
                    chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("H2O")], H2O_mol);
                    chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("Ar")], Ar_mol);
                    chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("CO2")], CO2_mol);
                }
            }
        }
        // The second update refreshes the container's totals after the moles added above.
        UpdateChemContainer(chemContainer, 0f);
    }

    /// <summary>
    /// Skips labObjSelf as well as non-chemistry and "标签" objects. It takes the first container
    /// whose radius table holds the point, using a half-open height range. HRStep rows are (height,
    /// radius) pairs, and the radius is interpolated between the two rows whose heights bracket the
    /// point. For example, heights 0 and 2 with radii 1 and 3 at y = 0.5 give 1 + (1 - 1.5 / 2) * 2
    /// = 1.5.
    /// </summary>
    public static LabObjectChem WorldPositionInWitchRongQiByHRStep(LabObject labObjSelf, Vector3 dotPosition, out float fWaterDistance)
    {
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj == labObjSelf)
            {
                continue;
            }

            LabObjectChem labObjChem = labObj as LabObjectChem;
            if (null == labObjChem)
            {
                continue;
            }
            if (labObjChem.name.IndexOf("标签")!=-1)
            {
                continue;
            }

            Vector3 localPos = labObjChem.gmeObj.transform.InverseTransformPoint(dotPosition);
            if (localPos.y >= labObjChem.labRongQi.daoGuanAxisMin.y && localPos.y < labObjChem.labRongQi.daoGuanAxisMax.y)
            {
                for (int m = 0; m < labObjChem.labRongQi.HRCount; m++)
                {
                    // Stopping at HRCount - 1 keeps the m + 1 row in range, so with fewer than two
                    // rows no segment is tested.
                    if(m >= (labObjChem.labRongQi.HRCount - 1))
                    {
                        break;
                    }

                    if (localPos.y >= labObjChem.labRongQi.HRStep[m, 0])
                    {
                        if (localPos.y < labObjChem.labRongQi.HRStep[m+1, 0])
                        {
                            float radius = labObjChem.labRongQi.HRStep[m, 1] + ((1 - (labObjChem.labRongQi.HRStep[m + 1, 0] - localPos.y) / (labObjChem.labRongQi.HRStep[m + 1, 0] - labObjChem.labRongQi.HRStep[m, 0])) * (labObjChem.labRongQi.HRStep[m + 1, 1] - labObjChem.labRongQi.HRStep[m, 1]));
                            // fWaterDistance is set before the radial test, so a point that misses
                            // this segment still leaves a value that later matches or the final
                            // zero overwrite.
                            if (localPos.y < labObjChem.labRongQi.cutPlanePosition.y)
                            {
                                // This is the world-space height of the point minus that of the
                                // cut plane, so it is negative when the point sits lower in world
                                // height.
                                fWaterDistance = dotPosition.y - labObjChem.gmeObj.transform.TransformPoint(labObjChem.labRongQi.cutPlanePosition).y;
                            }
                            else
                            {
                                fWaterDistance = 0f;
                            }

                            // This is the horizontal distance from the container's local vertical
                            // axis, compared with the interpolated radius.
                            if (Mathf.Sqrt((localPos.x * localPos.x) + (localPos.z * localPos.z)) <= radius)
                            {
                                return labObjChem;
                            }
                        }
                    }
                }
            }
        }
        // The out value must be assigned on every path, so a miss reports zero along with null.
        fWaterDistance = 0f;

        return null;
    }

    /// <summary>
    /// Unlike the HRStep lookup, this one tests a fixed cylinder of radius daoGuanAxisR, includes
    /// daoGuanAxisMax in the height range and excludes no calling object. The radius is compared
    /// squared to avoid a square root.
    /// </summary>
    public static LabObjectChem WorldPositionInWitchRongQi(Vector3 dotPosition, out float fWaterDistance)
    {
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            LabObjectChem labObjChem = labObj as LabObjectChem;
            if (null == labObjChem)
            {
                continue;
            }
            if (labObjChem.name.IndexOf("标签") != -1)
            {
                continue;
            }

            Vector3 localPos = labObjChem.gmeObj.transform.InverseTransformPoint(dotPosition);
            if (localPos.y >= labObjChem.labRongQi.daoGuanAxisMin.y && localPos.y <= labObjChem.labRongQi.daoGuanAxisMax.y)
            {
                if (localPos.x * localPos.x + localPos.z * localPos.z <= labObjChem.labRongQi.daoGuanAxisR * labObjChem.labRongQi.daoGuanAxisR)
                {
                    if (localPos.y < labObjChem.labRongQi.cutPlanePosition.y)
                    {
                        fWaterDistance = dotPosition.y - labObjChem.gmeObj.transform.TransformPoint(labObjChem.labRongQi.cutPlanePosition).y;
                    }
                    else
                    {
                        fWaterDistance = 0f;
                    }
                    return labObjChem;
                }
            }
        }
        fWaterDistance = 0f;

        return null;
    }

    /// <summary>
    /// Matches the same cylinder as WorldPositionInWitchRongQi, but returns a container only when
    /// the point is lower in world height than its cut plane. It returns no distance.
    /// </summary>
    public static LabObjectChem WorldPositionInWitchRongQiInWater(Vector3 dotPosition)
    {
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            LabObjectChem labObjChem = labObj as LabObjectChem;
            if (null == labObjChem)
            {
                continue;
            }
            if (labObjChem.name.IndexOf("标签") != -1)
            {
                continue;
            }

            Vector3 localPos = labObjChem.gmeObj.transform.InverseTransformPoint(dotPosition);
            if (localPos.y >= labObjChem.labRongQi.daoGuanAxisMin.y && localPos.y <= labObjChem.labRongQi.daoGuanAxisMax.y)
            {
                if (localPos.x * localPos.x + localPos.z * localPos.z <= labObjChem.labRongQi.daoGuanAxisR * labObjChem.labRongQi.daoGuanAxisR)
                {
                    if (null != labObjChem.gmeObj)
                    {
                        if (dotPosition.y < labObjChem.gmeObj.transform.TransformPoint(labObjChem.labRongQi.cutPlanePosition).y)
                        {
                            return labObjChem;
                        }
                    }
                }
            }
        }

        return null;
    }
    /// <summary>
    /// Reads the fields in exactly the order and types Save writes them, so adding, removing or
    /// reordering a field in one method needs the same change in the other. Otherwise the stream
    /// reads shifted values or runs out of data.
    /// </summary>
    public void Load(System.IO.BinaryReader br)
    {
        oldQingDaoDeg = br.ReadSingle();
        isZhenDang = br.ReadBoolean();
        isJiaoBan = br.ReadBoolean();
        speedZD = br.ReadSingle();
        minRadZD = br.ReadSingle();
        maxRadZD = br.ReadSingle();
        currentRadZD = br.ReadSingle();
        lifeTimeZD = br.ReadSingle();
        boolZD = br.ReadBoolean();
        isDaoZhi = br.ReadBoolean();
        isDaoZhiAndInWater = br.ReadBoolean();
        isQingDao = br.ReadBoolean();
        isForceDeg = br.ReadBoolean();
        forceDeg = br.ReadSingle();
        isReDrawAll = br.ReadBoolean();
        isYiChu = br.ReadBoolean();
        isFaMenOpen = br.ReadBoolean();
        yRongQi = br.ReadSingle();
        yBottomQD = br.ReadSingle();
        maxHeightQD = br.ReadSingle();
        speedXiShuQD = br.ReadSingle();
    }

    /// <summary>
    /// Writes floats and bools in the fixed order that Load expects.
    /// </summary>
    public void Save(System.IO.BinaryWriter bw)
    {
        bw.Write(oldQingDaoDeg);
        bw.Write(isZhenDang);
        bw.Write(isJiaoBan);
        bw.Write(speedZD);
        bw.Write(minRadZD);
        bw.Write(maxRadZD);
        bw.Write(currentRadZD);
        bw.Write(lifeTimeZD);
        bw.Write(boolZD);
        bw.Write(isDaoZhi);
        bw.Write(isDaoZhiAndInWater);
        bw.Write(isQingDao);
        bw.Write(isForceDeg);
        bw.Write(forceDeg);
        bw.Write(isReDrawAll);
        bw.Write(isYiChu);
        bw.Write(isFaMenOpen);
        bw.Write(yRongQi);
        bw.Write(yBottomQD);
        bw.Write(maxHeightQD);
        bw.Write(speedXiShuQD);
    }
}
