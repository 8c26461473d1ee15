/*
 * Fills fyw_nd with a value for each reactant of fcs, and scw_nd with one for each product, by
 * dividing each species' yp_mol by the summed yp_tiji of its group and multiplying by 1000. The
 * first pass over chemContainer.yp builds three group totals, chosen by i_wutai, and writes back
 * yp_tiji for WUTAI_QITI entries. The two later loops pick a total from the yp_biao_shi string of
 * each species. The 28850 group is also scaled by pressure and temperature. The result is false
 * when any needed total is below 1e-20 or any value exceeds 1e20 in magnitude.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class ChemKernel
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static bool fcs_nd(ChemContainer chemContainer, ChemFCS fcs, float[] fyw_nd, float[] scw_nd, int n)
    {
        int i, yp_index;
        bool testOK = true;
        float solutetiji = 0f, qiti_tiji = 0f, geti_per_tiji = 0f;

        // The totals are accumulated before either loop runs, so every species divides by the same
        // sums.
        for (i = 0; i < chemContainer.yp.Count; i++)
        {
            if (chemContainer.yp[i].i_wutai == ChemCommon.WUTAI_YETI)
            {
                solutetiji += chemContainer.yp_tiji[i];
            }
            else if (chemContainer.yp[i].i_wutai == ChemCommon.WUTAI_QITI)
            {
                // This overwrites the stored yp_tiji for these entries, so chemContainer is
                // changed as a side effect. For example, 0.01 mol gives 0.01 * Lab3D.standardV *
                // 1000.
                chemContainer.yp_tiji[i] = chemContainer.yp_mol[i] * Lab3D.standardV * 1000f;
                qiti_tiji += chemContainer.yp_tiji[i];
            }
            else if (chemContainer.yp[i].i_wutai == ChemCommon.WUTAI_GUTI)
            {
                geti_per_tiji += chemContainer.yp_tiji[i];
            }
        }

        for (i = 0; i < fcs.reactantCount; ++i)
        {
            yp_index = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, fcs.strReactant[i]);

            // Each string from getString is compared by value. A species whose yp_biao_shi matches
            // none of the branches leaves its fyw_nd slot unwritten, but the 1e20 check below
            // still reads it.
            if (yp_biao_shi(fcs.strReactant[i]) == GlobalData.funsOther.getString(67124) ||
                yp_biao_shi(fcs.strReactant[i]) == GlobalData.funsOther.getString(67242) ||
                yp_biao_shi(fcs.strReactant[i]) == GlobalData.funsOther.getString(67254))
            {
                // An empty or near-empty total gives 0 and marks the call as failed, so there is
                // no division by zero. Otherwise, 0.02 mol over a total of 100 gives 0.02 / 100 *
                // 1000 = 0.2.
                if (solutetiji < 1e-20f)
                {
                    fyw_nd[i] = 0f;
                    testOK = false;
                }
                else
                {
                    fyw_nd[i] = chemContainer.yp_mol[yp_index] / solutetiji * 1000f;
                }
            }
            else if (yp_biao_shi(fcs.strReactant[i]) == GlobalData.funsOther.getString(28850))
            {
                if (qiti_tiji < 1e-20f)
                {
                    fyw_nd[i] = 0f;
                    testOK = false;
                }
                else
                {
                    fyw_nd[i] = chemContainer.yp_mol[yp_index] / qiti_tiji * 1000f;
                }

                // Scales by pressure ratio times temperature ratio. With fPa = 2 * standardAP and
                // wenduK = standardT, the value doubles. A free object with a non-empty parentName
                // uses the parent container's pressure and temperature against Lab3D.environmentT.
                // A free object with no parent is left unscaled.
                if (!chemContainer.labObj.isFreeObject)
                    fyw_nd[i] = fyw_nd[i] * chemContainer.fPa / Lab3D.standardAP * Lab3D.standardT /
                                chemContainer.wenduK;
                else if (chemContainer.labObj.parentName != "")
                    fyw_nd[i] = fyw_nd[i] * chemContainer.parentLabObj.chemContainer.fPa / Lab3D.standardAP *
                                Lab3D.environmentT / chemContainer.parentLabObj.chemContainer.wenduK;
            }
            else if (yp_biao_shi(fcs.strReactant[i]) == GlobalData.funsOther.getString(28862))
            {
                if (geti_per_tiji < 1e-20f)
                {
                    fyw_nd[i] = 0f;
                    testOK = false;
                }
                else
                {
                    fyw_nd[i] = chemContainer.yp_mol[yp_index] / geti_per_tiji * 1000f;
                }
            }

            if (Math.Abs(fyw_nd[i]) > 1e20f)
                testOK = false;
        }

        for (i = 0; i < fcs.productCount; ++i)
        {
            yp_index = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, fcs.strProduct[i]);

            // Unlike reactants, a product that is not yet in the container gets 0 and does not
            // fail the call.
            if (yp_index == -1)
            {
                scw_nd[i] = 0f;
            }
            else if (yp_biao_shi(fcs.strProduct[i]) == GlobalData.funsOther.getString(67124) ||
                     yp_biao_shi(fcs.strProduct[i]) == GlobalData.funsOther.getString(67242) ||
                     yp_biao_shi(fcs.strProduct[i]) == GlobalData.funsOther.getString(67254))
            {
                if (solutetiji < 1e-20f)
                {
                    scw_nd[i] = 0f;
                    testOK = false;
                }
                else
                {
                    scw_nd[i] = chemContainer.yp_mol[yp_index] / solutetiji * 1000f;
                }
            }
            else if (yp_biao_shi(fcs.strProduct[i]) == GlobalData.funsOther.getString(28850))
            {
                if (qiti_tiji < 1e-20f)
                {
                    scw_nd[i] = 0f;
                    testOK = false;
                }
                else
                {
                    scw_nd[i] = chemContainer.yp_mol[yp_index] / qiti_tiji * 1000f;
                }

                // The same pressure and temperature scaling as for reactants is applied here to
                // products.
                if (!chemContainer.labObj.isFreeObject)
                    scw_nd[i] = scw_nd[i] * chemContainer.fPa / Lab3D.standardAP * Lab3D.standardT /
                                chemContainer.wenduK;
                else if (chemContainer.labObj.parentName != "")
                    scw_nd[i] = scw_nd[i] * chemContainer.parentLabObj.chemContainer.fPa / Lab3D.standardAP *
                                Lab3D.environmentT / chemContainer.parentLabObj.chemContainer.wenduK;
            }
            else if (yp_biao_shi(fcs.strProduct[i]) == GlobalData.funsOther.getString(28862))
            {
                if (geti_per_tiji < 1e-20f)
                {
                    scw_nd[i] = 0f;
                    testOK = false;
                }
                else
                {
                    scw_nd[i] = chemContainer.yp_mol[yp_index] / geti_per_tiji * 1000f;
                }
            }

            if (Math.Abs(scw_nd[i]) > 1e20f)
                testOK = false;
        }

        // Arrays are still filled when this returns false, with zeros for the failed species.
        return testOK;
    }
}
