/*
 * Builds the solid layer in a container: a gray base fill (FM) and one mesh per solid particle
 * type (KL). The total solid volume is turned into a fill height by linear interpolation in the
 * HVStep height/volume table, and that height drives both mesh kinds. Fields prefixed "old" hold
 * the last drawn values; any change sets isReDrawSolid, which gates the KL rebuild and is cleared
 * at the end of each call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

public partial class LabRongQi : MonoBehaviour
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public  void DrawSolid(ChemContainer chemContainer, ref GameObject gmeSolidFM, ref GameObject[] gmeSolidKL, float deg, int iType)
    {
        float solidKLDeg;
        float gutiNaiReRongjieXiShu;

        Mesh tempMesh;

        // isQingDao picks the KL angle tolerance and the dissolve coefficient passed to every mesh
        // builder below.
        if (isQingDao)
        {
            solidKLDeg = 0.005f;
            gutiNaiReRongjieXiShu = 0.00015f;
        }
        else
        {
            solidKLDeg = 0.0033f;
            gutiNaiReRongjieXiShu = 0.00075f;
        }

        int tempSolidCount;

        // Reset before the KL loop because UpdateSolidMesh writes it back through ref.
        psSolidQiPaoR = 0;

        tempSolidCount = solidKLCount;
        // A change in particle count forces a KL redraw even when no volume changed.
        if (oldSolidKLCount != tempSolidCount )
        {
            oldSolidKLCount = tempSolidCount;
            isReDrawSolid = true;
        }

        solidV = chemContainer.all_guti_tiji * 2;

        // Near-zero volume gives a height of exactly minus the base offset HRStep[0,0], so the
        // fill sits at the base.
        if (solidV < 0.0000000001f)
        {
            fInitHeight = 0 - HRStep[0, 0];
        }
        else
        {
            // Volumes at or beyond the last table row clamp to the top height instead of
            // extrapolating.
            if(solidV >= HVStep[HVCount - 1, 1])
            {
                fInitHeight = HVStep[HVCount - 1, 0] - HRStep[0, 0];
            }
            else
            {
                for (int j = 0; j < HVCount - 1; j++)
                {
                    if (solidV >= HVStep[j, 1] && solidV < HVStep[j + 1, 1])
                    {
                        // Example: rows (height 0.1, volume 2) and (0.2, 4) with solidV 3 give
                        // 1-(4-3)/(4-2)=0.5, so 0.1+0.5*0.1=0.15, then minus HRStep[0,0].
                        fInitHeight = HVStep[j, 0] + (1f - (HVStep[j + 1, 1] - solidV) / (HVStep[j + 1, 1] - HVStep[j, 1])) * (HVStep[j + 1, 0] - HVStep[j, 0]) - HRStep[0, 0];
                        break;
                    }
                }
            }
        }
        

        // The 0.00001 tolerance stops float noise from triggering a mesh rebuild every frame.
        if (Mathf.Abs(oldSolidV - solidV) > 0.00001f)
        {
            isReDrawSolid = true;
            oldSolidV = solidV;

            //init fm
            gmeSolidFM.transform.localPosition = new Vector3(0,HRStep[0,0]-0.0001f,0);
            if (isNeedInitSolid)
            {
                //solid FM
                gmeSolidFM.GetComponent<MeshFilter>().mesh = null;
                //init mesh
                Destroy(initSolidMeshFM);
                initSolidMeshFM = new Mesh();

                LabMesh.CreatSolidMesh(ref initSolidMeshFM, HRCount,HRStep, fInitHeight, 6f, gutiNaiReRongjieXiShu, randomIndexFM, true, true, true,SQXb2);
            }
        }

        //fm draw
        solidFMColor = new Color(153f / 255, 153f / 255, 153f / 255);
        // solidFMColor is reset to the same gray on every call, so the color branch below only
        // fires when the stored color differs from it.
        if (Mathf.Abs(oldSolidFMTiJi - solidFMTiJi) > 0.00001f)
        {
            isReDrawSolid = true;
            oldSolidFMTiJi = solidFMTiJi;


            if (solidV < HVStep[HVCount-1,1])
            {
                for (int j = 0; j < HVCount - 1; j++)
                {
                    if (solidV >= HVStep[j, 1] && solidV < HVStep[j + 1, 1])
                    {
                        //update solid
                        tempMesh = gmeSolidFM.GetComponent<MeshFilter>().mesh;
                        LabMesh.CreatSolidMesh(ref initSolidMeshFM, HRCount, HRStep, fInitHeight, 6f, gutiNaiReRongjieXiShu, randomIndexFM, true, true, true,SQXb2);
                        gmeSolidFM.GetComponent<MeshRenderer>().material.color = solidFMColor;

                        break;
                    }
                }
            }
            else
            {
                gmeSolidFM.GetComponent<MeshRenderer>().material.color = solidFMColor;
            }
        }
        else
        {
            //color solid
            if (Mathf.Abs(solidFMColor.r - oldSolidFMColor.r) > 0.01f || Mathf.Abs(solidFMColor.g - oldSolidFMColor.g) > 0.01f || Mathf.Abs(solidFMColor.b - oldSolidFMColor.b) > 0.01f
                || Mathf.Abs(solidFMColor.a - oldSolidFMColor.a) > 0.01f)
            {
                isReDrawSolid = true;
                oldSolidFMColor = solidFMColor;
                gmeSolidFM.GetComponent<MeshRenderer>().material.color = solidFMColor;
            }
        }

        //kl draw
        for (int h = 0; h < solidKLCount; h++)
        {
            // The old arrays are overwritten whatever the comparison result, so each change causes
            // one redraw only.
            if (oldSolidKLSymbol[h] != solidKLSymbol[h] || oldSolidKLTiJi[h] != solidKLTiJi[h])
                isReDrawSolid = true;

            oldSolidKLSymbol[h] = solidKLSymbol[h];
            oldSolidKLTiJi[h] = solidKLTiJi[h];
            oldSolidKLIndex[h] = solidKLIndex[h];
        }
        if (isReDrawSolid)
        {
            // With isReDrawAll every KL object is emptied first, including ones about to be
            // rebuilt.
            if (isReDrawAll)
            {
                //清空
                for (int i = 0; i < gmeSolidKL.Length; i++)
                {
                    Destroy(gmeSolidKL[i].GetComponent<MeshFilter>().sharedMesh);
                    gmeSolidKL[i].GetComponent<MeshFilter>().mesh = null;
                }
            }


            //init
                solidV = chemContainer.all_guti_tiji * 2;

            //init kl
            for (int n = 0; n < solidKLCount; n++)
            {
                // Each particle type gets a fresh mesh sized by its share of total volume, mapped
                // to 0–180 by the factor below.
                tempMesh = new Mesh();
                float solidKLTiJiPercent;
                solidKLTiJiPercent = solidKLTiJi[n] / solidV;


                Material klMaterial;
                // The material comes from Resources, using the path prefix plus the material name
                // of the matching yp entry.
                klMaterial = (Material)Resources.Load(LabChemical.smDrawPath + chemContainer.yp[solidKLIndex[n]].material);

                for (int l = 0; l < QDSolidCount - 1; l++)
                {
                    // The angle window is widened by solidKLDeg on both sides, so a deg just
                    // outside a row still matches; the offset is then interpolated as in the
                    // height lookup.
                    if (deg >= QDSolidStep[l, 0] - solidKLDeg && deg < QDSolidStep[l + 1, 0] + solidKLDeg)
                    {
                        psSolidQiPaoXPianYi = QDSolidStep[l, 1] + (1f - (QDSolidStep[l + 1, 0] - deg) / (QDSolidStep[l + 1, 0] - QDSolidStep[l, 0])) * (QDSolidStep[l + 1, 1] - QDSolidStep[l, 1]);
                        break;
                    }
                }
                
                if(iType == 0)
                {
                    LabMesh.UpdateSolidMesh(ref psSolidQiPaoR, ref tempMesh, initSolidMeshKL[n], HRCount, HRStep, fInitHeight, psSolidQiPaoXPianYi, 6f, solidKLTiJiPercent * 180f, gutiNaiReRongjieXiShu, solidKLDeg, true, true, true, deg, isQingDao,SQXb2, iType);
                }
                else
                {
                    LabMesh.UpdateSolidMesh(ref psSolidQiPaoR, ref tempMesh, initSolidMeshKL[n], HRCount, HRStep, fInitHeight, psSolidQiPaoXPianYi, 6f, solidKLTiJiPercent * 180f, gutiNaiReRongjieXiShu, solidKLDeg, true, true, true, deg, isQingDao,SQXb2, iType);
                }
                
                // The current shared mesh is destroyed before the new one is assigned, so rebuilt
                // meshes do not pile up.
                Destroy(gmeSolidKL[n].GetComponent<MeshFilter>().sharedMesh);
                gmeSolidKL[n].GetComponent<MeshFilter>().mesh = tempMesh;

                gmeSolidKL[n].GetComponent<MeshRenderer>().material = klMaterial;
            }


            // Objects past the live count are emptied, so particles vanish when solidKLCount
            // drops.
            for (int i = solidKLCount; i < gmeSolidKL.Length; i++)
            {
                Destroy(gmeSolidKL[i].GetComponent<MeshFilter>().sharedMesh);
                gmeSolidKL[i].GetComponent<MeshFilter>().mesh = null;
            }
        }

        // Cleared here so the next call redraws only when it sees a new change.
        isReDrawSolid = false;
    }
}
