/*
 * Moves amounts of substances between two ChemContainer objects and includes a standalone
 * RGB-to-HSL conversion. SendYPBySymbol transfers a mole amount of one entry, matched by symbol.
 * SendYaoPin transfers a share of every entry whose wutai fits the requested send type. Both
 * transfers keep the parallel per-entry collections (yp, yp_mol, smoke_mol, chendian_mol and the
 * rest) aligned by index. Both then blend the destination temperature by mass. Afterwards they
 * refresh the containers through UpdateChemContainer_Sub, DealYiChu and UpdateChemContainer, in
 * that order for the destination.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public partial class LabRongQi : MonoBehaviour

{
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void RGB2HSL(Color AColor, out float H, out float S, out float L)
    {
        float r;
        float g;
        float b;
        float max;
        float min;
        float deltaB;
        float chroma;
        float deltaR;
        float deltaG;
        r = AColor.r;
        g = AColor.g;
        b = AColor.b;
        max = Mathf.Max(r, Mathf.Max(g, b));
        min = Mathf.Min(r, Mathf.Min(g, b));
        chroma = max - min;
        L = (max + min) / 2;
        H = 0;
        // A gray input, where all channels are equal, has no defined hue, so H and S are both set
        // to 0 to avoid dividing by a zero chroma below.
        if (chroma == 0)
        {
            H = 0;
            S = 0;
        }
        else
        {
            // Saturation uses a different denominator on each side of L = 0.5. Both denominators
            // stay positive here because chroma is nonzero.
            if (L < 0.5) S = chroma / (max + min);
            else S = chroma / (2 - max - min);
            deltaR = ((max - r) / 6 + chroma / 2) / chroma;
            deltaG = ((max - g) / 6 + chroma / 2) / chroma;
            deltaB = ((max - b) / 6 + chroma / 2) / chroma;
            // If two channels tie for the maximum, the r check wins, then g.
            if (r == max) H = deltaB - deltaG;
            else if (g == max) H = 1.0f / 3 + deltaR - deltaB;
            else if (b == max) H = 2.0f / 3 + deltaG - deltaR;

            // Wraps the hue back into 0..1. For r=1, g=0, b=0.5, the value deltaB - deltaG comes out
            // negative and is lifted by 1 to about 0.917.
            if (H < 0) H = H + 1;
            if (H > 1) H = H - 1;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int SendYPBySymbol(string symbol, ChemContainer from, ChemContainer to, float mol, bool isUpdateFrom = true)
    {
        if (mol < 0)
        {
            Debug.LogError(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73736));
        }
        float tomol = 0;
        float smol = 0;
        int i;
        i = 0;
        while (i < from.yp.Count)
        {
            if (from.yp[i].symbol == symbol)
            {
                // Caps the amount at what the source holds. Asking for 5 when 2 is present moves 2
                // and leaves 0.
                if (mol < from.yp_mol[i])
                {
                    tomol = mol;
                }
                else
                {
                    tomol = from.yp_mol[i];
                }
                from.yp_mol[i] -= tomol;
                // The smoke share moved is capped by both the moved amount and the smoke present,
                // so smoke_mol never exceeds what was taken.
                if (from.smoke_mol[i] > tomol)
                {
                    smol = tomol;
                }
                else
                {
                    smol = from.smoke_mol[i];
                }
                from.smoke_mol[i] -= smol;
                int j;
                j = 0;
                // The destination is matched by symbol only, unlike SendYaoPin, which also
                // compares wutai.
                while (j < to.yp.Count && !(from.yp[i].symbol == to.yp[j].symbol))
                {
                    j++;
                }
                // When the destination has no match, the substance is appended and its slots are
                // zeroed by index. This requires the parallel collections to already have room at
                // the new position.
                if (j == to.yp.Count)
                {
                    to.isAutoFanYingNeedUpdate = true;
                    to.yp.Add(from.yp[i]);
                    to.yp_mol[to.yp.Count - 1] = 0;
                    to.yp_zhiliang[to.yp.Count - 1] = 0;
                    to.yp_tiji[to.yp.Count - 1] = 0;
                    to.yp_zhiliang_bl[to.yp.Count - 1] = "";
                    to.yp_mol_bl[to.yp.Count - 1] = "";
                    to.chendian_mol[to.yp.Count - 1] = 0;
                    to.chendian_mol_add[to.yp.Count - 1] = 0;
                    to.chendian_mol_reduce[to.yp.Count - 1] = 0;
                    to.smoke_mol[to.yp.Count - 1] = 0;
                    to.smoke_mol_add[to.yp.Count - 1] = 0;
                    to.smoke_mol_reduce[to.yp.Count - 1] = 0;
                }
                else if (to.yp_mol[j] == 0 && tomol > 0)
                {
                    to.isAutoFanYingNeedUpdate = true;
                }
                to.yp_mol[j] += tomol;
                to.smoke_mol[j] += smol;
                // The vessel's own mass joins the thermal mix. It falls back to 0.1 if the mass is
                // not positive, which keeps the denominator below from reaching zero.
                float toLabZhiLiang = to.labObj.mass / 4 * 1000;
                if (toLabZhiLiang <= 0)
                {
                    Debug.LogError(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(65766));
                    toLabZhiLiang = 0.1f;
                }
                float toZhiLiang = tomol * from.yp[i].fenziliang;
                float allZhiLiang = toLabZhiLiang + to.all_zhi_liang;
                // Mass-weighted average. For example, 36 incoming at 80 mixing with 64 at 20 gives
                // (2880+1280)/100 = 41.6.
                to.wendu = (toZhiLiang * from.wendu + allZhiLiang * to.wendu) / (toZhiLiang + allZhiLiang);
                // Callers can pass false to skip refreshing the source here.
                if (isUpdateFrom)
                {
                    UpdateChemContainer(from, 0f);
                }
                UpdateChemContainer_Sub(to);
                to.labObj.labRongQi.DealYiChu(to.labObj);
                UpdateChemContainer(to, 0f);
                return j;
            }
            i++;
        }
        return -1;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SendYaoPin(string sendType, ChemContainer from, ChemContainer to, float ml)
    {
        if (ml < 0)
        {
            Debug.Log(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73754));
        }
        float sendBi;
        sendBi = 0;
        // sendBi is the share to move. With ml 30 of a 120 total it is 0.25. Any ml above the
        // total moves everything. An unmatched sendType leaves it at 0.
        if (sendType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32346))
        {
            if (ml > from.all_yeti_tiji)
            {
                sendBi = 1;
            }
            else
            {
                sendBi = ml / from.all_yeti_tiji;
            }
        }
        else if (sendType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58508))
        {
            if (ml > from.all_guti_tiji)
            {
                sendBi = 1;
            }
            else
            {
                sendBi = ml / from.all_guti_tiji;
            }
        }
        else if (sendType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(66790))
        {
            if (ml > from.all_qiti_tiji)
            {
                sendBi = 1;
            }
            else
            {
                sendBi = ml / from.all_qiti_tiji;
            }
        }
        int j;
        j = 0;
        while (j < from.yp.Count)
        {
            bool isSend;
            // The first send type accepts five exact wutai values. The other two accept any wutai
            // starting with a given prefix.
            if (sendType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32346)
                && (from.yp[j].wutai == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(27030)
                    || from.yp[j].wutai == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(27038)
                    || from.yp[j].wutai == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(27046)
                    || from.yp[j].wutai == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(27006)
                    || from.yp[j].wutai == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73770)))
            {
                isSend = true;
            }
            else if (sendType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58508)
                && from.yp[j].wutai.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(27268)))
            {
                isSend = true;
            }
            else if (sendType == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(66790)
                && from.yp[j].wutai.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(27022)))
            {
                isSend = true;
            }
            else
            {
                isSend = false;
            }
            if (!isSend)
            {
                j++;
                continue;
            }
            float tomol;
            // Each eligible entry loses the same proportion. For example, 0.8 mol at sendBi 0.25
            // sends 0.2.
            tomol = from.yp_mol[j] * sendBi;
            if (to != null)
            {
                int toI;
                toI = 0;
                // The destination entry must match both symbol and wutai, so the same symbol in
                // another state gets its own slot.
                while (toI < to.yp.Count && !(from.yp[j].symbol == to.yp[toI].symbol && from.yp[j].wutai == to.yp[toI].wutai))
                {
                    toI++;
                }
                if (toI == to.yp.Count)
                {
                    to.isAutoFanYingNeedUpdate = true;
                    to.yp.Add(from.yp[j]);
                    to.yp_mol[to.yp.Count - 1] = 0;
                    to.yp_zhiliang[to.yp.Count - 1] = 0;
                    to.yp_tiji[to.yp.Count - 1] = 0;
                    to.yp_zhiliang_bl[to.yp.Count - 1] = "";
                    to.yp_mol_bl[to.yp.Count - 1] = "";
                    to.chendian_mol[to.yp.Count - 1] = 0;
                    to.chendian_mol_add[to.yp.Count - 1] = 0;
                    to.chendian_mol_reduce[to.yp.Count - 1] = 0;
                    to.smoke_mol[to.yp.Count - 1] = 0;
                    to.smoke_mol_add[to.yp.Count - 1] = 0;
                    to.smoke_mol_reduce[to.yp.Count - 1] = 0;
                }
                else if (to.yp_mol[toI] == 0 && to.bUpdated[toI] == false && tomol > 0)
                {
                    to.isAutoFanYingNeedUpdate = true;
                    to.bUpdated[toI] = true;
                }
                to.yp_mol[toI] += tomol;
                // Precipitate and smoke amounts are carried across only for this wutai, scaled by
                // the same share.
                if (to.yp[toI].wutai == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(27268))
                {
                    to.chendian_mol[toI] += from.chendian_mol[j] * sendBi;
                    to.chendian_mol_add[toI] += from.chendian_mol[j] * sendBi;
                    to.smoke_mol[toI] += from.smoke_mol[j] * sendBi;
                }
                float toLabZhiLiang = to.labObj.mass / 4 * 1000;
                if (toLabZhiLiang <= 0)
                {
                    toLabZhiLiang = 0.1f;
                }
                float tomgl;
                tomgl = from.yp[j].fenziliang * tomol;
                float allZhiLiang = toLabZhiLiang + to.all_zhi_liang;
                to.wendu = (tomgl * from.wendu + allZhiLiang * to.wendu) / (tomgl + allZhiLiang);
            }
            from.yp_mol[j] -= tomol;
            // The same share is removed from smoke_mol for every eligible entry, whether or not a
            // destination exists.
            from.smoke_mol[j] -= from.smoke_mol[j] * sendBi;
            if (from.yp[j].wutai == vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(27268))
            {
                // The reduction is recorded only while a measurable precipitate remains, i.e.
                // above 1e-10. The subtraction after it is clamped at 0 to absorb float drift.
                if (from.chendian_mol[j] > 1e-10f)
                {
                    from.chendian_mol_reduce[j] += tomol;
                }
                from.chendian_mol[j] -= from.chendian_mol[j] * sendBi;
                if (from.chendian_mol[j] < 0)
                {
                    from.chendian_mol[j] = 0;
                }
                // Resets psLeftTime on the source whenever an entry with this wutai is moved.
                from.psLeftTime = 0;
            }
            j++;
        }
        if (from != null)
        {
            UpdateChemContainer(from, 0f);
        }
        // The destination is refreshed after the source, so the destination update sees the source
        // amounts already reduced.
        if (to != null)
        {
            UpdateChemContainer_Sub(to);
            to.labObj.labRongQi.DealYiChu(to.labObj);
            UpdateChemContainer(to, 0f);
        }
    }
}
