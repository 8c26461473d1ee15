namespace OBRORIO.UI
{
    /// <summary>
    /// Names of the UI panel objects under OBRORIO_UIManager; FindScript and SetActiveUI match them
    /// against the panel GameObject's name. Each value is its own name.
    /// </summary>
    public class OBRORIO_UIScript
    {
        public const string UI_Main = "UI_Main";
        public const string UI_Menu_Scene = "UI_Menu_Scene";
        public const string UI_State = "UI_State";
        public const string UI_Photo = "UI_Photo";
        public const string UI_Record = "UI_Record";
        public const string UI_Hint = "UI_Hint";
    }
}
