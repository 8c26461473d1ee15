/*
 * Holds the descriptive text fields that InfromationShow joins into its panel, along with atom and
 * bond lists for the object's structure. Bonds store two integer atom indices, which match the
 * atomIndex field of Atom.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;


public class LabObjectFenZi : LabObject
{
    public string sName;
    public string sFenZiShi;
    public string sType;
    public string sNote;
    public string sRongJie;
    public string sFenZiLiang;
    public string sRongDian;
    public string sFeiDian;
    public string sMiDu;

    //子物体原子
    public class Atom
    {
        public string sName;
        public int atomIndex;
        public Vector3 localPosition;
    }
    public class Bond
    {
        public int atomIndex1;
        public int atomIndex2;
        public string sType;
        public float length;
    }
    public List<Atom> atomes;
    public List<Bond> bonds;

    /// <summary>
    /// 原子表与化学键表开始为空，由分子模型填入。
    /// </summary>
    public LabObjectFenZi()
    {
        atomes = new List<Atom>();
        bonds = new List<Bond>();
    }

    /// <summary>
    /// This is the per-instance model type, defaulting to ShowLine.QIU; the static ModelType_ is
    /// shared by all instances and kept separately.
    /// </summary>
    public string sModelType = ShowLine.QIU;
    public static string ModelType_;
    public string sResourceName;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
