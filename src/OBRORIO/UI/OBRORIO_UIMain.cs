/*
 * Manages the main menu panel: it shows or hides the menu parts, unlocks the screenshot and
 * blank-screen toggles by scene and permission, and runs a quit timer that decides how the record
 * button behaves. Child widgets are found lazily by path and cached in private fields. The
 * blank-screen and screenshot state has two paths: the public Open/Close methods only write flags
 * on UIManager.ServerInfo, while the On* overrides change the toggles, buttons and title prompt.
 * The timer starts on the first level load that passes CheckScene and resumes in OnEnable until it
 * has run long enough.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using static OBRORIO.OBRORIO_Kit;
using DALMEVIA.Jurisdiction;

namespace OBRORIO.UI
{
    public class OBRORIO_UIMain : OBRORIO_UIPanel
    {
        /// <summary>
        /// Each lazy property below keeps the first component FindChild returns. A null result is
        /// not cached, so the search is retried on the next access.
        /// </summary>
        private OBRORIO_UITweener menu;
        public OBRORIO_UITweener Menu
        {
            get
            {
                if (menu == null)
                {
                    menu = this.gameObject.FindChild<OBRORIO_UITweener>(OBRORIO_Path.UI_Main_Menu);
                }
                return menu;
            }
        }
        private OBRORIO_UITweener menu_Main;
        public OBRORIO_UITweener Menu_Main
        {
            get
            {
                if (menu_Main == null)
                {
                    menu_Main = this.gameObject.FindChild<OBRORIO_UITweener>(OBRORIO_Path.UI_Main_Menu_Main);
                }
                return menu_Main;
            }
        }

        private OBRORIO_DButton uiClientState;
        public OBRORIO_DButton ClientState
        {
            get
            {
                if (uiClientState == null)
                {
                    // Searches under Menu_Main rather than the panel root, so it relies on
                    // Menu_Main resolving first.
                    uiClientState = Menu_Main.gameObject.FindChild<OBRORIO_DButton>(OBRORIO_Path.UI_Main_Menu_Main_ClientState);
                }
                return uiClientState;
            }
        }
        private OBRORIO_Toggle ui_Screenshot;
        public OBRORIO_Toggle UI_Screenshot
        {
            get
            {
                if (this.ui_Screenshot==null)
                {
                    this.ui_Screenshot = this.Menu_Main.gameObject.FindChild<OBRORIO_Toggle>(OBRORIO_Path.UI_Main_Menu_Main_Screenshot);
                }
                return ui_Screenshot;
            }
        }
        private OBRORIO_Toggle ui_BlankScreen;
        public OBRORIO_Toggle UI_BlankScreen
        {
            get
            {
                if (ui_BlankScreen == null)
                {
                    ui_BlankScreen = this.Menu_Main.gameObject.FindChild<OBRORIO_Toggle>(OBRORIO_Path.UI_Main_Menu_Main_BlankScreen);
                }
                return ui_BlankScreen;
            }
        }

        private GameObject ui_ProjectBG = null;

        /// <summary>
        /// Set once StartQuitTimer has begun, so OnLevelWasLoaded starts the timer only once and
        /// OnEnable knows whether to resume it.
        /// </summary>
        private bool IsStartTimer;

        /// <summary>
        /// Becomes true only after the quit timer has run for UIManager.QuitTimer seconds;
        /// ShowRecord reads it to choose between opening the record panel and quitting at once.
        /// </summary>
        [HideInInspector]
        public bool IsQuitNormal;

        /// <summary>
        /// Unscaled seconds added up across every run of StartQuitTimer; it is never reset, so a
        /// resumed run continues from the earlier total.
        /// </summary>
        private float timer;

        private OBRORIO_UIRecord uiRecord = null;
        public OBRORIO_UIRecord UIRecord
        {
            get
            {
                if (uiRecord == null)
                {
                    // Gets the panel through UIManager.FindScript rather than a child path, so it
                    // can live outside this panel's hierarchy.
                    uiRecord = (OBRORIO_UIRecord)UIManager.FindScript(OBRORIO_UIScript.UI_Record);
                }
                return uiRecord;
            }
        }

        /// <summary>
        /// 页眉页脚
        /// </summary>
        private OBRORIO_UIMenu_Scene uiMenu_Scene = null;
        /// <summary>
        /// 页眉页脚
        /// </summary>
        public OBRORIO_UIMenu_Scene UIMenu_Scene
        {
            get
            {
                if (this.uiMenu_Scene == null)
                {
                    this.uiMenu_Scene = this.gameObject.FindChild<OBRORIO_UIMenu_Scene>(OBRORIO_Path.UI_Main_Scene);
                }
                return uiMenu_Scene;
            }
        }

        private bool isShowMain;
        public bool IsShowMain
        {
            get
            {
                return isShowMain;
            }
            // Applies one flag to the menu, the main menu and the scene title, and skips any of
            // them that cannot be found.
            set
            {
                isShowMain = value;
                if (Menu_Main)
                {
                    Menu_Main.SetActive(isShowMain);
                }
                if (Menu)
                {
                    Menu.SetActive(isShowMain);
                }
                if (UIMenu_Scene)
                {
                    UIMenu_Scene.SetTitleActive(isShowMain);
                }
            }
        }

        /// <summary>
        /// Outside a scene that passes CheckScene, both toggles start locked; OnLevelWasLoaded can
        /// unlock them later.
        /// </summary>
        public override void OnInit()
        {
            if (!CheckScene())
            {
                UI_BlankScreen.Interactable = false;
                UI_Screenshot.Interactable = false;
            }
        }

        /// <summary>
        /// Only enables toggles: each one opens only if the current jurisdiction grants its
        /// permission (HeiPing for blank screen, JieTu for screenshot).
        /// </summary>
        public override void OnLevelWasLoaded()
        {
            if (CheckScene())
            {
                if (JurisdictionManage.instans.IsJurisdiction(JurisdictionData.HeiPing))
                {
                    UI_BlankScreen.Interactable = true;
                }
                if (JurisdictionManage.instans.IsJurisdiction(JurisdictionData.JieTu))
                {
                    UI_Screenshot.Interactable = true;
                }
            }
            // The IsStartTimer guard stops a second level load from starting a second coroutine on
            // top of the first.
            if (CheckScene() && !IsStartTimer)
            {
                StartCoroutine(StartQuitTimer());
            }
        }

        /// <summary>
        /// Coroutines stop when the object is disabled, so this restarts an unfinished timer, which
        /// then goes on from the saved total.
        /// </summary>
        private void OnEnable()
        {
            if (IsStartTimer && !IsQuitNormal)
            {
                StartCoroutine(StartQuitTimer());
            }
        }

        private IEnumerator StartQuitTimer()
        {
            IsStartTimer = true;
            // Adds the current frame's time before the loop. With QuitTimer = 10, disabling at
            // timer = 4 and enabling again resumes from 4, and IsQuitNormal is set after about 6
            // more seconds.
            timer += Time.unscaledDeltaTime;
            while (timer < UIManager.QuitTimer)
            {
                yield return new WaitForEndOfFrame();
                timer += Time.unscaledDeltaTime;
            }
            IsQuitNormal = true;
        }

        /// <summary>
        /// Clears an open screenshot toggle before the scene changes so that it does not stay on in
        /// the next scene.
        /// </summary>
        public override void OnLoadScene(string _loadTargetSceneName)
        {
            if (UI_Screenshot.IsOpen)
            {
                UI_Screenshot.IsOpen = false;
            }
        }

        public void ShowState()
        {
            if (UIManager == null)
            {
                return;
            }
            UIManager.SetActiveUI(true, OBRORIO_UIScript.UI_State);
        }

        public void ShowRecord()
        {
            if (UIManager == null)
            {
                return;
            }
            // Before the quit timer has finished, the record button quits at once with
            // ImmediatelyQuit instead of showing the record panel.
            if (IsQuitNormal)
            {
                UIManager.SetActiveUI(true, OBRORIO_UIScript.UI_Record);
            }
            else
            {
                ((OBRORIO_UIRecord)UIManager.FindScript(OBRORIO_UIScript.UI_Record)).ApplictionQuit(OBRORIO_UIRecord.QuitType.ImmediatelyQuit);
                Debug.Log($"#OBRORIO_UI#{"ApplictionQuit"}#{"接收到界面退出指令"}");
            }
        }

        public override void OnOpenBlankScreen()
        {
            // Screenshot is locked while the screen is blank, and OnCloseBlankScreen unlocks it
            // again. This unlock requires the scene check and the JieTu permission.
            if (UI_Screenshot)
            {
                UI_Screenshot.Interactable = false;
            }
            if (UI_BlankScreen && !UI_BlankScreen.IsOpen)
            {
                UI_BlankScreen.IsOpen = true;
            }
            if (UIMenu_Scene)
            {
                UIMenu_Scene.Interactable_AllButton = false;
            }
            // While the record panel is open the blank-screen prompt stays hidden; otherwise it is
            // shown in the title.
            if (UIRecord.gameObject.activeSelf)
            {
                SetTitle_Prompt_BlankScreen(false);
            }
            else
            {
                SetTitle_Prompt_BlankScreen(true);
            }
        }

        public override void OnCloseBlankScreen()
        {
            if (UI_Screenshot)
            {
                // Screenshot is unlocked again with the same scene and JieTu checks that
                // OnLevelWasLoaded uses.
                UI_Screenshot.Interactable = CheckScene() && JurisdictionManage.instans.IsJurisdiction(JurisdictionData.JieTu);
            }
            if (UI_BlankScreen && UI_BlankScreen.IsOpen)
            {
                UI_BlankScreen.IsOpen = false;
            }
            if (UIMenu_Scene)
            {
                UIMenu_Scene.Interactable_AllButton = true;
            }
            // Clears the prompt only when the record panel is not open, which matches the case in
            // which OnOpenBlankScreen showed it.
            if (!UIRecord.gameObject.activeSelf)
            {
                SetTitle_Prompt_BlankScreen(false);
            }
        }

        /// <summary>
        /// 打开空白屏
        /// </summary>
        public void OpenBlankScreen()
        {
            // Only sets the shared flag; the toggle, buttons and prompt are changed in
            // OnOpenBlankScreen and OnCloseBlankScreen.
            UIManager.ServerInfo.IsBlankScreen = true;
        }
        /// <summary>
        /// 关闭空白屏
        /// </summary>
        public void CloseBlankScreen()
        {
            UIManager.ServerInfo.IsBlankScreen = false;
        }

        public override void OnOpenScreenshot()
        {
            if (UI_Screenshot && !UI_Screenshot.IsOpen)
            {
                UI_Screenshot.IsOpen = true;
            }
        }

        public override void OnCloseScreenshot()
        {
            if (UI_Screenshot && UI_Screenshot.IsOpen)
            {
                UI_Screenshot.IsOpen = false;
            }
        }

        public void OpenScreenshot()
        {
            // Like OpenBlankScreen, this only writes the ServerInfo flag; the toggle is handled by
            // OnOpenScreenshot and OnCloseScreenshot.
            UIManager.ServerInfo.IsScreenshot = true;
        }
        public void CloseScreenshot()
        {
            UIManager.ServerInfo.IsScreenshot = false;
        }

        /// <summary>
        /// Does nothing if the scene header and footer cannot be found; the two wrappers below pass
        /// fixed prompt texts from OBRORIO_Info.
        /// </summary>
        public void SetTitle_Prompt(bool _active, string _info)
        {
            if (UIMenu_Scene)
            {
                UIMenu_Scene.SetTitle_Prompt(_active, _info);
            }
        }
        public void SetTitle_Prompt_BlankScreen(bool _active)
        {
            SetTitle_Prompt(_active, OBRORIO_Info.UI_TitlePrompt_BlankScreen);
        }
        public void SetTitle_Prompt_Screenshot(bool _active)
        {
            SetTitle_Prompt(_active, OBRORIO_Info.UI_TitlePrompt_Screenshot);
        }
    }
}
