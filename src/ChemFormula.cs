namespace IEM
{
    /// <summary>
    /// 药品化学式（chemContainer.AddYP / GetYPIndex 的药品名）。
    /// </summary>
    public class ChemFormula
    {
        /// <summary>
        /// Names are instance fields, so callers read them through this.
        /// </summary>
        public static readonly ChemFormula Instance = new ChemFormula();

        public string H2 = "H2";
        public string HCl = "HCl";
        public string Cl2 = "Cl2";
    }
}
