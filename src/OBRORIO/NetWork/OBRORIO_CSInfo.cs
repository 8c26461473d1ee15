/*
 * Holds the state one networked side keeps: blank-screen, monitoring and screenshot flags, the
 * scene mode, and the current and start scene names. Each public setter forwards to an abstract
 * hook, so subclasses decide how a change is applied, while the getters read the protected fields
 * directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace OBRORIO.NetWork
{
    public abstract class OBRORIO_CSInfo
    {        
        public int SameSceneLoadCount = 0;


        protected bool isBlankScreen;
        public bool IsBlankScreen { get => isBlankScreen; set => SetIsBlankScreen(value); }
        protected abstract void SetIsBlankScreen(bool _value);


        protected bool isMonitor;
        public bool IsMonitor { get => isMonitor; set => SetIsMonitor(value); }
        protected abstract void SetIsMonitor(bool _value);



        protected bool isScreenshot;
        public bool IsScreenshot { get => isScreenshot; set => SetIsScreenshot(value); }
        protected abstract void SetIsScreenshot(bool _value);



        public string CurrentScene;
        public void UpdateScene()
        {
            CurrentScene = SceneManager.GetActiveScene().name;
        }



        protected SceneMode currentSceneMode;
        public SceneMode CurrentSceneMode { get => currentSceneMode; set => SetCurrentSceneMode(value); }
        protected abstract void SetCurrentSceneMode(SceneMode _value);


        private string startScene;
        public string StartScene => startScene;
        /// <summary>
        /// Writes the fields directly rather than through the properties, so no subclass hook runs
        /// here; the screenshot flag and scene mode keep whatever they already held.
        /// </summary>
        public virtual void OnInit()
        {
            //是否是黑屏
            isBlankScreen = false;
            //是否正在监控
            isMonitor = false;
            //更新场景名字
            UpdateScene();

            // StartScene has no setter and is captured only here, so it keeps the scene active at
            // init even after UpdateScene later changes CurrentScene.
            startScene = SceneManager.GetActiveScene().name;
        }
        public abstract OBRORIO_Data Data { get; set; }
    }
}
