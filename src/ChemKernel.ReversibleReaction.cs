/*
 * Advances one reversible reaction, fcs[i], of a container toward its equilibrium constant
 * fBalance during one time step. Each pass finds the limiting amounts, asks fcs_nd for
 * concentrations and forms the quotient of product over reactant concentrations raised to their
 * coefficients. It then moves moles forward or backward by a step that halves on each pass. The
 * loop stops when the quotient is within a ten-thousandth of fBalance, when both sides are near
 * zero, when fcs_nd fails, or once a step hits the cap fSpeed * fStepTime * d_fanying_sd. Every
 * change is written straight into yp_mol, the precipitate counters and qi_pao_molB.
 */
using System;
using UnityEngine;

public static partial class ChemKernel
{
    /// <summary>
    /// i indexes chemContainer.fcs; d_fanying_sd and fStepTime only scale the cap on each pass's
    /// step, so a larger product lets a single call move further before it ends.
    /// </summary>
    private static void fanying_keni(ChemContainer chemContainer, int i, float d_fanying_sd, float fStepTime)
    {
        float minRatio = 0f;
        // The buffers hold 10 species per side, the same size passed to fcs_nd, so a reaction with
        // more than 10 reactants or products would index past their end.
        float[] reactantConc = new float[10];
        float[] reactantPower = new float[10];
        float[] productConc = new float[10];
        float[] productPower = new float[10];
        // balance is the target quotient and also scales the tolerance used to decide that
        // equilibrium has been reached.
        float balance = chemContainer.fcs[i].fBalance;
        float reactantAmount = 0f;
        float productAmount = 0f;
        // stepBase persists across passes and across changes of direction, so after an overshoot
        // the move back starts at half the previous step, which narrows the search toward balance.
        float stepBase = 0f;
        while (true)
        {
            // This finds the limiting reactant as the smallest moles divided by coefficient, e.g.
            // 0.6 mol at coefficient 2 and 0.5 mol at coefficient 1 give ratios 0.3 and 0.5, so
            // reactantAmount becomes 0.3.
            for (int j = 0; j < chemContainer.fcs[i].reactantCount; j++)
            {
                float ratio = chemContainer.yp_mol[ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, chemContainer.fcs[i].strReactant[j])] / chemContainer.fcs[i].iReactant[j];
                if (j == 0 || minRatio > ratio)
                {
                    minRatio = ratio;
                    reactantAmount = minRatio;
                }
            }
            // minRatio is reset at j == 0, so productAmount is the smallest product ratio,
            // independent of the reactant result.
            for (int j = 0; j < chemContainer.fcs[i].productCount; j++)
            {
                float ratio = chemContainer.yp_mol[ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, chemContainer.fcs[i].strProduct[j])] / chemContainer.fcs[i].iProduct[j];
                if (j == 0 || minRatio > ratio)
                {
                    minRatio = ratio;
                    productAmount = minRatio;
                }
            }
            // fcs_nd fills both concentration arrays; if it reports failure, nothing further
            // changes in this call.
            if (!ChemKernel.fcs_nd(chemContainer, chemContainer.fcs[i], reactantConc, productConc, 10))
            {
                return;
            }
            // The exponents of the quotient are the stoichiometric coefficients.
            for (int j = 0; j < chemContainer.fcs[i].reactantCount; j++)
            {
                reactantPower[j] = chemContainer.fcs[i].iReactant[j];
            }
            for (int j = 0; j < chemContainer.fcs[i].productCount; j++)
            {
                productPower[j] = chemContainer.fcs[i].iProduct[j];
            }
            float reactantTerm = 1f;
            float productTerm = 1f;
            for (int j = 0; j < chemContainer.fcs[i].reactantCount; j++)
            {
                reactantTerm *= Mathf.Pow(reactantConc[j], reactantPower[j]);
            }
            for (int j = 0; j < chemContainer.fcs[i].productCount; j++)
            {
                productTerm *= Mathf.Pow(productConc[j], productPower[j]);
            }
            // With both sides effectively empty, neither direction can move anything.
            if (productTerm < 1E-30f && reactantTerm < 1E-30f)
            {
                return;
            }
            bool noReactant = false;
            float quotient = 0f;
            // With no reactants the quotient is unbounded, so only the reverse branch can be
            // taken.
            if (reactantTerm < 1E-30f)
            {
                noReactant = true;
            }
            else
            {
                quotient = productTerm / reactantTerm;
                // The tolerance is relative, e.g. balance 2.0 accepts quotients from 1.9998 to
                // 2.0002.
                if (Math.Abs(quotient - balance) < balance / 10000f)
                {
                    return;
                }
            }
            bool limited = false;
            // A quotient below balance means there are too few products, so reactants are
            // converted forward.
            if (!noReactant && quotient < balance)
            {
                // If the ratio-based amount is near zero, the limiting reactant's raw moles, not
                // divided by its coefficient, are used instead so that a starting step can still
                // be sized.
                if (reactantAmount < 1E-30f)
                {
                    for (int j = 0; j < chemContainer.fcs[i].reactantCount; j++)
                    {
                        int index = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, chemContainer.fcs[i].strReactant[j]);
                        float ratio = chemContainer.yp_mol[index] / chemContainer.fcs[i].iReactant[j];
                        if (j == 0 || minRatio > ratio)
                        {
                            minRatio = ratio;
                            reactantAmount = chemContainer.yp_mol[index];
                        }
                    }
                }
                // The first pass takes half the available amount and each later pass halves it
                // again, e.g. reactantAmount 0.3 gives 0.15, 0.075, 0.0375, so steps in one
                // direction sum to less than 0.3.
                if (stepBase < 1E-30f)
                {
                    stepBase = reactantAmount / 2f;
                }
                else
                {
                    stepBase /= 2f;
                }
                float step = stepBase;
                // Hitting the cap sets limited, which ends the call once this pass has been
                // applied.
                if (step > chemContainer.fcs[i].fSpeed * fStepTime * d_fanying_sd)
                {
                    step = chemContainer.fcs[i].fSpeed * fStepTime * d_fanying_sd;
                    limited = true;
                }
                for (int j = 0; j < chemContainer.fcs[i].reactantCount; j++)
                {
                    int index = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, chemContainer.fcs[i].strReactant[j]);
                    // Each species changes by its coefficient times the same step, so the moles
                    // keep the reaction's proportions.
                    float molChange = chemContainer.fcs[i].iReactant[j] * step;
                    // fLastMol ends up holding the change of the last reactant in the list; a
                    // positive value marks the forward direction.
                    chemContainer.fcs[i].fLastMol = molChange;
                    chemContainer.yp_mol[index] -= molChange;
                    // For reactants whose yp_biao_shi tag starts with QIPAO, the amount used is
                    // also taken from chendian_mol without going below zero, and the part removed
                    // is added to chendian_mol_reduce.
                    if (ChemKernel.yp_biao_shi(chemContainer.fcs[i].strReactant[j]).StartsWith("QIPAO") && chemContainer.chendian_mol[index] > 0f)
                    {
                        if (chemContainer.chendian_mol[index] > molChange)
                        {
                            chemContainer.chendian_mol[index] -= molChange;
                            chemContainer.chendian_mol_reduce[index] += molChange;
                        }
                        else
                        {
                            chemContainer.chendian_mol_reduce[index] += chemContainer.chendian_mol[index];
                            chemContainer.chendian_mol[index] = 0f;
                        }
                    }
                }
                for (int j = 0; j < chemContainer.fcs[i].productCount; j++)
                {
                    int index = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, chemContainer.fcs[i].strProduct[j]);
                    float molChange = chemContainer.fcs[i].iProduct[j] * step;
                    chemContainer.yp_mol[index] += molChange;
                    // Solid products count as precipitate only when liquidV exceeds 0.01.
                    if (chemContainer.yp[index].i_wutai == ChemCommon.WUTAI_GUTI && chemContainer.liquidV > 0.01)
                    {
                        chemContainer.chendian_mol[index] += molChange;
                        chemContainer.chendian_mol_add[index] += molChange;
                    }
                    // Gas made here adds to qi_pao_molB; the reverse direction takes gas it uses up
                    // away from it.
                    if (chemContainer.yp[index].i_wutai == ChemCommon.WUTAI_QITI)
                    {
                        chemContainer.qi_pao_molB = chemContainer.qi_pao_molB + molChange;
                    }
                }
            }
            else if (noReactant || quotient > balance)
            {
                // This is the reverse direction, taken when the quotient is above balance or there
                // are no reactants, and it sizes its step on the product side exactly as the
                // forward branch does on the reactant side.
                if (productAmount < 1E-30f)
                {
                    for (int j = 0; j < chemContainer.fcs[i].productCount; j++)
                    {
                        int index = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, chemContainer.fcs[i].strProduct[j]);
                        float ratio = chemContainer.yp_mol[index] / chemContainer.fcs[i].iProduct[j];
                        if (j == 0 || minRatio > ratio)
                        {
                            minRatio = ratio;
                            productAmount = chemContainer.yp_mol[index];
                        }
                    }
                }
                if (stepBase < 1E-30f)
                {
                    stepBase = productAmount / 2f;
                }
                else
                {
                    stepBase /= 2f;
                }
                float step = stepBase;
                if (step > chemContainer.fcs[i].fSpeed * fStepTime * d_fanying_sd)
                {
                    step = chemContainer.fcs[i].fSpeed * fStepTime * d_fanying_sd;
                    limited = true;
                }
                for (int j = 0; j < chemContainer.fcs[i].reactantCount; j++)
                {
                    int index = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, chemContainer.fcs[i].strReactant[j]);
                    float molChange = chemContainer.fcs[i].iReactant[j] * step;
                    // A negative fLastMol marks the reverse direction.
                    chemContainer.fcs[i].fLastMol = -molChange;
                    chemContainer.yp_mol[index] += molChange;
                    // In this branch reactant moles go up, so matching QIPAO precipitate grows
                    // with them, mirroring how the forward branch adds solid products.
                    if (ChemKernel.yp_biao_shi(chemContainer.fcs[i].strReactant[j]).StartsWith("QIPAO") && chemContainer.chendian_mol[index] > 0f)
                    {
                        chemContainer.chendian_mol[index] += molChange;
                        chemContainer.chendian_mol_add[index] += molChange;
                    }
                }
                for (int j = 0; j < chemContainer.fcs[i].productCount; j++)
                {
                    int index = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, chemContainer.fcs[i].strProduct[j]);
                    float molChange = chemContainer.fcs[i].iProduct[j] * step;
                    chemContainer.yp_mol[index] -= molChange;
                    // A solid product that is being consumed is taken out of the precipitate
                    // counters here, clamped so chendian_mol never drops below zero.
                    if (chemContainer.yp[index].i_wutai == ChemCommon.WUTAI_GUTI && chemContainer.liquidV > 0.01 && chemContainer.chendian_mol[index] > 0f)
                    {
                        if (chemContainer.chendian_mol[index] > molChange)
                        {
                            chemContainer.chendian_mol[index] -= molChange;
                            chemContainer.chendian_mol_reduce[index] += molChange;
                        }
                        else
                        {
                            chemContainer.chendian_mol_reduce[index] += chemContainer.chendian_mol[index];
                            chemContainer.chendian_mol[index] = 0f;
                        }
                    }
                    if (chemContainer.yp[index].i_wutai == ChemCommon.WUTAI_QITI)
                    {
                        chemContainer.qi_pao_molB = chemContainer.qi_pao_molB - molChange;
                    }
                }
            }
            else
            {
                // This is reached only when neither comparison holds, for example when the
                // quotient exactly equals balance.
                return;
            }
            // Without a cap the loop repeats, recomputing the quotient and moving by a halved
            // stepBase.
            if (limited)
            {
                return;
            }
        }
    }
}
