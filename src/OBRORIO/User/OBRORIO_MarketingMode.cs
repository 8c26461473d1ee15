/*
 * Runs a marketing-session timer that loads the _TobeContinue scene when it ends. Start finds the
 * timer, sets its length from L_MarketingDuration, subscribes to its end event and reads the start
 * scene name for a client or server. After each scene load the timer is turned on or off by the
 * marketing flag, skipping the loading and start scenes and turning it off in _TobeContinue.
 * PlayerMode gets a last check of its own.
 */
using UnityEngine;
using OBRORIO.Effect;
using UnityEngine.SceneManagement;

namespace OBRORIO.User {
    public class OBRORIO_MarketingMode : MonoBehaviour {

        public OBRORIO_TimerEvent TimerEvent;

        string StartSceneName;
        public OBRORIO_Effect_GLEye eye;
        void Start() {
            // Falls back to a timer on the same GameObject; if none exists, the timer steps are
            // skipped everywhere.
            if (!TimerEvent) {
                TimerEvent = GetComponent<OBRORIO_TimerEvent>();
            }
            GameObject iem = GameObject.FindGameObjectWithTag(OBRORIO_ID.Tag_IEM);
            if (iem) {
                eye = iem.GetComponent<OBRORIO_Effect_GLEye>();
            }
            if (TimerEvent) {
                TimerEvent.time = OBRORIO_Utility.L_MarketingDuration;
                TimerEvent.OnEndTime.AddListener(OBRORIO_Load_TobeContinue);
            }
            switch (OBRORIO_Utility.L_UseType) {
                case OBRORIO_Utility.UserType.Client:
                    StartSceneName = OBRORIO_Client.ClientInfo.StartScene;
                    break;
                case OBRORIO_Utility.UserType.Server:
                    StartSceneName = OBRORIO_Server.ServerInfo.StartScene;
                    break;
                case OBRORIO_Utility.UserType.PlayerMode:
                    // PlayerMode leaves StartSceneName null; nothing follows the switch, so this
                    // return acts like a break.
                    return;
                default:
                    break;
            }
        }
        void Update() {
        }

        void LoadScene() {
            SceneManager.LoadScene(OBRORIO_ID._TobeContinue);
        }
        public void OnLevelWasLoaded(int level) {
            Scene _scene;
            _scene = SceneManager.GetActiveScene();
            // Outside the loading and start scenes, the marketing flag decides whether the timer
            // runs.
            if (!_scene.name.Equals(OBRORIO_ID._Loading)) {
                _scene = SceneManager.GetActiveScene();
                if (!_scene.name.Equals(StartSceneName)) {
                    if (OBRORIO_Utility.L_IsMarketingMode) {
                        if (TimerEvent) {
                            TimerEvent.enabled = true;
                        }
                    } else {
                        if (TimerEvent) {
                            TimerEvent.enabled = false;
                        }
                    }
                }
            }
            _scene = SceneManager.GetActiveScene();
            // Runs after the first check, so the timer is off in _TobeContinue even in marketing
            // mode.
            if (_scene.name.Equals(OBRORIO_ID._TobeContinue)) {
                if (TimerEvent) {
                    TimerEvent.enabled = false;
                }
            }
            // Runs last, so in PlayerMode the marketing flag decides the timer in every
            // non-loading scene, including _TobeContinue.
            if (OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.PlayerMode) {
                _scene = SceneManager.GetActiveScene();
                if (!_scene.name.Equals(OBRORIO_ID._Loading)) {
                    if (OBRORIO_Utility.L_IsMarketingMode) {
                        if (TimerEvent) {
                            TimerEvent.enabled = true;
                        }
                    } else {
                        if (TimerEvent) {
                            TimerEvent.enabled = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 自定义
        /// </summary>
        public void OBRORIO_Load_TobeContinue() {
            Scene _scene;
            _scene = SceneManager.GetActiveScene();
            // Skips the load when _TobeContinue is already active, so the scene is not loaded
            // again.
            if (!_scene.name.Equals(OBRORIO_ID._TobeContinue)) {
                this.LoadScene();
            }
        }
    }
}
