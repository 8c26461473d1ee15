/*
 * Recomputes a container's per-substance mass and volume and its totals, then derives its solidV
 * and liquidV levels, a temperature pull-down, a reaction-update flag and its pressure.
 * UpdateChemContainer recurses into sonLabObj's container first, so a nested container's totals
 * are fresh before the parent subtracts them from its free gas space. The gas-filling methods add
 * either CO2 alone or an N2, O2, CO2, Ne and Ar mix, sized from fMaxV and wenduK. wenduK must
 * therefore already be set by an update; initGasDX wraps the filling between two updates and skips
 * it when gas is present.
 */
using UnityEngine;
public partial class LabRongQi : MonoBehaviour
{
    /// <summary>
    /// A reduced pass of UpdateChemContainer: it sets the same totals and solidV/liquidV but skips
    /// nothing for free objects, needs a non-null labObj and leaves all_fuli, wendu and fPa alone.
    /// The argument is cast, so anything other than a ChemContainer throws InvalidCastException.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]private static void UpdateChemContainer_Sub(object chemContainer)
    {
        ChemContainer container = (ChemContainer)chemContainer;

        container.all_yeti_tiji = 0;
        container.all_guti_tiji = 0;
        container.all_qiti_tiji = 0;
        container.all_qiti_mol = 0;
        container.all_zhi_liang = 0;

        //递归底层
        if (container.sonLabObj != null)
        {
            // The nested container is refreshed with a zero step, so its wendu is not pulled down
            // here.
            UpdateChemContainer(container.sonLabObj.chemContainer, 0);
        }

        //计算物料体积
        for (int i = 0; i < container.yp.Count; i++)
        {
            container.yp_zhiliang[i] = container.yp_mol[i] * container.yp[i].fenziliang;
            container.all_zhi_liang += container.yp_zhiliang[i];
            container.yp_tiji[i] = 0;
            if (container.yp[i].i_wutai == ChemCommon.WUTAI_YETI)
            {
                container.yp_tiji[i] = container.yp_zhiliang[i] / container.yp[i].midu;
                container.all_yeti_tiji += container.yp_tiji[i];
            }
            else if (container.yp[i].i_wutai == ChemCommon.WUTAI_GUTI)
            {
                // Only the part of the solid not counted in chendian_mol or smoke_mol takes up
                // volume; mass = mol * fenziliang, so the subtraction removes those moles' mass
                // before dividing by midu.
                container.yp_tiji[i] = (container.yp_zhiliang[i] - (container.chendian_mol[i] + container.smoke_mol[i]) * container.yp[i].fenziliang) / container.yp[i].midu;
                if (container.yp_tiji[i] < 0)
                {
                    //不能为负
                    container.yp_tiji[i] = 0;
                }
                container.all_guti_tiji += container.yp_tiji[i];
            }
            else if (container.yp[i].i_wutai == ChemCommon.WUTAI_QITI)
            {
                container.all_qiti_mol += container.yp_mol[i];
                container.yp_tiji[i] = container.yp_mol[i] * Lab3D.standardV * 1000;
                container.all_qiti_tiji += container.yp_tiji[i];
            }
        }

        //设置容器内固体升数
        container.labObj.labRongQi.solidV = container.all_guti_tiji * 2.0f;
        //设置容器内液体升数
        container.labObj.labRongQi.liquidV = container.all_yeti_tiji + container.all_guti_tiji * (container.all_yeti_tiji / (container.fMaxV * 1000000));
        container.liquidV = container.labObj.labRongQi.liquidV;
    }
    /// <summary>
    /// Called with the default zero step it only recomputes state; a positive fStepTime also lets
    /// the temperature pull-down advance.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static void UpdateChemContainer(ChemContainer chemContainer, float fStepTime = 0f)
    {
        float son_tiji;
        float e_zhiliang;
        float feidian_wendu;

        chemContainer.all_yeti_tiji = 0;
        chemContainer.all_guti_tiji = 0;
        chemContainer.all_qiti_tiji = 0;
        chemContainer.all_qiti_mol = 0;
        chemContainer.all_zhi_liang = 0;
        son_tiji = 0;
        e_zhiliang = 0;

        //递归底层
        if (chemContainer.sonLabObj != null)
        {
            UpdateChemContainer(chemContainer.sonLabObj.chemContainer, fStepTime);
            // Only the nested container's liquid and solid volume is kept, later subtracted from
            // this container's gas space.
            son_tiji = chemContainer.sonLabObj.chemContainer.all_yeti_tiji + chemContainer.sonLabObj.chemContainer.all_guti_tiji;
        }

        //计算物料体积
        for (int i = 0; i < chemContainer.yp.Count; i++)
        {
            // Skipped entries keep whatever yp_zhiliang and yp_tiji they held before and add
            // nothing to any total.
            if (chemContainer.labObj != null && chemContainer.labObj.isFreeObject && chemContainer.iType[i] == 0)
            {
                continue;
            }
            chemContainer.yp_zhiliang[i] = chemContainer.yp_mol[i] * chemContainer.yp[i].fenziliang;
            chemContainer.all_zhi_liang += chemContainer.yp_zhiliang[i];
            chemContainer.yp_tiji[i] = 0;
            if (chemContainer.yp[i].i_wutai == ChemCommon.WUTAI_YETI)
            {
                chemContainer.yp_tiji[i] = chemContainer.yp_zhiliang[i] / chemContainer.yp[i].midu;
                chemContainer.all_yeti_tiji += chemContainer.yp_tiji[i];
            }
            else if (chemContainer.yp[i].i_wutai == ChemCommon.WUTAI_GUTI)
            {
                chemContainer.yp_tiji[i] = ((chemContainer.yp_zhiliang[i] - (chemContainer.chendian_mol[i] + chemContainer.smoke_mol[i]) * chemContainer.yp[i].fenziliang) / chemContainer.yp[i].midu);
                if (chemContainer.yp_tiji[i] < 0)
                {
                    //不能为负
                    chemContainer.yp_tiji[i] = 0;
                }
                chemContainer.all_guti_tiji += chemContainer.yp_tiji[i];
            }
            else if (chemContainer.yp[i].i_wutai == ChemCommon.WUTAI_QITI)
            {
                chemContainer.all_qiti_mol += chemContainer.yp_mol[i];
                // Gas volume uses molar volume, not density. An initGasDX fill at wenduK =
                // standardT adds fMaxV / (standardV * 0.001) moles, which gives fMaxV * 1000000
                // here: the gas fills the container on the tiji scale.
                chemContainer.yp_tiji[i] = chemContainer.yp_mol[i] * Lab3D.standardV * 1000;
                chemContainer.all_qiti_tiji += chemContainer.yp_tiji[i];
            }
            if (chemContainer.yp[i].symbol == "e-")
            {
                e_zhiliang += chemContainer.yp_zhiliang[i];
            }
            // Recomputed on every pass, so its final value uses the complete totals; with an empty
            // yp list it keeps its previous value.
            chemContainer.all_fuli = (chemContainer.fMaxV * 1000000 - chemContainer.all_guti_tiji - chemContainer.all_yeti_tiji) * 0.000001f * 1.293f;
        }

        if (chemContainer.labObj != null)
        {
            //设置容器内固体升数
            chemContainer.labObj.labRongQi.solidV = (chemContainer.all_guti_tiji * 2.0f);
            //设置容器内液体升数
            chemContainer.labObj.labRongQi.liquidV = (chemContainer.all_yeti_tiji + chemContainer.all_guti_tiji * (chemContainer.all_yeti_tiji / (chemContainer.fMaxV * 1000000)));
            chemContainer.liquidV = chemContainer.labObj.labRongQi.liquidV;
        }

        #region 变化液体体积
        // Once more than 0.1 of "e-" mass is present outside Lab0, the temperature is lowered
        // toward the boiling point for the current pressure, the sealed container's fPa, or
        // standardAP when open.
        if (e_zhiliang > 0.1f && Lab3D.currentSceneName != SceneNameValue.Lab0)
        {
            if (chemContainer.isMiFeng)
            {
                feidian_wendu = H2O_Pa_T.GetT(chemContainer.fPa);
            }
            else
            {
                feidian_wendu = H2O_Pa_T.GetT(Lab3D.standardAP);
            }
            if (chemContainer.wendu > feidian_wendu + 0.1f)
            {
                // Cools by 10 per unit of step time and clamps at the boiling point plus 0.1.
                // Example: boiling 100, wendu 105, step 0.2 gives 103; step 1 gives 95, clamped to
                // 100.1.
                chemContainer.wendu -= (10f * fStepTime);
                if (chemContainer.wendu < feidian_wendu + 0.1f)
                {
                    chemContainer.wendu = feidian_wendu + 0.1f;
                }
            }
        }
        #endregion

        // Raises the reaction-update flag at most once per second. wendu_old moves only when the
        // flag is raised, so small changes add up until the drift reaches 1 degree.
        if (Mathf.Abs(chemContainer.wendu - chemContainer.wendu_old) >= 1f && Time.time - chemContainer.wenduChanged_Need_To_isAutoFanYingNeedUpdate_LastTime > 1f)
        {
            chemContainer.wenduChanged_Need_To_isAutoFanYingNeedUpdate_LastTime = Time.time;
            chemContainer.isAutoFanYingNeedUpdate = true;
            chemContainer.wendu_old = chemContainer.wendu;
        }
        // Set before the labObj check, so containers without a labObj still get wenduK.
        chemContainer.wenduK = chemContainer.wendu + 273.15f;

        if (chemContainer.labObj == null)
        {
            return;
        }

        #region 气体分压
        // A free object attached to a parent shares the parent's pressure and skips its own
        // calculation.
        if (chemContainer.labObj.isFreeObject && chemContainer.labObj.parentName != "")
        {
            chemContainer.fPa = chemContainer.parentLabObj.chemContainer.fPa;
            return;
        }
        if (Lab3D.currentSceneName == "2shiyanshi")
        {
            if (chemContainer.isMiFeng)
            {
                //封闭容器的气压变化
                chemContainer.fPa = chemContainer.all_qiti_mol * Lab3D.standardR * chemContainer.wenduK / (chemContainer.fMaxV - (chemContainer.all_guti_tiji + chemContainer.all_yeti_tiji + son_tiji) * 0.000001f);
                // A sealed container here never reports less than 101325.
                if (chemContainer.fPa < 101325f)
                {
                    chemContainer.fPa = 101325f;
                }
            }
            else
            {
                //设置大气压
                chemContainer.fPa = 101325f;
            }
        }
        else
        {
            // Outside "2shiyanshi" the ideal-gas pressure is used whether or not the container is
            // sealed, with no lower bound.
            chemContainer.fPa = chemContainer.all_qiti_mol * Lab3D.standardR * chemContainer.wenduK / (chemContainer.fMaxV - (chemContainer.all_guti_tiji + chemContainer.all_yeti_tiji + son_tiji) * 0.000001f);
        }
        #endregion
    }
    /// <summary>
    /// Adds gas every time it is called, even if gas is already present; an environmentQiTi
    /// matching neither branch adds nothing. It reads wenduK as last set by UpdateChemContainer.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static void FreeObjGsaDX(ChemContainer chemContainer)
    {
        float zhonglei_mol;
        float N2_mol;
        float O2_mol;
        float CO2_mol;
        float Ar_mol;
        float Ne_mol;

        #region 释放二氧化碳
        //释放二氧化碳
        if (Lab3D.environmentQiTi == "二氧化碳")
        {
            // Moles of gas filling fMaxV at standard conditions, scaled by standardT / wenduK so a
            // hotter container receives fewer moles.
            zhonglei_mol = chemContainer.fMaxV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("CO2")], zhonglei_mol);
        }
        #endregion
        #region 释放空气
        //释放空气
        else if (Lab3D.environmentQiTi == "空气")
        {
            zhonglei_mol = chemContainer.fMaxV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK);
            // The five fractions sum to exactly 1 (0.78 + 0.21 + 0.0094 + 0.00031 + 0.00029), so
            // the mix has the same total moles as the CO2-only fill.
            N2_mol = zhonglei_mol * 0.78f;
            O2_mol = zhonglei_mol * 0.21f;
            CO2_mol = zhonglei_mol * 0.0094f;
            Ne_mol = zhonglei_mol * 0.00031f;
            Ar_mol = zhonglei_mol * 0.00029f;
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("N2")], N2_mol);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("O2")], O2_mol);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("CO2")], CO2_mol);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("Ne")], Ne_mol);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("Ar")], Ar_mol);
        }
        #endregion
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static void initGasDX(ChemContainer chemContainer)
    {
        float zhonglei_mol;
        float N2_mol;
        float O2_mol;
        float CO2_mol;
        float Ar_mol;
        float Ne_mol;

        // The first update refreshes all_qiti_tiji and wenduK; the fill below depends on both.
        UpdateChemContainer(chemContainer, 0);
        // Any gas already present blocks the fill, so repeated calls do not add air twice.
        if (chemContainer.all_qiti_tiji > 0.0000000001f)
        {
            return;
        }

        #region 释放二氧化碳
        //释放二氧化碳
        if (Lab3D.environmentQiTi == "二氧化碳")
        {
            zhonglei_mol = chemContainer.fMaxV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("CO2")], zhonglei_mol);
        }
        #endregion
        #region 释放空气
        //释放空气
        else if (Lab3D.environmentQiTi == "空气")
        {
            zhonglei_mol = chemContainer.fMaxV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK);
            N2_mol = zhonglei_mol * 0.78f;
            O2_mol = zhonglei_mol * 0.21f;
            CO2_mol = zhonglei_mol * 0.0094f;
            Ne_mol = zhonglei_mol * 0.00031f;
            Ar_mol = zhonglei_mol * 0.00029f;
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("N2")], N2_mol);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("O2")], O2_mol);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("CO2")], CO2_mol);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("Ne")], Ne_mol);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index("Ar")], Ar_mol);
        }
        #endregion

        // The second update brings totals, levels and fPa in line with the added gas; it also runs
        // when nothing was added.
        UpdateChemContainer(chemContainer, 0);
    }
}
