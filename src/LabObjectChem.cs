/*
 * Models a chemistry lab object that owns a container-contents object and a container-drawing
 * object, both pointing back to it. Saving, loading and copying each pass the work to these two
 * parts, always container contents first, then the drawing object.
 */
using System.IO;
using UnityEngine;

public class LabObjectChem : LabObject
{
	public GameObject gmeLiuShui;

	public LabRongQi labRongQi;

	public ChemContainer chemContainer;

	// 上一帧的位置与角度（用于判断容器是否被移动）
	public Vector3 oldPosition;

	public Vector3 oldEulerAngles;

	/// <summary>
	/// 每个化学对象带自己的容器数据与容器绘制对象，两者都指回本对象。
	/// </summary>
	public LabObjectChem()
	{
		chemContainer = new ChemContainer();
		chemContainer.labObj = this;
		labRongQi = new LabRongQi();
		labRongQi.labObj = this;
	}

	public override void SubSave(BinaryWriter bw)
	{
		chemContainer.Save(bw);
		labRongQi.Save(bw);
	}

	/// <summary>
	/// Reads in the same order SubSave writes, because the binary stream is read in sequence;
	/// swapping the two calls would misread the data.
	/// </summary>
	public override void SubLoad(BinaryReader br)
	{
		chemContainer.Load(br);
		labRongQi.Load(br);
	}

	public override void SubCopy(LabObject from)
	{
		// This cast throws an InvalidCastException if the object passed in is not a LabObjectChem.
		LabObjectChem source = (LabObjectChem)from;
		// The source's contents are copied into this object's own container, so either object can
		// change its contents later without touching the other.
		chemContainer.Copy(source.chemContainer);
		// Set after Copy so this container's back-reference is this object, not the source.
		chemContainer.labObj = this;
		// Only the field values are copied, so this object keeps its own labRongQi instance and
		// that instance's labObj link.
		labRongQi.oldQingDaoDeg = source.labRongQi.oldQingDaoDeg;
		labRongQi.isZhenDang = source.labRongQi.isZhenDang;
		labRongQi.isJiaoBan = source.labRongQi.isJiaoBan;
		labRongQi.speedZD = source.labRongQi.speedZD;
		labRongQi.minRadZD = source.labRongQi.minRadZD;
		labRongQi.maxRadZD = source.labRongQi.maxRadZD;
		labRongQi.currentRadZD = source.labRongQi.currentRadZD;
		labRongQi.lifeTimeZD = source.labRongQi.lifeTimeZD;
		labRongQi.boolZD = source.labRongQi.boolZD;
		labRongQi.isDaoZhi = source.labRongQi.isDaoZhi;
		labRongQi.isDaoZhiAndInWater = source.labRongQi.isDaoZhiAndInWater;
		labRongQi.isQingDao = source.labRongQi.isQingDao;
		labRongQi.isForceDeg = source.labRongQi.isForceDeg;
		labRongQi.forceDeg = source.labRongQi.forceDeg;
		labRongQi.isReDrawAll = source.labRongQi.isReDrawAll;
		labRongQi.isYiChu = source.labRongQi.isYiChu;
		labRongQi.isFaMenOpen = source.labRongQi.isFaMenOpen;
		labRongQi.yRongQi = source.labRongQi.yRongQi;
		labRongQi.yBottomQD = source.labRongQi.yBottomQD;
		labRongQi.maxHeightQD = source.labRongQi.maxHeightQD;
		labRongQi.speedXiShuQD = source.labRongQi.speedXiShuQD;
	}
}
