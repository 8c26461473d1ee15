/*
 * Holds one chemical reagent's properties in public fields and moves them as a unit. Save writes
 * every instance field to a BinaryWriter in a fixed order, Load reads them back in that same
 * order, and Copy takes all of them from another instance. Two static strings and a symbol-based
 * name property give callers shared labels.
 */
using System.Linq;
using UnityEngine;
using System.IO;

public class ChemYP
{//化学药品

    public int type = 1;//1固体，2液体,3有机,4物质

    public string strFenLei;
    public int iDengJi;//危险等级
    public string name;
    public string symbol;
    public float fenziliang;
    public float huahejia;
    public string wutai;//物态
    public string subWuTai; //气态 溶液 悬浊液 等
    public string material;
    public string prefab;
    public float keLiSize;
    public float UVSize;//UV硬度
    public int i_wutai;//0固，1液，2气

    /// <summary>
    /// Unlike the other string fields, this one starts as an empty string rather than null, so Save
    /// can write it even on a fresh instance.
    /// </summary>
    public string yangshi = "";

    public float color_R;
    public float color_G;
    public float color_B;//颜色
    public float color_A;//透明度

    public float midu;
    public float rongdian;
    public float feidian;//密度，溶点，沸点

    public string a_rongjiedu;//水
    public float d_rongjiedu;

    // 颗粒状固体的物态
    public static string XIAN_KE_LI = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(27268);

    // 按符号加入容器时用的名称
    public string fenzi1name
    {
        // Returns symbol directly with no caching, so it always reflects the current symbol.
        get { return symbol; }
    }

    // 吸取液体（LabRongQi.SendYaoPin 的液体传送类型）
    public static class HUECUI
    {
        public static string fenzi2name = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32346);
    }
    /// <summary>
    /// Writes 24 values in declaration order: Int32 for type, iDengJi and i_wutai, 4-byte floats
    /// for the numbers, and length-prefixed strings. BinaryWriter.Write(string) throws on null, so
    /// every string field except yangshi must be set first.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Save(BinaryWriter bw)
    {//保存
        bw.Write(type);
        bw.Write(strFenLei);
        bw.Write(iDengJi);
        bw.Write(name);
        bw.Write(symbol);
        bw.Write(fenziliang);
        bw.Write(huahejia);
        bw.Write(wutai);
        bw.Write(subWuTai);
        bw.Write(material);
        bw.Write(prefab);
        bw.Write(keLiSize);
        bw.Write(UVSize);
        bw.Write(i_wutai);
        bw.Write(yangshi);
        bw.Write(color_R);
        bw.Write(color_G);
        bw.Write(color_B);
        bw.Write(color_A);
        bw.Write(midu);
        bw.Write(rongdian);
        bw.Write(feidian);
        bw.Write(a_rongjiedu);
        bw.Write(d_rongjiedu);
    }
    /// <summary>
    /// Must mirror Save exactly, because the stream carries no field names or tags. Changing the
    /// order or adding a field on one side shifts every later read; for example, a swapped int and
    /// float would reinterpret the same four bytes. A short stream throws EndOfStreamException.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Load(BinaryReader br)
    {//获取
        type = br.ReadInt32();
        strFenLei = br.ReadString();
        iDengJi = br.ReadInt32();
        name = br.ReadString();
        symbol = br.ReadString();
        fenziliang = br.ReadSingle();
        huahejia = br.ReadSingle();
        wutai = br.ReadString();
        subWuTai = br.ReadString();
        material = br.ReadString();
        prefab = br.ReadString();
        keLiSize = br.ReadSingle();
        UVSize = br.ReadSingle();
        i_wutai = br.ReadInt32();
        yangshi = br.ReadString();
        color_R = br.ReadSingle();
        color_G = br.ReadSingle();
        color_B = br.ReadSingle();
        color_A = br.ReadSingle();
        midu = br.ReadSingle();
        rongdian = br.ReadSingle();
        feidian = br.ReadSingle();
        a_rongjiedu = br.ReadString();
        d_rongjiedu = br.ReadSingle();
    }
    /// <summary>
    /// Assigns all 24 instance fields from the source. The strings are shared references, which is
    /// harmless because .NET strings are immutable. A null source throws on the first access.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Copy(ChemYP from)
    {//复制数据
        type = from.type;
        strFenLei = from.strFenLei;
        iDengJi = from.iDengJi;
        name = from.name;
        symbol = from.symbol;
        fenziliang = from.fenziliang;
        huahejia = from.huahejia;
        wutai = from.wutai;
        subWuTai = from.subWuTai;
        material = from.material;
        prefab = from.prefab;
        keLiSize = from.keLiSize;
        UVSize = from.UVSize;
        i_wutai = from.i_wutai;
        yangshi = from.yangshi;
        color_R = from.color_R;
        color_G = from.color_G;
        color_B = from.color_B;
        color_A = from.color_A;
        midu = from.midu;
        rongdian = from.rongdian;
        feidian = from.feidian;
        a_rongjiedu = from.a_rongjiedu;
        d_rongjiedu = from.d_rongjiedu;
    }
}
