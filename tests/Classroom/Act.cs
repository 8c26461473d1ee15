using System;
using OBRORIO;

namespace Classroom
{
    /// <summary>
    /// Runs inside a Side: what the teacher does through the program (its menu and toggles call
    /// these).
    /// </summary>
    public static class Act
    {
        public static void LoadScene(string _scene)
        {
            Room.Server.GetComponent<OBRORIO_SceneManager>().OBRORIO_Load_Scene(_scene);
        }

        /// <summary>The player's "next lesson".</summary>
        public static void NextScene()
        {
            Room.Player.GetComponent<OBRORIO_SceneManager>().OBRORIO_LoadScenes();
        }

        public static void SceneMode(string _mode)
        {
            OBRORIO_Utility.L_SceneMode = (SceneMode)Enum.Parse(typeof(SceneMode), _mode);
        }

        public static void BlankScreen(bool _on)
        {
            OBRORIO_Server.ServerInfo.IsBlankScreen = _on;
        }
    }
}
namespace Classroom
{
    using System.IO;
    using OBRORIO.OX;
    using OBRORIO.UI;
    using UnityEngine;

    /// <summary>
    /// Runs inside a Side: the teacher's client list and panels, the lesson scene's tracked
    /// objects, and the student's camera.
    /// </summary>
    public static class Panel
    {
        public static OBRORIO_UIState State
        {
            get { return (OBRORIO_UIState)Room.UI.FindScript(OBRORIO_UIScript.UI_State); }
        }

        public static OBRORIO_UIPhoto Photo
        {
            get { return (OBRORIO_UIPhoto)Room.UI.FindScript(OBRORIO_UIScript.UI_Photo); }
        }

        /// <summary>The teacher picks a student in the client list.</summary>
        public static void Select(int _key)
        {
            State.CurSelectClient = OBRORIO_Server.ServerInfo.Cliens[_key];
        }

        /// <summary>The teacher monitors the selected student (the state panel's monitor switch).</summary>
        public static void Monitor()
        {
            State.IsUI_Monitor = true;
        }

        /// <summary>The teacher stops monitoring (the title prompt's button, UIMenu_Scene.Close_Monitor).</summary>
        public static void StopMonitor()
        {
            OBRORIO_Server.ServerInfo.IsMonitor = false;
        }

        public static void Screenshot(bool _on)
        {
            OBRORIO_Server.ServerInfo.IsScreenshot = _on;
        }

        public static string Thumbs()
        {
            return string.Join(",", State.UIThumb.Thumbs);
        }

        /// <summary>
        /// The photo panel's strip shows the listed screenshots (one item per name, as its
        /// items are named) and the teacher opens the first.
        /// </summary>
        public static void OpenPhoto()
        {
            Panel.Photo.gameObject.SetActive(true);
            GameObject strip = TestLab.UI("Slider", Photo.gameObject.transform);
            strip.AddComponent<OBRORIO_PhotoSlider>();
            foreach (string name in State.UIThumb.Thumbs)
            {
                TestLab.UI(name, strip.transform);
            }
            Photo.OnSelectClient();
            Photo.StartLoad();
        }

        public static string PhotoPath()
        {
            return Photo.IsSucceed ? Photo.ImagePath : null;
        }
    }

    public static class Lesson
    {
        /// <summary>
        /// A tracked object of the lesson scene (an OBRORIO_OX mirroring its transform), as the
        /// scene holds it.
        /// </summary>
        public static void Tracked(string _name)
        {
            GameObject go = new GameObject(_name);
            go.SetActive(false);
            OBRORIO_OX ox = go.AddComponent<OBRORIO_OX>();
            Room.Serialized(ox, "backupData", new OBRORIO.OX.NetWork.OBRORIO_OXData());
            Room.Serialized(ox, "m_SyncMode", SyncType.Transform);
            go.SetActive(true);
        }

        /// <summary>The device moves the object through its OBRORIO_OX.</summary>
        public static void Move(string _name, float _x, float _y, float _z)
        {
            GameObject.Find(_name).GetComponent<OBRORIO_OX>().position = new Vector3(_x, _y, _z);
        }

        public static string Position(string _name)
        {
            Vector3 p = GameObject.Find(_name).transform.position;
            return p.x + "," + p.y + "," + p.z;
        }

        /// <summary>The student's headset takes a screenshot (what its double-click does).</summary>
        public static string Shot()
        {
            DA_CameraManager.Inl.ScreenShot();
            string[] files = Directory.GetFiles(OBRORIO_ID._CapturePath, "*.png");
            return files.Length == 1 ? files[0] : null;
        }
    }
}
namespace Classroom
{
    using System.IO;
    using OBRORIO.UI;
    using UnityEngine.UI;

    /// <summary>
    /// Runs inside a Side: the teacher's state panel texts and the class record panel.
    /// </summary>
    public static class Record
    {
        public static string StateText(string _label)
        {
            return Room.UI.FindScript(OBRORIO_UIScript.UI_State).transform.Find("Info/" + _label).GetComponent<Text>().text;
        }

        public static void Open()
        {
            Room.UI.SetActiveUI(true, OBRORIO_UIScript.UI_Record);
        }

        public static OBRORIO_UIRecord Panel
        {
            get { return (OBRORIO_UIRecord)Room.UI.FindScript(OBRORIO_UIScript.UI_Record); }
        }

        public static string RegisterText(string _label)
        {
            return Panel.transform.Find("PhotoPanel/" + _label).GetComponent<Text>().text;
        }

        public static bool RegisterShown()
        {
            return Panel.transform.Find("PhotoPanel").gameObject.activeSelf;
        }

        public static bool QuitOnlyShown()
        {
            return Panel.transform.Find("MBSQuitPanel").gameObject.activeSelf;
        }

        /// <summary>The teacher ticks an appraisal (its toggle's click opens it).</summary>
        public static void Appraise(string _label)
        {
            Panel.transform.Find("PhotoPanel/AppraiseButton/" + _label).GetComponent<OBRORIO_Toggle>().IsOpen = true;
        }

        /// <summary>The teacher leaves the lesson for the list.</summary>
        public static void QuitList()
        {
            Panel.QuitList();
        }

        /// <summary>The saved records: every file of the record folder, name and text.</summary>
        public static string Saved(string _dir)
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            foreach (string file in Directory.GetFiles(_dir, "*", SearchOption.AllDirectories))
            {
                s.Append(file.Substring(_dir.Length)).Append('=').Append(File.ReadAllText(file).Trim()).Append('\n');
            }
            return s.ToString();
        }
    }
}
