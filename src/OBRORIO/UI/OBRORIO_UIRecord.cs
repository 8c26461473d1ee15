/*
 * Runs the record panel that shows the class register or a quit view and writes the evaluation and
 * the chosen quit type to files before calling Application.Quit. Awake reads a permission once.
 * OnEnable uses it to choose which view to show and sets ServerInfo.IsBlankScreen, which OnDisable
 * clears. Every quit path sets Quit first and then calls Save. Save reads QuitData, which rebuilds
 * the evaluation through RefreshClassRegister, and that step depends on Quit.
 */
using UnityEngine;
using OBRORIO.UI;
using OBRORIO.Attribute;
using DALMEVIA.Jurisdiction;

namespace OBRORIO.UI
{
    public class OBRORIO_UIRecord : OBRORIO_UIPanel
    {
        public enum QuitType
        {
            QuitList,           // 退出榜单页面
            QuitLogin,          // 退出到登陆页面
            ImmediatelyQuit,    // 直接退出
        }

        // Quit
        private GameObject quitTarget;
        // MBSQuit
        private GameObject msbQuit;
        // Class Register
        private OBRORIO_UIClassRegister uiClassRegister;

        // 评价信息
        private OBRORIO_Data classRegister;
        // 操作类型
        private QuitType Quit;

        private bool IsMBS;

        public GameObject QuitTarget
        {
            get
            {
                if (quitTarget == null)
                {
                    quitTarget = OBRORIO_Kit.FindChild(gameObject, OBRORIO_Path.UI_Record_Quit);
                }
                return quitTarget;
            }
        }

        public GameObject MBSQuit
        {
            get
            {
                if (msbQuit == null)
                {
                    msbQuit = OBRORIO_Kit.FindChild(gameObject, OBRORIO_Path.UI_Record_MBSQuit);
                }
                return msbQuit;
            }
        }

        public OBRORIO_UIClassRegister UIClassRegister
        {
            get
            {
                if (uiClassRegister == null)
                {
                    uiClassRegister = OBRORIO_Kit.FindChild<OBRORIO_UIClassRegister>(gameObject, OBRORIO_Path.UI_Record_ClassRegister);
                }
                return uiClassRegister;
            }
        }

        public OBRORIO_Data QuitData
        {
            get
            {
                RefreshClassRegister();
                return classRegister;
            }
        }

        private void Awake()
        {
            // Read once in Awake, so a permission change while the panel exists is not seen by
            // later OnEnable calls.
            IsMBS = JurisdictionManage.instans.IsJurisdiction(JurisdictionData.KeTangJiLu);
        }

        private void OnEnable()
        {
            // With the permission, Refresh hides MBSQuit and shows the class register filled from
            // ServerInfo; without it, the register is hidden and MBSQuit is shown instead.
            if (IsMBS)
            {
                Refresh();
            }
            else
            {
                UIClassRegister.gameObject.SetActive(false);
                MBSQuit.SetActive(true);
            }
            // Set on every enable whichever branch ran, and cleared in OnDisable, so the flag
            // follows the panel's active state.
            UIManager.ServerInfo.IsBlankScreen = true;
        }

        private void OnDisable()
        {
            UIManager.ServerInfo.IsBlankScreen = false;
        }

        public override void Refresh()
        {
            // ClassRegister
            if (MBSQuit)
            {
                MBSQuit.SetActive(false);
            }

            UIClassRegister.Refresh();
        }

        /// <summary>
        /// 刷新对应数据
        /// </summary>

        private void RefreshClassRegister()
        {
            // The same OBRORIO_Data instance is reused across reads of QuitData and is only
            // created on the first one.
            if (classRegister == null)
            {
                classRegister = new OBRORIO_Data();
            }
            // For ImmediatelyQuit only the quit type is stored and no evaluation field is read, so
            // the register's UI is never looked up on this path.
            if (Quit == QuitType.ImmediatelyQuit)
            {
                classRegister.SetInt(OBRORIO_Path.Save_QuitType, (int)Quit);
                return;
            }
            classRegister.SetString(OBRORIO_Path.Save_Appraise_BundleIdentifier, OBRORIO_Utility.L_ProjectName);
            classRegister.SetString(OBRORIO_Path.Save_Appraise_LessonName, UIManager.ServerInfo.LessonName);
            classRegister.SetString(OBRORIO_Path.Save_Appraise_Teacher, UIManager.ServerInfo.TeacherName);
            classRegister.SetString(OBRORIO_Path.Save_Appraise_GradeName, UIManager.ServerInfo.GradeName);
            classRegister.SetString(OBRORIO_Path.Save_Appraise_ClassName, UIManager.ServerInfo.ClassName);
            // StarCount comes from the star toggles, set through OBRORIO_UIClassroomEffect.
            classRegister.SetInt(OBRORIO_Path.Save_Appraise_StarCount, UIClassRegister.StarCount);
            // Reads the register's appraise button and custom input field through their child-path
            // lookups, so both must exist under the register when saving.
            classRegister.SetString(OBRORIO_Path.Save_Appraise_Title, UIClassRegister.UIAppraise.Appraise);
            classRegister.SetString(OBRORIO_Path.Save_Appraise_AppraiseInfo, UIClassRegister.CustomAppraise.text);
            classRegister.SetString(OBRORIO_Path.Save_Appraise_StartTime, OBRORIO_Utility.L_StartTime);
            classRegister.SetString(OBRORIO_Path.Save_Appraise_EndTime, OBRORIO_Utility.L_CurrentTime);
            classRegister.SetInt(OBRORIO_Path.Save_Appraise_TeacherID, -1);
        }

        /// <summary>
        ///  Show Quit GameObject
        /// </summary>

        public void ShowQuit()
        {
            if (QuitTarget)
            {
                QuitTarget.SetActive(true);
            }
        }

        /// <summary>
        /// return to main
        /// </summary>

        public void ReturnToMain()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// quit01
        /// </summary>

        public void QuitList()
        {
            // 标记退出榜单操作
            Quit= QuitType.QuitList;
            // Save runs before Application.Quit so both files are written before the exit request.
            Save();

            Application.Quit();
        }

        /// <summary>
        /// quit02
        /// </summary>

        public void QuitLogin()
        {
            // 标记退出到登录界面
            Quit = QuitType.QuitLogin;
            Save();

            Application.Quit();
        }

        /// <summary>
        /// quit03(直接退出)
        /// </summary>

        public void ImmediatelyQuit()
        {
            ApplictionQuit(QuitType.ImmediatelyQuit);
        }

        /// <summary>
        /// ApplictionQuit
        /// </summary>
        /// <param name="_quit"></param>
        public void ApplictionQuit(QuitType _quit)
        {
            // Quit must be set before Save, since RefreshClassRegister branches on it through
            // QuitData.
            Quit = _quit;
            Save();
            Application.Quit();
            Debug.Log("[OBRORIO.Info]：***退出***");
        }

        /// <summary>
        /// Save Data
        /// </summary>
        private void Save()
        {
            // 备份评价信息
            DALMEVIA.Files.MyFileSystem.WriteFile(OBRORIO_Path.Save_EstimatePath, OBRORIO_Utility.L_CurrentTime + ".json", QuitData.GetData().ToString(), false);
            // The evaluation backup above is named by the current time; this second file has a
            // fixed name and holds only the quit type.
            OBRORIO_Data SaveData = new OBRORIO_Data();
            SaveData.SetInt(OBRORIO_Path.Save_QuitType, (int)Quit);
            DALMEVIA.Files.MyFileSystem.WriteFile(OBRORIO_Path.Save_QuitInfoPath, "QuitInfo.json", SaveData.GetData().ToString(), false);
        }
    }
}
