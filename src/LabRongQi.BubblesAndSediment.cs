/*
 * Drives two per-container particle effects from the chemistry state on each call: bubbles, with
 * rates and sizes taken from the container's bubble mole amounts, and sediment, emitted or queued
 * per species from its added and reduced precipitate amounts. Both methods read
 * `labObj.chemContainer` and write to the `ParticleSystem` references held by `labObj.labRongQi`.
 * The sediment method also consumes the amounts it turns into particles, leaving only the
 * remainder for the next call. When `Lab3D.iPlayStation` is not 1, both methods only pause their
 * systems, so particles freeze in place.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.CompilerServices;

public partial class LabRongQi : MonoBehaviour
{
    #region 气泡特效
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DrawQiPao(LabObjectChem labObj, ref GameObject gmePSQiPaoTypeA, ref GameObject gmePSQiPaoTypeB)
    {
        if (Lab3D.iPlayStation == 1)
        {
            if (labObj.chemContainer == null)
            {
                return;
            }
            // Bubbles need both a gas amount above 1e-08 and more than 0.1 of liquid; the else
            // branch handles either condition failing.
            if (labObj.chemContainer.qi_pao_molA > 1e-08 && labObj.labRongQi.liquidV > 0.1f)
            {
                // The emission rate grows with the gas amount and falls with frame time, so the
                // same amount released in a shorter frame gives a higher per-second rate.
                float psSolidQiPaoNorSpeed = labObj.chemContainer.qi_pao_molA * Lab3D.standardV / 1.0E-6f * ChemCommon.fQiPaoRate / Time.deltaTime;//uL/s = (mol / mL) * uL / 10^-6 * fQiPaoRate / s
                //固态气泡的大小
                float psSolidQiPaoStartSize = 0.0012407f;
                // Rates above 500 are capped, and the excess goes into particle size by the cube
                // root, which keeps rate times size cubed unchanged. For example, a rate of 4000
                // gives a ratio of 8 and a cube root of 2, so the size becomes 0.0024814 at a rate
                // of 500. A rate of 64000 would give about 0.00625, which the cap at 0.005 cuts
                // back; that cap is reached from a rate of about 32700.
                if (psSolidQiPaoNorSpeed > 500f)
                {
                    psSolidQiPaoStartSize *= Mathf.Pow(psSolidQiPaoNorSpeed / 500f, 1f / 3f);//将过快时的速度转移到特效大小上
                    psSolidQiPaoNorSpeed = 500f;
                    if (psSolidQiPaoStartSize > 0.005f)
                    {
                        psSolidQiPaoStartSize = 0.005f;
                    }
                }
                if (gmePSQiPaoTypeA != null)
                {
                    gmePSQiPaoTypeA.transform.localPosition = new Vector3(labObj.labRongQi.psSolidQiPaoPosition.x + labObj.labRongQi.psSolidQiPaoXPianYi,
                        labObj.labRongQi.psSolidQiPaoPosition.y, labObj.labRongQi.psSolidQiPaoPosition.z);
                    labObj.labRongQi.shapeSolidQiPao.radius = labObj.labRongQi.psSolidQiPaoR;
                    // The spawn shape radius never goes below 0.005, however small `psSolidQiPaoR`
                    // is.
                    if (labObj.labRongQi.shapeSolidQiPao.radius < 0.005f)
                    {
                        labObj.labRongQi.shapeSolidQiPao.radius = 0.005f;
                    }
                    // In the two scenes whose names come from these lookups, the radius and rate
                    // are fixed and replace both the clamp and the 500 cap. The size computed
                    // above still applies.
                    if (SceneManager.GetActiveScene().name.Equals(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69678)))
                    {
                        labObj.labRongQi.shapeSolidQiPao.radius = 0.015f;
                        psSolidQiPaoNorSpeed = 300f;
                    }
                    if (SceneManager.GetActiveScene().name.Equals(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68182)))
                    {
                        labObj.labRongQi.shapeSolidQiPao.radius = 0.002f;
                        psSolidQiPaoNorSpeed = 200f;
                    }
                    ParticleSystem.MainModule psSolidQiPaoMain = labObj.labRongQi.psSolidQiPao.main;
                    psSolidQiPaoMain.startSize = psSolidQiPaoStartSize;
                    // The system is started and emission is switched on every time there is gas,
                    // and the rate is refreshed each call.
                    labObj.labRongQi.psSolidQiPao.Play();
                    labObj.labRongQi.emSolidQiPao.rateOverTime = new ParticleSystem.MinMaxCurve(psSolidQiPaoNorSpeed);
                    labObj.labRongQi.emSolidQiPao.enabled = true;
                }
            }
            else if (gmePSQiPaoTypeA != null)
            {
                // With almost no liquid, existing bubbles are removed at once by `Clear` and
                // `Stop`. Otherwise only emission is disabled, so bubbles already alive finish
                // their lifetime.
                if (labObj.labRongQi.liquidV <= 0.1f)
                {
                    labObj.labRongQi.psSolidQiPao.Clear();
                    labObj.labRongQi.psSolidQiPao.Stop();
                }
                else
                {
                    labObj.labRongQi.emSolidQiPao.rateOverDistance = new ParticleSystem.MinMaxCurve(0f);
                    labObj.labRongQi.emSolidQiPao.enabled = false;
                }
            }
            // The second bubble system follows the same threshold, rate and size rules, but uses
            // `qi_pao_molB`.
            if (labObj.chemContainer.qi_pao_molB > 1e-08 && labObj.labRongQi.liquidV > 0.1f)
            {
                float psLiquidQiPaoNorSpeed = labObj.chemContainer.qi_pao_molB * Lab3D.standardV / 1.0E-6f * ChemCommon.fQiPaoRate / Time.deltaTime;
                //液态态气泡的大小
                float psLiquidQiPaoStartSize = 0.0012407f;
                if (psLiquidQiPaoNorSpeed > 500f)
                {
                    psLiquidQiPaoStartSize *= Mathf.Pow(psLiquidQiPaoNorSpeed / 500f, 1f / 3f);
                    psLiquidQiPaoNorSpeed = 500f;
                    if (psLiquidQiPaoStartSize > 0.005f)
                    {
                        psLiquidQiPaoStartSize = 0.005f;
                    }
                }
                if (gmePSQiPaoTypeB != null)
                {
                    gmePSQiPaoTypeB.transform.localPosition = new Vector3(labObj.labRongQi.psLiquidQiPaoPosition.x,
                                labObj.labRongQi.psLiquidQiPaoPosition.y, labObj.labRongQi.psLiquidQiPaoPosition.z);
                    // The shape length reaches from the emitter's height up to `psLiquidQiPaoH`.
                    // For example, with a height of 0.09 and an emitter y of 0.02, the length is
                    // 0.07.
                    labObj.labRongQi.shapeLiquidQiPao.length = labObj.labRongQi.psLiquidQiPaoH - gmePSQiPaoTypeB.transform.localPosition.y;
                    ParticleSystem.MainModule psLiquidQiPaoMain = labObj.labRongQi.psLiquidQiPao.main;
                    psLiquidQiPaoMain.startSize = psLiquidQiPaoStartSize;
                    labObj.labRongQi.emLiquidQiPao.rateOverTime = new ParticleSystem.MinMaxCurve(psLiquidQiPaoNorSpeed);
                    // The system is cleared and restarted only when it is not already playing, so
                    // leftover particles from an earlier run are dropped before emission starts
                    // again.
                    if (!labObj.labRongQi.psLiquidQiPao.isPlaying)
                    {
                        labObj.labRongQi.psLiquidQiPao.Clear();
                        labObj.labRongQi.psLiquidQiPao.Play();
                    }
                }
            }
            else if (gmePSQiPaoTypeB != null)//将过小的粒子请0
            {
                // With almost no liquid, bubbles are cleared at once. Otherwise `Stop` is called
                // only if the system is not already stopped, and by default that lets live bubbles
                // rise out.
                if (labObj.labRongQi.liquidV <= 0.1f)
                {
                    labObj.labRongQi.psLiquidQiPao.Clear();
                    labObj.labRongQi.psLiquidQiPao.Stop();
                }
                else
                {
                    if (!labObj.labRongQi.psLiquidQiPao.isStopped)
                    {
                        labObj.labRongQi.psLiquidQiPao.Stop();
                    }
                }
            }
        }
        else if (labObj.chemContainer != null)
        {
            // Outside play state 1, the systems are paused rather than stopped, so visible bubbles
            // hold still and can resume.
            if (gmePSQiPaoTypeA != null)
            {
                labObj.labRongQi.psSolidQiPao.Pause();
            }
            if (gmePSQiPaoTypeB != null)
            {
                labObj.labRongQi.psLiquidQiPao.Pause();
            }
        }
    }
    #endregion




    #region 沉淀特效
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DrawChenDian(LabObjectChem labObj, ref GameObject gmePSChenDianTypeA, ref GameObject gmePSChenDianTypeB)
    {
        // Emitter heights are derived from the cut plane. For example, a plane y of 0.08 puts the
        // A emitter at 0.06 and the B emitter at 0.04.
        psChenDianTypeAPosition = new Vector3(psChenDianTypeAPosition.x, cutPlanePosition.y * 0.75f, psChenDianTypeAPosition.z);
        psChenDianTypeBPosition = new Vector3(psChenDianTypeAPosition.x, cutPlanePosition.y * 0.5f, psChenDianTypeAPosition.z);
        // The per-call counters are reset before anything else, including when the method returns
        // early or is not in play state 1. The reduce lists therefore only ever describe the
        // current call.
        emitCountChenDianA = 0;
        reduceCountChenDianA = 0;
        emitCountChenDianB = 0;
        reduceCountChenDianB = 0;
        psReduceCountA = 0;
        psReduceCountB = 0;
        if (Lab3D.iPlayStation == 1)
        {
            if (labObj.chemContainer == null)
            {
                return;
            }
            //沉淀粒子的大小
            float psChenDianStartSize = 0.003f;
            ParticleSystem.EmitParams emitParams = new ParticleSystem.EmitParams();
            bool playChenDianA = false;
            bool playChenDianB = false;
            // Each species in `yp` is handled in turn, and `chendian_mol_add` and
            // `chendian_mol_reduce` are indexed in step with it.
            for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
            {
                string symbol = labObj.chemContainer.yp[i].symbol;
                int chenDianType = 1;//1：A沉淀粒子,2:B沉淀粒子
                // Five species, identified by symbol, go to the B sediment system; every other
                // species goes to A.
                if (symbol == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73538)
                    || symbol == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73560)
                    || symbol == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73580)
                    || symbol == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73602)
                    || symbol == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73618))
                {
                    chenDianType = 2;
                }
                Color chenDianColor = new Color(labObj.chemContainer.yp[i].color_R, labObj.chemContainer.yp[i].color_G, labObj.chemContainer.yp[i].color_B);
                // New precipitate turns into particles only once more than 1e-05 has built up.
                if (labObj.chemContainer.chendian_mol_add[i] > 1e-05f)
                {
                    if (chenDianType == 1)
                    {
                        playChenDianA = true;
                        gmePSChenDianTypeA.transform.localPosition = new Vector3(labObj.labRongQi.psChenDianTypeAPosition.x + labObj.labRongQi.psChenDianTypeAXPianYi,
                            labObj.labRongQi.psChenDianTypeAPosition.y + psChenDianStartSize, labObj.labRongQi.psChenDianTypeAPosition.z);
                        ParticleSystem.MainModule psMaiMain = labObj.labRongQi.psChenDianTypeA.main;
                        psMaiMain.startSize = psChenDianStartSize;
                        ParticleSystem.VelocityOverLifetimeModule psMaiVelocity = labObj.labRongQi.psChenDianTypeA.velocityOverLifetime;
                        psMaiVelocity.z = new ParticleSystem.MinMaxCurve(0f);
                        // Rate-based emission is set to zero, so particles come only from the
                        // explicit `Emit` burst below, tinted with the species color.
                        emChenDianTypeA.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
                        labObj.labRongQi.emChenDianTypeA.enabled = true;
                        // The count is truncated to an int, and only the part actually emitted is
                        // subtracted. For example, 3.7e-05 at a rate of 1 emits 3 particles and
                        // leaves 0.7e-05, which stays below the threshold until more is added.
                        emitCountChenDianA = (int)(labObj.chemContainer.chendian_mol_add[i] / 1e-05f * ChemCommon.fChenDianRate);
                        labObj.chemContainer.chendian_mol_add[i] -= emitCountChenDianA / ChemCommon.fChenDianRate * 1e-05f;
                        if (emitCountChenDianA > 0)
                        {
                            emitParams.startColor = chenDianColor;
                            psChenDianTypeA.Emit(emitParams, emitCountChenDianA);
                        }
                    }
                    else
                    {
                        playChenDianB = true;
                        gmePSChenDianTypeB.transform.localPosition = new Vector3(labObj.labRongQi.psChenDianTypeBPosition.x + labObj.labRongQi.psChenDianTypeBXPianYi,
                            labObj.labRongQi.psChenDianTypeBPosition.y + psChenDianStartSize, labObj.labRongQi.psChenDianTypeBPosition.z);
                        ParticleSystem.MainModule psMaiMain = labObj.labRongQi.psChenDianTypeB.main;
                        psMaiMain.startSize = psChenDianStartSize;
                        ParticleSystem.VelocityOverLifetimeModule psMaiVelocity = labObj.labRongQi.psChenDianTypeB.velocityOverLifetime;
                        psMaiVelocity.z = new ParticleSystem.MinMaxCurve(0f);
                        emChenDianTypeB.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
                        labObj.labRongQi.emChenDianTypeB.enabled = true;
                        emitCountChenDianB = (int)(labObj.chemContainer.chendian_mol_add[i] / 1e-05f * ChemCommon.fChenDianRate);
                        labObj.chemContainer.chendian_mol_add[i] -= emitCountChenDianB / ChemCommon.fChenDianRate * 1e-05f;
                        if (emitCountChenDianB > 0)
                        {
                            emitParams.startColor = chenDianColor;
                            psChenDianTypeB.Emit(emitParams, emitCountChenDianB);
                        }
                    }
                }
                // Dissolved precipitate is not removed here. Instead, its particle count and color
                // are appended to the reduce lists at index `psReduceCountA` or `psReduceCountB`,
                // one entry for each qualifying species.
                if (labObj.chemContainer.chendian_mol_reduce[i] > 1e-05f)
                {
                    if (chenDianType == 1)
                    {
                        playChenDianA = true;
                        reduceCountChenDianA = (int)(labObj.chemContainer.chendian_mol_reduce[i] / 1e-05f * ChemCommon.fChenDianRate);
                        psReducePSCountA[psReduceCountA] = reduceCountChenDianA;
                        psReducePSColorA[psReduceCountA] = chenDianColor;
                        psReduceCountA++;
                        labObj.chemContainer.chendian_mol_reduce[i] -= reduceCountChenDianA / ChemCommon.fChenDianRate * 1e-05f;
                        // The subtraction is floored at zero so that rounding cannot leave a
                        // negative amount.
                        if (labObj.chemContainer.chendian_mol_reduce[i] < 0f)
                        {
                            labObj.chemContainer.chendian_mol_reduce[i] = 0f;
                        }
                    }
                    else
                    {
                        playChenDianB = true;
                        reduceCountChenDianB = (int)(labObj.chemContainer.chendian_mol_reduce[i] / 1e-05f * ChemCommon.fChenDianRate);
                        psReducePSCountB[psReduceCountB] = reduceCountChenDianB;
                        psReducePSColorB[psReduceCountB] = chenDianColor;
                        psReduceCountB++;
                        labObj.chemContainer.chendian_mol_reduce[i] -= reduceCountChenDianB / ChemCommon.fChenDianRate * 1e-05f;
                        if (labObj.chemContainer.chendian_mol_reduce[i] < 0f)
                        {
                            labObj.chemContainer.chendian_mol_reduce[i] = 0f;
                        }
                    }
                }
            }
            // `Play` is called once after the loop, and only for systems that had any species
            // added or reduced in this call.
            if (playChenDianA)
            {
                labObj.labRongQi.psChenDianTypeA.Play();
            }
            if (playChenDianB)
            {
                labObj.labRongQi.psChenDianTypeB.Play();
            }
        }
        else if (labObj.chemContainer != null)
        {
            // Outside play state 1, both sediment systems are paused when present, freezing the
            // settled particles.
            if (labObj.labRongQi.psChenDianTypeA != null)
            {
                labObj.labRongQi.psChenDianTypeA.Pause();
            }
            if (labObj.labRongQi.psChenDianTypeB != null)
            {
                labObj.labRongQi.psChenDianTypeB.Pause();
            }
        }
    }
    #endregion
}
