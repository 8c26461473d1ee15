using UnityEngine;
using DALMEVIA.Jurisdiction;





/// <summary>
/// 管理权限测试类
/// </summary>
public class TestJurisdictionManager : MonoBehaviour
{
    public long[] value; //权限
    public bool isOk; //是否初始化完成




    #region Private Function
    /// <summary>
    /// 初始化
    /// </summary>
    private void Start()
    {

    }


    /// <summary>
    /// 保存权限
    /// </summary>
    public void Save()
    {
        // Passes the inspector array straight to the save; if value is null, the save throws.
        JurisdictionOBRORIOTxT.SaveJurisdiction(value);
    }


    /// <summary>
    /// 加载权限
    /// </summary>
    public void Load()
    {
        // Loads the stored values and hands them to JurisdictionManage, so IsJurisdiction answers
        // from what was last saved.
        JurisdictionManage.instans.Init(JurisdictionOBRORIOTxT.LoadJurisdiction());
    }


    /// <summary>
    /// 更新
    /// </summary>
    private void Update()
    {
    }


    /// <summary>
    /// 设置测试角色
    /// </summary>
    /// <param name="id"></param>
    public void SetId(int id)
    {
        // Only ids 1 to 4 are handled; any other id does nothing. Each case just logs the check
        // result and changes no state.
        switch (id)
        {
            case 1: //学生状态
                Debug.Log(JurisdictionManage.instans.IsJurisdiction(JurisdictionData.XueShengZhuangTai)); //学生状态
                break;
            case 2: //黑屏
                Debug.Log(JurisdictionManage.instans.IsJurisdiction(JurisdictionData.HeiPing)); //黑屏
                break;
            case 3: //下课
                Debug.Log(JurisdictionManage.instans.IsJurisdiction(JurisdictionData.XiaKe)); //下课
                break;
            case 4: //监控
                Debug.Log(JurisdictionManage.instans.IsJurisdiction(JurisdictionData.JianKong)); //监控
                break;
            default:
                break;
        }
    }
    #endregion
}
