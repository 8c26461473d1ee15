/*
 * Rebuilds ChemCommon.logicDaoGuans from scratch on each call. First every object whose name
 * starts with the prefix from KX0HrYNeb(35292) has its intDates[0] flag cleared. Then each
 * unflagged object starts a new chain, and CreatLogicDaoGuan grows that chain recursively across
 * links, setting the flag on every object it absorbs. Finally, each chain end that has no labObj
 * yet is matched to a LabObjectChem container (cylinder test) or, failing that, to a ShuiCao
 * object (box test), and the code records whether that end is submerged. The flag reset has to run
 * before the chain building.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public static partial class ChemKernel
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void UpdateLogicDaoGuans()
	{
		// Stays null, so each CreatLogicDaoGuan call from the loop below starts a new chain rather
		// than extending an existing one.
		ChemCommon.LogicDaoGuan logicDaoGuan = null;
		Vector3 endPosition = default(Vector3);
		Vector3 localPoint = default(Vector3);
		// Clearing the list means it holds only chains built in this pass.
		ChemCommon.logicDaoGuans.Clear();
		for (int i = 0; i < Lab3D.labObjs.Count; i++)
		{
			if (Lab3D.labObjs[i].name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(35292)))
			{
				// Clears the visited flag. Without this, objects flagged in an earlier pass would
				// be skipped and no chains would be rebuilt.
				Lab3D.labObjs[i].intDates[0] = 0;
			}
		}
		for (int i = 0; i < Lab3D.labObjs.Count; i++)
		{
			if (!Lab3D.labObjs[i].name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(35292)))
			{
				continue;
			}
			LabObject labObject = Lab3D.labObjs[i];
			// Objects already pulled into a chain by an earlier recursion are flagged 1 and
			// skipped, so each object joins at most one chain.
			if (labObject.intDates[0] != 1)
			{
				CreatLogicDaoGuan(labObject, logicDaoGuan, 0);
			}
		}
		for (int i = 0; i < ChemCommon.logicDaoGuans.Count; i++)
		{
			ChemCommon.LogicDaoGuan curLogicDaoGuan = ChemCommon.logicDaoGuans[i];
			if (curLogicDaoGuan.labObj1 == null)
			{
				bool isInRongQi1 = false;
				// LinkNO is 1-based, so end 1 reads linkByPropertys[0] and end 2 reads
				// linkByPropertys[1].
				endPosition = curLogicDaoGuan.daoGuan1.linkByPropertys[curLogicDaoGuan.daoGuan1LinkNO - 1].position;
				foreach (LabObject current in Lab3D.labObjs)
				{
					LabObjectChem labObjectChem = current as LabObjectChem;
					if (labObjectChem == null)
					{
						continue;
					}
					// The test is done in the container's local space: the end must lie between
					// the axis y bounds and within daoGuanAxisR of the local y axis. With R = 0.01
					// and local (0.006, y, 0.008), 0.000036 + 0.000064 = 0.0001 <= 0.0001, so the
					// end counts as inside.
					localPoint = labObjectChem.gmeObj.transform.InverseTransformPoint(endPosition);
					if (localPoint.y >= labObjectChem.labRongQi.daoGuanAxisMin.y && localPoint.y <= labObjectChem.labRongQi.daoGuanAxisMax.y && localPoint.x * localPoint.x + localPoint.z * localPoint.z <= labObjectChem.labRongQi.daoGuanAxisR * labObjectChem.labRongQi.daoGuanAxisR)
					{
						curLogicDaoGuan.labObj1 = labObjectChem;
						// A liquid volume below 0.1 is treated as empty, so the end is never
						// submerged and floatDates is left unchanged.
						if (labObjectChem.chemContainer.all_yeti_tiji < 0.1f)
						{
							curLogicDaoGuan.isUnderLiquid1 = false;
						}
						else if (endPosition.y < labObjectChem.gmeObj.transform.TransformPoint(labObjectChem.labRongQi.cutPlanePosition).y)
						{
							// floatDates[2] belongs to link 1 and floatDates[3] to link 2. It is
							// set to -1 when the end sits below the world-space cut plane and to 1
							// when it sits above.
							if (curLogicDaoGuan.daoGuan1LinkNO == 1)
							{
								curLogicDaoGuan.daoGuan1.floatDates[2] = -1f;
							}
							else
							{
								curLogicDaoGuan.daoGuan1.floatDates[3] = -1f;
							}
							curLogicDaoGuan.isUnderLiquid1 = true;
						}
						else
						{
							if (curLogicDaoGuan.daoGuan1LinkNO == 1)
							{
								curLogicDaoGuan.daoGuan1.floatDates[2] = 1f;
							}
							else
							{
								curLogicDaoGuan.daoGuan1.floatDates[3] = 1f;
							}
							curLogicDaoGuan.isUnderLiquid1 = false;
						}
						isInRongQi1 = true;
						// The search stops at the first hit unless both the scene and the
						// container's name match the given strings. In that case the search goes
						// on, and a later matching container overwrites labObj1, so the last match
						// wins.
						if (Lab3D.currentSceneName != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(65786) || !curLogicDaoGuan.labObj1.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32180)))
						{
							break;
						}
					}
				}
				// Fallback for ends that hit no container: an axis-aligned box in ShuiCao local
				// space (x ±0.092, y 0.005 to 0.056, z ±0.063). Any end inside it is marked
				// submerged without a liquid check.
				if (!isInRongQi1)
				{
					foreach (LabObject current in Lab3D.labObjs)
					{
						if (!current.name.StartsWith("ShuiCao"))
						{
							continue;
						}
						localPoint = current.gmeObj.transform.InverseTransformPoint(endPosition);
						if (localPoint.y > 0.005f && localPoint.y < 0.056f && localPoint.x > -0.092f && localPoint.x < 0.092f && localPoint.z > -0.063f && localPoint.z < 0.063f)
						{
							curLogicDaoGuan.labObj1 = current;
							curLogicDaoGuan.isUnderLiquid1 = true;
							break;
						}
					}
				}
			}
			// End 2 goes through the same container and ShuiCao search as end 1, writing to the
			// labObj2 and isUnderLiquid2 fields.
			if (curLogicDaoGuan.labObj2 == null)
			{
				bool isInRongQi2 = false;
				endPosition = curLogicDaoGuan.daoGuan2.linkByPropertys[curLogicDaoGuan.daoGuan2LinkNO - 1].position;
				foreach (LabObject current in Lab3D.labObjs)
				{
					LabObjectChem labObjectChem = current as LabObjectChem;
					if (labObjectChem == null)
					{
						continue;
					}
					localPoint = labObjectChem.gmeObj.transform.InverseTransformPoint(endPosition);
					if (localPoint.y >= labObjectChem.labRongQi.daoGuanAxisMin.y && localPoint.y <= labObjectChem.labRongQi.daoGuanAxisMax.y && localPoint.x * localPoint.x + localPoint.z * localPoint.z <= labObjectChem.labRongQi.daoGuanAxisR * labObjectChem.labRongQi.daoGuanAxisR)
					{
						curLogicDaoGuan.labObj2 = labObjectChem;
						if (labObjectChem.chemContainer.all_yeti_tiji < 0.1f)
						{
							curLogicDaoGuan.isUnderLiquid2 = false;
						}
						// As with end 1, this test is chained with else, so a low-volume
						// container is never flagged as submerged here.
						else if (endPosition.y < labObjectChem.gmeObj.transform.TransformPoint(labObjectChem.labRongQi.cutPlanePosition).y)
						{
							if (curLogicDaoGuan.daoGuan2LinkNO == 1)
							{
								curLogicDaoGuan.daoGuan2.floatDates[2] = -1f;
							}
							else
							{
								curLogicDaoGuan.daoGuan2.floatDates[3] = -1f;
							}
							curLogicDaoGuan.isUnderLiquid2 = true;
						}
						else
						{
							if (curLogicDaoGuan.daoGuan2LinkNO == 1)
							{
								curLogicDaoGuan.daoGuan2.floatDates[2] = 1f;
							}
							else
							{
								curLogicDaoGuan.daoGuan2.floatDates[3] = 1f;
							}
							curLogicDaoGuan.isUnderLiquid2 = false;
						}
						isInRongQi2 = true;
						// As with end 1, a scene and name match keeps the search going, so the
						// last matching container is kept.
						if (Lab3D.currentSceneName != vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(65786) || !curLogicDaoGuan.labObj2.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32180)))
						{
							break;
						}
					}
				}
				if (!isInRongQi2)
				{
					foreach (LabObject current in Lab3D.labObjs)
					{
						if (!current.name.StartsWith("ShuiCao"))
						{
							continue;
						}
						localPoint = current.gmeObj.transform.InverseTransformPoint(endPosition);
						if (localPoint.y > 0.005f && localPoint.y < 0.056f && localPoint.x > -0.092f && localPoint.x < 0.092f && localPoint.z > -0.063f && localPoint.z < 0.063f)
						{
							curLogicDaoGuan.labObj2 = current;
							curLogicDaoGuan.isUnderLiquid2 = true;
							break;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// 逻辑导管：一根导管（名称以导管前缀开头）的两端是 linkByPropertys[0] 与 [1]（LinkNO 1、2）。
	/// 从还未用过的导管出发（logicDaoGuan 为 null）新建一条逻辑导管，两端先是这根导管的两端，
	/// 再分别沿导管之间的连接向外延伸（linkNO 为要延伸的那一端）：某端接着另一根导管时，
	/// 逻辑导管的这一端换成那根导管的另一端。用过的导管 intDates[0] 记为 1。
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	static void CreatLogicDaoGuan(LabObject daoGuan, ChemCommon.LogicDaoGuan logicDaoGuan, int linkNO)
	{
		// The flag is set before any recursion. IsUnusedDaoGuan rejects flagged objects, so loops
		// of links end instead of recursing forever.
		daoGuan.intDates[0] = 1;
		if (logicDaoGuan == null)
		{
			logicDaoGuan = new ChemCommon.LogicDaoGuan();
			logicDaoGuan.daoGuan1 = daoGuan;
			logicDaoGuan.daoGuan1LinkNO = 1;
			logicDaoGuan.daoGuan2 = daoGuan;
			logicDaoGuan.daoGuan2LinkNO = 2;
			ChemCommon.logicDaoGuans.Add(logicDaoGuan);
			// Grows the new chain outward from both ends in turn, starting from the same object.
			CreatLogicDaoGuan(daoGuan, logicDaoGuan, 1);
			CreatLogicDaoGuan(daoGuan, logicDaoGuan, 2);
			return;
		}

		// Selects the link number currently held at the end being extended. Its link name is what
		// the connection lookups match against.
		int endLinkNO = linkNO == 1 ? logicDaoGuan.daoGuan1LinkNO : logicDaoGuan.daoGuan2LinkNO;
		string endName = daoGuan.linkByPropertys[endLinkNO - 1].linkNameSW;
		LabObject next = null;
		string nextName = null;
		// 这一端连着的导管：本导管连向对方（LinkedTo），或对方连向本导管（LinkedBy）
		foreach (Lab3D.LinkedTo linkedTo in daoGuan.linkedTos)
		{
			// A linked object that is flagged, missing or has fewer than two links is rejected,
			// and the search moves on to the next matching entry.
			if (linkedTo.linkToProperty != null && linkedTo.linkToProperty.linkNameSW == endName)
			{
				next = Lab3D.FindLabObjectByGuid(linkedTo.guid);
				nextName = linkedTo.linkNameSW;
				if (IsUnusedDaoGuan(next))
				{
					break;
				}
				next = null;
			}
		}
		// The reverse connections are checked only when no usable forward link was found.
		if (next == null)
		{
			foreach (Lab3D.LinkedBy linkedBy in daoGuan.linkedBys)
			{
				if (linkedBy.linkNameSW == endName)
				{
					next = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
					nextName = linkedBy.linkByNameSW;
					if (IsUnusedDaoGuan(next))
					{
						break;
					}
					next = null;
				}
			}
		}
		// No unused neighbour means this end of the chain is final.
		if (next == null)
		{
			return;
		}

		// 进入对方导管的那一端，逻辑导管的这一端是对方的另一端
		int nextLinkNO = next.linkByPropertys.Count > 1 && next.linkByPropertys[1].linkNameSW == nextName ? 2 : 1;
		if (linkNO == 1)
		{
			logicDaoGuan.daoGuan1 = next;
			// Entering the next object at link 1 makes link 2 the new chain end, and the reverse:
			// 3 - 1 = 2, 3 - 2 = 1.
			logicDaoGuan.daoGuan1LinkNO = 3 - nextLinkNO;
		}
		else
		{
			logicDaoGuan.daoGuan2 = next;
			logicDaoGuan.daoGuan2LinkNO = 3 - nextLinkNO;
		}
		// Each hop adds one level of recursion, so stack depth grows with chain length.
		CreatLogicDaoGuan(next, logicDaoGuan, linkNO);
	}

	/// <summary>另一根还未用过的导管（两端都可连接）。</summary>
	static bool IsUnusedDaoGuan(LabObject labObj)
	{
		// At least two link properties are required, because the caller uses both ends.
		return labObj != null
			&& labObj.name.StartsWith(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(35292))
			&& labObj.intDates[0] != 1
			&& labObj.linkByPropertys.Count > 1;
	}
}
