/*
 * Holds one container's contents and conditions for a chemistry simulation: a list of ChemYP
 * entries, plus parallel arrays indexed like that list for moles, mass, volume, sediment and
 * smoke, along with temperature, pressure and reaction settings. The AddYP family finds an entry
 * by symbol and wutai, or by symbol prefix, appends it when absent, adds moles, and raises
 * isAutoFanYingNeedUpdate when a substance first appears. The Clear methods zero the per-index
 * arrays. GetPH reads yp_mol and all_yeti_tiji, which this class resets but does not compute. Save
 * and Load use one field order, and Copy pulls another container's state into this one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using static vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il;

public class ChemContainer
{
    public LabObjectChem labObj;
    public LabObjectChem parentLabObj;
    public LabObjectChem sonLabObj;
    public int type;
    public string name;
    public float liquidV;
    public float wendu;
    public float wendu_old;
    /// <summary>
    /// Starts as wendu plus 273.15 (20 + 273.15 = 293.15); nothing in this class keeps the two in
    /// step afterwards.
    /// </summary>
    public float wenduK;
    public float wenduChanged_Need_To_isAutoFanYingNeedUpdate_LastTime;
    public float fPa;
    public float fMaxV;
    public float fMaxSolidV;
    public bool isMiFeng;
    public int iHeatingType;
    public bool isAutoFanYing;
    /// <summary>
    /// Set true by every add that creates an entry, by ClearYP and by Copy; Save and Load also
    /// persist it, so a reloaded container keeps any pending update.
    /// </summary>
    public bool isAutoFanYingNeedUpdate;
    public float fanYingSpeed;
    public float rongJieSpeed;
    public bool isHydrogenion;
    public bool isDissolving;
    /// <summary>
    /// Each array below describes yp[i] at index i, so entries are never removed here, only zeroed;
    /// the add methods cap the list at the 300 array slots.
    /// </summary>
    public List<ChemYP> yp;
    public float[] yp_zhiliang;
    public float[] yp_tiji;
    public float[] yp_mol;
    public string[] yp_zhiliang_bl;
    public string[] yp_mol_bl;
    public int[] iType;
    /// <summary>
    /// Per-entry latch used by four of the AddYP variants so that an existing entry going from zero
    /// to positive moles raises the update flag only once; ClearYP and ClearSolid reset it, Copy
    /// copies it, and Save does not write it.
    /// </summary>
    public bool[] bUpdated;
    public float[] chendian_mol;
    public float[] chendian_mol_add;
    public float[] chendian_mol_reduce;
    public float[] smoke_mol;
    public float[] smoke_mol_add;
    public float[] smoke_mol_reduce;
    public string[] strBL;
    public List<ChemFCS> fcs;
    public float qi_pao_molA;
    public float qi_pao_molB;
    public float psLeftTime;
    public Color YeTi_Color;
    public float all_yeti_tiji;
    public float all_qiti_mol;
    public float all_qiti_tiji;
    public float all_guti_tiji;
    public float all_zhi_liang;
    public float all_fuli;
    public bool isInParentLiquid;
    public bool isInParentGas;
    public bool isInParentSolid;
    public bool isShowWDAndQY;
    public bool isCanBeSendYaoPin;

    /// <summary>
    /// 每个容器最多 300 种药品，各数组按药品下标一一对应；新容器为室温 20 度、一个大气压，自动反应。
    /// </summary>
    public ChemContainer()
    {
        name = string.Empty;
        yp = new List<ChemYP>();
        yp_zhiliang = new float[300];
        yp_tiji = new float[300];
        yp_mol = new float[300];
        yp_zhiliang_bl = new string[300];
        yp_mol_bl = new string[300];
        iType = new int[300];
        bUpdated = new bool[300];
        chendian_mol = new float[300];
        chendian_mol_add = new float[300];
        chendian_mol_reduce = new float[300];
        smoke_mol = new float[300];
        smoke_mol_add = new float[300];
        smoke_mol_reduce = new float[300];
        strBL = new string[300];
        // Gives every string slot a non-null start so Save and the clear methods see empty strings
        // rather than null.
        for (int i = 0; i < 300; i++)
        {
            yp_zhiliang_bl[i] = string.Empty;
            yp_mol_bl[i] = string.Empty;
            strBL[i] = string.Empty;
        }
        fcs = new List<ChemFCS>();
        wendu = 20f;
        wendu_old = 20f;
        wenduK = 293.15f;
        fPa = 101325f;
        isAutoFanYing = true;
        fanYingSpeed = 1f;
        rongJieSpeed = 0.001f;
        isShowWDAndQY = true;
        isCanBeSendYaoPin = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public float GetPH()
    {
        float result = 7f;
        float hydrogenMol = 0f;
        float hydroxideMol = 0f;
        for (int i = 0; i < yp.Count; i++)
        {
            string wutai = yp[i].wutai;
            if (wutai == KX0HrYNeb(27030) || wutai == KX0HrYNeb(27038) || wutai == KX0HrYNeb(27046) || wutai == KX0HrYNeb(27006))
            {
                if (yp[i].symbol == KX0HrYNeb(66550))
                {
                    hydrogenMol = yp_mol[i];
                }
                if (yp[i].symbol == KX0HrYNeb(66566))
                {
                    hydroxideMol = yp_mol[i];
                }
            }
        }
        // The negated test also returns 7 when all_yeti_tiji is NaN, and it keeps the division
        // below away from zero volume.
        if (!(all_yeti_tiji > 1E-10))
        {
            return result;
        }
        // Equal amounts give 7, including the case where neither symbol is present.
        if (hydrogenMol == hydroxideMol)
        {
            return result;
        }
        // hydrogenMol wins when both are positive and unequal; for example 0.001 mol with
        // all_yeti_tiji 100 gives 0.001 / 0.1 = 0.01, so the result is 2.
        if (hydrogenMol > 0f)
        {
            result = -Mathf.Log10(hydrogenMol / (all_yeti_tiji * 0.001f));
        }
        else if (hydroxideMol > 0f)
        {
            // For example 0.001 mol in 100 gives 14 + log10(0.01) = 12; 1e-9 mol in 100 gives 14 -
            // 8 = 6, which the next check lifts to 7.5.
            result = 14f + Mathf.Log10(hydroxideMol / (all_yeti_tiji * 0.001f));
            if (result <= 0f)
            {
                result = 8f;
            }
            else if (result <= 7f)
            {
                result = 7.5f;
            }
        }
        else
        {
            result = 7f;
        }
        // Only the top end is clamped; a hydrogenMol concentration above 1 gives a negative result
        // that is returned unchanged.
        if (result > 14f)
        {
            result = 14f;
        }
        return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ClearYP()
    {
        isAutoFanYingNeedUpdate = true;
        yp.Clear();
        for (int i = 0; i < 300; i++)
        {
            yp_zhiliang[i] = 0f;
            yp_tiji[i] = 0f;
            yp_mol[i] = 0f;
            yp_zhiliang_bl[i] = string.Empty;
            yp_mol_bl[i] = string.Empty;
            iType[i] = 0;
            bUpdated[i] = false;
            chendian_mol[i] = 0f;
            chendian_mol_add[i] = 0f;
            chendian_mol_reduce[i] = 0f;
            smoke_mol[i] = 0f;
            smoke_mol_add[i] = 0f;
            smoke_mol_reduce[i] = 0f;
        }
        qi_pao_molA = 0f;
        qi_pao_molB = 0f;
        all_yeti_tiji = 0f;
        all_qiti_mol = 0f;
        all_qiti_tiji = 0f;
        all_guti_tiji = 0f;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ClearLiquid()
    {
        for (int i = 0; i < yp.Count; i++)
        {
            string wutai = yp[i].wutai;
            if (wutai == KX0HrYNeb(27030) || wutai == KX0HrYNeb(27038) || wutai == KX0HrYNeb(27046) || wutai == KX0HrYNeb(27006))
            {
                yp_zhiliang[i] = 0f;
                yp_tiji[i] = 0f;
                yp_mol[i] = 0f;
                yp_zhiliang_bl[i] = string.Empty;
                yp_mol_bl[i] = string.Empty;
                iType[i] = 0;
                chendian_mol[i] = 0f;
                chendian_mol_add[i] = 0f;
                chendian_mol_reduce[i] = 0f;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ClearSolid()
    {
        for (int i = 0; i < yp.Count; i++)
        {
            string wutai = yp[i].wutai;
            if (wutai == KX0HrYNeb(27268) || wutai == KX0HrYNeb(27248))
            {
                yp_zhiliang[i] = 0f;
                yp_tiji[i] = 0f;
                yp_mol[i] = 0f;
                yp_zhiliang_bl[i] = string.Empty;
                yp_mol_bl[i] = string.Empty;
                iType[i] = 0;
                bUpdated[i] = false;
                chendian_mol[i] = 0f;
                chendian_mol_add[i] = 0f;
                chendian_mol_reduce[i] = 0f;
                smoke_mol[i] = 0f;
                smoke_mol_add[i] = 0f;
                smoke_mol_reduce[i] = 0f;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetYPIndex(string symbol)
    {
        for (int i = 0; i < yp.Count; i++)
        {
            if (yp[i].symbol == symbol)
            {
                return i;
            }
        }
        return -1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetFCSIndex(string name)
    {
        for (int i = 0; i < fcs.Count; i++)
        {
            if (fcs[i].name == name)
            {
                return i;
            }
        }
        return -1;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddYP_Ignore_SubWuTai(ChemYP newYP, float mol)
    {
        int i;
        for (i = 0; i < yp.Count; i++)
        {
            if (yp[i].symbol.StartsWith(newYP.symbol.Substring(0, newYP.symbol.Length - 1)))
            {
                break;
            }
        }
        // Reaching 300 means the list is full and nothing matched, so the add is dropped after
        // logging.
        if (i == 300)
        {
            Debug.LogError(KX0HrYNeb(66584));
            return;
        }
        if (i == yp.Count)
        {
            isAutoFanYingNeedUpdate = true;
            yp.Add(newYP);
            // A new slot starts at zero moles, and the shared += below then adds mol, so new and
            // existing entries take the same path.
            yp_mol[yp.Count - 1] = 0f;
            yp_zhiliang[yp.Count - 1] = 0f;
            yp_tiji[yp.Count - 1] = 0f;
            yp_zhiliang_bl[yp.Count - 1] = string.Empty;
            yp_mol_bl[yp.Count - 1] = string.Empty;
            chendian_mol[yp.Count - 1] = 0f;
            chendian_mol_add[yp.Count - 1] = 0f;
            chendian_mol_reduce[yp.Count - 1] = 0f;
            smoke_mol[yp.Count - 1] = 0f;
            smoke_mol_add[yp.Count - 1] = 0f;
            smoke_mol_reduce[yp.Count - 1] = 0f;
        }
        else if (yp_mol[i] == 0f && mol > 0f)
        {
            isAutoFanYingNeedUpdate = true;
        }
        yp_mol[i] += mol;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddYP_By_ml(string symbol, float ml)
    {
        ChemYP chemYP = ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(symbol)];
        int i;
        for (i = 0; i < yp.Count; i++)
        {
            if (yp[i].symbol == chemYP.symbol && yp[i].wutai == chemYP.wutai)
            {
                break;
            }
        }
        if (i == 300)
        {
            Debug.LogError(KX0HrYNeb(66584));
            return;
        }
        // Volume to moles through density over molar mass: 10 ml with midu 1 and fenziliang 18
        // gives 10 * 1 / 18 ≈ 0.556 mol.
        float mol = ml * chemYP.midu / chemYP.fenziliang;
        if (i == yp.Count)
        {
            isAutoFanYingNeedUpdate = true;
            yp.Add(chemYP);
            // A new entry takes mol directly and returns, so it is not summed twice.
            yp_mol[yp.Count - 1] = mol;
            yp_zhiliang[yp.Count - 1] = 0f;
            yp_tiji[yp.Count - 1] = 0f;
            yp_zhiliang_bl[yp.Count - 1] = string.Empty;
            yp_mol_bl[yp.Count - 1] = string.Empty;
            chendian_mol[yp.Count - 1] = 0f;
            chendian_mol_add[yp.Count - 1] = 0f;
            chendian_mol_reduce[yp.Count - 1] = 0f;
            smoke_mol[yp.Count - 1] = 0f;
            smoke_mol_add[yp.Count - 1] = 0f;
            smoke_mol_reduce[yp.Count - 1] = 0f;
            return;
        }
        // Only the first zero-to-positive refill of an existing entry raises the flag; later
        // refills wait until bUpdated is cleared.
        if (yp_mol[i] == 0f && mol > 0f && !bUpdated[i])
        {
            isAutoFanYingNeedUpdate = true;
            bUpdated[i] = true;
        }
        yp_mol[i] += mol;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddYP_By_g(string symbol, float g)
    {
        ChemYP chemYP = ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(symbol)];
        int i;
        for (i = 0; i < yp.Count; i++)
        {
            if (yp[i].symbol == chemYP.symbol && yp[i].wutai == chemYP.wutai)
            {
                break;
            }
        }
        if (i == 300)
        {
            Debug.LogError(KX0HrYNeb(66584));
            return;
        }
        // Mass to moles: 36 g with fenziliang 18 gives 2 mol; otherwise this works like
        // AddYP_By_ml.
        float mol = g / chemYP.fenziliang;
        if (i == yp.Count)
        {
            isAutoFanYingNeedUpdate = true;
            yp.Add(chemYP);
            yp_mol[yp.Count - 1] = mol;
            yp_zhiliang[yp.Count - 1] = 0f;
            yp_tiji[yp.Count - 1] = 0f;
            yp_zhiliang_bl[yp.Count - 1] = string.Empty;
            yp_mol_bl[yp.Count - 1] = string.Empty;
            chendian_mol[yp.Count - 1] = 0f;
            chendian_mol_add[yp.Count - 1] = 0f;
            chendian_mol_reduce[yp.Count - 1] = 0f;
            smoke_mol[yp.Count - 1] = 0f;
            smoke_mol_add[yp.Count - 1] = 0f;
            smoke_mol_reduce[yp.Count - 1] = 0f;
            return;
        }
        if (yp_mol[i] == 0f && mol > 0f && !bUpdated[i])
        {
            isAutoFanYingNeedUpdate = true;
            bUpdated[i] = true;
        }
        yp_mol[i] += mol;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddYP(string symbol, float mol)
    {
        ChemYP chemYP = ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(symbol)];
        int i;
        for (i = 0; i < yp.Count; i++)
        {
            if (yp[i].symbol == chemYP.symbol && yp[i].wutai == chemYP.wutai)
            {
                break;
            }
        }
        if (i == 300)
        {
            Debug.LogError(KX0HrYNeb(66584));
            return;
        }
        if (i == yp.Count)
        {
            isAutoFanYingNeedUpdate = true;
            yp.Add(chemYP);
            yp_mol[yp.Count - 1] = mol;
            yp_zhiliang[yp.Count - 1] = 0f;
            yp_tiji[yp.Count - 1] = 0f;
            yp_zhiliang_bl[yp.Count - 1] = string.Empty;
            yp_mol_bl[yp.Count - 1] = string.Empty;
            chendian_mol[yp.Count - 1] = 0f;
            chendian_mol_add[yp.Count - 1] = 0f;
            chendian_mol_reduce[yp.Count - 1] = 0f;
            smoke_mol[yp.Count - 1] = 0f;
            smoke_mol_add[yp.Count - 1] = 0f;
            smoke_mol_reduce[yp.Count - 1] = 0f;
            return;
        }
        if (yp_mol[i] == 0f && mol > 0f && !bUpdated[i])
        {
            isAutoFanYingNeedUpdate = true;
            bUpdated[i] = true;
        }
        yp_mol[i] += mol;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddYP(ChemYP newYP, float mol)
    {
        int i;
        for (i = 0; i < yp.Count; i++)
        {
            if (yp[i].symbol == newYP.symbol && yp[i].wutai == newYP.wutai)
            {
                break;
            }
        }
        if (i == 300)
        {
            Debug.LogError(KX0HrYNeb(66584));
            return;
        }
        if (i == yp.Count)
        {
            isAutoFanYingNeedUpdate = true;
            yp.Add(newYP);
            yp_mol[yp.Count - 1] = mol;
            yp_zhiliang[yp.Count - 1] = 0f;
            yp_tiji[yp.Count - 1] = 0f;
            yp_zhiliang_bl[yp.Count - 1] = string.Empty;
            yp_mol_bl[yp.Count - 1] = string.Empty;
            chendian_mol[yp.Count - 1] = 0f;
            chendian_mol_add[yp.Count - 1] = 0f;
            chendian_mol_reduce[yp.Count - 1] = 0f;
            smoke_mol[yp.Count - 1] = 0f;
            smoke_mol_add[yp.Count - 1] = 0f;
            smoke_mol_reduce[yp.Count - 1] = 0f;
            return;
        }
        if (yp_mol[i] == 0f && mol > 0f && !bUpdated[i])
        {
            // labObj is read only on this branch, so it must be set before an existing empty entry
            // is refilled; for a free object the latch is still set but the flag stays down.
            if (!labObj.isFreeObject)
            {
                isAutoFanYingNeedUpdate = true;
            }
            bUpdated[i] = true;
        }
        yp_mol[i] += mol;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Load(BinaryReader br)
    {
        type = br.ReadInt32();
        name = br.ReadString();
        liquidV = br.ReadSingle();
        wendu = br.ReadSingle();
        wendu_old = br.ReadSingle();
        wenduK = br.ReadSingle();
        fPa = br.ReadSingle();
        fMaxV = br.ReadSingle();
        isMiFeng = br.ReadBoolean();
        iHeatingType = br.ReadInt32();
        isAutoFanYing = br.ReadBoolean();
        isAutoFanYingNeedUpdate = br.ReadBoolean();
        fanYingSpeed = br.ReadSingle();
        rongJieSpeed = br.ReadSingle();
        isHydrogenion = br.ReadBoolean();
        isDissolving = br.ReadBoolean();
        int ypCount = br.ReadInt32();
        for (int i = 0; i < ypCount; i++)
        {
            ChemYP chemYP = new ChemYP();
            chemYP.Load(br);
            yp.Add(chemYP);
            // Each entry's ChemYP data is followed directly by its per-index values, so the two
            // must stay paired with the Save loop.
            yp_zhiliang[i] = br.ReadSingle();
            yp_tiji[i] = br.ReadSingle();
            yp_mol[i] = br.ReadSingle();
            yp_zhiliang_bl[i] = br.ReadString();
            yp_mol_bl[i] = br.ReadString();
            iType[i] = br.ReadInt32();
            chendian_mol[i] = br.ReadSingle();
            chendian_mol_add[i] = br.ReadSingle();
            chendian_mol_reduce[i] = br.ReadSingle();
            smoke_mol[i] = br.ReadSingle();
            smoke_mol_add[i] = br.ReadSingle();
            smoke_mol_reduce[i] = br.ReadSingle();
            strBL[i] = br.ReadString();
        }
        int fcsCount = br.ReadInt32();
        for (int i = 0; i < fcsCount; i++)
        {
            ChemFCS chemFCS = new ChemFCS();
            chemFCS.Load(br);
            fcs.Add(chemFCS);
        }
        isShowWDAndQY = br.ReadBoolean();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save(BinaryWriter bw)
    {
        bw.Write(type);
        bw.Write(name);
        bw.Write(liquidV);
        bw.Write(wendu);
        bw.Write(wendu_old);
        bw.Write(wenduK);
        bw.Write(fPa);
        bw.Write(fMaxV);
        bw.Write(isMiFeng);
        bw.Write(iHeatingType);
        bw.Write(isAutoFanYing);
        bw.Write(isAutoFanYingNeedUpdate);
        bw.Write(fanYingSpeed);
        bw.Write(rongJieSpeed);
        bw.Write(isHydrogenion);
        bw.Write(isDissolving);
        bw.Write(yp.Count);
        for (int i = 0; i < yp.Count; i++)
        {
            yp[i].Save(bw);
            bw.Write(yp_zhiliang[i]);
            bw.Write(yp_tiji[i]);
            bw.Write(yp_mol[i]);
            // BinaryWriter.Write(string) throws on null, so null strings are stored as empty
            // before writing.
            if (yp_zhiliang_bl[i] == null)
            {
                yp_zhiliang_bl[i] = string.Empty;
            }
            bw.Write(yp_zhiliang_bl[i]);
            if (yp_mol_bl[i] == null)
            {
                yp_mol_bl[i] = string.Empty;
            }
            bw.Write(yp_mol_bl[i]);
            bw.Write(iType[i]);
            bw.Write(chendian_mol[i]);
            bw.Write(chendian_mol_add[i]);
            bw.Write(chendian_mol_reduce[i]);
            bw.Write(smoke_mol[i]);
            bw.Write(smoke_mol_add[i]);
            bw.Write(smoke_mol_reduce[i]);
            bw.Write(strBL[i]);
        }
        bw.Write(fcs.Count);
        for (int i = 0; i < fcs.Count; i++)
        {
            fcs[i].Save(bw);
        }
        bw.Write(isShowWDAndQY);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Copy(ChemContainer from)
    {
        type = from.type;
        name = from.name;
        liquidV = from.liquidV;
        wendu = from.wendu;
        wenduK = from.wenduK;
        fPa = from.fPa;
        fMaxV = from.fMaxV;
        isMiFeng = from.isMiFeng;
        iHeatingType = from.iHeatingType;
        isAutoFanYing = from.isAutoFanYing;
        isAutoFanYingNeedUpdate = from.isAutoFanYingNeedUpdate;
        fanYingSpeed = from.fanYingSpeed;
        rongJieSpeed = from.rongJieSpeed;
        isHydrogenion = from.isHydrogenion;
        isDissolving = from.isDissolving;
        yp.Clear();
        int ypCount = from.yp.Count;
        for (int i = 0; i < ypCount; i++)
        {
            // Entries are added straight from the source list, while each ChemFCS below is rebuilt
            // through new ChemFCS().Copy.
            yp.Add(from.yp[i]);
            yp_zhiliang[i] = from.yp_zhiliang[i];
            yp_tiji[i] = from.yp_tiji[i];
            yp_mol[i] = from.yp_mol[i];
            yp_zhiliang_bl[i] = from.yp_zhiliang_bl[i];
            yp_mol_bl[i] = from.yp_mol_bl[i];
            bUpdated[i] = from.bUpdated[i];
            strBL[i] = from.strBL[i];
            iType[i] = from.iType[i];
            chendian_mol[i] = from.chendian_mol[i];
            chendian_mol_add[i] = from.chendian_mol_add[i];
            chendian_mol_reduce[i] = from.chendian_mol_reduce[i];
            smoke_mol[i] = from.smoke_mol[i];
            smoke_mol_add[i] = from.smoke_mol_add[i];
            smoke_mol_reduce[i] = from.smoke_mol_reduce[i];
        }
        fcs.Clear();
        int fcsCount = from.fcs.Count;
        for (int i = 0; i < fcsCount; i++)
        {
            ChemFCS chemFCS = new ChemFCS();
            chemFCS.Copy(from.fcs[i]);
            fcs.Add(chemFCS);
        }
        isShowWDAndQY = from.isShowWDAndQY;
        // Overrides the value copied earlier so the copied contents are always re-evaluated.
        isAutoFanYingNeedUpdate = true;
    }
}
