/*
 * Balances gas pressure for one simulation step in two passes over shared Lab3D and ChemCommon
 * state. The first pass walks Lab3D.labObjs on its own. Each open container, and each sealed
 * object whose name starts with qijiguan and has no "g" link, vents gas when its fPa is above
 * Lab3D.standardAP or draws in Lab3D.environmentQiTi gas when it is below. The second pass walks
 * ChemCommon.logicDaoGuans and resolves each end to a container, the atmosphere or a trough. It
 * then moves gas, water or yp_h2o away from the higher-pressure end through LabRongQi.SendYaoPin
 * or AddYP. It records per-step flows in the conduit's send_mol1 and send_mol2 and in a floatDates
 * slot of daoGuan1 or daoGuan2.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// 气体物理计算：容器与环境之间、以及经逻辑导管相连的两容器之间的气压平衡
/// </summary>
public static partial class ChemKernel
{
    /// <summary>
    /// 气压平衡：
    ///   1. 遍历所有实验对象，按与大气压的差值排出气体或吸入环境气体
    ///   2. 遍历所有逻辑导管，按两端气压差从高压端向低压端输送气体，
    ///      并把输送量记录到导管的 floatDates 中
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SendQTByLogicDaoGuan(float fStepTime)
    {
        // Pass one: each lab object is balanced against the environment by itself, with no
        // reference to the other objects.
        foreach (LabObject labObject in Lab3D.labObjs)
        {
            LabObjectChem labObjectChem = labObject as LabObjectChem;
            // Objects that are not LabObjectChem, and chem objects flagged isFreeObject, take no
            // part in balancing.
            if (labObjectChem == null || labObjectChem.isFreeObject)
            {
                continue;
            }
            // Open containers (isMiFeng false) exchange with the atmosphere here. Sealed
            // containers are handled only by the qijiguan branch further down, and all other
            // sealed objects are left unchanged.
            if (!labObjectChem.chemContainer.isMiFeng)
            {
                // Upright case: overpressure vents yp_kong. The inverted case below may vent
                // yp_h2o instead and adds an isDaoZhiAndInWater guard on inflow.
                if (!labObjectChem.labRongQi.isDaoZhi)
                {
                    // sonVolume is the liquid plus solid volume of a nested container (sonLabObj),
                    // in the same units as all_yeti_tiji. It stays 0 when there is no nested
                    // container.
                    float sonVolume = 0f;
                    if (labObjectChem.chemContainer.sonLabObj != null)
                    {
                        // The son container goes through UpdateChemContainer with a zero step
                        // before its all_yeti_tiji and all_guti_tiji are read. Their sum then
                        // counts as space taken inside the parent's fMaxV.
                        LabRongQi.UpdateChemContainer(labObjectChem.chemContainer.sonLabObj.chemContainer, 0f);
                        sonVolume = labObjectChem.chemContainer.sonLabObj.chemContainer.all_yeti_tiji + labObjectChem.chemContainer.sonLabObj.chemContainer.all_guti_tiji;
                    }
                    // Overpressure expels the part of the gas that would not fit in the free space
                    // at standard pressure. A pressure exactly equal to standardAP fails both
                    // tests and changes nothing.
                    if (labObjectChem.chemContainer.fPa > Lab3D.standardAP)
                    {
                        // Free gas space is fMaxV minus the solid, liquid and son volumes, with
                        // those volumes scaled by 1E-06 into fMaxV's units.
                        float freeVolume = labObjectChem.chemContainer.fMaxV - (labObjectChem.chemContainer.all_guti_tiji + labObjectChem.chemContainer.all_yeti_tiji + sonVolume) * 1E-06f;
                        // This is the volume the current gas moles would take at Lab3D.standardAP
                        // and the container's own temperature wenduK, from the ideal gas relation
                        // V = nRT/P.
                        float gasVolume = labObjectChem.chemContainer.all_qiti_mol * Lab3D.standardR * labObjectChem.chemContainer.wenduK / Lab3D.standardAP;
                        // Fraction of the gas that does not fit. Example: gasVolume 1.2 and
                        // freeVolume 1.0 give excessRatio 0.2 / 1.2 ≈ 0.167, so about a sixth of
                        // all_qiti_mol is sent out.
                        float excessRatio = (gasVolume - freeVolume) / gasVolume;
                        // The excess moles are converted to a volume at Lab3D.standardT and
                        // standardAP and then scaled by 1E+06. SendYaoPin receives this
                        // volume-style figure, not a mole count.
                        float amount = labObjectChem.chemContainer.all_qiti_mol * excessRatio * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;
                        // A null target sends the gas out of the container without handing it to
                        // another container.
                        LabRongQi.SendYaoPin(ChemCommon.yp_kong.name, labObjectChem.chemContainer, null, amount);
                    }
                    else if (labObjectChem.chemContainer.fPa < Lab3D.standardAP)
                    {
                        float freeVolume = labObjectChem.chemContainer.fMaxV - (labObjectChem.chemContainer.all_guti_tiji + labObjectChem.chemContainer.all_yeti_tiji + sonVolume) * 1E-06f;
                        float gasVolume = labObjectChem.chemContainer.all_qiti_mol * Lab3D.standardR * labObjectChem.chemContainer.wenduK / Lab3D.standardAP;
                        // Gas is drawn in only when space is left over. If fPa is below standard
                        // but gasVolume is not smaller than freeVolume, nothing is added.
                        if (freeVolume > gasVolume)
                        {
                            // The missing gas volume is divided by Lab3D.standardV * 0.001 and
                            // corrected by standardT / wenduK to give the amount added. Example: a
                            // gap of 0.5 × (standardV * 0.001) with wenduK equal to standardT
                            // gives inflow 0.5.
                            float inflow = (freeVolume - gasVolume) / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / labObjectChem.chemContainer.wenduK);
                            // Lab3D.environmentQiTi decides what comes in. "K" adds all of it as
                            // yp_k, and "KONG" splits it into five fixed shares. Any other value
                            // adds nothing, so the container stays under pressure.
                            if (Lab3D.environmentQiTi == "K")
                            {
                                labObjectChem.chemContainer.AddYP(ChemCommon.yp_k, inflow);
                            }
                            else if (Lab3D.environmentQiTi == "KONG")
                            {
                                // The inflow is split by fixed multipliers: 0.78 goes to yp_n,
                                // 0.21 to yp_o, 0.0094 to yp_k, 0.00031 to yp_co2 and 0.00029 to
                                // yp_ar.
                                float nitrogen = inflow * 0.78f;
                                float oxygen = inflow * 0.21f;
                                float rest = inflow * 0.0094f;
                                float carbonDioxide = inflow * 0.00031f;
                                float argon = inflow * 0.00029f;
                                labObjectChem.chemContainer.AddYP(ChemCommon.yp_n, nitrogen);
                                labObjectChem.chemContainer.AddYP(ChemCommon.yp_o, oxygen);
                                labObjectChem.chemContainer.AddYP(ChemCommon.yp_k, rest);
                                labObjectChem.chemContainer.AddYP(ChemCommon.yp_co2, carbonDioxide);
                                labObjectChem.chemContainer.AddYP(ChemCommon.yp_ar, argon);
                            }
                        }
                    }
                }
                else
                {
                    // Inverted container (isDaoZhi): the volume bookkeeping is the same as in the
                    // upright case.
                    float sonVolume = 0f;
                    if (labObjectChem.chemContainer.sonLabObj != null)
                    {
                        LabRongQi.UpdateChemContainer(labObjectChem.chemContainer.sonLabObj.chemContainer, 0f);
                        sonVolume = labObjectChem.chemContainer.sonLabObj.chemContainer.all_yeti_tiji + labObjectChem.chemContainer.sonLabObj.chemContainer.all_guti_tiji;
                    }
                    if (labObjectChem.chemContainer.fPa > Lab3D.standardAP)
                    {
                        float freeVolume = labObjectChem.chemContainer.fMaxV - (labObjectChem.chemContainer.all_guti_tiji + labObjectChem.chemContainer.all_yeti_tiji + sonVolume) * 1E-06f;
                        float gasVolume = labObjectChem.chemContainer.all_qiti_mol * Lab3D.standardR * labObjectChem.chemContainer.wenduK / Lab3D.standardAP;
                        float excessRatio = (gasVolume - freeVolume) / gasVolume;
                        float amount = labObjectChem.chemContainer.all_qiti_mol * excessRatio * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;
                        // When the inverted container holds more than 0.001 of liquid, the same
                        // amount leaves as yp_h2o instead of yp_kong.
                        if (labObjectChem.chemContainer.all_yeti_tiji > 0.001f)
                        {
                            LabRongQi.SendYaoPin(ChemCommon.yp_h2o.name, labObjectChem.chemContainer, null, amount);
                        }
                        else
                        {
                            LabRongQi.SendYaoPin(ChemCommon.yp_kong.name, labObjectChem.chemContainer, null, amount);
                        }
                    }
                    else if (labObjectChem.chemContainer.fPa < Lab3D.standardAP && !labObjectChem.labRongQi.isDaoZhiAndInWater)
                    {
                        // Inflow is allowed only when isDaoZhiAndInWater is false. Otherwise this
                        // path matches the upright inflow path step for step.
                        float freeVolume = labObjectChem.chemContainer.fMaxV - (labObjectChem.chemContainer.all_guti_tiji + labObjectChem.chemContainer.all_yeti_tiji + sonVolume) * 1E-06f;
                        float gasVolume = labObjectChem.chemContainer.all_qiti_mol * Lab3D.standardR * labObjectChem.chemContainer.wenduK / Lab3D.standardAP;
                        if (freeVolume > gasVolume)
                        {
                            float inflow = (freeVolume - gasVolume) / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / labObjectChem.chemContainer.wenduK);
                            if (Lab3D.environmentQiTi == "K")
                            {
                                labObjectChem.chemContainer.AddYP(ChemCommon.yp_k, inflow);
                            }
                            else if (Lab3D.environmentQiTi == "KONG")
                            {
                                float nitrogen = inflow * 0.78f;
                                float oxygen = inflow * 0.21f;
                                float rest = inflow * 0.0094f;
                                float carbonDioxide = inflow * 0.00031f;
                                float argon = inflow * 0.00029f;
                                labObjectChem.chemContainer.AddYP(ChemCommon.yp_n, nitrogen);
                                labObjectChem.chemContainer.AddYP(ChemCommon.yp_o, oxygen);
                                labObjectChem.chemContainer.AddYP(ChemCommon.yp_k, rest);
                                labObjectChem.chemContainer.AddYP(ChemCommon.yp_co2, carbonDioxide);
                                labObjectChem.chemContainer.AddYP(ChemCommon.yp_ar, argon);
                            }
                        }
                    }
                }
            }
            else if (labObjectChem.name.StartsWith("qijiguan"))
            {
                // Sealed qijiguan objects balance with the environment only while nothing is
                // attached to them by a "g" link. isLinked turns true at the first such entry in
                // linkedBys, and any such entry stops the exchange.
                bool isLinked = false;
                foreach (Lab3D.LinkedBy linkedBy in labObjectChem.linkedBys)
                {
                    if (linkedBy.linkType == "g")
                    {
                        isLinked = true;
                        break;
                    }
                }
                if (!isLinked)
                {
                    float sonVolume = 0f;
                    if (labObjectChem.chemContainer.sonLabObj != null)
                    {
                        LabRongQi.UpdateChemContainer(labObjectChem.chemContainer.sonLabObj.chemContainer, 0f);
                        sonVolume = labObjectChem.chemContainer.sonLabObj.chemContainer.all_yeti_tiji + labObjectChem.chemContainer.sonLabObj.chemContainer.all_guti_tiji;
                    }
                    if (labObjectChem.chemContainer.fPa > Lab3D.standardAP)
                    {
                        float freeVolume = labObjectChem.chemContainer.fMaxV - (labObjectChem.chemContainer.all_guti_tiji + labObjectChem.chemContainer.all_yeti_tiji + sonVolume) * 1E-06f;
                        float gasVolume = labObjectChem.chemContainer.all_qiti_mol * Lab3D.standardR * labObjectChem.chemContainer.wenduK / Lab3D.standardAP;
                        float excessRatio = (gasVolume - freeVolume) / gasVolume;
                        float amount = labObjectChem.chemContainer.all_qiti_mol * excessRatio * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;
                        // Venting here is scaled by fSwitch1, so 0 stops the outflow and 0.5
                        // halves it. The inflow branch below adds its inflow unscaled.
                        LabRongQi.SendYaoPin(ChemCommon.yp_kong.name, labObjectChem.chemContainer, null, amount * labObjectChem.fSwitch1);
                    }
                    else if (labObjectChem.chemContainer.fPa < Lab3D.standardAP)
                    {
                        float freeVolume = labObjectChem.chemContainer.fMaxV - (labObjectChem.chemContainer.all_guti_tiji + labObjectChem.chemContainer.all_yeti_tiji + sonVolume) * 1E-06f;
                        float gasVolume = labObjectChem.chemContainer.all_qiti_mol * Lab3D.standardR * labObjectChem.chemContainer.wenduK / Lab3D.standardAP;
                        if (freeVolume > gasVolume)
                        {
                            float inflow = (freeVolume - gasVolume) / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / labObjectChem.chemContainer.wenduK);
                            if (Lab3D.environmentQiTi == "K")
                            {
                                labObjectChem.chemContainer.AddYP(ChemCommon.yp_k, inflow);
                            }
                            else if (Lab3D.environmentQiTi == "KONG")
                            {
                                float nitrogen = inflow * 0.78f;
                                float oxygen = inflow * 0.21f;
                                float rest = inflow * 0.0094f;
                                float carbonDioxide = inflow * 0.00031f;
                                float argon = inflow * 0.00029f;
                                labObjectChem.chemContainer.AddYP(ChemCommon.yp_n, nitrogen);
                                labObjectChem.chemContainer.AddYP(ChemCommon.yp_o, oxygen);
                                labObjectChem.chemContainer.AddYP(ChemCommon.yp_k, rest);
                                labObjectChem.chemContainer.AddYP(ChemCommon.yp_co2, carbonDioxide);
                                labObjectChem.chemContainer.AddYP(ChemCommon.yp_ar, argon);
                            }
                        }
                    }
                }
            }
        }

        // Pass two: each logicDaoGuans entry joins labObj1 and labObj2. An end may be null, a
        // non-chem object, a trough or a LINK_PREFIX piece, and it is resolved to a container or
        // to the atmosphere before the pressures are compared.
        for (int lv = 0; lv < ChemCommon.logicDaoGuans.Count; lv++)
        {
            LabObjectChem chem1 = ChemCommon.logicDaoGuans[lv].labObj1 as LabObjectChem;
            LabObjectChem chem2 = ChemCommon.logicDaoGuans[lv].labObj2 as LabObjectChem;
            if (chem1 != null && !chem1.chemContainer.isCanBeSendYaoPin)
            {
                return;
            }
            if (chem2 != null && !chem2.chemContainer.isCanBeSendYaoPin)
            {
                return;
            }

            // 连接件：换成与之相连的密封容器
            if (chem1 != null && chem1.name.StartsWith("LINK_PREFIX"))
            {
                // End 1 becomes the first object reached through a "g" link whose container is
                // sealed. Entries of other link types are skipped. If no sealed container is
                // found, chem1 becomes null, and end 1 is later treated like the atmosphere.
                bool isMiFeng = false;
                foreach (Lab3D.LinkedTo linkedTo in chem1.linkedTos)
                {
                    if (!(linkedTo.linkType == "g"))
                    {
                        continue;
                    }
                    // chem1 is overwritten on every "g" entry, but the null assignment after the
                    // loop discards that value unless the loop broke on a sealed container.
                    chem1 = Lab3D.FindLabObjectByGuid(linkedTo.guid) as LabObjectChem;
                    if (chem1.chemContainer.isMiFeng)
                    {
                        isMiFeng = true;
                        break;
                    }
                    isMiFeng = false;
                }
                if (!isMiFeng)
                {
                    chem1 = null;
                }
            }
            if (chem2 != null && chem2.name.StartsWith("LINK_PREFIX"))
            {
                // End 2 resolves less strictly: the first "g"-linked object is taken whether or
                // not it is sealed. chem2 becomes null only when there is no "g" entry at all.
                bool isLinked = false;
                foreach (Lab3D.LinkedTo linkedTo in chem2.linkedTos)
                {
                    if (!(linkedTo.linkType == "g"))
                    {
                        continue;
                    }
                    isLinked = true;
                    chem2 = Lab3D.FindLabObjectByGuid(linkedTo.guid) as LabObjectChem;
                    break;
                }
                if (!isLinked)
                {
                    chem2 = null;
                }
            }

            // Both flows are cleared for each conduit before any branch runs. A conduit with equal
            // end pressures, or one that leaves by continue, therefore reports 0 for any side it
            // does not set.
            ChemCommon.logicDaoGuans[lv].send_mol1 = 0f;
            ChemCommon.logicDaoGuans[lv].send_mol2 = 0f;
            float sonVolume1 = 0f;
            float sonVolume2 = 0f;
            float pressure1;
            float pressure2;
            // A null end counts as open air at Lab3D.standardAP. This includes an unresolved link
            // piece and a labObj that is not LabObjectChem.
            if (chem1 == null)
            {
                pressure1 = Lab3D.standardAP;
            }
            else
            {
                // An end whose name starts with SOURCE_PREFIX gets 1E+07, far above standardAP, so
                // it is the high side against any end that is not also a source. Two source ends
                // are equal and exchange nothing.
                if (chem1.name.StartsWith("SOURCE_PREFIX"))
                {
                    pressure1 = 1E+07f;
                }
                else
                {
                    pressure1 = chem1.chemContainer.fPa;
                }
                // The son container is refreshed and measured as in pass one, and its volume is
                // kept per end for the free-space sums below.
                if (chem1.chemContainer.sonLabObj != null)
                {
                    LabRongQi.UpdateChemContainer(chem1.chemContainer.sonLabObj.chemContainer, 0f);
                    sonVolume1 = chem1.chemContainer.sonLabObj.chemContainer.all_yeti_tiji + chem1.chemContainer.sonLabObj.chemContainer.all_guti_tiji;
                }
            }
            if (chem2 == null)
            {
                pressure2 = Lab3D.standardAP;
            }
            else
            {
                if (chem2.name.StartsWith("SOURCE_PREFIX"))
                {
                    pressure2 = 1E+07f;
                }
                else
                {
                    pressure2 = chem2.chemContainer.fPa;
                }
                if (chem2.chemContainer.sonLabObj != null)
                {
                    LabRongQi.UpdateChemContainer(chem2.chemContainer.sonLabObj.chemContainer, 0f);
                    sonVolume2 = chem2.chemContainer.sonLabObj.chemContainer.all_yeti_tiji + chem2.chemContainer.sonLabObj.chemContainer.all_guti_tiji;
                }
            }

            // Gas flows from end 1 to end 2 here. The mirrored branch below handles end 2 to end
            // 1, and equal pressures do nothing.
            if (pressure1 > pressure2)
            {
                // With chem1 null, pressure1 is standardAP, so pressure2 is below it and chem2 is
                // a real container here. The action depends on what labObj1 actually is.
                if (chem1 == null)
                {
                    // labObj1 null means end 1 is open air, and a trough gets the water branch.
                    // Any other labObj1 gets no action before the continue.
                    if (ChemCommon.logicDaoGuans[lv].labObj1 == null)
                    {
                        // 端1为大气：端2吸入环境气体
                        float freeVolume2 = chem2.chemContainer.fMaxV - (chem2.chemContainer.all_guti_tiji + chem2.chemContainer.all_yeti_tiji + sonVolume2) * 1E-06f;
                        // The gas volume is taken at the mean of the two end pressures, because
                        // dividing by (pressure1 + pressure2) and multiplying by 2 is the same as
                        // dividing by their average.
                        float gasVolume2 = chem2.chemContainer.all_qiti_mol * Lab3D.standardR * chem2.chemContainer.wenduK / (pressure1 + pressure2) * 2f;
                        float ratio2 = (gasVolume2 - freeVolume2) / gasVolume2;
                        // ratio2 is negative when the gas fits, so inflowMol is positive. Example:
                        // gasVolume2 0.8 and freeVolume2 1.0 give ratio2 -0.25 and inflowMol 0.25
                        // × all_qiti_mol.
                        float inflowMol = -chem2.chemContainer.all_qiti_mol * ratio2;
                        // flow2 is the same inflow as a standard-condition volume ×1E+06. It is
                        // only reported; inflowMol is what AddYP receives.
                        float flow2 = inflowMol * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;
                        if (chem2.name.StartsWith("qijiguan"))
                        {
                            // For qijiguan ends only the reported flow is scaled by fSwitch1; the
                            // gas added stays inflowMol.
                            flow2 *= chem2.fSwitch1;
                        }
                        ChemCommon.logicDaoGuans[lv].send_mol2 = flow2;
                        // daoGuan2LinkNO picks the floatDates slot: 1 uses index 0, and any other
                        // value uses index 1. The slot accumulates flow while end 2 is under
                        // liquid and is reset to 0 otherwise.
                        if (ChemCommon.logicDaoGuans[lv].isUnderLiquid2)
                        {
                            if (ChemCommon.logicDaoGuans[lv].daoGuan2LinkNO != 1)
                            {
                                ChemCommon.logicDaoGuans[lv].daoGuan2.floatDates[1] += flow2;
                            }
                            else
                            {
                                ChemCommon.logicDaoGuans[lv].daoGuan2.floatDates[0] += flow2;
                            }
                        }
                        else if (ChemCommon.logicDaoGuans[lv].daoGuan2LinkNO != 1)
                        {
                            ChemCommon.logicDaoGuans[lv].daoGuan2.floatDates[1] = 0f;
                        }
                        else
                        {
                            ChemCommon.logicDaoGuans[lv].daoGuan2.floatDates[0] = 0f;
                        }
                        // Environment gas is added with the same "K"/"KONG" rule and the same
                        // shares as in pass one.
                        if (Lab3D.environmentQiTi == "K")
                        {
                            chem2.chemContainer.AddYP(ChemCommon.yp_k, inflowMol);
                        }
                        else if (Lab3D.environmentQiTi == "KONG")
                        {
                            float nitrogen = inflowMol * 0.78f;
                            float oxygen = inflowMol * 0.21f;
                            float rest = inflowMol * 0.0094f;
                            float carbonDioxide = inflowMol * 0.00031f;
                            float argon = inflowMol * 0.00029f;
                            chem2.chemContainer.AddYP(ChemCommon.yp_n, nitrogen);
                            chem2.chemContainer.AddYP(ChemCommon.yp_o, oxygen);
                            chem2.chemContainer.AddYP(ChemCommon.yp_k, rest);
                            chem2.chemContainer.AddYP(ChemCommon.yp_co2, carbonDioxide);
                            chem2.chemContainer.AddYP(ChemCommon.yp_ar, argon);
                        }
                    }
                    else if (ChemCommon.logicDaoGuans[lv].labObj1.name.StartsWith("ShuiCao") && chem2 != null)
                    {
                        // 端1为水槽：端2吸入水
                        float freeVolume2 = chem2.chemContainer.fMaxV - (chem2.chemContainer.all_guti_tiji + chem2.chemContainer.all_yeti_tiji) * 1E-06f;
                        // The trough branch leaves out sonVolume2 and uses standardAP, not the
                        // mean pressure, for the gas volume.
                        float gasVolume2 = chem2.chemContainer.all_qiti_mol * Lab3D.standardR * chem2.chemContainer.wenduK / Lab3D.standardAP;
                        if (freeVolume2 > gasVolume2)
                        {
                            // maxWater is the unfilled space scaled by 1E+06 back to the units of
                            // all_yeti_tiji.
                            float maxWater = (freeVolume2 - gasVolume2) * 1E+06f;
                            float water = 0f;
                            // Short steps take a share proportional to the step: water = maxWater
                            // × 7.5 × fStepTime, so fStepTime 0.02 gives 0.15 × maxWater. At 0.1
                            // or more the share is fixed at 0.75 × maxWater.
                            if (fStepTime < 0.1f)
                            {
                                water = maxWater * 0.75f * 10f * fStepTime;
                            }
                            else
                            {
                                water = maxWater * 0.75f;
                            }
                            if (water > maxWater)
                            {
                                water = maxWater;
                            }
                            // Dividing by yp_shui.fenziliang turns the water quantity into the
                            // amount passed to AddYP.
                            float waterMol = water / ChemCommon.yp_shui.fenziliang;
                            chem2.chemContainer.AddYP(ChemCommon.yp_shui, waterMol);
                        }
                    }
                    // continue skips the container-to-container transfer below, which reads chem1.
                    continue;
                }

                // From here chem1 is a real container. chem2 may still be null, in which case
                // pressure2 is standardAP.
                float freeVolume1 = chem1.chemContainer.fMaxV - (chem1.chemContainer.all_guti_tiji + chem1.chemContainer.all_yeti_tiji + sonVolume1) * 1E-06f;
                float gasVolume1 = chem1.chemContainer.all_qiti_mol * Lab3D.standardR * chem1.chemContainer.wenduK / (pressure1 + pressure2) * 2f;
                // ratio is the share of chem1's gas that does not fit at the mean pressure, and
                // flow converts it to a standard-condition volume ×1E+06.
                float ratio = (gasVolume1 - freeVolume1) / gasVolume1;
                float flow = chem1.chemContainer.all_qiti_mol * ratio * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;
                // sendAmount is what normally moves; flow only feeds limitedAmount below.
                float sendAmount = flow;
                if (chem1.name.StartsWith("qijiguan"))
                {
                    sendAmount *= chem1.fSwitch1;
                }
                // A source ignores the pressure-based amount and sends floatDates[0] × fSwitch2 ×
                // fStepTime instead, for example 50 × 1 × 0.02 = 1. Its yp_mol[0] is also set to 1
                // on each call that reaches here.
                if (chem1.name.StartsWith("SOURCE_PREFIX"))
                {
                    chem1.chemContainer.yp_mol[0] = 1f;
                    sendAmount = chem1.floatDates[0] * chem1.fSwitch2 * fStepTime;
                }
                // When the current scene is named SCENE_NAME, the amount is doubled after all the
                // scaling above.
                if (Lab3D.currentSceneName == "SCENE_NAME")
                {
                    sendAmount *= 2f;
                }

                if (chem2 != null)
                {
                    float freeVolume2 = chem2.chemContainer.fMaxV - (chem2.chemContainer.all_guti_tiji + chem2.chemContainer.all_yeti_tiji + sonVolume2) * 1E-06f;
                    float gasVolume2 = chem2.chemContainer.all_qiti_mol * Lab3D.standardR * chem2.chemContainer.wenduK / (pressure1 + pressure2) * 2f;
                    // This compares the excess volumes of the two ends. If chem1's excess is
                    // smaller, flow keeps chem1's own ratio. Otherwise chem2's excess is divided
                    // by freeVolume1, and Math.Abs keeps the flow positive. Example: freeVolume1
                    // 1.0 and a chem2 excess of -0.3 give a flow from 0.3 × all_qiti_mol.
                    if (gasVolume1 - freeVolume1 < gasVolume2 - freeVolume2)
                    {
                        ratio = (gasVolume1 - freeVolume1) / gasVolume1;
                        flow = chem1.chemContainer.all_qiti_mol * ratio * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;
                    }
                    else
                    {
                        gasVolume1 = freeVolume1 + (gasVolume2 - freeVolume2);
                        ratio = (gasVolume1 - freeVolume1) / freeVolume1;
                        flow = chem1.chemContainer.all_qiti_mol * Math.Abs(ratio) * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;
                    }
                    // limitedAmount is used only when the target is an inverted, unsealed
                    // OBJECT_PREFIX object with an empty linkedBys.
                    float limitedAmount = flow;
                    // send_mol2 reports sendAmount whichever transfer branch runs below.
                    ChemCommon.logicDaoGuans[lv].send_mol2 = sendAmount;
                    // End 2's floatDates slot accumulates only when end 2 is under liquid and end
                    // 1 is not. In every other case the slot is reset to 0.
                    if (ChemCommon.logicDaoGuans[lv].isUnderLiquid2 && !ChemCommon.logicDaoGuans[lv].isUnderLiquid1)
                    {
                        if (ChemCommon.logicDaoGuans[lv].daoGuan2LinkNO != 1)
                        {
                            ChemCommon.logicDaoGuans[lv].daoGuan2.floatDates[1] += sendAmount;
                        }
                        else
                        {
                            ChemCommon.logicDaoGuans[lv].daoGuan2.floatDates[0] += sendAmount;
                        }
                    }
                    else if (ChemCommon.logicDaoGuans[lv].daoGuan2LinkNO != 1)
                    {
                        ChemCommon.logicDaoGuans[lv].daoGuan2.floatDates[1] = 0f;
                    }
                    else
                    {
                        ChemCommon.logicDaoGuans[lv].daoGuan2.floatDates[0] = 0f;
                    }

                    // If end 1 is under liquid, yp_h2o moves into chem2 instead of gas, and a
                    // qijiguan end 1 moves nothing.
                    if (ChemCommon.logicDaoGuans[lv].isUnderLiquid1)
                    {
                        if (!chem1.name.StartsWith("qijiguan"))
                        {
                            LabRongQi.SendYaoPin(ChemCommon.yp_h2o.name, chem1.chemContainer, chem2.chemContainer, sendAmount);
                        }
                    }
                    else if (chem2.gmeObj.name.StartsWith("OBJECT_PREFIX") && chem2.chemContainer.isMiFeng && chem2.linkedBys.Count == 0)
                    {
                        // A sealed OBJECT_PREFIX target with an empty linkedBys does not receive
                        // the gas. It leaves chem1 with a null target.
                        LabRongQi.SendYaoPin(ChemCommon.yp_kong.name, chem1.chemContainer, null, sendAmount);
                    }
                    else if (chem2.gmeObj.name.StartsWith("OBJECT_PREFIX") && chem2.labRongQi.isDaoZhi && !chem2.chemContainer.isMiFeng && chem2.linkedBys.Count == 0)
                    {
                        // An inverted, unsealed OBJECT_PREFIX target with an empty linkedBys gets
                        // the pressure-limited amount instead of sendAmount.
                        LabRongQi.SendYaoPin(ChemCommon.yp_kong.name, chem1.chemContainer, chem2.chemContainer, limitedAmount);
                    }
                    else
                    {
                        LabRongQi.SendYaoPin(ChemCommon.yp_kong.name, chem1.chemContainer, chem2.chemContainer, sendAmount);
                    }
                }
                else
                {
                    // With no container at end 2, end 1 vents without a target. It sends yp_h2o
                    // when under liquid, unless it is a qijiguan, and yp_kong otherwise.
                    if (ChemCommon.logicDaoGuans[lv].isUnderLiquid1)
                    {
                        if (!chem1.name.StartsWith("qijiguan"))
                        {
                            LabRongQi.SendYaoPin(ChemCommon.yp_h2o.name, chem1.chemContainer, null, sendAmount);
                        }
                    }
                    else
                    {
                        LabRongQi.SendYaoPin(ChemCommon.yp_kong.name, chem1.chemContainer, null, sendAmount);
                    }
                    // When labObj2 is a trough and end 1 is not under liquid, the vented amount is
                    // added to end 2's floatDates slot. Otherwise the slot is reset to 0.
                    bool isIntoTrough = false;
                    if (ChemCommon.logicDaoGuans[lv].labObj2 != null && ChemCommon.logicDaoGuans[lv].labObj2.name.StartsWith("ShuiCao") && !ChemCommon.logicDaoGuans[lv].isUnderLiquid1)
                    {
                        if (ChemCommon.logicDaoGuans[lv].daoGuan2LinkNO != 1)
                        {
                            ChemCommon.logicDaoGuans[lv].daoGuan2.floatDates[1] += sendAmount;
                        }
                        else
                        {
                            ChemCommon.logicDaoGuans[lv].daoGuan2.floatDates[0] += sendAmount;
                        }
                        isIntoTrough = true;
                    }
                    if (!isIntoTrough)
                    {
                        if (ChemCommon.logicDaoGuans[lv].daoGuan2LinkNO != 1)
                        {
                            ChemCommon.logicDaoGuans[lv].daoGuan2.floatDates[1] = 0f;
                        }
                        else
                        {
                            ChemCommon.logicDaoGuans[lv].daoGuan2.floatDates[0] = 0f;
                        }
                    }
                }
            }
            else if (pressure2 > pressure1)
            {
                // This mirrors the end-1-to-end-2 branch with the ends swapped: daoGuan1,
                // daoGuan1LinkNO and send_mol1 take the roles of their end-2 counterparts.
                if (chem2 == null)
                {
                    // chem2 null fixes pressure2 at standardAP, so pressure1 is below it and chem1
                    // is a real container in this block.
                    if (ChemCommon.logicDaoGuans[lv].labObj2 == null)
                    {
                        // 端2为大气：端1吸入环境气体
                        float freeVolume1 = chem1.chemContainer.fMaxV - (chem1.chemContainer.all_guti_tiji + chem1.chemContainer.all_yeti_tiji + sonVolume1) * 1E-06f;
                        float gasVolume1 = chem1.chemContainer.all_qiti_mol * Lab3D.standardR * chem1.chemContainer.wenduK / (pressure1 + pressure2) * 2f;
                        float ratio1 = (gasVolume1 - freeVolume1) / gasVolume1;
                        // The sign rule matches the end-2 case, so inflowMol is positive when
                        // chem1's gas fits in its free space.
                        float inflowMol = -chem1.chemContainer.all_qiti_mol * ratio1;
                        float flow1 = inflowMol * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;
                        if (chem1.name.StartsWith("qijiguan"))
                        {
                            flow1 *= chem1.fSwitch1;
                        }
                        ChemCommon.logicDaoGuans[lv].send_mol1 = flow1;
                        // The floatDates slot is picked by daoGuan1LinkNO. It accumulates while
                        // end 1 is under liquid and is reset to 0 otherwise.
                        if (ChemCommon.logicDaoGuans[lv].isUnderLiquid1)
                        {
                            if (ChemCommon.logicDaoGuans[lv].daoGuan1LinkNO != 1)
                            {
                                ChemCommon.logicDaoGuans[lv].daoGuan1.floatDates[1] += flow1;
                            }
                            else
                            {
                                ChemCommon.logicDaoGuans[lv].daoGuan1.floatDates[0] += flow1;
                            }
                        }
                        else if (ChemCommon.logicDaoGuans[lv].daoGuan1LinkNO != 1)
                        {
                            ChemCommon.logicDaoGuans[lv].daoGuan1.floatDates[1] = 0f;
                        }
                        else
                        {
                            ChemCommon.logicDaoGuans[lv].daoGuan1.floatDates[0] = 0f;
                        }
                        if (Lab3D.environmentQiTi == "K")
                        {
                            chem1.chemContainer.AddYP(ChemCommon.yp_k, inflowMol);
                        }
                        else if (Lab3D.environmentQiTi == "KONG")
                        {
                            float nitrogen = inflowMol * 0.78f;
                            float oxygen = inflowMol * 0.21f;
                            float rest = inflowMol * 0.0094f;
                            float carbonDioxide = inflowMol * 0.00031f;
                            float argon = inflowMol * 0.00029f;
                            chem1.chemContainer.AddYP(ChemCommon.yp_n, nitrogen);
                            chem1.chemContainer.AddYP(ChemCommon.yp_o, oxygen);
                            chem1.chemContainer.AddYP(ChemCommon.yp_k, rest);
                            chem1.chemContainer.AddYP(ChemCommon.yp_co2, carbonDioxide);
                            chem1.chemContainer.AddYP(ChemCommon.yp_ar, argon);
                        }
                    }
                    else if (ChemCommon.logicDaoGuans[lv].labObj2.name.StartsWith("ShuiCao") && chem1 != null)
                    {
                        // 端2为水槽：端1吸入水
                        float freeVolume1 = chem1.chemContainer.fMaxV - (chem1.chemContainer.all_guti_tiji + chem1.chemContainer.all_yeti_tiji) * 1E-06f;
                        // As in the other trough branch, sonVolume1 is left out and the gas volume
                        // uses standardAP.
                        float gasVolume1 = chem1.chemContainer.all_qiti_mol * Lab3D.standardR * chem1.chemContainer.wenduK / Lab3D.standardAP;
                        if (freeVolume1 > gasVolume1)
                        {
                            float maxWater = (freeVolume1 - gasVolume1) * 1E+06f;
                            float water = 0f;
                            if (fStepTime < 0.1f)
                            {
                                water = maxWater * 0.75f * 10f * fStepTime;
                            }
                            else
                            {
                                water = maxWater * 0.75f;
                            }
                            if (water > maxWater)
                            {
                                water = maxWater;
                            }
                            float waterMol = water / ChemCommon.yp_shui.fenziliang;
                            chem1.chemContainer.AddYP(ChemCommon.yp_shui, waterMol);
                        }
                    }
                    continue;
                }

                // chem2 is the high side here. Its excess at the mean pressure gives flowB, and
                // sendAmountB starts from that value.
                float freeVolume2b = chem2.chemContainer.fMaxV - (chem2.chemContainer.all_guti_tiji + chem2.chemContainer.all_yeti_tiji + sonVolume2) * 1E-06f;
                float gasVolume2b = chem2.chemContainer.all_qiti_mol * Lab3D.standardR * chem2.chemContainer.wenduK / (pressure1 + pressure2) * 2f;
                float ratioB = (gasVolume2b - freeVolume2b) / gasVolume2b;
                float flowB = chem2.chemContainer.all_qiti_mol * ratioB * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;
                float sendAmountB = 0f;
                sendAmountB = flowB;
                if (chem2.name.StartsWith("qijiguan"))
                {
                    sendAmountB *= chem2.fSwitch1;
                }
                // A source end 2 sends floatDates[0] × fSwitch2 × fStepTime and has its yp_mol[0]
                // set to 1.
                if (chem2.name.StartsWith("SOURCE_PREFIX"))
                {
                    chem2.chemContainer.yp_mol[0] = 1f;
                    sendAmountB = chem2.floatDates[0] * chem2.fSwitch2 * fStepTime;
                }
                if (Lab3D.currentSceneName == "SCENE_NAME")
                {
                    sendAmountB *= 2f;
                }

                if (chem1 != null)
                {
                    float freeVolume1b = chem1.chemContainer.fMaxV - (chem1.chemContainer.all_guti_tiji + chem1.chemContainer.all_yeti_tiji + sonVolume1) * 1E-06f;
                    float gasVolume1b = chem1.chemContainer.all_qiti_mol * Lab3D.standardR * chem1.chemContainer.wenduK / (pressure1 + pressure2) * 2f;
                    // If chem2's excess is smaller, flowB keeps chem2's own ratio. Otherwise
                    // ratioB is chem1's excess divided by freeVolume2, and Math.Abs keeps flowB
                    // positive.
                    if (gasVolume2b - freeVolume2b < gasVolume1b - freeVolume1b)
                    {
                        ratioB = (gasVolume2b - freeVolume2b) / gasVolume2b;
                        flowB = chem2.chemContainer.all_qiti_mol * ratioB * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;
                    }
                    else
                    {
                        ratioB = (gasVolume1b - freeVolume1b) / freeVolume2b;
                        flowB = chem2.chemContainer.all_qiti_mol * Math.Abs(ratioB) * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;
                    }
                    // limitedAmountB applies only to an inverted, unsealed OBJECT_PREFIX end 1
                    // with an empty linkedBys.
                    float limitedAmountB = flowB;
                    ChemCommon.logicDaoGuans[lv].send_mol1 = sendAmountB;
                    // End 1's slot accumulates only when end 1 is under liquid and end 2 is not.
                    // Otherwise it is reset.
                    if (ChemCommon.logicDaoGuans[lv].isUnderLiquid1 && !ChemCommon.logicDaoGuans[lv].isUnderLiquid2)
                    {
                        if (ChemCommon.logicDaoGuans[lv].daoGuan1LinkNO != 1)
                        {
                            ChemCommon.logicDaoGuans[lv].daoGuan1.floatDates[1] += sendAmountB;
                        }
                        else
                        {
                            ChemCommon.logicDaoGuans[lv].daoGuan1.floatDates[0] += sendAmountB;
                        }
                    }
                    else if (ChemCommon.logicDaoGuans[lv].daoGuan1LinkNO != 1)
                    {
                        ChemCommon.logicDaoGuans[lv].daoGuan1.floatDates[1] = 0f;
                    }
                    else
                    {
                        ChemCommon.logicDaoGuans[lv].daoGuan1.floatDates[0] = 0f;
                    }

                    // If end 2 is under liquid, yp_h2o moves into chem1, and a qijiguan end 2
                    // moves nothing.
                    if (ChemCommon.logicDaoGuans[lv].isUnderLiquid2)
                    {
                        if (!chem2.name.StartsWith("qijiguan"))
                        {
                            LabRongQi.SendYaoPin(ChemCommon.yp_h2o.name, chem2.chemContainer, chem1.chemContainer, sendAmountB);
                        }
                    }
                    else if (chem1.gmeObj.name.StartsWith("OBJECT_PREFIX") && chem1.chemContainer.isMiFeng && chem1.linkedBys.Count == 0)
                    {
                        // A sealed OBJECT_PREFIX end 1 with an empty linkedBys does not receive
                        // anything; chem2 vents without a target.
                        LabRongQi.SendYaoPin(ChemCommon.yp_kong.name, chem2.chemContainer, null, sendAmountB);
                    }
                    else if (chem1.gmeObj.name.StartsWith("OBJECT_PREFIX") && chem1.labRongQi.isDaoZhi && !chem1.chemContainer.isMiFeng && chem1.linkedBys.Count == 0)
                    {
                        LabRongQi.SendYaoPin(ChemCommon.yp_kong.name, chem2.chemContainer, chem1.chemContainer, limitedAmountB);
                    }
                    else
                    {
                        LabRongQi.SendYaoPin(ChemCommon.yp_kong.name, chem2.chemContainer, chem1.chemContainer, sendAmountB);
                    }
                }
                else
                {
                    // With no container at end 1, chem2 vents without a target, as yp_h2o when
                    // under liquid or as yp_kong otherwise.
                    if (ChemCommon.logicDaoGuans[lv].isUnderLiquid2)
                    {
                        if (!chem2.name.StartsWith("qijiguan"))
                        {
                            LabRongQi.SendYaoPin(ChemCommon.yp_h2o.name, chem2.chemContainer, null, sendAmountB);
                        }
                    }
                    else
                    {
                        LabRongQi.SendYaoPin(ChemCommon.yp_kong.name, chem2.chemContainer, null, sendAmountB);
                    }
                    // When labObj1 is a trough and end 2 is not under liquid, end 1's floatDates
                    // slot accumulates the vented amount. Otherwise it is reset to 0.
                    bool isIntoTrough = false;
                    if (ChemCommon.logicDaoGuans[lv].labObj1 != null && ChemCommon.logicDaoGuans[lv].labObj1.name.StartsWith("ShuiCao") && !ChemCommon.logicDaoGuans[lv].isUnderLiquid2)
                    {
                        if (ChemCommon.logicDaoGuans[lv].daoGuan1LinkNO != 1)
                        {
                            ChemCommon.logicDaoGuans[lv].daoGuan1.floatDates[1] += sendAmountB;
                        }
                        else
                        {
                            ChemCommon.logicDaoGuans[lv].daoGuan1.floatDates[0] += sendAmountB;
                        }
                        isIntoTrough = true;
                    }
                    if (!isIntoTrough)
                    {
                        if (ChemCommon.logicDaoGuans[lv].daoGuan1LinkNO != 1)
                        {
                            ChemCommon.logicDaoGuans[lv].daoGuan1.floatDates[1] = 0f;
                        }
                        else
                        {
                            ChemCommon.logicDaoGuans[lv].daoGuan1.floatDates[0] = 0f;
                        }
                    }
                }
            }
        }
    }
}
