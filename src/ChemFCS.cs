/// <summary>
/// Describes one equation entry with up to ten reactants and ten products. Each slot carries a
/// name, an integer and four float parameters, and the entry also has scalar heat, speed, balance,
/// phenomenon and spare data fields. The constructor allocates every per-slot array at a fixed
/// length, and reactantCount and productCount say how many leading slots are in use. Save and Load
/// stream the entry through a binary layout that depends on those counts, and Copy duplicates
/// another entry into an already constructed one.
/// </summary>
public class ChemFCS {
	public int type;
	public string name;
	/// <summary>
	/// Number of leading slots in use in each per-reactant or per-product array; Save, Load and
	/// Copy touch only slots below these counts, so neither may exceed 10 or indexing throws.
	/// </summary>
	public int reactantCount;
	public int productCount;
	public bool isEnabled;
	public string[] strReactant;
	public string[] strProduct;
	public int[] iReactant;
	public int[] iProduct;
	public float[] fReactantSpeed_ND_A;
	public float[] fReactantSpeed_ND_B;
	public float[] fReactantSpeed_ND_Min;
	public float[] fReactantSpeed_ND_Max;
	public float[] fProductSpeed_ND_A;
	public float[] fProductSpeed_ND_B;
	public float[] fProductSpeed_ND_Min;
	public float[] fProductSpeed_ND_Max;
	public float fHeat;
	public string strCondition;
	public float fSpeed;
	public float fSpeed_T_A;
	public float fSpeed_T_B;
	public float fSpeed_T_Min;
	public float fSpeed_T_Max;
	public float fBalance;
	public string strBalanceType;
	public string strReactionType;
	public string strPhenomenon;
	public float fPhenomenon_A;
	public float fPhenomenon_B;
	public float fPhenomenon_Min;
	public float fPhenomenon_Max;

	/// <summary>
	/// Not written by Save or read by Load, so it keeps its in-memory value across a load; only
	/// Copy carries it over.
	/// </summary>
	public float fLastMol;
	public float fData1;
	public float fData2;
	public float fData3;
	public string strData1;
	public string strData2;
	public string strData3;

	/// <summary>
	/// Also outside the saved format: after Load on a new instance it stays at the constructor's
	/// true, while Copy does take it from the source.
	/// </summary>
	public bool canBeShow;

	/// <summary>
	/// 每个方程式最多 10 种反应物和 10 种生成物；新方程式默认参与反应。
	/// </summary>
	public ChemFCS() {
		strReactant = new string[10];
		strProduct = new string[10];
		iReactant = new int[10];
		iProduct = new int[10];
		fReactantSpeed_ND_A = new float[10];
		fReactantSpeed_ND_B = new float[10];
		fReactantSpeed_ND_Min = new float[10];
		fReactantSpeed_ND_Max = new float[10];
		fProductSpeed_ND_A = new float[10];
		fProductSpeed_ND_B = new float[10];
		fProductSpeed_ND_Min = new float[10];
		fProductSpeed_ND_Max = new float[10];
		isEnabled = true;
		canBeShow = true;
	}

	/// <summary>
	/// Writes the header, then one group of six values per used reactant slot, then one per used
	/// product slot, then the scalars; with 2 reactants and 1 product, for example, 18 slot values
	/// sit between isEnabled and fHeat. Any string field still null here makes BinaryWriter throw,
	/// so names, conditions and data strings must be assigned first.
	/// </summary>
	public void Save(System.IO.BinaryWriter bw) {
		bw.Write(type);
		bw.Write(name);
		bw.Write(reactantCount);
		bw.Write(productCount);
		bw.Write(isEnabled);
		for (int i = 0; i < reactantCount; i++) {
			bw.Write(strReactant[i]);
			bw.Write(iReactant[i]);
			bw.Write(fReactantSpeed_ND_A[i]);
			bw.Write(fReactantSpeed_ND_B[i]);
			bw.Write(fReactantSpeed_ND_Min[i]);
			bw.Write(fReactantSpeed_ND_Max[i]);
		}
		for (int i = 0; i < productCount; i++) {
			bw.Write(strProduct[i]);
			bw.Write(iProduct[i]);
			bw.Write(fProductSpeed_ND_A[i]);
			bw.Write(fProductSpeed_ND_B[i]);
			bw.Write(fProductSpeed_ND_Min[i]);
			bw.Write(fProductSpeed_ND_Max[i]);
		}
		bw.Write(fHeat);
		bw.Write(strCondition);
		bw.Write(fSpeed);
		bw.Write(fSpeed_T_A);
		bw.Write(fSpeed_T_B);
		bw.Write(fSpeed_T_Min);
		bw.Write(fSpeed_T_Max);
		bw.Write(fBalance);
		bw.Write(strBalanceType);
		bw.Write(strReactionType);
		bw.Write(strPhenomenon);
		bw.Write(fPhenomenon_A);
		bw.Write(fPhenomenon_B);
		bw.Write(fPhenomenon_Min);
		bw.Write(fPhenomenon_Max);

		bw.Write(fData1);
		bw.Write(fData2);
		bw.Write(fData3);
		bw.Write(strData1);
		bw.Write(strData2);
		bw.Write(strData3);
	}

	public void Load(System.IO.BinaryReader br) {
		type = br.ReadInt32();
		name = br.ReadString();
		// The counts are read before the loops that use them; a stream whose counts differ from
		// what was written shifts every later field, and a count above 10 overruns the arrays.
		reactantCount = br.ReadInt32();
		productCount = br.ReadInt32();
		isEnabled = br.ReadBoolean();
		// Slots are filled in place in the arrays the constructor allocated, so Load expects a
		// constructed instance and leaves slots past the counts untouched.
		for (int i = 0; i < reactantCount; i++) {
			strReactant[i] = br.ReadString();
			iReactant[i] = br.ReadInt32();
			fReactantSpeed_ND_A[i] = br.ReadSingle();
			fReactantSpeed_ND_B[i] = br.ReadSingle();
			fReactantSpeed_ND_Min[i] = br.ReadSingle();
			fReactantSpeed_ND_Max[i] = br.ReadSingle();
		}
		for (int i = 0; i < productCount; i++) {
			strProduct[i] = br.ReadString();
			iProduct[i] = br.ReadInt32();
			fProductSpeed_ND_A[i] = br.ReadSingle();
			fProductSpeed_ND_B[i] = br.ReadSingle();
			fProductSpeed_ND_Min[i] = br.ReadSingle();
			fProductSpeed_ND_Max[i] = br.ReadSingle();
		}
		fHeat = br.ReadSingle();
		strCondition = br.ReadString();
		fSpeed = br.ReadSingle();
		fSpeed_T_A = br.ReadSingle();
		fSpeed_T_B = br.ReadSingle();
		fSpeed_T_Min = br.ReadSingle();
		fSpeed_T_Max = br.ReadSingle();
		fBalance = br.ReadSingle();
		strBalanceType = br.ReadString();
		strReactionType = br.ReadString();
		strPhenomenon = br.ReadString();
		fPhenomenon_A = br.ReadSingle();
		fPhenomenon_B = br.ReadSingle();
		fPhenomenon_Min = br.ReadSingle();
		fPhenomenon_Max = br.ReadSingle();

		fData1 = br.ReadSingle();
		fData2 = br.ReadSingle();
		fData3 = br.ReadSingle();
		strData1 = br.ReadString();
		strData2 = br.ReadString();
		strData3 = br.ReadString();
	}

	/// <summary>
	/// Copies only the slots below the source's counts, so this entry's slots beyond them keep
	/// their old contents; the source's arrays must be at least that long.
	/// </summary>
	public void Copy(ChemFCS from) {
		type = from.type;
		name = from.name;
		reactantCount = from.reactantCount;
		productCount = from.productCount;
		isEnabled = from.isEnabled;
		for (int i = 0; i < reactantCount; i++) {
			strReactant[i] = from.strReactant[i];
		}
		for (int i = 0; i < productCount; i++) {
			strProduct[i] = from.strProduct[i];
		}
		for (int i = 0; i < reactantCount; i++) {
			iReactant[i] = from.iReactant[i];
		}
		for (int i = 0; i < productCount; i++) {
			iProduct[i] = from.iProduct[i];
		}
		for (int i = 0; i < reactantCount; i++) {
			fReactantSpeed_ND_A[i] = from.fReactantSpeed_ND_A[i];
		}
		for (int i = 0; i < reactantCount; i++) {
			fReactantSpeed_ND_B[i] = from.fReactantSpeed_ND_B[i];
		}
		for (int i = 0; i < reactantCount; i++) {
			fReactantSpeed_ND_Min[i] = from.fReactantSpeed_ND_Min[i];
		}
		for (int i = 0; i < reactantCount; i++) {
			fReactantSpeed_ND_Max[i] = from.fReactantSpeed_ND_Max[i];
		}
		for (int i = 0; i < productCount; i++) {
			fProductSpeed_ND_A[i] = from.fProductSpeed_ND_A[i];
		}
		for (int i = 0; i < productCount; i++) {
			fProductSpeed_ND_B[i] = from.fProductSpeed_ND_B[i];
		}
		for (int i = 0; i < productCount; i++) {
			fProductSpeed_ND_Min[i] = from.fProductSpeed_ND_Min[i];
		}
		for (int i = 0; i < productCount; i++) {
			fProductSpeed_ND_Max[i] = from.fProductSpeed_ND_Max[i];
		}
		fHeat = from.fHeat;
		strCondition = from.strCondition;
		fSpeed = from.fSpeed;
		fSpeed_T_A = from.fSpeed_T_A;
		fSpeed_T_B = from.fSpeed_T_B;
		fSpeed_T_Min = from.fSpeed_T_Min;
		fSpeed_T_Max = from.fSpeed_T_Max;
		fBalance = from.fBalance;
		strBalanceType = from.strBalanceType;
		strReactionType = from.strReactionType;
		strPhenomenon = from.strPhenomenon;
		fPhenomenon_A = from.fPhenomenon_A;
		fPhenomenon_B = from.fPhenomenon_B;
		fPhenomenon_Min = from.fPhenomenon_Min;
		fPhenomenon_Max = from.fPhenomenon_Max;

		fLastMol = from.fLastMol;
		fData1 = from.fData1;
		fData2 = from.fData2;
		fData3 = from.fData3;
		strData1 = from.strData1;
		strData2 = from.strData2;
		strData3 = from.strData3;

		canBeShow = from.canBeShow;
	}
}
