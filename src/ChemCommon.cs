/*
 * Holds the global chemistry tables: Init fills all_yp with substances and all_fcs with reactions
 * from two comma-separated Unity text resources, and the static helpers then search those lists.
 * Lookups are linear scans that return the first matching index or -1. They match by exact symbol,
 * by symbol plus wutai, or by symbol prefix with the last character dropped. The reactant and
 * product checks apply those rules to a ChemContainer's entries that have a positive mol amount.
 * The gas properties and yp_shui index all_yp directly, so LoadChemic must have run and the symbol
 * must be present.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public static class ChemCommon

{
    /// <summary>
    /// Global multipliers that default to 1; nothing in this class reads them.
    /// </summary>
    public static float fRunSpeed = 1;
    public static float fRongJieSpeed = 1;
    public static float fQingDaoSpeed = 1;
    public static float fQiPaoRate = 1;
    public static float fChenDianRate = 1;
    public static ChemDiscoveryNotes chemDiscoveryNotes = new ChemDiscoveryNotes();
	public static int FcsStyle = 1;
	/// <summary>
	/// Integer codes 0 to 6, exposed as mutable static ints rather than constants.
	/// </summary>
	public static int WUTAI_NULL = 0;
    public static int WUTAI_GUTI = 1;
    public static int WUTAI_YETI = 2;
    public static int WUTAI_QITI = 3;
    public static int WUTAI_RONGJIE = 4;
    public static int WUTAI_LIZI = 5;
    public static int WUTAI_ZHISHIJI = 6;
	/// <summary>
	/// Substance table rebuilt by LoadChemic; indices into it are what the allyp_symbol_to_index
	/// overloads return.
	/// </summary>
	public static List<ChemYP> all_yp = new List<ChemYP>();
    public static ChemYP yp_shui = new ChemYP();                        //水
    public static float water_color_r = 0, water_color_g = 0, water_color_b = 0;//水颜色

    // 气体交换所用的药品：空气、氮气、氧气、二氧化碳、氩气、水（在药品表中按符号查找）
    public static ChemYP yp_kong { get { return all_yp[allyp_symbol_to_index("Air")]; } }
    /// <summary>
    /// Each access rescans all_yp, and a missing symbol gives index -1, so the indexer throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static ChemYP yp_k { get { return all_yp[allyp_symbol_to_index("Air")]; } }
    public static ChemYP yp_n { get { return all_yp[allyp_symbol_to_index("N2")]; } }
    public static ChemYP yp_o { get { return all_yp[allyp_symbol_to_index("O2")]; } }
    public static ChemYP yp_co2 { get { return all_yp[allyp_symbol_to_index("CO2")]; } }
    public static ChemYP yp_ar { get { return all_yp[allyp_symbol_to_index("Ar")]; } }
    public static ChemYP yp_h2o { get { return all_yp[allyp_symbol_to_index("H2O")]; } }

    // 方程式表中的标记：可逆反应(strBalanceType)、氢离子体系反应与沉淀转化反应(strReactionType)
    public static string ke_ni_sign_str = "可逆";
    public static string ht_wenti_sign_str = "氢离子";
    public static string ch_zhi_sign_str = "沉淀转化";
    // 生成物、反应物标记字符
    public static string charSCW = "生";
    public static string charFYW = "反";


    /// <summary>
    /// Reaction table rebuilt by LoadChemFCS, searched by NameToIndexALLFCS and tested with
    /// isAllFYW_In_FCS and isAllSCW_In_FCS.
    /// </summary>
    public static List<ChemFCS> all_fcs = new List<ChemFCS>();

    /// <summary>
    /// Pairs two LabObjects, each with its own link number, under-liquid flag and mol amount.
    /// </summary>
    public class LogicDaoGuan
    {
        public LabObject daoGuan1, daoGuan2;
        public int daoGuan1LinkNO;
        public int daoGuan2LinkNO;
        public LabObject labObj1, labObj2;
        public bool isUnderLiquid1, isUnderLiquid2;
        public float send_mol1, send_mol2;
    }

    public static List<LogicDaoGuan> logicDaoGuans = new List<LogicDaoGuan>();
    #region "消耗品"
    /// <summary>
    /// Returns the first reaction whose name matches exactly, or -1 when none matches or the table
    /// is empty.
    /// </summary>
    public static int NameToIndexALLFCS(string name)
    {
        int index = -1;
        for (int i = 0; i < all_fcs.Count; i++)
        {
            if (name == all_fcs[i].name)
            {
                index = i;
                break;
            }
        }
        return index;
    }
    #endregion

    //-----LoadChemic------------------------------------------------------------------------             
    public static void LoadChemic(string strChemic)
		{
			// Clearing first means a second load replaces the table instead of appending to it.
			all_yp.Clear();
			string[] strFiles = strChemic.Split(new string[] { "," }, StringSplitOptions.None);
			// Token 0 is skipped; each record is a token starting with "yp" followed by 22 value
			// fields, and parsing stops at the first token that doesn't start with "yp".
			int i = 1;
			ChemYP pTemp = null;//用来产生新化学品;
			while (i < strFiles.Length)
			{
				if (!strFiles[i].StartsWith("yp"))
					break;

				pTemp = new ChemYP();
				// Steps past the "yp" marker. A record cut short runs i past the array and throws
				// IndexOutOfRangeException.
				i++;
				pTemp.name = strFiles[i++];
				pTemp.symbol = strFiles[i++];
				pTemp.iDengJi = int.Parse(strFiles[i++]);
				pTemp.strFenLei = strFiles[i++];
				pTemp.fenziliang = float.Parse(strFiles[i++]);
				pTemp.huahejia = float.Parse(strFiles[i++]);
				pTemp.wutai = strFiles[i++];
				pTemp.subWuTai = strFiles[i++];
				pTemp.material = strFiles[i++];
				pTemp.prefab = strFiles[i++];
				pTemp.keLiSize = float.Parse(strFiles[i++]);
				pTemp.UVSize = float.Parse(strFiles[i++]);
				pTemp.i_wutai = int.Parse(strFiles[i++]);
				// Colour channels are stored as 0..255 in the text and scaled to 0..1, so 255
				// becomes 1.0 and 51 becomes 0.2.
				pTemp.color_R = float.Parse(strFiles[i++]) / 255.0f;
				pTemp.color_G = float.Parse(strFiles[i++]) / 255.0f;
				pTemp.color_B = float.Parse(strFiles[i++]) / 255.0f;
				pTemp.color_A = float.Parse(strFiles[i++]) / 255.0f;
				pTemp.midu = float.Parse(strFiles[i++]);
				pTemp.rongdian = float.Parse(strFiles[i++]);
				pTemp.feidian = float.Parse(strFiles[i++]);
				pTemp.a_rongjiedu = strFiles[i++];
				pTemp.d_rongjiedu = float.Parse(strFiles[i++]);
				all_yp.Add(pTemp);
			}

			// Throws if the table has no "H2O" symbol, because the lookup returns -1.
			yp_shui = all_yp[allyp_symbol_to_index("H2O")];//水，如果需要修改水的属性，可在chem_list编辑水的属性值
			water_color_r = yp_shui.color_R;
			water_color_g = yp_shui.color_G;
			water_color_b = yp_shui.color_B;
		}
        
		//-----SaveChemic---------------------------------------
		public static void SaveChemic(string strChemic)
		{
			// FileMode.Create truncates an existing file. The binary layout includes type and
			// yangshi and uses a different field order from the comma text, so LoadChemic does not
			// read this format.
			FileStream file = new FileStream(strChemic, FileMode.Create);
			BinaryWriter fw = new BinaryWriter(file);
			for (int i = 0; i < all_yp.Count; i++)
			{
				fw.Write(all_yp[i].type);
				fw.Write(all_yp[i].strFenLei);
				fw.Write(all_yp[i].iDengJi);
				fw.Write(all_yp[i].name);
				fw.Write(all_yp[i].symbol);
				fw.Write(all_yp[i].fenziliang); //分子量
				fw.Write(all_yp[i].huahejia);
				fw.Write(all_yp[i].wutai);
				fw.Write(all_yp[i].subWuTai);
				fw.Write(all_yp[i].material);
				fw.Write(all_yp[i].prefab);
				fw.Write(all_yp[i].keLiSize);
				fw.Write(all_yp[i].UVSize);//分子尺寸
				fw.Write(all_yp[i].i_wutai);
				fw.Write(all_yp[i].yangshi);
				fw.Write(all_yp[i].color_R);
				fw.Write(all_yp[i].color_G);
				fw.Write(all_yp[i].color_B);
				fw.Write(all_yp[i].color_A);
				fw.Write(all_yp[i].midu);
				fw.Write(all_yp[i].rongdian);
				fw.Write(all_yp[i].feidian);
				fw.Write(all_yp[i].a_rongjiedu);
				fw.Write(all_yp[i].d_rongjiedu);
			}
			fw.Flush();
			fw.Close();
			file.Close();
		}
	//-----LoadChemFCS-------------------------------------------------------------------------
	public static void LoadChemFCS(string strChemFCS)
		{
			// Reactions are stored as a flat token list; token 0 is skipped, tokens before a "yp"
			// marker are passed over, and a token starting with "fcs" ends the table.
			all_fcs.Clear();
			string[] strFiles = strChemFCS.Split(new string[] { "," }, StringSplitOptions.None);
			ChemFCS pTemp = null;
			int i = 1;

			while (i < strFiles.Length)
			{
				// A record holds 25 fixed fields, then 6 fields per reactant and 6 per product.
				// With 2 reactants and 1 product that is 25 + 12 + 6 = 43 tokens after the marker.
				if (strFiles[i].StartsWith("yp"))
				{
					pTemp = new ChemFCS();
					i++;
					pTemp.type = int.Parse(strFiles[i++]);
					pTemp.name = strFiles[i++];
					pTemp.reactantCount = int.Parse(strFiles[i++]);
					pTemp.productCount = int.Parse(strFiles[i++]);
					pTemp.fHeat = float.Parse(strFiles[i++]);
					pTemp.strCondition = strFiles[i++];
					pTemp.fSpeed = float.Parse(strFiles[i++]);
					pTemp.fSpeed_T_A = float.Parse(strFiles[i++]);
					pTemp.fSpeed_T_B = float.Parse(strFiles[i++]);
					pTemp.fSpeed_T_Min = float.Parse(strFiles[i++]);
					pTemp.fSpeed_T_Max = float.Parse(strFiles[i++]);
					pTemp.fBalance = float.Parse(strFiles[i++]);
					pTemp.strBalanceType = strFiles[i++];
					pTemp.strReactionType = strFiles[i++];
					pTemp.strPhenomenon = strFiles[i++];
					pTemp.fPhenomenon_A = float.Parse(strFiles[i++]);
					pTemp.fPhenomenon_B = float.Parse(strFiles[i++]);
					pTemp.fPhenomenon_Min = float.Parse(strFiles[i++]);
					pTemp.fPhenomenon_Max = float.Parse(strFiles[i++]);
					pTemp.fData1 = float.Parse(strFiles[i++]);
					pTemp.fData2 = float.Parse(strFiles[i++]);
					pTemp.fData3 = float.Parse(strFiles[i++]);
					pTemp.strData1 = strFiles[i++];
					pTemp.strData2 = strFiles[i++];
					pTemp.strData3 = strFiles[i++];

					// Values are written by position into the ChemFCS arrays, so reactantCount and
					// productCount must not exceed those arrays' lengths.
					for (int i_reactant = 0; i_reactant < pTemp.reactantCount; i_reactant++)
					{
						pTemp.strReactant[i_reactant] = strFiles[i++];
						pTemp.iReactant[i_reactant] = int.Parse(strFiles[i++]);
						pTemp.fReactantSpeed_ND_A[i_reactant] = float.Parse(strFiles[i++]);
						pTemp.fReactantSpeed_ND_B[i_reactant] = float.Parse(strFiles[i++]);
						pTemp.fReactantSpeed_ND_Min[i_reactant] = float.Parse(strFiles[i++]);
						pTemp.fReactantSpeed_ND_Max[i_reactant] = float.Parse(strFiles[i++]);
					}

					for (int i_product = 0; i_product < pTemp.productCount; i_product++)
					{
						pTemp.strProduct[i_product] = strFiles[i++];
						pTemp.iProduct[i_product] = int.Parse(strFiles[i++]);
						pTemp.fProductSpeed_ND_A[i_product] = float.Parse(strFiles[i++]);
						pTemp.fProductSpeed_ND_B[i_product] = float.Parse(strFiles[i++]);
						pTemp.fProductSpeed_ND_Min[i_product] = float.Parse(strFiles[i++]);
						pTemp.fProductSpeed_ND_Max[i_product] = float.Parse(strFiles[i++]);
					}

					all_fcs.Add(pTemp);
				}
				else
				if (strFiles[i].StartsWith("fcs"))
					break;
				else
					i++;
			}
		}


		public static void Init()
		{
			// The substance table loads first so the symbol lookups it feeds are ready before
			// reactions are used.
			LoadChemic(Resources.Load<TextAsset>("ChemList_VR_NormalFormula").text);
			LoadChemFCS(Resources.Load<TextAsset>("fcs_list").text);
		}
	#region "化学品;化学反应"
	public static int ypname_to_index_in_ChemContainer_Ignore_SubWutai(ChemContainer chemContainer, string ypname)
		{
			for (int i = 0; i < chemContainer.yp.Count; i++)
			{
				// The last character of ypname is dropped and the rest is matched as a prefix. For
				// "ABx", the prefix "AB" matches both "ABy" and "ABC". An empty ypname makes
				// Substring throw.
				if (chemContainer.yp[i].symbol.StartsWith(ypname.Substring(0, ypname.Length - 1)))
					return i;
			}
			return -1;
		}

	public static int ypname_to_index_in_ChemContainer(ChemContainer chemContainer, string ypname)
		{
			for (int i = 0; i < chemContainer.yp.Count; i++)
			{
				if (chemContainer.yp[i].symbol == ypname)
					return i;
			}
			return -1;
		}

		public static int ypname_to_index_in_ChemContainer(ChemContainer chemContainer, string ypname, string strWuTai)
		{
			for (int i = 0; i < chemContainer.yp.Count; i++)
			{
				// An empty strWuTai falls back to the exact-symbol overload. An empty container
				// still returns -1 because the loop body never runs.
				if (strWuTai == "")
					return ypname_to_index_in_ChemContainer(chemContainer, ypname);

				if ((chemContainer.yp[i].symbol == ypname) && (chemContainer.yp[i].wutai == strWuTai))
					return i;
			}
			return -1;
		}

		public static int allyp_symbol_to_index(string yp_symbol)
		{
			int index = -1;
			for (int i = 0; i < all_yp.Count; i++)
			{
				if (all_yp[i].symbol == yp_symbol)
				{
					index = i;
					break;
				}
			}
			return index;
		}

		public static int allyp_symbol_to_index(string yp_symbol, string strWuTai)
		{
			int index = -1;
			for (int i = 0; i < all_yp.Count; i++)
			{
				if (strWuTai == "")
					return allyp_symbol_to_index(yp_symbol);

				if ((all_yp[i].symbol == yp_symbol) && (all_yp[i].wutai == strWuTai))
				{
					index = i;
					break;
				}
			}
			return index;
		}


		//如果全都在，则返回TRUE
		public static bool isAllFYW_In_FCS(ChemContainer chemContainer, ChemFCS chemFCS)
		{
			// Counts reactants that have at least one present container entry matching their
			// prefix. The break counts each reactant at most once, but two reactants may match the
			// same entry.
			int allfywin = 0;
			for (int fyw = 0; fyw < chemFCS.reactantCount; fyw++)
			{
				for (int i = 0; i < chemContainer.yp.Count; i++)
				{
					if (chemContainer.yp_mol[i] <= 0) continue;//不存在的物质，不纳入判定列表

					// Uses the same drop-last-character prefix rule as
					// ypname_to_index_in_ChemContainer_Ignore_SubWutai.
					if (chemContainer.yp[i].symbol.StartsWith(chemFCS.strReactant[fyw].Substring(0, chemFCS.strReactant[fyw].Length - 1)))
					{
						allfywin++;
						break;
					}
				}
			}

			// With reactantCount 0 the count is 0, so the method returns true.
			if (allfywin == chemFCS.reactantCount)
				return true;
			else
				return false;
		}

		//所有生成物
		public static bool isAllSCW_In_FCS(ChemContainer chemContainer, ChemFCS chemFCS)
		{
			int allwcwin = 0;
			for (int scw = 0; scw < chemFCS.productCount; scw++)
			{
				for (int i = 0; i < chemContainer.yp.Count; i++)
				{
					if (chemContainer.yp_mol[i] <= 0)  continue;//不存在的物质，不纳入判定列表


					// Products need an exact symbol match, unlike the prefix rule used for
					// reactants.
					if (chemContainer.yp[i].symbol == chemFCS.strProduct[scw])
					{
						allwcwin++;
						break;
					}
				}
			}

			if (allwcwin == chemFCS.productCount)
				return true;
			else
				return false;
		}
	#endregion

	public static string NormalSymbol_To_UpDownSymbol(string strSymbol)
		{
			string strSpace = "";
			string strPlus = "", strMinus = "";
			string strUpPlus = "", strUpMinus = "";
			string[] strDigits = { "", "", "", "", "", "", "", "", "", "" };
			string[] strDownDigits = { "", "", "", "", "", "", "", "", "", "" };
			string[] strUpDigits = { "", "", "", "", "", "", "", "", "", "" };
			string[] strLeftChars =
			{
				"", "", "", "", "", "", "", "", "",
				"", "", "", "", "", "", "", "", "",
				"", "", "", "", "", "", "", "", "",
				"", "", "", "", "", "", "", "", "",
				"", "", "", "", "", "", "", "", "",
				"", "", "", "", "", "", "", "", ""
			};
			string[] strKeepDownChars = { "", "", "", "" };

			// Scans the symbol one character at a time. Each character is classified by membership
			// in the lookup tables above and replaced in place with its Up or Down form.
			for (int index_B = 0; index_B < strSymbol.Length; index_B++)
			{
				string strBB = strSymbol.Substring(index_B, 1);

				//正负号
				if (strBB == strPlus || strBB == strMinus)
				{
					// A sign at the start or right after strSpace is left unchanged.
					if (index_B == 0 || strSymbol.Substring(index_B - 1, 1) == strSpace)
						continue;

					// A sign is raised only when it ends a run, meaning it is at the end of the
					// string or followed by strSpace or another sign.
					bool bSignEnd = index_B == strSymbol.Length - 1;
					if (!bSignEnd)
					{
						string strNext = strSymbol.Substring(index_B + 1, 1);
						bSignEnd = strNext == strSpace || strNext == strPlus || strNext == strMinus;
					}

					if (bSignEnd)
						strSymbol = strSymbol.Substring(0, index_B) + (strBB == strPlus ? strUpPlus : strUpMinus) + strSymbol.Substring(index_B + 1, strSymbol.Length - index_B - 1);
					continue;
				}

				//数字
				int iDigit = Array.IndexOf(strDigits, strBB);
				// A digit at position 0 or right after strSpace is left unchanged.
				if (iDigit < 0 || index_B == 0)
					continue;

				string strPrev = strSymbol.Substring(index_B - 1, 1);
				if (strPrev == strSpace)
					continue;

				bool bLast = index_B == strSymbol.Length - 1;
				bool bNextSign = false;
				if (!bLast)
				{
					string strNext = strSymbol.Substring(index_B + 1, 1);
					bNextSign = strNext == strPlus || strNext == strMinus;
				}

				bool bDown;
				// After a character in strLeftChars the digit is lowered unless a sign follows;
				// when a sign follows, it is still lowered if the previous character is in
				// strKeepDownChars.
				if (Array.IndexOf(strLeftChars, strPrev) >= 0)
				{
					bDown = !bNextSign || Array.IndexOf(strKeepDownChars, strPrev) >= 0;
				}
				else if (bLast)
				{
					bDown = true;
				}
				else if (bNextSign)
				{
					bDown = false;
				}
				else
				{
					// After any other character, the digit is lowered only when the previous
					// character is one of strDownDigits entries 1 through 6; otherwise it is left
					// unchanged.
					int iPrevDown = Array.IndexOf(strDownDigits, strPrev);
					if (iPrevDown < 1 || iPrevDown > 6)
						continue;
					bDown = true;
				}

				// The rebuilt string replaces strSymbol, and later iterations read the updated
				// text.
				strSymbol = strSymbol.Substring(0, index_B) + (bDown ? strDownDigits[iDigit] : strUpDigits[iDigit]) + strSymbol.Substring(index_B + 1, strSymbol.Length - index_B - 1);
			}

			return strSymbol;
		}
  }
