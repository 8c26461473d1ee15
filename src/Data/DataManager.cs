using System.Collections.Generic;
using UnityEngine;

namespace Data
{
    /// <summary>
    /// The class roster, read once from the Resources text "IEM_Students" (JSON):
    /// "students" are the class (studentNo, studentName, gradeName, className) and "devices" the
    /// registered student devices (mac, studentEndNo). Both are keyed 1..Count in file order.
    /// </summary>
    public class DataManager
    {
        public const string RosterName = "IEM_Students";

        private static DataManager instance;

        private readonly Dictionary<int, StudentBean> classStudents = new Dictionary<int, StudentBean>();
        private readonly Dictionary<int, StudentBean> allStudents = new Dictionary<int, StudentBean>();

        private DataManager()
        {
            TextAsset rosterAsset = Resources.Load<TextAsset>(RosterName);
            if (rosterAsset == null)
            {
                Debug.Log("DataManager: no roster " + RosterName);
                return;
            }
            JSONObject roster = new JSONObject(rosterAsset.text);
            JSONObject students = roster.GetField("students");
            for (int i = 0; students != null && i < students.Count; i++)
            {
                JSONObject item = students[i];
                classStudents.Add(i + 1, new StudentBean((int)item.GetField("studentNo").i, item.GetField("studentName").str,
                    item.GetField("gradeName").str, item.GetField("className").str, null, 0));
            }
            JSONObject devices = roster.GetField("devices");
            for (int i = 0; devices != null && i < devices.Count; i++)
            {
                JSONObject item = devices[i];
                allStudents.Add(i + 1, new StudentBean(0, null, null, null, item.GetField("mac").str, (int)item.GetField("studentEndNo").i));
            }
        }

        public static DataManager getInstance()
        {
            if (instance == null)
            {
                instance = new DataManager();
            }
            return instance;
        }

        /// <summary>
        /// The students of the class.
        /// </summary>
        public Dictionary<int, StudentBean> GetClassStudents()
        {
            return classStudents;
        }

        /// <summary>
        /// The registered devices; null when none are registered.
        /// </summary>
        public Dictionary<int, StudentBean> GetAllStudents()
        {
            return allStudents.Count == 0 ? null : allStudents;
        }
    }
}
