using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Classroom
{
    /// <summary>
    /// Runs inside a Side: the licence dialogs as the lab scene holds them: the licence client
    /// (TcpClient_S) with its address dialog (_IP_Port_Setting_S), and the serial-number
    /// activation dialog (_SN_User_Setting_S) with its client (_SN_TCPClient_S).
    /// </summary>
    public static class Licence
    {
        private static TcpClient_S client;
        private static _SN_User_Setting_S snDialog;
        private static _SN_TCPClient_S snClient;
        private static readonly List<string> Failures = new List<string>();

        /// <summary>
        /// The licence client and its address dialog; the user types the licence server's address
        /// and port and presses OK.
        /// </summary>
        public static void AddressDialog(string _ip, int _port)
        {
            Application.logMessageReceived += (condition, stackTrace, type) =>
            {
                if (type == LogType.Exception) lock (Failures) Failures.Add(condition + "\n" + stackTrace);
            };
            TestLab.MessageBox();
            client = new GameObject("TcpClient").AddComponent<TcpClient_S>();
            GameObject dialog = new GameObject("IP_Port_Setting");
            dialog.SetActive(false);
            _IP_Port_Setting_S setting = dialog.AddComponent<_IP_Port_Setting_S>();
            setting.gmeTcpClient = client.gameObject;
            setting.InputFieldIP = new GameObject("IP").AddComponent<InputField>();
            setting.InputFieldPort = new GameObject("Port").AddComponent<InputField>();
            dialog.SetActive(true);
            Device.Tick();
            setting.InputFieldIP.text = _ip;
            setting.InputFieldPort.text = _port.ToString();
            setting.OnButtonOKClick();
        }

        /// <summary>
        /// The serial-number dialog, with the licence client set (in the scene) to the given
        /// server; the user enters a serial number and e-mail and presses OK.
        /// </summary>
        public static void SerialDialog(string _ip, int _port, string _sn, string _email)
        {
            client = new GameObject("TcpClient").AddComponent<TcpClient_S>();
            client.strIP = _ip;
            client.strPort = _port.ToString();

            GameObject snObject = new GameObject("SNUserTCPClient");
            snObject.SetActive(false);
            snClient = snObject.AddComponent<_SN_TCPClient_S>();
            snClient.textNotes = new GameObject("Notes").AddComponent<Text>();

            GameObject dialog = new GameObject("SN_User_Setting");
            dialog.SetActive(false);
            snDialog = dialog.AddComponent<_SN_User_Setting_S>();
            snDialog.inputField_SN = new GameObject("SN").AddComponent<InputField>();
            snDialog.inputField_Email = new GameObject("Email").AddComponent<InputField>();
            snDialog.inputField_UserName = new GameObject("UserName").AddComponent<InputField>();
            snDialog.inputField_UnitName = new GameObject("UnitName").AddComponent<InputField>();
            snDialog.textButtonQuit = new GameObject("Quit").AddComponent<Text>();
            snDialog.gmeSNUserTCPClient = snObject;
            dialog.SetActive(true);
            Device.Tick();
            snDialog.inputField_SN.text = _sn;
            snDialog.inputField_Email.text = _email;
            snDialog.inputField_UserName.text = "user";
            snDialog.inputField_UnitName.text = "school";
            snDialog.OnButtonOKClick();
        }

        public static string Notes()
        {
            return snClient.textNotes.text;
        }

        /// <summary>The exceptions the device logged (a script's thread logs its failure and ends).</summary>
        public static string Failed()
        {
            lock (Failures) return string.Join("\n", Failures);
        }

        public static bool Unlocked()
        {
            return Lab3D.isUnlocked || Lab3D.isNetPassed;
        }

        public static int ClientState()
        {
            return client ? client.iState : -1;
        }
    }
}
