using System.Runtime.CompilerServices;
using UnityEngine;

public static partial class ChemKernel
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SendQTBetween2RongQi(LabObjectChem labObj1, LabObjectChem labObj2)
    {
        if (labObj1 == null || labObj2 == null)
        {
            Debug.LogError("请将气罐添加为气缸的子物体");
            return;
        }

        float num = labObj1.chemContainer.fPa;
        float num5 = 0f;
        if (labObj1.chemContainer.sonLabObj != null)
        {
            // Refresh the child container first so its liquid and solid volumes are current before
            // being subtracted from free space.
            LabRongQi.UpdateChemContainer(labObj1.chemContainer.sonLabObj.chemContainer, 0f);
            num5 = labObj1.chemContainer.sonLabObj.chemContainer.all_yeti_tiji + labObj1.chemContainer.sonLabObj.chemContainer.all_guti_tiji;
        }

        float num2 = labObj2.chemContainer.fPa;
        float num6 = 0f;
        if (labObj2.chemContainer.sonLabObj != null)
        {
            LabRongQi.UpdateChemContainer(labObj2.chemContainer.sonLabObj.chemContainer, 0f);
            num6 = labObj2.chemContainer.sonLabObj.chemContainer.all_yeti_tiji + labObj2.chemContainer.sonLabObj.chemContainer.all_guti_tiji;
        }

        // Equal pressures send nothing, so only the container with strictly higher fPa ever vents.
        if (num > num2)
        {
            float fMaxV = labObj1.chemContainer.fMaxV - (labObj1.chemContainer.all_guti_tiji + labObj1.chemContainer.all_yeti_tiji + num5) * 1E-06f;
            // The gas volume at the mean of the two pressures, since dividing by the sum and
            // doubling equals dividing by (num + num2) / 2.
            float num7 = labObj1.chemContainer.all_qiti_mol * Lab3D.standardR * labObj1.chemContainer.wenduK / (num + num2) * 2f;
            // The fraction of gas exceeding the free volume. For example, 10 and 8 give 0.2. With
            // zero gas moles num7 is 0 and this divides by zero.
            float num4 = (num7 - fMaxV) / num7;
            float all_qiti_mol = labObj1.chemContainer.all_qiti_mol * num4 * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;
            Debug.Log("缓冲放气量" + all_qiti_mol);
            LabRongQi.SendYaoPin("充气", labObj1.chemContainer, labObj2.chemContainer, all_qiti_mol);
        }
        else if (num2 > num)
        {
            float fMaxV2 = labObj2.chemContainer.fMaxV - (labObj2.chemContainer.all_guti_tiji + labObj2.chemContainer.all_yeti_tiji + num6) * 1E-06f;
            float num8 = labObj2.chemContainer.all_qiti_mol * Lab3D.standardR * labObj2.chemContainer.wenduK / (num + num2) * 2f;
            float num3 = (num8 - fMaxV2) / num8;
            float all_qiti_mol2 = labObj2.chemContainer.all_qiti_mol * num3 * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;
            Debug.Log("缓冲放气量" + all_qiti_mol2);
            LabRongQi.SendYaoPin("充气", labObj2.chemContainer, labObj1.chemContainer, all_qiti_mol2);
        }
    }
}
