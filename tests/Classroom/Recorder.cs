using System.Collections.Generic;
using OBRORIO;

namespace Classroom
{
    /// <summary>
    /// Runs inside a Side: an application script on the student, written against the program's SDK
    /// (OBRORIO_SDKClient), that notes the classroom events it is told about.
    /// </summary>
    public class Recorder : OBRORIO_SDKClient
    {
        public static readonly List<string> Events = new List<string>();

        protected override void OnOpen_BlankScreen() { Events.Add("OpenBlankScreen"); }
        protected override void OnClose_BlankScreen() { Events.Add("CloseBlankScreen"); }
        protected override void OnChangeSceneMode(SceneMode _newSceneMode) { Events.Add("SceneMode:" + _newSceneMode); }
        protected override void OnLoadScene(string _loadTargetSceneName) { Events.Add("LoadScene:" + _loadTargetSceneName); }
        protected override void OnLogin() { Events.Add("Login"); }

        public static string All()
        {
            return string.Join(",", Events);
        }
    }
}
