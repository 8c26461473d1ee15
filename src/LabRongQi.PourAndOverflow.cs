/*
 * Moves liquid from a tilted container into the container found under its pour point, and removes
 * any volume above a container's capacity. DealQingDao scales amounts by Time.deltaTime, so its
 * transfer rate is per second. It raycasts down from the pour point, applies the rules for
 * whatever it hit, and moves volume by sending LAB_MSG_DecLiquitds through SendYaoPin. It then
 * stretches a stream object between the pour point and the landing spot, or hides it. Two special
 * target kinds relay the stream through their own stream object, and they use intDates[0] as an
 * "actively pouring" flag. DealYiChu returns a code saying what overflowed.
 */
using UnityEngine;

public partial class LabRongQi : MonoBehaviour
{
    public void DealQingDao(LabObjectChem labObj, float fLeftLiquid = 0f)
    {
        // The stream object is created once per container, inactive and at the origin. Later calls
        // only move, scale, recolour and toggle it.
        if (labObj.gmeLiuShui == null)
        {
            // 倾倒液体
            labObj.gmeLiuShui = GameObject.Instantiate(Resources.Load("effects/fd_ChemWaterFrom"),
                new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            labObj.gmeLiuShui.SetActive(false);
        }

        // Both special kinds clear their flag at the start of every call. It is set back to 1
        // below only if this call reaches the ordinary-target pour path, so a reader of the flag
        // sees the outcome of this container's latest call.
        if (labObj.name.StartsWith(Lab3D.LAB_ID_101_JIU_JING))
            labObj.intDates[0] = 0;
        if (labObj.name.StartsWith(Lab3D.LAB_ID_XINGOU_GUAN))
            labObj.intDates[0] = 0;

        // Pouring needs all three: iPlayStation equal to 1, the container marked as pouring, and
        // the container not sealed.
        if (Lab3D.iPlayStation != 1 || !labObj.labRongQi.isQingDao || labObj.chemContainer.isMiFeng)
        {
            // 不倾倒液体
            labObj.gmeLiuShui.SetActive(false);
            return;
        }

        // The ray starts at qingDaoPoint taken into world space and looks at most 0.5 units
        // straight down, hitting only colliders on the RongQi layer.
        Vector3 posLq = labObj.gmeObj.transform.TransformPoint(labObj.labRongQi.qingDaoPoint);
        Ray ray = new Ray(posLq, Vector3.down);
        int layerMask = 1 << LayerMask.NameToLayer("RongQi");
        RaycastHit hit;
        if (!Physics.Raycast(ray, out hit, 0.5f, layerMask))
        {
            // 不倾倒液体
            labObj.gmeLiuShui.SetActive(false);
            return;
        }

        GameObject gmeRayObj = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
        // Names are compared on the root object, so a hit on any child of the pouring container
        // itself is ignored.
        if (gmeRayObj.name == labObj.name)
        {
            // 不倾倒液体
            labObj.gmeLiuShui.SetActive(false);
            return;
        }

        LabObjectChem labOther = Lab3D.FindLabObjectByGameObject(gmeRayObj) as LabObjectChem;
        // With no lab object data for the hit, the stream keeps whatever visibility it had before.
        if (labOther == null)
            return;

        // For these two target kinds, liquid is moved only while the target is itself pouring, as
        // its intDates[0] flag shows. The target's own stream then runs from the hit point to the
        // target's origin.
        if (labOther.name.StartsWith(Lab3D.LAB_ID_101_JIU_JING) || labOther.name.StartsWith(Lab3D.LAB_ID_XINGOU_GUAN))
        {
            // Which of these components is found depends on the target kind. In each if-chain,
            // only the first non-null one has its stream changed.
            _BoLiBangYL_S sRongQiFrom = null;
            garvetec_zenvano_006_BoLiBang gBottleFrom = null;
            _BoLiBangC_S cBangFrom = null;
            if (labOther.name.StartsWith(Lab3D.LAB_ID_101_JIU_JING))
            {
                sRongQiFrom = labOther.gmeObj.GetComponent<_BoLiBangYL_S>();
            }
            else
            {
                gBottleFrom = labOther.gmeObj.GetComponent<garvetec_zenvano_006_BoLiBang>();
                cBangFrom = labOther.gmeObj.GetComponent<_BoLiBangC_S>();
            }

            if (labOther.intDates[0] != 1)
            {
                // 不倾倒液体
                labObj.gmeLiuShui.SetActive(false);
                if (sRongQiFrom != null)
                    sRongQiFrom.gmeLiuShui.SetActive(false);
                else if (gBottleFrom != null)
                    gBottleFrom.gmeLiuShui.SetActive(false);
                else if (cBangFrom != null)
                    cBangFrom.gmeLiuShui.SetActive(false);
                return;
            }

            if (Lab3D.currentSceneName == "SCENE_NAME")
                cBangFrom.labFromChem = labObj;  // 同步液体来源，共享测量

            // The pour point must be within 0.02 units of the hit point. When it is farther away,
            // both streams are hidden.
            if (Vector3.Distance(posLq, hit.point) < 0.02)
            {
                // 倾倒液体
                float fDiLiuL_A = labObj.labRongQi.liquidV;
                // The amount for this frame is speedXiShuQD per second. If that would drop the
                // source below fLeftLiquid, only the part above fLeftLiquid is sent: with 3 held,
                // 2 to keep and 1.5 wanted, 1 is sent. Nothing is sent at or below the floor.
                float fLiNow_L = Time.deltaTime * labObj.labRongQi.speedXiShuQD;
                if (labObj.chemContainer.all_yeti_tiji - fLiNow_L >= fLeftLiquid)
                {
                    SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, labObj.chemContainer, labOther.chemContainer, fLiNow_L);
                }
                else
                {
                    fLiNow_L = labObj.chemContainer.all_yeti_tiji - fLeftLiquid;
                    if (fLiNow_L > 0f)
                        SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, labObj.chemContainer, labOther.chemContainer, fLiNow_L);
                }

                // With almost no liquid left, the stream is hidden and the drip message is sent at
                // half the pour rate. The target is also flagged to rebuild its solid.
                if (fDiLiuL_A < 0.0501)
                {
                    // 多次滴流
                    labObj.gmeLiuShui.SetActive(false);
                    SendYaoPin(Lab3D.LAB_MSG_KeepTheTryngWater, labObj.chemContainer, labOther.chemContainer, 0.5f * Time.deltaTime * labObj.labRongQi.speedXiShuQD);
                    labOther.labRongQi.isNeedInitSolid = true;
                    if (sRongQiFrom != null)
                        sRongQiFrom.gmeLiuShui.SetActive(false);
                    else if (gBottleFrom != null)
                        gBottleFrom.gmeLiuShui.SetActive(false);
                    else if (cBangFrom != null)
                        cBangFrom.gmeLiuShui.SetActive(false);
                    return;
                }

                // The stream is centred halfway between the pour point and the hit point, with a Y
                // scale of half the drop and a thin fixed width.
                labObj.gmeLiuShui.transform.position = new Vector3(posLq.x, (posLq.y + hit.point.y) / 2f, posLq.z);
                labObj.gmeLiuShui.transform.localScale = new Vector3(0.005f, (posLq.y - hit.point.y) / 2f, 0.005f);
                labObj.gmeLiuShui.GetComponent<MeshRenderer>().material.color = labObj.labRongQi.liquidColor;
                if (!labObj.gmeLiuShui.activeSelf)
                    labObj.gmeLiuShui.SetActive(true);

                if (sRongQiFrom != null)
                {
                    // The 0.001 offset lifts the target's stream slightly. Its Y scale is half the
                    // distance from the hit point to the target's origin.
                    sRongQiFrom.gmeLiuShui.transform.position = (hit.point + labOther.gmeObj.transform.position) / 2f + new Vector3(0f, 0.001f, 0f);
                    sRongQiFrom.gmeLiuShui.transform.localScale = new Vector3(0.006f, Vector3.Distance(hit.point, labOther.gmeObj.transform.position) / 2f, 0.006f);
                    sRongQiFrom.gmeLiuShui.GetComponent<MeshRenderer>().material.color = labObj.labRongQi.liquidColor;
                    if (!sRongQiFrom.gmeLiuShui.activeSelf)
                        sRongQiFrom.gmeLiuShui.SetActive(true);
                }
                else if (cBangFrom != null)
                {
                    cBangFrom.gmeLiuShui.transform.position = (hit.point + labOther.gmeObj.transform.position) / 2f + new Vector3(0f, 0.001f, 0f);
                    cBangFrom.gmeLiuShui.transform.localScale = new Vector3(0.006f, Vector3.Distance(hit.point, labOther.gmeObj.transform.position) / 2f, 0.006f);
                    cBangFrom.gmeLiuShui.GetComponent<MeshRenderer>().material.color = labObj.labRongQi.liquidColor;
                    if (!cBangFrom.gmeLiuShui.activeSelf)
                        cBangFrom.gmeLiuShui.SetActive(true);
                }
                else if (gBottleFrom != null)
                {
                    gBottleFrom.gmeLiuShui.transform.position = (hit.point + labOther.gmeObj.transform.position) / 2f + new Vector3(0f, 0.001f, 0f);
                    gBottleFrom.gmeLiuShui.transform.localScale = new Vector3(0.006f, Vector3.Distance(hit.point, labOther.gmeObj.transform.position) / 2f, 0.006f);
                    gBottleFrom.gmeLiuShui.GetComponent<MeshRenderer>().material.color = labObj.labRongQi.liquidColor;
                    if (!gBottleFrom.gmeLiuShui.activeSelf)
                        gBottleFrom.gmeLiuShui.SetActive(true);
                }
            }
            else
            {
                // 不倾倒液体
                labObj.gmeLiuShui.SetActive(false);
                if (sRongQiFrom != null)
                    sRongQiFrom.gmeLiuShui.SetActive(false);
                else if (gBottleFrom != null)
                    gBottleFrom.gmeLiuShui.SetActive(false);
                else if (cBangFrom != null)
                    cBangFrom.gmeLiuShui.SetActive(false);
            }
            return;
        }

        // A target that is pouring itself receives nothing.
        if (labOther.labRongQi.isQingDao)
        {
            // 正在倾倒水
            labObj.gmeLiuShui.SetActive(false);
            return;
        }
        // The target must be sealed off and tilted less than 1 degree about Z. eulerAngles are
        // 0..360, so a small negative tilt reads near 360 and is taken as its signed angle.
        if (labOther.chemContainer.isMiFeng || !(Mathf.Abs(Mathf.DeltaAngle(0f, gmeRayObj.transform.eulerAngles.z)) < 1f))
        {
            // 不倾倒液体
            labObj.gmeLiuShui.SetActive(false);
            return;
        }

        // yBottomQD is a local height on the target. The pour point must sit less than maxHeightQD
        // above it in world Y.
        float yBottom = gmeRayObj.transform.TransformPoint(0f, labOther.labRongQi.yBottomQD, 0f).y;
        if (!(posLq.y - yBottom < labOther.labRongQi.maxHeightQD))
        {
            // 不倾倒液体
            labObj.gmeLiuShui.SetActive(false);
            return;
        }

        // Reaching this point marks a special-kind pourer as actively pouring, which is the flag
        // the pass-through branch checks on its target.
        if (labObj.name.StartsWith(Lab3D.LAB_ID_101_JIU_JING) || labObj.name.StartsWith(Lab3D.LAB_ID_XINGOU_GUAN))
            labObj.intDates[0] = 1;

        // 倾倒液体
        float fDiLiuL_B = labObj.labRongQi.liquidV;
        float fLiNow = Time.deltaTime * labObj.labRongQi.speedXiShuQD;
        if (labObj.chemContainer.all_yeti_tiji - fLiNow >= fLeftLiquid)
        {
            SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, labObj.chemContainer, labOther.chemContainer, fLiNow);
        }
        else
        {
            fLiNow = labObj.chemContainer.all_yeti_tiji - fLeftLiquid;
            if (fLiNow > 0f)
                SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, labObj.chemContainer, labOther.chemContainer, fLiNow);
        }

        if (fDiLiuL_B < 0.0501)
        {
            // 多次滴流
            labObj.gmeLiuShui.SetActive(false);
            SendYaoPin(Lab3D.LAB_MSG_KeepTheTryngWater, labObj.chemContainer, labOther.chemContainer, 0.5f * Time.deltaTime * labObj.labRongQi.speedXiShuQD);
            labOther.labRongQi.isNeedInitSolid = true;
            return;
        }

        // The search starts at the target's liquid surface height, clamped to no lower than the
        // first height in its HRStep table.
        float fLqHeight = labOther.labRongQi.cutPlanePosition.y;
        if (fLqHeight < labOther.labRongQi.HRStep[0, 0])
            fLqHeight = labOther.labRongQi.HRStep[0, 0];

        // Only the X offset from the target's origin is used; Z is ignored.
        float dX = posLq.x - labOther.gmeObj.transform.position.x;  // 液体距离管口距离
        float fXiangQEnd = 0f;
        int i = 0;
        // Finds the height where the stream meets the wall. HRStep rows pair a height with a
        // width, interpolated linearly between rows. The height rises in steps of 0.001 until the
        // width reaches |dX| or the table ends. With rows (0, 0.01) and (0.1, 0.03), the width at
        // height 0.05 is 0.02, so for dX 0.025 the height climbs to about 0.075. i is not reset,
        // so the search continues from the current row.
        while (true)
        {
            while (i < labOther.labRongQi.HRCount - 1)  // 根据液位判断流量
            {
                if (fLqHeight >= labOther.labRongQi.HRStep[i, 0] && fLqHeight <= labOther.labRongQi.HRStep[i + 1, 0])
                {
                    // This equals HRStep[i,1] plus t times the difference between the two widths,
                    // where t = (h - h_i) / (h_{i+1} - h_i).
                    fXiangQEnd = labOther.labRongQi.HRStep[i, 1] + (1f - (labOther.labRongQi.HRStep[i + 1, 0] - fLqHeight) / (labOther.labRongQi.HRStep[i + 1, 0] - labOther.labRongQi.HRStep[i, 0])) * (labOther.labRongQi.HRStep[i + 1, 1] - labOther.labRongQi.HRStep[i, 1]);
                    break;
                }

                i++;
            }

            if (!(Mathf.Abs(dX) > fXiangQEnd) || i >= labOther.labRongQi.HRCount - 1)
                break;

            fLqHeight += 0.001f;
        }

        // The landing point is the cut plane's X and Z at the height found above, raised by
        // yRongQi, in the target's local space.
        Vector3 posLqTo = labOther.gmeObj.transform.TransformPoint(
            new Vector3(labOther.labRongQi.cutPlanePosition.x, fLqHeight, labOther.labRongQi.cutPlanePosition.z) +
            new Vector3(0f, labOther.labRongQi.yRongQi, 0f));
        // If the landing point is not below the pour point, the stream is hidden instead.
        if (posLq.y - posLqTo.y > 0f)
        {
            labObj.gmeLiuShui.transform.position = new Vector3(posLq.x, (posLq.y + posLqTo.y) / 2f, posLq.z);
            labObj.gmeLiuShui.transform.localScale = new Vector3(0.005f, (posLq.y - posLqTo.y) / 2f, 0.005f);
            labObj.gmeLiuShui.GetComponent<MeshRenderer>().material.color = labObj.labRongQi.liquidColor;
            if (!labObj.gmeLiuShui.activeSelf)
                labObj.gmeLiuShui.SetActive(true);
        }
        else
        {
            // 不倾倒液体
            labObj.gmeLiuShui.SetActive(false);
        }
    }

    /// <summary>
    /// Returns 1 when liquid overflowed, 2 when solid overflowed, 3 for both and 0 for neither.
    /// </summary>
    public int DealYiChu(LabObjectChem labObj)
    {
        int iYiHun = 0;

        // 溢出判断
        float maxV = labObj.chemContainer.fMaxV * 1000000f;
        float maxSV;
        if (labObj.chemContainer.fMaxSolidV != 0f)
            maxSV = labObj.chemContainer.fMaxSolidV * 1000000f;
        else
            maxSV = maxV;

        if (labObj.labRongQi.liquidV > maxV - 0.01f)
        {
            // 溢出液体
            float yiChuV = (maxV - labObj.chemContainer.all_yeti_tiji) * maxV - labObj.chemContainer.all_guti_tiji * labObj.chemContainer.all_yeti_tiji;
            yiChuV = yiChuV / (-maxV - labObj.chemContainer.all_guti_tiji) + 0.0101f;
            if (yiChuV > 0f)
            {
                // The null target means the removed liquid is not added to any container.
                SendYaoPin(Lab3D.LAB_MSG_DecLiquitds, labObj.chemContainer, null, yiChuV);
                iYiHun = 1;
            }
        }

        if (labObj.labRongQi.solidV > maxSV - 0.01f)
        {
            // 溢出固体
            float yiChuSV = labObj.labRongQi.solidV - maxSV + 0.0101f;
            if (yiChuSV > 0f)
            {
                // Only half of the solid excess is passed with this message.
                SendYaoPin(Lab3D.LAB_MSG_KeepTheTryngWater, labObj.chemContainer, null, yiChuSV / 2f);
                iYiHun += 2;
            }
        }

        return iYiHun;
    }
}
