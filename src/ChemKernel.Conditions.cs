/*
 * Decides whether a reaction's condition string holds for a container. check_rq_tiaojian splits
 * fcs.strCondition at "|" into tokens and tests each one against the container's wendu, heating
 * type, pressure, isMiFeng flag and held species. It returns false as soon as a token fails and
 * true if none fails, unless a "§" token ends the check first with a result that depends on sType.
 * Tokens that carry numbers set lower or upper bounds, either on wendu or on the per-reactant
 * values that fcs_nd writes. comp_fcs matches two ChemFCS by name.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public static partial class ChemKernel
{
    /// <summary>
    /// sType matters only for "§" tokens; every other token reads just the container and fcs.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static bool check_rq_tiaojian(ChemContainer chemContainer, ChemFCS fcs, string sType)
    {
        // Holds at most ten tokens, so a condition with more than ten parts throws
        // IndexOutOfRangeException at the eleventh store.
        string[] strings = new string[10];
        string ReactionConditionString = fcs.strCondition;
        int count = 0;
        //condition格式，|连接
        while (ReactionConditionString.Length > 1)
        {
            // Each pass cuts off the text before the first "|" as a token and keeps what follows,
            // so "0|wendu:100" gives "0" and then "wendu:100". The loop runs only while more than
            // one character remains, so a one-character tail, or a whole condition such as "0",
            // adds no token.
            if (ReactionConditionString.IndexOf("|") != -1)
            {
                strings[count++] = ReactionConditionString.Substring(0, ReactionConditionString.IndexOf("|"));
                ReactionConditionString = ReactionConditionString.Substring(ReactionConditionString.IndexOf("|") + 1, ReactionConditionString.Length - ReactionConditionString.IndexOf("|") - 1);
                continue;
            }
            strings[count++] = ReactionConditionString;
            break;
        }

        for (int i = 0; i < count; i++)
        {
            // These three tokens share a floor of 90 on wendu, and ispH and wisPh then raise it to
            // 600 and 800 just below.
            if (strings[i] == "0" || strings[i] == "ispH" || strings[i] == "wisPh")
            {
                if (chemContainer.wendu < 90)
                {
                    return false;
                }
            }
            if (strings[i] == "ispH" && chemContainer.wendu < 600)
            {
                return false;
            }
            if (strings[i] == "wisPh" && chemContainer.wendu < 800)
            {
                return false;
            }
            // pH=7False, ispackin and false fail whatever the container holds, while fromSP passes
            // only when iHeatingType is 3.
            if (strings[i] == "pH=7False")
            {
                return false;
            }
            if (strings[i] == "fromSP" && chemContainer.iHeatingType != 3)
            {
                return false;
            }
            if (strings[i] == "ispackin")
            {
                return false;
            }
            if (strings[i] == "false")
            {
                return false;
            }

            string s = "";
            float f = 0;
            if (strings[i].StartsWith("wendu:"))
            {
                // Cuts the prefix, so "wendu:isfixedPa" gives "isfixedPa".
                s = strings[i].Substring(6, strings[i].Length - 6);
                if (s == "isfixedPa")
                {
                    // The lower bound is the GetT temperature for the container's own fPa when
                    // isMiFeng is set, or for Lab3D.standardAP otherwise, less one degree of
                    // slack. For a bound of 100, a wendu of 99.5 still passes.
                    float fmin;
                    //封闭系统的判定
                    if (chemContainer.isMiFeng)
                    {
                        fmin = H2O_Pa_T.GetT(chemContainer.fPa);
                    }
                    else
                    {
                        fmin = H2O_Pa_T.GetT(Lab3D.standardAP);
                    }
                    if (chemContainer.wendu < fmin - 1)
                    {
                        return false;
                    }
                }
                else
                {
                    try
                    {
                        // If the text is not a number, the error is logged and f stays 0, so the
                        // check becomes wendu above 0.
                        f = float.Parse(s);
                    }
                    catch (FormatException)
                    {
                        Debug.LogError("沸点条件格式不正确");
                    }
                    // The bound is strict, so "wendu:100" fails at exactly 100.
                    if (chemContainer.wendu <= f)
                    {
                        return false;
                    }
                }
            }
            else if (strings[i].StartsWith("isfixedWendu:"))
            {
                // The 13-character prefix is cut the same way, but here the value is an upper
                // bound.
                s = strings[i].Substring(13, strings[i].Length - 13);
                if (s == "isfixedPa")
                {
                    float fmax;
                    //封闭系统的判定
                    if (chemContainer.isMiFeng)
                    {
                        fmax = H2O_Pa_T.GetT(chemContainer.fPa);
                    }
                    else
                    {
                        fmax = H2O_Pa_T.GetT(Lab3D.standardAP);
                    }
                    // This allows ten degrees of slack below the GetT temperature: for a bound of
                    // 100, wendu must stay under 90.
                    if (chemContainer.wendu >= fmax - 10)
                    {
                        return false;
                    }
                }
                else
                {
                    try
                    {
                        f = float.Parse(s);
                    }
                    catch (FormatException)
                    {
                        Debug.LogError("沸点条件格式不正确");
                    }
                    // This bound is strict too, and it also falls back to f = 0 on bad text, which
                    // fails any wendu of 0 or more.
                    if (chemContainer.wendu >= f)
                    {
                        return false;
                    }
                }
            }

            if (strings[i].StartsWith("pH:") || strings[i].StartsWith("acanpHEIGH") || strings[i].StartsWith("anywendu:"))
            {
                float[] xzhi = new float[10];
                float[] dxx = new float[10];
                // xzhi, filled by fcs_nd, is read below by reactant index, so only its first ten
                // entries are available.
                fcs_nd(chemContainer, fcs, xzhi, dxx, 10);
                int hashIndex = strings[i].IndexOf("#");
                int packinIndex = strings[i].IndexOf("packin");
                // "#" takes precedence over "packin". A number after "#" is a minimum and one
                // after "packin" is a maximum, and a bad number logs an error and leaves f at 0.
                if (hashIndex != -1)
                {
                    s = strings[i].Substring(hashIndex + 1, strings[i].Length - hashIndex - 1);
                    try
                    {
                        f = float.Parse(s);
                    }
                    catch (FormatException)
                    {
                        Debug.LogError("压力条件格式不正确");
                    }
                    for (int n = 0; n < fcs.reactantCount; n++)
                    {
                        // Only reactants whose text carries the marker paired with this token's
                        // prefix are tested: isPa with pH:, ifheight with acanpHEIGH, behoff with
                        // anywendu:.
                        bool match = (fcs.strReactant[n].IndexOf("isPa") != -1 && strings[i].StartsWith("pH:"))
                            || (fcs.strReactant[n].IndexOf("ifheight") != -1 && strings[i].StartsWith("acanpHEIGH"))
                            || (fcs.strReactant[n].IndexOf("behoff") != -1 && strings[i].StartsWith("anywendu:"));
                        if (match && xzhi[n] < f)
                        {
                            return false;
                        }
                    }
                }
                else if (packinIndex != -1)
                {
                    // Skips the whole "packin" marker, so the parsed text is what follows it.
                    s = strings[i].Substring(packinIndex + 6, strings[i].Length - packinIndex - 6);
                    try
                    {
                        f = float.Parse(s);
                    }
                    catch (FormatException)
                    {
                        Debug.LogError("压力条件格式不正确");
                    }
                    for (int o = 0; o < fcs.reactantCount; o++)
                    {
                        bool match = (fcs.strReactant[o].IndexOf("isPa") != -1 && strings[i].StartsWith("pH:"))
                            || (fcs.strReactant[o].IndexOf("ifheight") != -1 && strings[i].StartsWith("acanpHEIGH"))
                            || (fcs.strReactant[o].IndexOf("behoff") != -1 && strings[i].StartsWith("anywendu:"));
                        // For example, with "pH:packin5" an isPa reactant whose xzhi value is 6
                        // fails the condition, while a value of 5 passes.
                        if (match && xzhi[o] > f)
                        {
                            return false;
                        }
                    }
                }
            }

            if (strings[i].StartsWith("§"))
            {
                // For "packout" a "§" token accepts at once, so later tokens are never checked.
                // Any sType other than these two passes over the token.
                if (sType == "packout")
                {
                    return true;
                }
                if (sType == "ispackout")
                {
                    // Drops the first three characters and then one from each end, so "§ab(Na)"
                    // yields "Na".
                    string symbol = strings[i].Substring(3, strings[i].Length - 3);
                    symbol = symbol.Substring(1, symbol.Length - 2);
                    for (int h = 0; h < chemContainer.yp.Count; h++)
                    {
                        // A species counts as present only when its yp_mol is above 0.0001, and
                        // the first match accepts.
                        if (symbol == chemContainer.yp[h].symbol && chemContainer.yp_mol[h] > 0.0001f)
                        {
                            return true;
                        }
                    }
                    // With no matching species the whole condition fails, even if later tokens
                    // would pass.
                    return false;
                }
            }
        }
        //判定结果
        return true;
    }

    /// <summary>
    /// Compares two ChemFCS by name alone, giving 1 for equal names and 0 otherwise.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static int comp_fcs(ChemFCS fcs1, ChemFCS fcs2, int key)
    {
        if (fcs1.name == fcs2.name)
        {
            return 1;
        }
        return 0;
    }
}
