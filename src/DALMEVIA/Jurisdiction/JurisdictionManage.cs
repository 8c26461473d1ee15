/*
 * Holds one shared array of 64-bit permission words and answers whether a TypeData entry is
 * granted. Init must supply the array before IsJurisdiction is called. Until then, or with an
 * empty array, every check logs and returns false.
 */
namespace DALMEVIA.Jurisdiction
{
    /// <summary>
    /// 权限管理类，每个long值记录64位权限开关
    /// </summary>
    public class JurisdictionManage
    {
        private static JurisdictionManage jm;
        /// <summary>
        /// Created on first access and reused afterwards, so every caller shares the same array.
        /// </summary>
        public static JurisdictionManage instans
        {
            get
            {
                if (null == jm)
                {
                    jm = new JurisdictionManage();
                }
                return jm;
            }
        }

        long[] value;
        public void Init(long[] value)
        {
            if (null == value || value.Length == 0)
            {
                UnityEngine.Debug.Log("load null data,please check FirstLoading function");
            }
            // Null or empty input is still stored after the log, so later checks return false
            // instead of throwing.
            this.value = value;
        }
        public long[] GetValue()
        {
            return value;
        }



        /// <summary>
        /// 当前权限是否包含记录的单位
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public bool IsJurisdiction(TypeData ID)
        {
            if (null == ID)
            {
                UnityEngine.Debug.Log("load null data,please check function:IsJurisdiction=TypeData");
                return false;
            }
            if (ID.id <= 0)
            {
                UnityEngine.Debug.Log("load null data,please check function:IsJurisdiction=TypeData.id");
                return false;
            }
            if (null == value || value.Length == 0)
            {
                UnityEngine.Debug.Log("load null data,please check FirstLoading function");
                return false;
            }
            // Ids start at 1, so id 1 maps to slot 0. For example, id 65 gives 64, which selects
            // word index 1.
            var id = ID.id - 1;
            // With two words, ids 1 to 128 pass this check and larger ids are denied.
            if (id >= value.Length * 64)
                return false;

            // The selected word is tested against the mask carried in ID.value, so any shared set
            // bit grants the permission.
            return (value[id / 64] & ID.value) != 0;

        }
    }



}
