using System;
using System.Reflection;
using OBRORIO;
using OBRORIO.NetWork;
using OBRORIO.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Classroom
{
    /// <summary>
    /// Runs inside a Side: builds what the classroom scene would hold (no scene assets ship): the
    /// object tagged OBRORIO_Monitor with OBRORIO_StartIEM and its three role children (named as
    /// OBRORIO_Utility.SetUserMode looks them up), the role's services, and on the teacher the UI
    /// panels. Scene-serialized values (the start events, IsLoadScene) are set before the object
    /// wakes, as a scene would have them.
    /// </summary>
    public static class Room
    {
        public const string ServerChild = "cTw24mc0jZac5z0pD$bnOSpfwb";
        public const string ClientChild = "cJl3DtdQbVLGi0yhCmxfVeFye";
        public const string PlayerChild = "iGd8nYTwGVI9ECvePLmRem";

        public static GameObject Root;
        public static GameObject Server;
        public static GameObject Client;
        public static GameObject Player;
        public static OBRORIO_UIManager UI;

        /// <summary>
        /// Builds the room, inactive, for the given role and wakes it. Client and PlayerMode
        /// devices set their role through OBRORIO_Utility.L_UseType after the configuration is
        /// read (the shipped configuration is the teacher's).
        /// </summary>
        public static void Start(string _role)
        {
            Wake(_role, false);
        }

        /// <summary>
        /// Start with the configuration's test flag on (OBRORIO_Utility.L_IsTest): the login
        /// objects also hold the UDP announce (ServerUDP) and discovery (ClientUDP) the test-mode
        /// logins use.
        /// </summary>
        public static void StartInTestMode(string _role)
        {
            Wake(_role, true);
        }

        private static void Wake(string _role, bool _test)
        {
            Build();
            OBRORIO_Utility.UserType role = (OBRORIO_Utility.UserType)Enum.Parse(typeof(OBRORIO_Utility.UserType), _role);
            if (_test)
            {
                Server.transform.Find(OBRORIO_Path.Server_LoginCS).gameObject.AddComponent<ServerUDP>();
                Client.transform.Find(OBRORIO_Path.Client_LoginCS).gameObject.AddComponent<ClientUDP>();
            }
            if (role != OBRORIO_Utility.UserType.Server || _test)
            {
                OBRORIO_Utility.Ins.OnInit();
                OBRORIO_Utility.L_UseType = role;
                OBRORIO_Utility.L_IsTest = _test;
            }
            Root.SetActive(true);
        }

        /// <summary>
        /// The headset rig: the object tagged VelveTor with DA_CameraManager, its rig child
        /// (_GearVRMain) holding the two eye cameras, and OBRORIO_Manager, whose Awake brings the VR
        /// layer up through OBRORIO_Init.
        /// </summary>
        private static void Rig()
        {
            GameObject rig = new GameObject(OBRORIO_ID._OBRORIO);
            rig.SetActive(false);
            rig.tag = OBRORIO_ID.Tag_OBRORIO;
            GameObject vrMain = new GameObject(OBRORIO_ID._GearVRMain);
            vrMain.transform.SetParent(rig.transform, false);
            GameObject left = new GameObject(OBRORIO_ID._Camera);
            left.transform.SetParent(vrMain.transform, false);
            GameObject right = new GameObject("_CameraRight");
            right.transform.SetParent(vrMain.transform, false);
            DA_CameraManager cameras = rig.AddComponent<DA_CameraManager>();
            cameras.vrmain = vrMain;
            cameras.leftCamera = left.AddComponent<Camera>();
            cameras.rightCamera = right.AddComponent<Camera>();

            // The fade the scene loads go through (OBRORIO_Effect_Eye finds it under the main
            // camera).
            GameObject effectEye = TestLab.UI("EffectEye");
            effectEye.transform.SetParent(left.transform, false);
            OBRORIO.Effect.Eye.OBRORIO_Eye eye = effectEye.AddComponent<OBRORIO.Effect.Eye.OBRORIO_Eye>();
            Serialized(eye, "m_FadeImage", TestLab.UI("FadeImage", effectEye.transform).AddComponent<Image>());
            Serialized(eye, "m_FadeColor", Color.black);
            Serialized(eye, "m_FadeDuration", 0.2f);

            // Kept across scene loads, as the headset rig is.
            UnityEngine.Object.DontDestroyOnLoad(rig);
            rig.SetActive(true);
            GameObject manager = new GameObject("OBRORIO_Manager");
            UnityEngine.Object.DontDestroyOnLoad(manager);
            manager.AddComponent<OBRORIO_Manager>();

            // What the "_Loading" scene holds: the loader of the scene asked for.
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) =>
            {
                if (scene.name == OBRORIO_ID._Loading)
                {
                    new GameObject("Loading").AddComponent<OBRORIO_Loading>();
                }
            };
        }

        /// <summary>
        /// A role's scene manager loads through the eye fade and the loading scene.
        /// </summary>
        private static void Loader(GameObject _role)
        {
            OBRORIO_SceneManager manager = _role.AddComponent<OBRORIO_SceneManager>();
            manager.IsEffect = true;
            manager.EffectType = OBRORIO_SceneManager.OBRORIO_LoadEffectType.Eye;
            _role.AddComponent<OBRORIO_Effect_Eye>();
        }

        private static void Build()
        {
            Rig();
            Root = new GameObject("OBRORIO_IEM");
            Root.SetActive(false);
            Root.tag = OBRORIO_ID.Tag_IEM;

            Server = TestLab.UI(ServerChild, Root.transform);
            Server.SetActive(false);
            // Scene values: the sync and mirror rates (10 per second).
            Serialized(Server.AddComponent<OBRORIO_Server>(), "sendRate", 0.1f);
            Loader(Server);
            Server.AddComponent<OBRORIO_S_Sync>();
            Server.AddComponent<OBRORIO_S_Monitor>();
            Server.AddComponent<OBRORIO_S_Input>();
            Server.AddComponent<OBRORIO.OX.NetWork.OBRORIO_OServer>().SendRate = 0.1f;
            TestLab.UI(OBRORIO_Path.Server_LoginCS, Server.transform).AddComponent<OBRORIO_S_Login>();
            TeacherUI(TestLab.UI("UI", Server.transform));

            Client = TestLab.UI(ClientChild, Root.transform);
            Client.SetActive(false);
            Client.AddComponent<OBRORIO_Client>();
            Loader(Client);
            Client.AddComponent<OBRORIO_C_BlankScreen>();
            Client.AddComponent<Recorder>();
            Client.AddComponent<OBRORIO_C_Sync>();
            Client.AddComponent<OBRORIO_C_LoginSync>();
            Client.AddComponent<OBRORIO_C_Monitor>();
            Client.AddComponent<OBRORIO.OX.NetWork.OBRORIO_OClient>().SendRate = 0.1f;
            TestLab.UI(OBRORIO_Path.Client_LoginCS, Client.transform).AddComponent<OBRORIO_C_Login>();

            Player = TestLab.UI(PlayerChild, Root.transform);
            Player.SetActive(false);
            Loader(Player);
            // The standalone player's lesson list, stepped from the first scene after start.
            OBRORIO.DalsaLia list = Player.AddComponent<OBRORIO.DalsaLia>();
            list.Scenes = new[] { "Lesson1", "Lesson2" };
            list.OnStart = true;
            list.StartEvent = new UnityEvent();
            list.StartEvent.AddListener(Player.GetComponent<OBRORIO_SceneManager>().OBRORIO_LoadScenes);

            OBRORIO_StartIEM start = Root.AddComponent<OBRORIO_StartIEM>();
            start.IsLoadScene = true;
            start.OnAwake_ServerScene = new UnityEvent();
            start.OnAwake_ClientScene = new UnityEvent();
            start.OnAwake_PlayerScene = new UnityEvent();
        }

        /// <summary>
        /// The teacher's UI: the manager, the base canvas, the client state panel (class line and
        /// counts, the client list, the monitor switch, the screenshot strip) and the photo panel.
        /// </summary>
        private static void TeacherUI(GameObject _ui)
        {
            TestLab.UI("BaseCanvas", _ui.transform);

            GameObject state = TestLab.UI(OBRORIO_UIScript.UI_State, _ui.transform);
            OBRORIO_UIState uiState = state.AddComponent<OBRORIO_UIState>();
            GameObject info = TestLab.UI(OBRORIO_Path.UI_StateInfo, state.transform);
            info.AddComponent<OBRORIO_UIStateText>();
            foreach (string label in new[] { "ClassName", "OnlineCount", "OfflineCount", "Name", "StudentNo", "MachineState" })
            {
                TestLab.UI(label, info.transform).AddComponent<Text>();
            }
            TestLab.UI("UI_MonitorToggle", state.transform).AddComponent<OBRORIO_MonitorToggle>();
            TestLab.UI("MachineThumbRoot", state.transform).AddComponent<OBRORIO_UIThumb>();
            TestLab.UI("UI_Clients", state.transform);

            GameObject clientPrefab = TestLab.UI("ClientPrefab");
            clientPrefab.SetActive(false);
            clientPrefab.AddComponent<OBRORIO_ClientData>();
            TestLab.UI("Label", clientPrefab.transform).AddComponent<Text>();
            uiState.ClientPrefab = clientPrefab;

            TestLab.UI(OBRORIO_UIScript.UI_Photo, _ui.transform).AddComponent<OBRORIO_UIPhoto>();

            GameObject record = TestLab.UI(OBRORIO_UIScript.UI_Record, _ui.transform);
            record.AddComponent<OBRORIO_UIRecord>();
            GameObject register = TestLab.UI("PhotoPanel", record.transform);
            register.AddComponent<OBRORIO_UIClassRegister>();
            foreach (string label in new[] { "TeacherText", "ClassNameText", "LessonNameText" })
            {
                TestLab.UI(label, register.transform).AddComponent<Text>();
            }
            TestLab.UI("CustomAppraiseText", register.transform).AddComponent<InputField>();
            // The appraisal toggles, each with its label.
            GameObject appraise = TestLab.UI("AppraiseButton", register.transform);
            foreach (string label in new[] { "Focused", "Active" })
            {
                OBRORIO_Toggle toggle = TestLab.UI(label, appraise.transform).AddComponent<OBRORIO_Toggle>();
                toggle.Event_Open = new UnityEvent();
                toggle.Event_Close = new UnityEvent();
                TestLab.UI("AppraiseText", toggle.transform).AddComponent<Text>().text = label;
            }
            appraise.AddComponent<OBRORIO_UIAppraise>();
            TestLab.UI("QuitPanel", record.transform);
            TestLab.UI("MBSQuitPanel", record.transform);

            UI = _ui.AddComponent<OBRORIO_UIManager>();
        }

        /// <summary>
        /// Sets a serialized (non-public) field, as the scene would.
        /// </summary>
        public static void Serialized(object _target, string _field, object _value)
        {
            for (Type t = _target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(_field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(_target, _value);
                    return;
                }
            }
            throw new MissingFieldException(_target.GetType().Name, _field);
        }
    }
}
