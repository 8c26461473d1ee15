using UnityEngine;
namespace DALMEVIA.Jurisdiction
{
    /// <summary>
    /// Each feature flag has a fixed id from 1 to 20. The matching bit in TypeData.value can be
    /// combined with the others into a single long mask.
    /// </summary>
    public class JurisdictionData
    {
        /// <summary>
        /// 学生状态
        /// </summary>
        public static TypeData XueShengZhuangTai = TypeData.GetTypeData(1);
        /// <summary>
        /// 黑屏
        /// </summary>
        public static TypeData HeiPing = TypeData.GetTypeData(2);
        /// <summary>
        /// 下课
        /// </summary>
        public static TypeData XiaKe = TypeData.GetTypeData(3);
        /// <summary>
        /// 监控
        /// </summary>
        public static TypeData JianKong = TypeData.GetTypeData(4);
        /// <summary>
        /// 截图
        /// </summary>
        public static TypeData JieTu = TypeData.GetTypeData(5);
        /// <summary>
        /// 课堂记录
        /// </summary>
        public static TypeData KeTangJiLu = TypeData.GetTypeData(6);
        /// <summary>
        /// 加载课程
        /// </summary>
        public static TypeData JiaZaiKeCheng = TypeData.GetTypeData(7);
        /// <summary>
        /// 课程筛选
        /// </summary>
        public static TypeData KeChengShaiXuan = TypeData.GetTypeData(8);
        /// <summary>
        /// 课程授锁
        /// </summary>
        public static TypeData KeChengShouSuo = TypeData.GetTypeData(9);
        /// <summary>
        /// 大数据传输
        /// </summary>
        public static TypeData DaShuJuChuanShu = TypeData.GetTypeData(10);
        /// <summary>
        /// 数据统计
        /// </summary>
        public static TypeData ShuJuTongJi = TypeData.GetTypeData(11);
        /// <summary>
        /// 云端课程管理
        /// </summary>
        public static TypeData YunDuanKeChengGuanLi = TypeData.GetTypeData(12);
        /// <summary>
        /// 本地课程管理
        /// </summary>
        public static TypeData BenDiKeChengGuanLi = TypeData.GetTypeData(13);
        /// <summary>
        /// 学生端课程管理
        /// </summary>
        public static TypeData XueShengDuanKeChengGuanLi = TypeData.GetTypeData(14);
        /// <summary>
        /// 设备管理
        /// </summary>
        public static TypeData SheBeiGuanLi = TypeData.GetTypeData(15);
        /// <summary>
        /// 控制学生端关机
        /// </summary>
        public static TypeData KongZhiXueShengDuanGuanJi = TypeData.GetTypeData(16);
        /// <summary>
        /// 教师端版本更新
        /// </summary>
        public static TypeData JiaoShiBanBanBenGengXin = TypeData.GetTypeData(17);
        /// <summary>
        /// 客户端人机交互
        /// </summary>
        public static TypeData KeHuDuanRenJiJiaoHu = TypeData.GetTypeData(18);
        /// <summary>
        /// 课程端多人交互
        /// </summary>
        public static TypeData KeChengDuanDuoRenJiaoHu = TypeData.GetTypeData(19);
        /// <summary>
        /// 位置追踪
        /// </summary>
        public static TypeData WeiZhiGenZong = TypeData.GetTypeData(20);
    }

    /// <summary>
    /// Holds one permission id and its single-bit mask. Instances can only be made through
    /// GetTypeData.
    /// </summary>
    public class TypeData
    {
        /// <summary>
        /// 类型Id
        /// </summary>
        public int id;
        /// <summary>
        /// 权限值
        /// </summary>
        public long value;

        private TypeData()
        {
        }

        public static TypeData GetTypeData(int id)
        {
            // Zero and negative ids return null, so reading value from a result needs a null
            // check.
            if (id <= 0) return null;
            // The id is shifted one place down, so id 1 maps to bit 0 and id 20 maps to bit 19
            // (value 524288).
            return new TypeData()
            {
                id = id,
                value = (1L << ((id - 1) % 64)),
            };
        }
    }
}
