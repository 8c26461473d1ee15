/*
 * Base class for UI panels, giving each one a link to its OBRORIO_UIManager and a set of empty
 * virtual hooks. Subclasses override only the hooks they need: client login and logout, entering
 * and leaving monitoring, blank screen and screenshot open and close, init, scene loading, refresh
 * and scene mode changes. The base class never calls these hooks itself. The manager is found
 * lazily from the parent hierarchy unless it has been set by hand.
 */
using UnityEngine;
using UnityEngine.UI;
using OBRORIO;
using OBRORIO.NetWork;

namespace OBRORIO.UI
{
    /// <summary>
    /// UI面板-脚本基类
    /// </summary>
    public class OBRORIO_UIPanel : MonoBehaviour
    {
        private OBRORIO_UIManager uiManager;

        /// <summary>
        /// The getter searches the parents once and caches the result. The setter lets a caller
        /// inject the manager and skip that search.
        /// </summary>
        public OBRORIO_UIManager UIManager
        {
            get
            {
                // If no parent manager is found, the field stays null and the next get searches
                // again.
                if (uiManager == null) { uiManager = OBRORIO_Kit.FindParent<OBRORIO_UIManager>(gameObject); }
                return uiManager;
            }
            set { uiManager = value; }
        }

        private void Start()
        {
        }

        private void Update()
        {
        }

        /// <summary>有新的客户端连接</summary>
        /// <param name="_info">客户端信息</param>
        public virtual void OnClientLogin (OBRORIO_ClientInfo _info) { }

        /// <summary>有新的客户端离开</summary>
        /// <param name="_info">客户端信息</param>
        public virtual void OnClientOffLine (OBRORIO_ClientInfo _info) { }

        /// <summary>进入监控</summary>
        public virtual void OnMonitorEnter() { }

        /// <summary>离开监控</summary>
        public virtual void OnMonitorExit() { }

        /// <summary>打开防御光罩</summary>
        public virtual void OnOpenBlankScreen() { }

        /// <summary>关闭防御光罩</summary>
        public virtual void OnCloseBlankScreen() { }

        /// <summary>打开截图</summary>
        public virtual void OnOpenScreenshot () { }

        /// <summary>关闭截图</summary>
        public virtual void OnCloseScreenshot () { }

        /// <summary>初始化</summary>
        public virtual void OnInit() { }

        /// <summary>加载目标场景</summary>
        /// <param name="_loadTargetSceneName">场景名</param>
        public virtual void OnLoadScene (string _loadTargetSceneName) { }

        /// <summary>场景载入完毕后</summary>
        public virtual void OnLevelWasLoaded() { }

        /// <summary>刷新</summary>
        public virtual void Refresh () { }

        /// <summary>场景状态改变</summary>
        /// <param name="_sceneMode">场景状态</param>
        public virtual void OnChangeSceneMode (SceneMode _sceneMode) { }
    }
}
