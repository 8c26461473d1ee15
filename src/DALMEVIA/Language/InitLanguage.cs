namespace DALMEVIA.Language
{
    /// <summary>
    /// 语言切换后的刷新事件
    /// </summary>
    public delegate void InitLanguage();
}
