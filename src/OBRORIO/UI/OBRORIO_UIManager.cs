using System.Collections;
using System.Collections.Generic;
using OBRORIO.NetWork;
using UnityEngine;

namespace OBRORIO.UI
{
    /// <summary>
    /// UI管理器
    /// </summary>
    public class OBRORIO_UIManager : MonoBehaviour
    {
        /// <summary>
        /// 实例
        /// </summary>
        private static OBRORIO_UIManager ins = null;
        /// <summary>
        /// 实例
        /// </summary>
        public static OBRORIO_UIManager Ins{ get{ return ins; } } 

        /// <summary>
        /// UI 基物体
        /// </summary>
        [HideInInspector]   //隐藏变量
        public GameObject UIBase = null;

        /// <summary>
        /// 监控服务器信息
        /// </summary>
        public OBRORIO_ServerInfo ServerInfo
        {
            // Read-through to the server's static info; no copy is kept here.
            get{ return OBRORIO_Server.ServerInfo; }
        }

        /// <summary>
        /// 退出计时器
        /// </summary>
        public float QuitTimer = 0f;

        /// <summary>
        /// UI界面集合
        /// </summary>
        private OBRORIO_UIPanel[] UIPanels = null;

        /// <summary>
        /// 获取全部客户端的信息
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, OBRORIO_ClientInfo> GetClassStudents()
        {
            // Returns the server's collection directly, keyed by int.
            return OBRORIO_Server.GetAllClient();
        }
        

        /// <summary>
        /// 当被加载时触发
        /// </summary>
        void Awake()
        {
            //ui管理器实例
            ins = this;

            //获取场景中所有ui的脚本
            UIPanels = GetComponentsInChildren<OBRORIO_UIPanel>(true);

            //检测ui基物体
            UIBase = OBRORIO_Kit.FindChild(this.gameObject, OBRORIO_Path.UI_Base);

            // Handlers are added to static events and never removed here, so a second instance or
            // a destroyed one would still receive calls through these subscriptions.
            OBRORIO_CSBase.OnLoadScene += OnLoadScene;

            //订阅客户端成功登陆委托方法
            OBRORIO_Server.OnClientLogin += OnClientLogin;
            //订阅客户端登出委托方法
            OBRORIO_Server.OnClientOffLine += OnClientOffLine;


            OBRORIO_CSBase.OnOpen_Monitor 		+= OnMonitorEnter;
            OBRORIO_CSBase.OnClose_Monitor 		+= OnMonitorExit;
            OBRORIO_CSBase.OnOpen_BlankScreen 	+= OnOpenBlankScreen;
            OBRORIO_CSBase.OnClose_BlankScreen 	+= OnCloseBlankScreen;
            OBRORIO_CSBase.OnOpen_Screenshot 	+= OnOpenScreenshot; 
            OBRORIO_CSBase.OnClose_Screenshot 	+= OnCloseScreenshot;

            // Scene mode changes are forwarded to every panel, active or not.
            OBRORIO_CSBase.OnChangeSceneMode += OnChangeSceneMode;

            //（先）关闭所有ui
            CloseAllUI();
            
            //开始协程
            StartCoroutine(OnInit());
        }

        /// <summary>
        /// ui管理器初始化
        /// </summary>
        public IEnumerator OnInit()
        {
            //等待初始化工具
            while(OBRORIO_StartIEM.IsInit == false)
            {
                // Polls once per frame until the start tool reports ready; panels get no OnInit
                // and no UIManager reference before then, so events arriving earlier reach panels
                // that are not yet initialised.
                yield return new WaitForEndOfFrame();
            }

            //遍历 ui 脚本
            for(int i = 0; i < UIPanels.Length; i++)
            {
                //传递ui管理器
                UIPanels[i].UIManager = this;

                //初始化所有ui
                UIPanels[i].OnInit();
            }


            //显示开始界面
            ShowStartUI();
        }

        #region ==============加载=================
        /// <summary>
        /// 当场景加载完毕时
        /// </summary>
        public void OnLevelWasLoaded(int level)
        {
            // Runs for every scene load; when the check fails the panels keep their current state
            // and server info is not reset.
            if(OBRORIO_Kit.CheckScene() == false)
            {
                return;
            }

            //显示开始界面
            ShowStartUI();

            // Server info is reset after the start screens are shown and before panels get their
            // own level-loaded call, so panels read the cleared info.
            ServerInfo.ReSetInfo();

            for(int i = 0; i < UIPanels.Length; i++)
            {
                UIPanels[i].OnLevelWasLoaded();
            }
        }
        #endregion

        #region ===============设置ui界面状态=================
        /// <summary>
        /// 设置ui界面的状态（启用（true）、禁用（false））
        /// </summary>
        /// <param name="_active">启用（true）、禁用（false）</param>
        /// <param name="_name">是脚本名字</param>
        public void SetActiveUI(bool _active, string _name)
        {
            for(int i = 0; i < UIPanels.Length; i++)
            {
                // Skips entries whose panel object has been destroyed since Awake collected them;
                // Unity's overloaded bool treats a destroyed component as false.
                if(!UIPanels[i])
                {
                    continue;
                }

                //重名脚本都设置状态
                if(UIPanels[i].name.Equals(_name))
                {
                    // Matches on the GameObject name, not the type, and does not stop at the first
                    // hit, so every panel sharing the name is switched.
                    UIPanels[i].gameObject.SetActive(_active);
                }
            }
        }

        /// <summary>
        /// 设置所有ui界面的状态（启用（true）、禁用（false））
        /// </summary>
        /// <param name="_active">启用（true）、禁用（false）</param>
        public void SetActiveAllUI(bool _active)
        {
            for(int i = 0; i < UIPanels.Length; i++)
            {
                if(!UIPanels[i])
                {
                    continue;
                }

                UIPanels[i].gameObject.SetActive(_active);
            }
        }
        #endregion


        #region ===============事件回调方法=================
        /// <summary>
        /// 当加载场景时触发
        /// </summary>
        private void OnLoadScene(string _loadTargetSceneName)
        {
            for(int i = 0; i < UIPanels.Length; i++)
            {
                if(!UIPanels[i])
                {
                    continue;
                }
                
                // Panels are told the target scene first, then everything is hidden, so a panel's
                // OnLoadScene sees its own active state from before the close.
                UIPanels[i].OnLoadScene(_loadTargetSceneName);
            }

            //防止重新进场景的时候ui错乱
            CloseAllUI();
        }

        /// <summary>
        /// 当客户端登录成功时触发
        /// </summary>
        private void OnClientLogin(OBRORIO_ClientInfo _info)
        {
            for(int i = 0; i < UIPanels.Length; i++)
            {
                // These broadcast loops have no destroyed-object check, so a panel destroyed after
                // Awake makes the dispatch throw and later panels miss the event.
                UIPanels[i].OnClientLogin(_info);
            }
        }
        /// <summary>
        /// 当客户端登出成功时触发
        /// </summary>
        private void OnClientOffLine(OBRORIO_ClientInfo _info)
        {
            for(int i = 0; i < UIPanels.Length; i++)
            {
                UIPanels[i].OnClientOffLine(_info);
            }
        }
        /// <summary>
        /// 当进入监控界面时
        /// </summary>
        private void OnMonitorEnter()
        {
            for(int i = 0; i < UIPanels.Length; i++)
            {
                UIPanels[i].OnMonitorEnter();
            }
        }
        /// <summary>
        /// 当离开监控界面时
        /// </summary>
        private void OnMonitorExit()
        {
            for(int i = 0; i < UIPanels.Length; i++)
            {
                UIPanels[i].OnMonitorExit();
            }
        }
        /// <summary>
        /// 当打开黑屏界面的时候
        /// </summary>
        private void OnOpenBlankScreen()
        {
            for(int i = 0; i < UIPanels.Length; i ++)
            {
                UIPanels[i].OnOpenBlankScreen();
            }
        }
        /// <summary>
        /// 当关闭黑屏界面的时候
        /// </summary>
        private void OnCloseBlankScreen()
        {
            for(int i = 0; i < UIPanels.Length; i ++)
            {
                UIPanels[i].OnCloseBlankScreen();
            }
        }
        /// <summary>
        /// 当打开截图界面的时候
        /// </summary>
        private void OnOpenScreenshot()
        {
            for(int i = 0; i < UIPanels.Length; i ++)
            {
                UIPanels[i].OnOpenScreenshot();
            }
        }
        /// <summary>
        /// 当关闭截图界面的时候
        /// </summary>
        private void OnCloseScreenshot()
        {
            for(int i = 0; i < UIPanels.Length; i ++)
            {
                UIPanels[i].OnCloseScreenshot();
            }
        }



        /// <summary>
        /// 当场景模式改变时
        /// </summary>
        private void OnChangeSceneMode(SceneMode _mode)
        {
            for(int i = 0; i < UIPanels.Length; i ++)
            {
                UIPanels[i].OnChangeSceneMode(_mode);
            }
        }
        #endregion

        #region ================ui界面设置方法=====================
        /// <summary>
        /// 关闭所有ui
        /// </summary>
        public void CloseAllUI()
        {
            //关闭全部扩展面板
            SetActiveAllUI(false);

            // Panels are disabled before the base object, and the base is only touched when it was
            // found in Awake.
            if(UIBase)
            {
                UIBase.SetActive(false);
            }
        }

        /// <summary>
        /// 显示开始界面
        /// </summary>
        public void ShowStartUI()
        {
            // The base object is enabled before the panels so they become visible under an active
            // parent.
            if(UIBase)
            {
                UIBase.SetActive(true);
            }

            //开启主界面
            SetActiveUI(true, OBRORIO_UIScript.UI_Main);

            //开启菜单场景界面
            SetActiveUI(true, OBRORIO_UIScript.UI_Menu_Scene);
        }


        /// <summary>
        /// 设置标题提示面板
        /// </summary>
        /// <param name="_active">是否启用</param>
        /// <param name="_info">提示信息; none gives an empty prompt</param>
        public void SetTitle_Prompt(bool _active, string _info = "")
        {
            // The direct cast throws if a panel with this name is not a OBRORIO_UIMain; a missing
            // panel gives null and the call is skipped.
            OBRORIO_UIMain _main = (OBRORIO_UIMain)FindScript(OBRORIO_UIScript.UI_Main);

            if(_main)
            {
                _main.SetTitle_Prompt(_active, _info);
            }
        }
        #endregion


        #region ================查找ui扩展类方法=====================
        /// <summary>
        /// 查找脚本（返回它的脚本）
        /// </summary>
        /// <param name="_script">目标脚本的名字</param>
        /// <returns>返回脚本</returns>
        public OBRORIO_UIPanel FindScript(string _script)
        {
            for(int i = 0; i < UIPanels.Length; i++)
            {
                // Returns only the first panel whose GameObject name matches; unlike SetActiveUI
                // there is no destroyed-object check, so a destroyed entry here throws.
                if(UIPanels[i].name.Equals(_script))
                {
                    return UIPanels[i];
                }
            }

            return null;
        }
        #endregion



        #region ================加载截图方法=====================
        /// <summary>
        /// Forwards to the server unchanged; the callback is invoked by the server code.
        /// </summary>
        public void StartLoadThumbs(string _ip, System.Action<OBRORIO_Data> _callback)
        {
            OBRORIO_Server.StartLoadThumbs(_ip, _callback);
        }
        #endregion

        #region ================加载图片数据方法=====================
        /// <summary>
        /// Forwards to the server unchanged; the callback's arguments are defined by the server
        /// code.
        /// </summary>
        public void StartLoadImage(string _ip, string _name, System.Action<string, string, bool> _callback)
        {
            OBRORIO_Server.StartLoadImage(_ip, _name, _callback);
        }
        #endregion
    }
}
