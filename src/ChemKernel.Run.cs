/*
 * Advances one simulation step for a ChemContainer. When both isAutoFanYing and
 * isAutoFanYingNeedUpdate are set, Run scans ChemCommon.all_fcs once and copies into the container
 * each entry not already registered whose presence test and condition check pass, adding that
 * entry's yp items as well. It then sorts the container's fcs by fSpeed in descending order and
 * adds yp items for every container entry. Next it runs each enabled entry through
 * fanying_danxiang or fanying_keni, and finally calls run_rongjie when isDissolving is set.
 */
using System.Runtime.CompilerServices;

public static partial class ChemKernel
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    static string yp_chem_sign(object yp_symbol)
    {
		// Takes the text before the last '['; for example, "X[a]" gives "X". The symbol must
		// contain '[', because LastIndexOf returns -1 otherwise and Substring(0, -1) throws.
		return ((string)yp_symbol).Substring(0, ((string)yp_symbol).LastIndexOf('['));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static string yp_biao_shi(object yp_symbol)
    {
		// Takes the text from the last '[' through the last ']' inclusive; for example, "X[a]"
		// gives start 1 and length 3-1+1=3, which is "[a]".
		return ((string)yp_symbol).Substring(((string)yp_symbol).LastIndexOf('['), ((string)yp_symbol).LastIndexOf(']') - ((string)yp_symbol).LastIndexOf('[') + 1);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static void add_yp_by_chemContinue_fcs(object chemContainer)
    {
        // Runs every step over all container entries. Products go through AddYP and reactants
        // through AddYP_Ignore_SubWuTai, each with amount 0f. Symbols are resolved to all_yp
        // through allyp_symbol_to_index.
        for (int j = 0; j < ((ChemContainer)chemContainer).fcs.Count; j++)
        {
            //产物生成
            for (int m = 0; m < ((ChemContainer)chemContainer).fcs[j].productCount; m++)
            {
                string s2 = ((ChemContainer)chemContainer).fcs[j].strProduct[m];
                ((ChemContainer)chemContainer).AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(s2)], 0f);
            }

            for (int i = 0; i < ((ChemContainer)chemContainer).fcs[j].reactantCount; i++)
            {
                string s = ((ChemContainer)chemContainer).fcs[j].strReactant[i];
                ((ChemContainer)chemContainer).AddYP_Ignore_SubWuTai(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(s)], 0f);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static void add_yp_by_all_fcs(object chemContainer, int j)
    {
        //产物生成
        for (int m = 0; m < ChemCommon.all_fcs[j].productCount; m++)
        {
            string s2 = ChemCommon.all_fcs[j].strProduct[m];
            ((ChemContainer)chemContainer).AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(s2)], 0f);
        }

        for (int i = 0; i < ChemCommon.all_fcs[j].reactantCount; i++)
        {
            string s = ChemCommon.all_fcs[j].strReactant[i];
            ((ChemContainer)chemContainer).AddYP_Ignore_SubWuTai(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(s)], 0f);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Run(ChemContainer chemContainer, float fStepTime)
    {
        if (chemContainer.isAutoFanYing && chemContainer.isAutoFanYingNeedUpdate)
        {
            // 清理 要更新
            chemContainer.isAutoFanYingNeedUpdate = false;

            for (int j = 0; j < ChemCommon.all_fcs.Count; j++)
            {
                int registered = 0;
                for (int i = 0; i < chemContainer.fcs.Count; i++)
                {
                    // A comp_fcs result of 1 in mode 1 counts as already registered, which keeps
                    // duplicate entries out of the container.
                    if (comp_fcs(chemContainer.fcs[i], ChemCommon.all_fcs[j], 1) == 1)
                    {
                        registered = 1;
                        break;
                    }
                }

                if (registered == 1)
                {
                    continue;
                }

                // When isHydrogenion is false, entries whose strReactionType equals
                // ht_wenti_sign_str are never added.
                if (!chemContainer.isHydrogenion && ChemCommon.all_fcs[j].strReactionType == ChemCommon.ht_wenti_sign_str)
                {
                    continue;
                }

                if (ChemCommon.isAllFYW_In_FCS(chemContainer, ChemCommon.all_fcs[j])
                    || (ChemCommon.isAllSCW_In_FCS(chemContainer, ChemCommon.all_fcs[j]) && ChemCommon.all_fcs[j].strBalanceType == ChemCommon.ke_ni_sign_str))
                {
                    if (check_rq_tiaojian(chemContainer, ChemCommon.all_fcs[j], "RunChemicalReaction.HeXie.HeXieToFile"))
                    {
                        if (chemContainer.fcs.Count < 300) //加上 解决assert core崩溃
                        {
                            // The container stores a new ChemFCS filled by Copy rather than the
                            // shared all_fcs entry itself.
                            var fcs_copy = new ChemFCS();
                            fcs_copy.Copy(ChemCommon.all_fcs[j]);
                            chemContainer.fcs.Add(fcs_copy);
                        }
                        // This runs even when the 300 cap stopped the copy, so yp items can be
                        // added without their entry.
                        add_yp_by_all_fcs(chemContainer, j);
                    }
                }
            }
        }

        // 按速度排序
        order_fcs(chemContainer);

        add_yp_by_chemContinue_fcs(chemContainer);

        // Runs after order_fcs, so higher-fSpeed entries act first within the step.
        run_fcs(chemContainer, fStepTime);

        if (chemContainer.isDissolving)
        {
            run_rongjie(chemContainer, fStepTime);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void order_fcs(ChemContainer chemContainer)
    {
        // This is a bubble sort in descending order of fSpeed; for example, [1,3,2] becomes
        // [3,2,1]. Equal speeds are never swapped, so their order is kept.
        for (int i = 0; i < chemContainer.fcs.Count - 1; i++)
        {
            for (int j = 0; j < chemContainer.fcs.Count - 1 - i; j++)
            {
                if (chemContainer.fcs[j].fSpeed < chemContainer.fcs[j + 1].fSpeed)
                {
                    ChemFCS tmp = chemContainer.fcs[j + 1];
                    chemContainer.fcs[j + 1] = chemContainer.fcs[j];
                    chemContainer.fcs[j] = tmp;
                }
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void run_fcs(ChemContainer chemContainer, float fStepTime)
    {
        // Both totals are zeroed at the start of every call.
        chemContainer.qi_pao_molA = 0f;
        chemContainer.qi_pao_molB = 0f;

        // 逐条反应执行
		for (int i = 0; i < chemContainer.fcs.Count; i++)
        {
            // Zeroed for every entry, including disabled or skipped ones, so those entries report
            // 0 for this step.
            chemContainer.fcs[i].fLastMol = 0.000f;

            if (chemContainer.fcs[i].isEnabled == false)//去排除不反应
            {
                continue;
            }

            if (!check_rq_tiaojian(chemContainer, chemContainer.fcs[i], "RunChemicalReaction.OxideBlock.OxideBlockSP"))
            {
                continue;
            }

            if (chemContainer.fcs[i].strBalanceType == "RunChemicalReaction.Chem")
            {
                // The rate passed is fanYingSpeed times fRunSpeed; for example, 2 × 0.5 gives 1.
                // Entries that match neither branch are not run.
                fanying_danxiang(chemContainer, i, chemContainer.fanYingSpeed * ChemCommon.fRunSpeed, fStepTime);
            }
            else if (chemContainer.fcs[i].strBalanceType == ChemCommon.ke_ni_sign_str//是可逆反应
                || chemContainer.fcs[i].strReactionType == ChemCommon.ch_zhi_sign_str)
            {
                fanying_keni(chemContainer, i, chemContainer.fanYingSpeed * ChemCommon.fRunSpeed, fStepTime);
            }
        }
	}
}
