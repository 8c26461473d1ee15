using System;
using OBRORIO;
using OBRORIO.NetWork;

namespace Classroom
{
    /// <summary>
    /// Runs inside a Side: the classroom scene (Room.Build, host/Scene.cs) for the given role, with
    /// the test's application script (Recorder) on the student.
    /// </summary>
    public static partial class Room
    {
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
            Client.AddComponent<Recorder>();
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
    }
}
