/// <summary>
/// 实验对象弹出菜单的按钮（labMenu.strMenu，按钮预制体名）：删除。
/// </summary>
public static class MlConstant
{
    /// <summary>
    /// This must equal the delete button's prefab name as listed in labMenu.strMenu.
    /// </summary>
    public static readonly string strMenuDelete = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(20510);
}
