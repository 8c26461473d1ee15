/*
 * Works out the colour and transparency of the liquid in a ChemContainer and stores the result in
 * liquidColor and the container's YeTi_Color. MixYeTi first blends the colours of the liquid-state
 * entries, weighting each by its volume share and its darkness. It then blends dissolved or ionic
 * solutes by concentration and mixes the two results by darkness. Next it derives a pH from two
 * tracked concentrations and lets indicator entries shift or replace the colour, then darkens it,
 * sets alpha from lightness and clouds it toward grey for precipitate. The entries are read
 * through the parallel lists yp, yp_tiji, yp_mol and chendian_mol, which share one index.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class LabRongQi : MonoBehaviour
{

    /// <summary>
    /// 计算YeTi的颜色
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MixYeTi(ChemContainer chemContainer)
    {
        //液体总体积
        float sum_tiji = 0f;
        //水的体积
        float shui_tiji = 0f;
        // Count of entries filled in the scratch arrays below; the liquid pass fills them first,
        // and the solute pass resets this count and reuses the same arrays.
        int i_dangqianshuzhong = 0;
        // Scratch arrays hold the blended red, green, blue and lightness of each entry; each pass
        // writes at most one slot per yp entry, so 300 slots bound how many contributing entries
        // one pass can record.
        float[] rshuzhong = new float[300];
        float[] gshuzhong = new float[300];
        float[] bshuzhong = new float[300];
        float[] Lshuzhong = new float[300];
        //水的颜色
        float shui_r = ChemCommon.yp_shui.color_R;
        float shui_g = ChemCommon.yp_shui.color_G;
        float shui_b = ChemCommon.yp_shui.color_B;
        // Nshuzhong holds each recorded entry's share and Nsum their total, used to normalize the
        // weights. The share is the volume fraction for liquids and the scaled concentration for
        // solutes.
        float[] Nshuzhong = new float[300];
        float Nsum = 0f;
        float Lsum = 0f;
        // Totals the volume of every liquid-state entry and takes the water volume from the entry
        // that is ChemCommon.yp_shui by reference. If water appears more than once the last entry
        // wins, and if it is absent shui_tiji stays 0.
        for (int i = 0; i < chemContainer.yp.Count; i = i + 1)
        {
            if (chemContainer.yp[i].i_wutai == ChemCommon.WUTAI_YETI)
            {
                //存在液体
                sum_tiji += chemContainer.yp_tiji[i];
            }
            if (chemContainer.yp[i] == ChemCommon.yp_shui)
            {
                shui_tiji = chemContainer.yp_tiji[i];
            }
        }
        // With no liquid the colour becomes fully transparent white, and the method returns before
        // all_yeti_tiji or YeTi_Color are written.
        if (sum_tiji < 1e-10f)
        {
            liquidColor = new Color(1, 1, 1, 0);
            return;
        }

        float xilv;
        float xishu;
        float H;
        float S;
        //液体的颜色
        for (int i = 0; i < chemContainer.yp.Count; i = i + 1)
        {
            if (chemContainer.yp[i].i_wutai != ChemCommon.WUTAI_YETI)
            {
                continue;
            }
            // xilv is the entry's share of the total liquid volume; shares under 0.0003 are
            // dropped entirely and add nothing to Nsum.
            xilv = chemContainer.yp_tiji[i] / sum_tiji;
            if (xilv < 0.0003f)
            {
                continue;
            }
            Nshuzhong[i_dangqianshuzhong] = xilv;
            Nsum += xilv;
            // Nearly pure liquids keep their own colour; the rest are tinted toward water colour
            // along a log curve.
            if (xilv > 0.99f)
            {
                rshuzhong[i_dangqianshuzhong] = chemContainer.yp[i].color_R;
                gshuzhong[i_dangqianshuzhong] = chemContainer.yp[i].color_G;
                bshuzhong[i_dangqianshuzhong] = chemContainer.yp[i].color_B;
            }
            else
            {
                // xishu = log2(100*xilv + 1) / 6.659. So xilv 0.5 gives log2(51)/6.659 ≈ 0.85, and
                // xilv 0.99 gives log2(100)/6.659 ≈ 0.998, which meets the pure-colour branch.
                // xilv 0.0003 gives about 0.006, almost water colour.
                xishu = Mathf.Log10(xilv * 100f + 1f) / Mathf.Log10(2f) / 6.659f;
                rshuzhong[i_dangqianshuzhong] = chemContainer.yp[i].color_R * xishu + shui_r * (1f - xishu);
                gshuzhong[i_dangqianshuzhong] = chemContainer.yp[i].color_G * xishu + shui_g * (1f - xishu);
                bshuzhong[i_dangqianshuzhong] = chemContainer.yp[i].color_B * xishu + shui_b * (1f - xishu);
            }
            RGB2HSL(new Color(rshuzhong[i_dangqianshuzhong], gshuzhong[i_dangqianshuzhong], bshuzhong[i_dangqianshuzhong]), out H, out S, out Lshuzhong[i_dangqianshuzhong]);
            // Lsum accumulates darkness (1 minus lightness), so darker liquids can weigh more in
            // the blend below.
            Lsum += 1f - Lshuzhong[i_dangqianshuzhong];
            i_dangqianshuzhong = i_dangqianshuzhong + 1;
        }

        float r = 0f;
        float g = 0f;
        float b = 0f;
        float quanzhong;
        for (int i = 0; i < i_dangqianshuzhong; i = i + 1)
        {
            // The weight is the square root of volume share times darkness share. One liquid alone
            // gets sqrt(1*1) = 1 and keeps its colour, and two equal volumes of equal darkness
            // each get sqrt(0.5*0.5) = 0.5.
            quanzhong = Mathf.Sqrt(Nshuzhong[i] / Nsum * (1f - Lshuzhong[i]) / Lsum);
            r += rshuzhong[i] * quanzhong;
            g += gshuzhong[i] * quanzhong;
            b += bshuzhong[i] * quanzhong;
        }
        float yeti_r = r;
        float yeti_g = g;
        float yeti_b = b;

        //溶质的颜色
        i_dangqianshuzhong = 0;
        Nsum = 0f;
        // lizi turns on when the symbol from KX0HrYNeb(73418) is present above 0.0001 mol. That
        // sends solute handling to the second loop, which only counts that symbol and the one from
        // KX0HrYNeb(73434).
        bool lizi = false;
        for (int i = 0; i < chemContainer.yp.Count; i = i + 1)
        {
            if (chemContainer.yp[i].symbol == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73418) && chemContainer.yp_mol[i] > 0.0001f)
            {
                lizi = true;
                break;
            }
        }
        if (!lizi)
        {
            for (int i = 0; i < chemContainer.yp.Count; i = i + 1)
            {
                // Only dissolved or ionic entries with a positive amount count, and near-black
                // solutes are skipped so they never darken the mix.
                if (chemContainer.yp[i].i_wutai != ChemCommon.WUTAI_RONGJIE && chemContainer.yp[i].i_wutai != ChemCommon.WUTAI_LIZI)
                {
                    continue;
                }
                if (!(chemContainer.yp_mol[i] > 1e-10f))
                {
                    continue;
                }
                if (chemContainer.yp[i].color_R < 0.001f && chemContainer.yp[i].color_G < 0.001f && chemContainer.yp[i].color_B < 0.001f)
                {
                    continue;
                }
                // Concentration is moles over the total liquid volume, times 1000; at 1 or more
                // the solute shows its full colour.
                xilv = chemContainer.yp_mol[i] / sum_tiji * 1000f;
                Nshuzhong[i_dangqianshuzhong] = xilv;
                Nsum += xilv;
                if (xilv >= 1f)
                {
                    rshuzhong[i_dangqianshuzhong] = chemContainer.yp[i].color_R;
                    gshuzhong[i_dangqianshuzhong] = chemContainer.yp[i].color_G;
                    bshuzhong[i_dangqianshuzhong] = chemContainer.yp[i].color_B;
                }
                else
                {
                    // This is the same log curve used for liquids. At xilv 1, log2(101)/6.659 ≈
                    // 1.0, so both branches agree, and at xilv 0.1 it gives log2(11)/6.659 ≈ 0.52.
                    xishu = Mathf.Log10(xilv * 100f + 1f) / Mathf.Log10(2f) / 6.659f;
                    rshuzhong[i_dangqianshuzhong] = chemContainer.yp[i].color_R * xishu + shui_r * (1f - xishu);
                    gshuzhong[i_dangqianshuzhong] = chemContainer.yp[i].color_G * xishu + shui_g * (1f - xishu);
                    bshuzhong[i_dangqianshuzhong] = chemContainer.yp[i].color_B * xishu + shui_b * (1f - xishu);
                }
                i_dangqianshuzhong = i_dangqianshuzhong + 1;
            }
        }
        else
        {
            for (int i = 0; i < chemContainer.yp.Count; i = i + 1)
            {
                if (chemContainer.yp[i].i_wutai != ChemCommon.WUTAI_RONGJIE && chemContainer.yp[i].i_wutai != ChemCommon.WUTAI_LIZI)
                {
                    continue;
                }
                if (!(chemContainer.yp_mol[i] > 1e-10f))
                {
                    continue;
                }
                if (chemContainer.yp[i].symbol != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73418)
                    && chemContainer.yp[i].symbol != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73434))
                {
                    continue;
                }
                if (chemContainer.yp[i].color_R < 0.001f && chemContainer.yp[i].color_G < 0.001f && chemContainer.yp[i].color_B < 0.001f)
                {
                    continue;
                }
                xilv = chemContainer.yp_mol[i] / sum_tiji * 1000f;
                Nshuzhong[i_dangqianshuzhong] = xilv;
                Nsum += xilv;
                // Here the tint is linear instead, running from water colour at 0 to full colour
                // at 0.01. So xilv 0.005 lands halfway between water and the solute colour.
                if (xilv > 0.01f)
                {
                    rshuzhong[i_dangqianshuzhong] = chemContainer.yp[i].color_R;
                    gshuzhong[i_dangqianshuzhong] = chemContainer.yp[i].color_G;
                    bshuzhong[i_dangqianshuzhong] = chemContainer.yp[i].color_B;
                }
                else
                {
                    rshuzhong[i_dangqianshuzhong] = shui_r - (shui_r - chemContainer.yp[i].color_R) * xilv * 100f;
                    gshuzhong[i_dangqianshuzhong] = shui_g - (shui_g - chemContainer.yp[i].color_G) * xilv * 100f;
                    bshuzhong[i_dangqianshuzhong] = shui_b - (shui_b - chemContainer.yp[i].color_B) * xilv * 100f;
                }
                i_dangqianshuzhong = i_dangqianshuzhong + 1;
            }
        }

        r = 0f;
        g = 0f;
        b = 0f;
        // Solutes blend by concentration share alone, with weights summing to 1 whenever at least
        // one solute was recorded.
        for (int i = 0; i < i_dangqianshuzhong; i = i + 1)
        {
            r += rshuzhong[i] * Nshuzhong[i] / Nsum;
            g += gshuzhong[i] * Nshuzhong[i] / Nsum;
            b += bshuzhong[i] * Nshuzhong[i] / Nsum;
        }
        float rongzhi_r = r;
        float rongzhi_g = g;
        float rongzhi_b = b;
        // With no solute recorded, the solute colour copies the liquid colour, so the darkness mix
        // below returns the liquid colour unchanged.
        if (i_dangqianshuzhong == 0)
        {
            rongzhi_r = yeti_r;
            rongzhi_g = yeti_g;
            rongzhi_b = yeti_b;
        }

        //按深浅混合液体与溶质的颜色
        float L_yeti;
        float L_rongzhi;
        RGB2HSL(new Color(yeti_r, yeti_g, yeti_b), out H, out S, out L_yeti);
        RGB2HSL(new Color(rongzhi_r, rongzhi_g, rongzhi_b), out H, out S, out L_rongzhi);
        // Lightness is flipped into darkness so the darker of the two colours dominates. For
        // example, darkness 0.2 for the liquid and 0.6 for the solute give weights 0.25 and 0.75.
        L_yeti = 1f - L_yeti;
        L_rongzhi = 1f - L_rongzhi;
        float sum_L = L_yeti + L_rongzhi;
        float xishu_yeti = L_yeti / sum_L;
        float xishu_rongzhi = L_rongzhi / sum_L;
        r = yeti_r * xishu_yeti + rongzhi_r * xishu_rongzhi;
        g = yeti_g * xishu_yeti + rongzhi_g * xishu_rongzhi;
        b = yeti_b * xishu_yeti + rongzhi_b * xishu_rongzhi;

        //计算pH
        float pH = 7f;
        float C_h = 0f;
        float C_oh = 0f;
        for (int i = 0; i < chemContainer.yp.Count; i = i + 1)
        {
            // These concentrations divide by the water volume rather than the total liquid volume,
            // again scaled by 1000.
            if (chemContainer.yp[i].symbol == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(66550))
            {
                C_h = chemContainer.yp_mol[i] / shui_tiji * 1000f;
            }
            else if (chemContainer.yp[i].symbol == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(66566))
            {
                C_oh = chemContainer.yp_mol[i] / shui_tiji * 1000f;
            }
        }
        // The larger concentration decides the branch: C_h 0.01 gives pH 2, and otherwise C_oh
        // 0.001 gives 14 + log10(0.001) = 11. A basic result of 7 or below, which happens when
        // C_oh is at most 1e-7, is forced to 8.
        if (C_h >= C_oh && C_h > 1e-27f)
        {
            pH = -Mathf.Log10(C_h);
        }
        else if (C_oh > 1e-27)
        {
            pH = 14f + Mathf.Log10(C_oh);
            if (pH <= 7f)
            {
                pH = 8f;
            }
        }

        //指示剂的颜色
        for (int i = 0; i < chemContainer.yp.Count; i = i + 1)
        {
            // Each indicator found changes r, g and b according to its pH band. The result carries
            // through the loop, so several indicators stack in list order.
            if (chemContainer.yp[i].symbol == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73454) && chemContainer.yp_mol[i] > 1e-10f)
            {
                if (pH < 3.2f)
                {
                    // If the colour still equals water colour within 0.001 per channel, a fixed
                    // light tint replaces it. Otherwise the colour is averaged half-and-half with
                    // the band's stronger colour.
                    if (Mathf.Abs(r - ChemCommon.water_color_r) < 0.001f
                        && Mathf.Abs(g - ChemCommon.water_color_g) < 0.001f
                        && Mathf.Abs(b - ChemCommon.water_color_b) < 0.001f)
                    {
                        r = 1f;
                        g = 0.5f;
                        b = 0.5f;
                    }
                    else
                    {
                        r = (r + 0.863f) / 2f;
                        g = (g + 0.196f) / 2f;
                        b = (b + 0.196f) / 2f;
                    }
                }
                else if (pH >= 3.2 && pH < 4.5)
                {
                    if (Mathf.Abs(r - ChemCommon.water_color_r) < 0.001f
                        && Mathf.Abs(g - ChemCommon.water_color_g) < 0.001f
                        && Mathf.Abs(b - ChemCommon.water_color_b) < 0.001f)
                    {
                        r = 1f;
                        g = 0.7255f;
                        b = 0.5f;
                    }
                    else
                    {
                        r = (r + 1f) / 2f;
                        g = (g + 0.451f) / 2f;
                        b = (b + 0f) / 2f;
                    }
                }
                else if (pH >= 4.5)
                {
                    if (Mathf.Abs(r - ChemCommon.water_color_r) < 0.001f
                        && Mathf.Abs(g - ChemCommon.water_color_g) < 0.001f
                        && Mathf.Abs(b - ChemCommon.water_color_b) < 0.001f)
                    {
                        r = 1f;
                        g = 0.9f;
                        b = 0.5f;
                    }
                    else
                    {
                        r = (r + 1f) / 2f;
                        g = (g + 0.8f) / 2f;
                        b = (b + 0f) / 2f;
                    }
                }
            }
            else if (chemContainer.yp[i].symbol == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73472) && chemContainer.yp_mol[i] > 1e-10)
            {
                // The bands below 5, from 5 to 8, and 8 and above cover every pH, so this
                // indicator always changes the colour when present.
                if (pH < 5d)
                {
                    if (Mathf.Abs(r - ChemCommon.water_color_r) < 0.001f
                        && Mathf.Abs(g - ChemCommon.water_color_g) < 0.001f
                        && Mathf.Abs(b - ChemCommon.water_color_b) < 0.001f)
                    {
                        r = 1f;
                        g = 0.5f;
                        b = 0.5f;
                    }
                    else
                    {
                        r = (r + 0.863f) / 2f;
                        g = (g + 0.196f) / 2f;
                        b = (b + 0.196f) / 2f;
                    }
                }
                else if (pH >= 5d && pH < 8d)
                {
                    if (Mathf.Abs(r - ChemCommon.water_color_r) < 0.001f
                        && Mathf.Abs(g - ChemCommon.water_color_g) < 0.001f
                        && Mathf.Abs(b - ChemCommon.water_color_b) < 0.001f)
                    {
                        r = 0.765f;
                        g = 0.5f;
                        b = 0.765f;
                    }
                    else
                    {
                        r = (r + 0.5294f) / 2f;
                        g = (g + 0f) / 2f;
                        b = (b + 0.5294f) / 2f;
                    }
                }
                else if (pH >= 8d)
                {
                    if (Mathf.Abs(r - ChemCommon.water_color_r) < 0.001f
                        && Mathf.Abs(g - ChemCommon.water_color_g) < 0.001f
                        && Mathf.Abs(b - ChemCommon.water_color_b) < 0.001f)
                    {
                        r = 0.637f;
                        g = 0.657f;
                        b = 0.853f;
                    }
                    else
                    {
                        r = (r + 0.2745f) / 2f;
                        g = (g + 0.3137f) / 2f;
                        b = (b + 0.7059f) / 2f;
                    }
                }
            }
            else if (chemContainer.yp[i].symbol == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73488) && chemContainer.yp_mol[i] > 1e-10)
            {
                // This indicator has no band below pH 8, so there it leaves the colour untouched.
                if (pH >= 8d && pH < 10d)
                {
                    if (Mathf.Abs(r - ChemCommon.water_color_r) < 0.001f
                        && Mathf.Abs(g - ChemCommon.water_color_g) < 0.001f
                        && Mathf.Abs(b - ChemCommon.water_color_b) < 0.001f)
                    {
                        r = 0.941f;
                        g = 0.716f;
                        b = 0.941f;
                    }
                    else
                    {
                        r = (r + 0.882f) / 2f;
                        g = (g + 0.431f) / 2f;
                        b = (b + 0.882f) / 2f;
                    }
                }
                else if (pH >= 10d)
                {
                    if (Mathf.Abs(r - ChemCommon.water_color_r) < 0.001f
                        && Mathf.Abs(g - ChemCommon.water_color_g) < 0.001f
                        && Mathf.Abs(b - ChemCommon.water_color_b) < 0.001f)
                    {
                        r = 0.985f;
                        g = 0.294f;
                        b = 0.995f;
                    }
                    else
                    {
                        print(r);
                        r = (r + 0.882f) / 2f;
                        g = (g + 0f) / 2f;
                        b = (b + 0.235f) / 2f;
                    }
                }
            }
            else if (chemContainer.yp[i].symbol == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73504))
            {
                // These two indicators set liquidColor directly by pH band and return at once.
                // That skips the darkening, alpha and precipitate steps and the writes of
                // all_yeti_tiji and YeTi_Color, and any later indicator in the list is never
                // reached.
                if (pH >= 8f)
                {
                    liquidColor = new Color(0.47f, 0.47f, 0f, 0.45f);
                }
                else if (pH < 5f)
                {
                    liquidColor = new Color(0.96f, 0.027f, 0.27f, 0.2f);
                }
                else
                {
                    liquidColor = new Color(0.47f, 0.235f, 0.725f, 0.2f);
                }
                return;
            }
            else if (chemContainer.yp[i].symbol == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73522))
            {
                if (pH >= 8f)
                {
                    liquidColor = new Color(0.353f, 0.274f, 0.059f, 0.549f);
                }
                else if (pH < 5f)
                {
                    liquidColor = new Color(0.96f, 0.027f, 0.27f, 0.2f);
                }
                else
                {
                    liquidColor = new Color(0.627f, 0.235f, 0.627f, 0.2f);
                }
                return;
            }
        }

        chemContainer.all_yeti_tiji = sum_tiji;

        // Scaling by 0.8 darkens the colour before its lightness sets the alpha.
        r *= 0.8f;
        g *= 0.8f;
        b *= 0.8f;
        //透明度随颜色深浅变化
        float L;
        RGB2HSL(new Color(r, g, b), out H, out S, out L);
        // Alpha works out to 0.8 times darkness, so L 0.5 gives 0.4. Any L above 0.875 would fall
        // under 0.1 and is clamped to 0.1.
        float a = 1f - (L * 0.8f + 0.2f);
        if (a < 0.1f)
        {
            a = 0.1f;
        }

        //沉淀使液体浑浊
        float chendian = 0f;
        Color chendian_color = new Color(0.5f, 0.5f, 0.5f, 0.75f);
        for (int i = 0; i < chemContainer.yp.Count; i = i + 1)
        {
            // The precipitate amount of the symbol from KX0HrYNeb(73538), scaled by 10000 and
            // divided by the liquidV field, sets how far the colour is pulled toward the grey
            // chendian_color. The pull is capped at 0.5.
            if (chemContainer.yp[i].symbol == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73538) && chemContainer.chendian_mol[i] > 1e-10f)
            {
                chendian += chemContainer.chendian_mol[i] * 10000f / liquidV;
            }
        }
        if (chendian > 0.5f)
        {
            chendian = 0.5f;
        }

        // Each channel, alpha included, is blended linearly toward the grey. At the cap of 0.5, an
        // alpha of 0.4 becomes 0.2 + 0.375 = 0.575, and each colour channel sits halfway to 0.5.
        chemContainer.YeTi_Color = new Color(r * (1f - chendian) + chendian_color.r * chendian, g * (1f - chendian) + chendian_color.g * chendian, b * (1f - chendian) + chendian_color.b * chendian, a * (1f - chendian) + chendian_color.a * chendian);
        liquidColor = chemContainer.YeTi_Color;
    }
}
