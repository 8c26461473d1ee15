/*
 * Derives a container's gas and solid colours from its item list and applies the gas colour to a
 * mesh. MixQiTi turns items whose wutai equals "气体" into gasColor, which DrawGas and DrawGasYZBLG
 * read right after calling it. They redraw only when a flag is set or the colour has drifted from
 * oldGasColor. MixGuTi fills solidFMColor and solidFMTiJi from items whose wutai is exactly "固",
 * and it orders the "固溶液" items into the solidKL arrays. MixGuTi_Only_Color is static and touches
 * no fields.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public partial class LabRongQi : MonoBehaviour {

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DrawGas(ChemContainer chemContainer, ref GameObject gmeGasMesh,float deg)
    {
        if (gmeGasMesh == null) return;
        // gasColor must be refreshed before the comparison below, or the redraw check would test
        // the previous frame's colour.
        MixQiTi(chemContainer);

        // A channel change of 0.01 or less is ignored unless a flag forces a redraw. This keeps
        // the mesh from being rebuilt every frame for tiny drifts.
        if (isReDrawAll || isRedrawGas || Mathf.Abs(gasColor.r - oldGasColor.r)>0.01f|| Mathf.Abs(gasColor.g - oldGasColor.g) > 0.01f
            || Mathf.Abs(gasColor.b - oldGasColor.b) > 0.01f || Mathf.Abs(gasColor.a - oldGasColor.a) > 0.01f)
        {
            // Stored before drawing so the next call compares against the colour now applied. Only
            // isRedrawGas is cleared here; isReDrawAll stays as it is.
            oldGasColor = gasColor;

            isRedrawGas = false;

            MeshFilter mf = gmeGasMesh.GetComponent<MeshFilter>();
            gmeGasMesh.GetComponent<MeshRenderer>().material.color = gasColor;

            if (isDaoZhi)
            {
                // The mesh is rebuilt from initMesh into mf.mesh and cut at cutPlanePosition,
                // raised by 0.000001 on y. This branch passes 1 as the first argument, while the
                // other two pass -1.
                LabMesh.CreatCutMesh(1, -deg, cutPlanePosition + new Vector3(0, 0.000001f, 0), initMesh, mf.mesh);
            
                return;
            }

            if (isQingDao)
            {
                // Same cut as the default case below, but with the angle shifted by 2.
                LabMesh.CreatCutMesh(-1,-deg + 2, cutPlanePosition + new Vector3(0, 0.000001f, 0), initMesh,mf.mesh);
        
                return;
            }

            LabMesh.CreatCutMesh(-1, -deg, cutPlanePosition + new Vector3(0, 0.000001f, 0), initMesh, mf.mesh);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DrawGasYZBLG(ChemContainer chemContainer, ref GameObject gmeGasMesh)
    {
        // Unlike DrawGas, this does not return on a null mesh and does not cut the mesh. It only
        // tints the material and toggles the renderer.
        MixQiTi(chemContainer);

        if (isReDrawAll || isRedrawGas || Mathf.Abs(gasColor.r - oldGasColor.r) > 0.01f || Mathf.Abs(gasColor.g - oldGasColor.g) > 0.01f
          || Mathf.Abs(gasColor.b - oldGasColor.b) > 0.01f || Mathf.Abs(gasColor.a - oldGasColor.a) > 0.01f)
        {
            oldGasColor = gasColor;

            isRedrawGas = false;

            MeshRenderer mr = gmeGasMesh.GetComponent<MeshRenderer>();
            // The renderer is hidden when alpha is at most 0.001, for example when every gas is
            // near-white and MixQiTi produced alpha 0.
            if (gasColor.a > 0.001f)
            {
                mr.enabled = true;
            }
            else
            {
                mr.enabled = false;
            }

            mr.material.color = gasColor;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MixQiTi(ChemContainer chemContainer)
    {
        float[] R;
        float[] G;
        float[] B;
        float[] mol;
        int i;
        int count = 0;
        float total = 0;
        float colorTotal = 0;
        float r = 0;
        float g = 0;
        float b = 0;
        float a = 0;
        float w;

        R = new float[300];
        G = new float[300];
        B = new float[300];
        mol = new float[300];

        count = 0;
        for (i = 0; i < chemContainer.yp.Count; i++)
        {
            // Every gas adds its moles to total. Only a gas with at least one channel below 0.99
            // adds to the hue, so near-white gases dilute the alpha without tinting.
            if (chemContainer.yp[i].wutai == "气体")
            {
                total += chemContainer.yp_mol[i];

                if (chemContainer.yp[i].color_R < 0.99f || chemContainer.yp[i].color_G < 0.99f || chemContainer.yp[i].color_B < 0.99f)
                {
                    R[count] = chemContainer.yp[i].color_R;
                    G[count] = chemContainer.yp[i].color_G;
                    B[count] = chemContainer.yp[i].color_B;
                    mol[count] = chemContainer.yp_mol[i];
                    colorTotal += chemContainer.yp_mol[i];
                    count++;
                }
            }
        }

        r = 0;
        g = 0;
        b = 0;
        // Weighted mean over coloured gases only. For example, gas A (0.2, 0.4, 0.6) at 1 mol with
        // white gas B at 3 mol gives rgb (0.2, 0.4, 0.6).
        for (i = 0; i < count; i++)
        {
            w = mol[i] / colorTotal;
            r += R[i] * w;
            g += G[i] * w;
            b += B[i] * w;
        }

        // Alpha scales with the coloured share of all gas moles. In the example above, 0.23 * 1 /
        // 4 = 0.0575.
        a = 0.23f * colorTotal / total;

        gasColor = new Color(r, g, b, a);
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Color MixGuTi_Only_Color(ChemContainer chemContainer)
    {
        float[] R;
        float[] G;
        float[] B;
        float[] tiji;
        int i;
        int count = 0;
        float total = 0;
        float r = 0;
        float g = 0;
        float b = 0;

        float h;
        float s;
        float v;

        R = new float[300];
        G = new float[300];
        B = new float[300];
        tiji = new float[300];

        count = 0;
        for (i = 0; i < chemContainer.yp.Count; i++)
        {
            // StartsWith also admits "固溶液" items, whereas MixGuTi requires an exact "固".
            if (chemContainer.yp[i].wutai.StartsWith("固"))
            {
                R[count] = chemContainer.yp[i].color_R;
                G[count] = chemContainer.yp[i].color_G;
                B[count] = chemContainer.yp[i].color_B;
                Color.RGBToHSV(new Color(R[count], G[count], B[count]), out h, out s, out v);
                // Each volume is weighted by 0.9415687 minus HSV value, so darker solids dominate.
                // With equal volumes, v = 0.9 gets 0.0415687 and v = 0.4 gets 0.5415687.
                tiji[count] = chemContainer.yp_tiji[i] * (0.9415687f - v);
                total += tiji[count];
                count++;
            }
        }

        for (i = 0; i < count; i++)
        {
            tiji[i] = tiji[i] / total;       
            r += R[i] * tiji[i];
            g += G[i] * tiji[i];
            b += B[i] * tiji[i];
        }

        // Alpha is fixed at 0.5 whatever the mix.
        return new Color(r, g, b, 0.5f);
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MixGuTi(ChemContainer chemContainer)
    {
        float[] R;
        float[] G;
        float[] B;
  
        float r = 0;
        float g = 0;
        float b = 0;
 
        int i, j, k;

        float allTiJi;

        int count = 0;
        int numSolidKL = 0;
        bool isIn;
        bool found;

        R = new float[300];
        G = new float[300];
        B = new float[300];

        allTiJi = 0;
        // The first pass stores colours in order and sums volumes. The second pass walks the same
        // items in the same order, so R[count] lines up with yp[k].
        for (k = 0; k < chemContainer.yp.Count; k++)
        {
            if (chemContainer.yp[k].wutai == "固")
            {
                R[count] = chemContainer.yp[k].color_R;
                G[count] = chemContainer.yp[k].color_G;
                B[count] = chemContainer.yp[k].color_B;
                allTiJi += chemContainer.yp_tiji[k];
                count++;
            }
        }

        count = 0;
        for (k = 0; k < chemContainer.yp.Count; k++)
        {               
            if (chemContainer.yp[k].wutai == "固")
            {
                r += R[count] * chemContainer.yp_tiji[k] / allTiJi;
                g += G[count] * chemContainer.yp_tiji[k] / allTiJi;
                b += B[count] * chemContainer.yp_tiji[k] / allTiJi;
                count++;
            }
        }

        solidFMColor = new Color(r, g, b, 1f);
        // The stored volume is twice the summed solid volume.
        solidFMTiJi = allTiJi * 2f;

        for (i = 0; i < chemContainer.yp.Count; i++)
        {
            if (chemContainer.yp[i].wutai == "固溶液")
            {
                numSolidKL++;
            }
        }

        solidKLCount = 0;
        // Each pass picks one "固溶液" item not yet in solidKLIndex. An item replaces the candidate
        // when its volume exceeds the stored value, and the stored value is then set to twice that
        // item's volume.
        for (j = 0; j < numSolidKL; j++)
        {
            solidKLTiJi[solidKLCount] = 0f;
            found = false;

            for (i = 0; i < chemContainer.yp.Count; i++)
            {
                if (chemContainer.yp[i].wutai == "固溶液")
                {
                    isIn = false;
                    for (k = 0; k < solidKLCount; k++)
                    {
                        if (solidKLIndex[k] == i)
                        {
                            isIn = true;
                            break;
                        }
                    }
                    if (isIn) continue;

                    if(chemContainer.yp_tiji[i] > solidKLTiJi[solidKLCount])
                    {
                        solidKLTiJi[solidKLCount] = chemContainer.yp_tiji[i] * 2f;
                        solidKLIndex[solidKLCount] = i;
                        found = true;
                    }
                }
            }

            // An item with zero volume never exceeds the initial 0, so it is never picked. In that
            // case solidKLCount can end below numSolidKL.
            if (found)
            {
                solidKLCount++;
            }
        }

        // The symbols follow the pick order held in solidKLIndex.
        for (i = 0; i < solidKLCount; i++)
        {
            solidKLSymbol[i] = chemContainer.yp[solidKLIndex[i]].symbol;
        }
    }
}
