namespace DALMEVIA.Main
{
    /// <summary>
    /// 语言（文件名即枚举名）
    /// </summary>
    public enum LanguageState
    {
        Chinese,
        English
    }
}
