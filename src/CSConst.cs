/// <summary>
/// 实验 garvetec_chu_057（乳化现象）用到的场景名、语言键与药品名。
/// </summary>
public static class CSConst
{
    // 场景名：进入实验与重新实验都载入本场景
    public const string JinRuSceneName = "garvetec_chu_057_S";

    // 语言键：实验标题、通知中心背景文字
    public const string CurrentScenetitleNamePY = "garvetec_chu_057_S_Title";
    /// <summary>
    /// The title and notes keys are the scene name plus _Title or _Notes.
    /// </summary>
    public const string CurrentSceneNotesPY = "garvetec_chu_057_S_Notes";

    // 语言键：按钮文字、倾倒提示
    public const string jn1 = "jn1";
    /// <summary>
    /// The value of each key is the same as its name.
    /// </summary>
    public const string jn2 = "jn2";

    // 药品名（chemContainer.AddYP_By_ml）：植物油、水、乳化剂溶液
    public const string OBJECTKEY_04 = "ZhiWuYou";
    public const string HE_H2O = "H2O";
    public const string HE_Solution = "RuHuaJi";
}
