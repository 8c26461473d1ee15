using System.Collections.Generic;

namespace DALMEVIA.UI
{
    /// <summary>
    /// UI数据的载入/保存事件
    /// </summary>
    public delegate void LoadData(Dictionary<string, UIData> data);
}
