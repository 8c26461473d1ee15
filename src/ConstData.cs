/// <summary>
/// 公告板（_PlaneBlackboard_S）使用的常量：对象名、层名、说明文本的标签与符号标记、场景名
/// </summary>
public static class ConstData
{
    #region 场景对象
    public const string cameraMain = "CameraMain";
    public const string canvas = "Canvas";
    public const string canvasNotesSub1 = "CanvasNotesSub1";
    /// <summary>
    /// The object name and its path have the same value.
    /// </summary>
    public const string quitPanel = "QuitTiShi";
    public const string quitPanelPath = "QuitTiShi";
    // 公告板按钮被鼠标选中时所在的层
    public static readonly string layer = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588);
    #endregion

    #region 模式与场景
    // 隐藏了鼠标的 3D 方式，返回时恢复鼠标
    public const string typeOf3DCursor = "UI裸眼3D";
    // VR 显示模式及其返回后的普通模式
    public const string showModelLED = "Player";
    public const string showModelDefault = "";
    public const string labModelScene = "Lab";
    // 首页场景
    public const string sceneMain = "Drop_PC";
    #endregion

    #region 说明文本
    // 回车、换行
    public const string returnStr = "\r";
    public const string enterStr = "\n";
    // 标题过长时在空格处换行
    public const string interval = "\n";
    // 分段标签：<段名_Start> … <段名_End>
    public const string notesTagHead = "<";
    public const string notesTagStart = "_Start>";
    public const string notesTagEnd = "_End>";
    // 当前显示的分段
    public const string symd = "实验目的";
    public const string syyl = "实验原理";
    public const string syqc = "实验器材";
    public const string sybz = "实验步骤";
    public const string syjl = "实验记录";
    #endregion

    #region 符号标记（文本中的标记换成占位符，并在其位置放置 3D 符号）
    public const string percentage100Str = "{}";
    /// <summary>
    /// A single space.
    /// </summary>
    public const string superScriptNoV = " ";
    public const string percentage100Regex = "{p100}";
    public const string percentage202Regex = "{p202}";
    public const string percentage203Regex = "{p203}";
    public const string percentage300Regex = "{p300}";
    public const string percentage400Regex = "{p400}";
    public const string percentage501V2First = "{p501}";
    public const string superScript2 = "{sup2}";
    public const string superScriptNoVHead = "{supHead}";
    public const string subScript1 = "{sub1}";
    public const string subScript2 = "{sub2}";
    public const string subScript3 = "{sub3}";
    public const string subScriptV2 = "{subV2}";
    public const string subScriptT1 = "{subT1}";
    /// <summary>
    /// Object paths separated by '/'.
    /// </summary>
    public const string gme3DTextParent = "ProgressBar/ProgressBar";
    public const string gme3DTextVt = "Blackboard3D/TextVt";
    public const string gme3DTextV0v1 = "Blackboard3D/TextV0v1";
    public const string gme3DTexte = "Blackboard3D/Texte";
    public const string gme3DTextRecord = "Blackboard3D/TextRecord";
    public const string gme3D200MinusV = "Blackboard3D/200MinusV";
    public const string gme3D200NoVHead = "Blackboard3D/200NoVHead";
    public const string gme3D200Minus1 = "Blackboard3D/200Minus1";
    public const string gme3D201Minus2 = "Blackboard3D/201Minus2";
    public const string gme3D201Minus3 = "Blackboard3D/201Minus3";
    public const string gme3D201V2First = "Blackboard3D/201V2First";
    public const string gme3D201V2Min = "Blackboard3D/201V2Min";
    public const string gme3DMinusT1 = "Blackboard3D/MinusT1";
    #endregion
}
