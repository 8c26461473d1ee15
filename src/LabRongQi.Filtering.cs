/*
 * Decides each frame whether liquid flows between the container labObj and another container found
 * straight below a point fixedHeight above it, and draws the stream object. A downward raycast on
 * the Liquid layer finds the other container, and several checks return 0 and hide the stream. The
 * pressure on labObj's side is compared with the other container's fPa. If it is higher, liquid
 * goes out of labObj and the stream is stretched down to the other liquid's surface. If labObj's
 * opening is submerged and the other side's pressure is higher by more than 100, liquid is drawn
 * in and -1 is returned.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public partial class LabRongQi : MonoBehaviour
{
	/// <summary>
	/// -1流量，0没有量,1正常流量
	/// </summary>
	/// <returns>The lv zhi guo lv.</returns>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public int DealLvZhiGuoLv(LabObjectChem labObj, float fixedHeight, int iType = 1)
	{
		// The stream object is created once, hidden, and reused by later calls.
		if(null == labObj.gmeLiuShui) {
			labObj.gmeLiuShui = GameObject.Instantiate(Resources.Load(@"Prefab/Chem/Water/LiuShui01"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
			labObj.gmeLiuShui.SetActive(false);
		}

		if(Lab3D.iPlayStation != 1) {
			labObj.gmeLiuShui.SetActive(false);
			return 0;
		}

		if(labObj.labRongQi.isQingDao) {
			labObj.gmeLiuShui.SetActive(false);
			return 0;
		}

		Vector3 startPos = labObj.gmeObj.transform.position + new Vector3(0, fixedHeight, 0);

		//射线拿到水面高度
		Ray ray = new Ray(startPos, Vector3.down);
		RaycastHit hit;
		int layerMask = 1 << LayerMask.NameToLayer("Liquid");
		// The ray reaches only 0.5 below startPos and hits only Liquid-layer colliders.
		if (!Physics.Raycast(ray, out hit, 0.5f, layerMask))
		{
			labObj.gmeLiuShui.SetActive(false);
			return 0;
		}

		GameObject rongQiOnHand = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
		// A hit on labObj's own liquid means there is no second container.
		if(rongQiOnHand.name == labObj.name) {
			labObj.gmeLiuShui.SetActive(false);
			return 0;
		}

		if(null == Lab3D.FindLabObjectByGameObject(rongQiOnHand)) {
			return 0;
		}

		LabObjectChem srcLabObj = Lab3D.FindLabObjectByGameObject(rongQiOnHand) as LabObjectChem;

		if(srcLabObj.labRongQi.isQingDao) {
			labObj.gmeLiuShui.SetActive(false);
			return 0;
		}

		// DeltaAngle maps 359° to -1°, so the source must stand within 1° of upright on z.
		if(!(Mathf.Abs(Mathf.DeltaAngle(0f, rongQiOnHand.transform.eulerAngles.z)) < 1f)) {
			labObj.gmeLiuShui.SetActive(false);
			return 0;
		}

		//手抖了
		float bottomY = rongQiOnHand.transform.TransformPoint(0, srcLabObj.labRongQi.yBottomQD, 0).y;
		// startPos must be less than maxHeightQD above the source's bottom point.
		if(!(startPos.y - bottomY < srcLabObj.labRongQi.maxHeightQD)) {
			labObj.gmeLiuShui.SetActive(false);
			return 0;
		}

		float liquidH = labObj.labRongQi.liquidHeight;

		float srcLiquidTop = srcLabObj.labRongQi.liquidHeight + srcLabObj.labRongQi.fRongQi_y + srcLabObj.gmeObj.transform.position.y;

		float liquidDiffHeight;
		bool isUnderSurface;
		// Example: liquidH 0.05 with startPos 0.02 below the source's liquid top gives 0.03. A
		// negative result is clamped to 0.
		if(startPos.y > srcLiquidTop) {
			liquidDiffHeight = liquidH;
			isUnderSurface = false;
		} else {
			liquidDiffHeight = liquidH - (srcLiquidTop - startPos.y);
			isUnderSurface = true;
			if(liquidDiffHeight < 0f) {
				liquidDiffHeight = 0f;
			}
		}

		//源液体压力
		float srcAP = 9800f * liquidDiffHeight + labObj.chemContainer.fPa;

		// iType 0 only reports the direction and moves no liquid.
		if(srcAP > srcLabObj.chemContainer.fPa) {

			if(iType == 0) {
				return 1;
			}

			// Outflow per frame scales with deltaTime.
			float sendFlow = Time.deltaTime * labObj.labRongQi.speedXiShuQD;
			SendYaoPin(ChemDataConst.PROPERTY_ID_LIQUID_LIULIANG, labObj.chemContainer, srcLabObj.chemContainer, sendFlow);

			// When labObj is almost empty, the stream hides and the source is flagged
			// isNeedInitSolid.
			if(labObj.labRongQi.liquidV < 0.001) {
				labObj.gmeLiuShui.SetActive(false);
				srcLabObj.labRongQi.isNeedInitSolid = true;
				return 1;
			}

			float hitHeight = srcLabObj.labRongQi.cutPlanePosition.y;
			if(hitHeight < srcLabObj.labRongQi.HRStep[0,0]) {
				hitHeight = srcLabObj.labRongQi.HRStep[0,0];
			}

			float offsetX = startPos.x - srcLabObj.gmeObj.transform.position.x;
			float radius = 0f;
			int iStart = 0;

			// HRStep rows pair height and radius, and the radius at hitHeight is interpolated.
			// Example: rows (0,0.02) and (0.1,0.04) at height 0.05 give radius 0.03. While
			// |offsetX| is beyond that radius, the code raises hitHeight by 0.001 and searches
			// again from the same segment.
			while(true) {
				int l = iStart;
				for(; l < srcLabObj.labRongQi.HRCount - 1; l ++) {
					if(hitHeight >= srcLabObj.labRongQi.HRStep[l, 0] && hitHeight <= srcLabObj.labRongQi.HRStep[l + 1, 0]) {
						radius = srcLabObj.labRongQi.HRStep[l, 1] + (1 - ((srcLabObj.labRongQi.HRStep[l + 1,0] - hitHeight) / (srcLabObj.labRongQi.HRStep[l + 1,0] - srcLabObj.labRongQi.HRStep[l,0]))) * (srcLabObj.labRongQi.HRStep[l + 1,1] - srcLabObj.labRongQi.HRStep[l,1]);
						break;
					}
				}

				if(!(Mathf.Abs(offsetX) > radius) || l >= srcLabObj.labRongQi.HRCount - 1) {
					break;
				}

				iStart = l;
				hitHeight += 0.001f;
			}

			Vector3 targetPos = srcLabObj.gmeObj.transform.TransformPoint(new Vector3(srcLabObj.labRongQi.cutPlanePosition.x, hitHeight, srcLabObj.labRongQi.cutPlanePosition.z) + new Vector3(0, srcLabObj.labRongQi.yRongQi, 0));
			// The stream is centred midway, and its y scale is half the span.
			labObj.gmeLiuShui.transform.position = new Vector3(startPos.x, (startPos.y + targetPos.y) / 2, startPos.z);

			//线的长度
			float thickness = labObj.labRongQi.speedXiShuQD / 10f * 0.005f;

			// thickness is speedXiShuQD × 0.0005, clamped to [0.001, 0.005], so speed 4 gives
			// 0.002.
			if(thickness < 0.001f) {
				thickness = 0.001f;
			}

			if(thickness > 0.005f) {
				thickness = 0.005f;
			}

			labObj.gmeLiuShui.transform.localScale = new Vector3(thickness, (startPos.y - targetPos.y) / 2, thickness);

			labObj.gmeLiuShui.GetComponent<MeshRenderer>().material.color = labObj.labRongQi.liquidColor;

			if(!labObj.gmeLiuShui.activeSelf) {
				labObj.gmeLiuShui.SetActive(true);
			}

			return 1;
		}

		if(iType == 0) {
			return -1;
		}

		if(!isUnderSurface) {
			labObj.gmeLiuShui.SetActive(false);
			return 0;
		}

		if(!(srcAP + 100f < srcLabObj.chemContainer.fPa)) {
			labObj.gmeLiuShui.SetActive(false);
			return 0;
		}

		float liuLiang = Time.deltaTime * srcLabObj.labRongQi.speedXiShuQD;

		// Intake is limited to a quarter of labObj's remaining capacity. A negative value becomes
		// 0.
		float maxLiuLiang = (labObj.chemContainer.fMaxV * 1000000f - (labObj.chemContainer.liquidV + 0.1f)) / 4f;
		if(liuLiang > maxLiuLiang) {
			liuLiang = maxLiuLiang;
		}

		if(liuLiang < 0f) {
			liuLiang = 0f;
		}

		SendYaoPin(ChemDataConst.PROPERTY_ID_LIQUID_LIULIANG, srcLabObj.chemContainer, labObj.chemContainer, liuLiang);

		labObj.gmeLiuShui.SetActive(false);
		return -1;
	}
}
