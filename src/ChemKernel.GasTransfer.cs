/*
 * Moves gas from whichever of two containers has the higher pressure into the other, sized by how
 * much of the sender's gas would not fit in its free volume at the mean of the two pressures. Each
 * container's child object is refreshed first so its liquid and solid volume counts against free
 * space. The amount is then handed to LabRongQi.SendYaoPin, and equal pressures move nothing.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public static partial class ChemKernel
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SendQTBetween2RongQi(LabObjectChem labObj1, LabObjectChem labObj2)
    {
        // If either object is null, an error is logged and nothing is transferred.
        if (labObj1 == null || labObj2 == null)
        {
            Debug.LogError("请将气罐添加为气缸的子物体");
            return;
        }

        float fPa1 = labObj1.chemContainer.fPa;
        float sonVolume1 = 0f;
        if (labObj1.chemContainer.sonLabObj != null)
        {
            // The child container is updated before its volumes are read, so the totals reflect
            // its current contents.
            LabRongQi.UpdateChemContainer(labObj1.chemContainer.sonLabObj.chemContainer, 0f);
            sonVolume1 = labObj1.chemContainer.sonLabObj.chemContainer.all_yeti_tiji + labObj1.chemContainer.sonLabObj.chemContainer.all_guti_tiji;
        }

        float fPa2 = labObj2.chemContainer.fPa;
        float sonVolume2 = 0f;
        if (labObj2.chemContainer.sonLabObj != null)
        {
            LabRongQi.UpdateChemContainer(labObj2.chemContainer.sonLabObj.chemContainer, 0f);
            sonVolume2 = labObj2.chemContainer.sonLabObj.chemContainer.all_yeti_tiji + labObj2.chemContainer.sonLabObj.chemContainer.all_guti_tiji;
        }

        // Only the higher-pressure side sends gas; when the pressures are equal, neither branch
        // runs.
        if (fPa1 > fPa2)
        {
            // The solid, liquid and child volumes are scaled by 1E-06 before being subtracted from
            // fMaxV.
            float freeVolume = labObj1.chemContainer.fMaxV - (labObj1.chemContainer.all_guti_tiji + labObj1.chemContainer.all_yeti_tiji + sonVolume1) * 1E-06f;
            // The gas volume at the mean of the two pressures, since dividing by the sum and
            // doubling equals dividing by (fPa1 + fPa2) / 2.
            float gasVolume = labObj1.chemContainer.all_qiti_mol * Lab3D.standardR * labObj1.chemContainer.wenduK / (fPa1 + fPa2) * 2f;
            // The fraction of gas exceeding the free volume. For example, 10 and 8 give 0.2. With
            // zero gas moles gasVolume is 0 and this divides by zero.
            float excessRatio = (gasVolume - freeVolume) / gasVolume;
            // The excess moles are converted to a volume at standard temperature and pressure and
            // scaled by 1E+06. If the gas already fits, excessRatio and the amount are negative
            // and are still sent.
            float amount = labObj1.chemContainer.all_qiti_mol * excessRatio * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;
            Debug.Log("缓冲放气量" + amount);
            LabRongQi.SendYaoPin("充气", labObj1.chemContainer, labObj2.chemContainer, amount);
        }
        else if (fPa2 > fPa1)
        {
            // This mirrors the branch above with the roles swapped, so the second container sends
            // gas to the first.
            float freeVolume = labObj2.chemContainer.fMaxV - (labObj2.chemContainer.all_guti_tiji + labObj2.chemContainer.all_yeti_tiji + sonVolume2) * 1E-06f;
            float gasVolume = labObj2.chemContainer.all_qiti_mol * Lab3D.standardR * labObj2.chemContainer.wenduK / (fPa1 + fPa2) * 2f;
            float excessRatio = (gasVolume - freeVolume) / gasVolume;
            float amount = labObj2.chemContainer.all_qiti_mol * excessRatio * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;
            Debug.Log("缓冲放气量" + amount);
            LabRongQi.SendYaoPin("充气", labObj2.chemContainer, labObj1.chemContainer, amount);
        }
    }
}
