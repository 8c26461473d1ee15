/*
 * Moves undissolved solid into its aqueous form over one time step of a container. run_rongjie
 * sets a per-step dissolving limit, raised by stirring or shaking. For each solid that has a
 * matching "(aq)" entry in the global substance table, it compares how much the water present can
 * hold with how much is already dissolved. It then moves moles from the solid to the aqueous
 * entry, adding that entry if the container lacks it. Solubility away from 20 degrees comes from
 * rongjieduByWenDu, which reads the substance's temperature table text and interpolates between
 * its points.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 化学反应引擎 仅仅计算药品反应
/// </summary>
public static partial class ChemKernel
{
    /// <summary>
    /// Per-step dissolution. tempResults first holds the dissolving speed and is later reused for
    /// the 20-degree solubility; maxHeci caps the moles moved per solid in this call.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void run_rongjie(object chemContainer,float fStepTime)
    {
        //标记溶液中已有化学药品回归名称
        string name;
        string symbol;
        //药品在当前温度下的溶解度
        float rongjiedu;
        //药品在20度时的溶解度
        float tempResults;
        //本次最多溶解的量
        float maxHeci;
        //溶液中某药品 参与反应 的量
        float heci;
        //溶液中最多可溶解该药品的重量
        float shengcheng_yaopin_num;
        //已溶解的药品重量
        float yirongjieYaoliang;
        //药品的分子量
        float fenziliang;
        int yaopinIndex;
        int new_yaopin_index;
        int shuiIndex;
        int i;
        float yaoquanYaoliang;   //药拳的药品重量

        var labRongqi = ((ChemContainer)chemContainer).labObj.labRongQi;
        if (labRongqi.isZhenDang || labRongqi.isJiaoBan)
        {
            //振荡或搅拌时 溶解速度加快
            tempResults = ((ChemContainer)chemContainer).rongJieSpeed*10;
        }
        else
        {
            tempResults = ((ChemContainer)chemContainer).rongJieSpeed;
        }
        //溶去量确定
        maxHeci = tempResults * fStepTime;

        // With no water in the container the capacity stays 0, so no solid dissolves.
        shuiIndex = ChemCommon.ypname_to_index_in_ChemContainer((ChemContainer)chemContainer, ChemCommon.yp_shui.symbol);

        for (int l = 0; l < ((ChemContainer)chemContainer).yp.Count; l++)
        {
            symbol = ((ChemContainer)chemContainer).yp[l].symbol;
            // This strips a trailing bracketed state ("NaCl(固体)" or "NaCl" give "NaCl") so the
            // "(aq)" form can be looked up.
            name = symbol.EndsWith(")") ? symbol.Substring(0, symbol.LastIndexOf('(')) : symbol;
            //确定需要溶解的药品：药品表里的固体，且药品表有它的溶液
            if (((ChemContainer)chemContainer).yp[l].i_wutai == ChemCommon.WUTAI_GUTI && ChemCommon.allyp_symbol_to_index(name + "(aq)") != -1)
            {

                yaopinIndex = l;
                new_yaopin_index = ChemCommon.ypname_to_index_in_ChemContainer((ChemContainer)chemContainer, name+"(aq)");//生成的新溶液

                //反应1  找出当前药品在当前温度下的溶解度
                tempResults = ((ChemContainer)chemContainer).yp[yaopinIndex].d_rongjiedu;
                // Temperatures within half a degree of 20 use the stored 20-degree solubility
                // instead of the table lookup.
                if (Mathf.Abs(((ChemContainer)chemContainer).wendu - 20f) < 0.5f)
                {
                    rongjiedu = tempResults;
                }
                else
                {
                    rongjiedu = rongjieduByWenDu((ChemContainer)chemContainer, symbol, ((ChemContainer)chemContainer).wendu);
                }
                fenziliang = ((ChemContainer)chemContainer).yp[yaopinIndex].fenziliang;

                // Mass is moles times molar mass; the same conversion gives the already dissolved
                // mass below.
                yaoquanYaoliang = ((ChemContainer)chemContainer).yp_mol[yaopinIndex] * fenziliang;
                if (shuiIndex == -1)
                {
                    shengcheng_yaopin_num = 0f;
                }
                else
                {
                    // Solubility is read as grams per 100 g of water: 100 g of water at solubility
                    // 36 gives a capacity of 36 g.
                    shengcheng_yaopin_num = ((ChemContainer)chemContainer).yp_mol[shuiIndex] * ChemCommon.yp_shui.fenziliang * (rongjiedu / 100);
                }

                if (new_yaopin_index == -1)
                {
                    yirongjieYaoliang = 0f;
                }
                else
                {
                    yirongjieYaoliang = ((ChemContainer)chemContainer).yp_mol[new_yaopin_index] * ((ChemContainer)chemContainer).yp[new_yaopin_index].fenziliang;
                }

                // Example: capacity 36 g, 30 g dissolved, molar mass 58.5 gives 6/58.5 ≈ 0.103 mol
                // of room; with 1 mol of solid and maxHeci 0.05, heci is 0.05.
                if (yaoquanYaoliang > 0 && shengcheng_yaopin_num > yirongjieYaoliang)   //存在未溶解药品且溶液未饱和
                {
                    //转化药拳溶解量
                    heci = Mathf.Min(maxHeci, Mathf.Min(((ChemContainer)chemContainer).yp_mol[yaopinIndex], (shengcheng_yaopin_num - yirongjieYaoliang) / fenziliang));
                    //如果药品目标生成物已经存在
                    if (new_yaopin_index != -1)
                    {
                        ((ChemContainer)chemContainer).yp_mol[new_yaopin_index] += heci;
                    }
                    //如果药品目标生成物不存在 将会在列表中新加这个药品
                    else
                    {
                        i = ChemCommon.allyp_symbol_to_index(name + "(aq)");
                        // When the list already holds 300 or more entries, nothing dissolves and
                        // this solid keeps its moles.
                        if (i == -1 || ((ChemContainer)chemContainer).yp.Count >= 300)
                        {
                            continue;
                        }
                        ((ChemContainer)chemContainer).AddYP(ChemCommon.all_yp[i], 0f);
                        //更新目标生成物下标
                        new_yaopin_index = ((ChemContainer)chemContainer).yp.Count - 1;
                        ((ChemContainer)chemContainer).yp_mol[new_yaopin_index] += heci;
                    }
                    ((ChemContainer)chemContainer).yp_mol[yaopinIndex] -= heci;
                }
            }
        }

        // Only the stirring flag is cleared, so stirring speeds up a single step while shaking
        // stays in effect until cleared elsewhere.
        labRongqi.isJiaoBan = false;
    }


    /// <summary>
    /// Returns 0 for a negative temperature or when no container entry has exactly this symbol.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static float rongjieduByWenDu(ChemContainer chemContainer, string yp_Symple, float wd)
    {
        float targetWendu;
        string[] strarr;
        List<string> strlist;
        int index1,index2,j;
        int yp_index;

        targetWendu = wd;

        if (targetWendu < 0)
        {
            return 0f;
        }

        for (yp_index = 0; yp_index < chemContainer.yp.Count; yp_index++)
        {
            if (chemContainer.yp[yp_index].symbol == yp_Symple)
            {
                break;
            }
        }

        if (yp_index >= chemContainer.yp.Count)
        {
            Debug.Log("溶解度数据确定失败 yp_rongjiedu_wendu");
            return 0f;
        }

        // Splitting on spaces and brackets turns text such as "35.7(0) 36.0(20) 37.0(40)" into the
        // tokens 35.7, 0, 36.0, 20, 37.0, 40, with values at even positions and temperatures at
        // odd ones.
        strarr = chemContainer.yp[yp_index].a_rongjiedu.Split(new char[] { ' ', '(', ')' });
        strlist = new List<string>(strarr);

        // Stepping i back after a removal keeps adjacent empty tokens from being skipped.
        for (int i = 0; i < strlist.Count; i++)
        {
            if (strlist[i] == "")
            {
                strlist.RemoveAt(i);
                i--;
            }
        }

        index1 = -1;
        index2 = -1;

        // Walks the temperature tokens only; if j reaches the token count, meaning a temperature
        // is missing, the result is 0.
        for (j = 1; j <= strlist.Count; j += 2)
        {
            if (j >= strlist.Count)
            {
                return 0f;
            }

            if (int.Parse(strlist[j]) == targetWendu)
            {
                return float.Parse(strlist[j - 1]);
            }

            // The first listed temperature above the target ends the search; a target below the
            // first temperature returns the first value.
            if (float.Parse(strlist[j]) > targetWendu)
            {
                if (j == 1)
                {
                    return float.Parse(strlist[0]);
                }
                index2 = j - 2;
                index1 = j;
                break;
            }
        }

        if (index1 == -1)
        {
            // A target above every listed temperature returns the last value.
            return float.Parse(strlist[strlist.Count - 2]);
        }

        // Linear interpolation between the lower and upper points: for 30 degrees between 36.0 at
        // 20 and 37.0 at 40, (36 − 37)/(20 − 40)·(30 − 20) + 36 = 36.5.
        return (float.Parse(strlist[index2 - 1]) - float.Parse(strlist[index1 - 1])) / (float.Parse(strlist[index2]) - float.Parse(strlist[index1])) * (targetWendu - float.Parse(strlist[index2])) + float.Parse(strlist[index2 - 1]);
    }




}
