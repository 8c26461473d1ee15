/*
 * Drives close-eye (FadeOut) and open-eye (FadeIn) effects on an OBRORIO_Eye, and uses them to
 * switch scenes. Effect_Eye comes from the EffectEye child of the main camera. Start fetches it
 * only when the inspector left it empty, and every level load fetches it again. OBRORIO_LoadScene
 * stores the target name and then picks a path by user type. The close-eye callback either goes to
 * the Loading scene or, when the Loading scene is already active, loads the stored target. Because
 * the target lives in one field, a second call made before the callback runs replaces it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using OBRORIO.Effect.Eye;

namespace OBRORIO
{
    /// <summary>
    /// 眼镜工程
    /// </summary>
    public class OBRORIO_Effect_Eye : Effect.OBRORIO_EffectBase
    {
        [Header("默认自动获取摄像机下的EffectEye!")]
        public OBRORIO_Eye Effect_Eye;

        /// <summary>
        /// Target of the latest OBRORIO_LoadScene call. LoadScene_Call reads it once the Loading
        /// scene is active.
        /// </summary>
        private String CurrentScene;

        #region  生命周期

        private void Start()
        {
            if (Effect_Eye == null)
            {
                // Expects a child named exactly EffectEye that carries an OBRORIO_Eye. If either is
                // missing, Find or GetComponent returns null and the chained call throws.
                Effect_Eye = OBRORIO_OBRORIO.L_MainCamera.transform.Find("EffectEye").GetComponent<OBRORIO_Eye>();
            }
        }
        
        #endregion

        private void Update()
        {
        }

        /// <summary>
        /// Unity sends this message after a level loads. Unlike Start, it overwrites an
        /// inspector-assigned Effect_Eye every time.
        /// </summary>
        public void OnLevelWasLoaded(int level)
        {
            Effect_Eye = OBRORIO_OBRORIO.L_MainCamera.transform.Find("EffectEye").GetComponent<OBRORIO_Eye>();
        }


        /// <summary>
        /// 闭眼
        /// </summary>
        /// <param name="_duration">时间</param>
        /// <param name="_CallBack">回调</param>
        public void Eye_Close(Action _CallBack, float _duration = 2)
        {
            // This overload always uses the waiting FadeOut. The duration defaults to 2 when
            // omitted.
            Effect_Eye.FadeOut(_CallBack, _duration);
        }

        /// <summary>
        /// 睁眼
        /// </summary>
        /// <param name="_duration"></param>
        /// <param name="_callBack"></param>
        public void Eye_Open(Action _callBack, float _duration = 2)
        {
            Effect_Eye.FadeIn(_callBack, _duration);
        }

        /// <summary>
        /// 闭眼，设置是否等待视效执行完成
        /// </summary>
        /// <param name="_duration"></param>
        /// <param name="_event"></param>
        public void Eye_Close_Event(Action _event = null, bool _isWaitEffect = false, float _duration = 2)
        {
            // The default is not to wait. For example, Eye_Close_Event(cb) calls
            // FadeOut_NoWait(cb, 2).
            if (!_isWaitEffect)
            {
                Effect_Eye.FadeOut_NoWait(_event, _duration);
            }
            else
            {
                Effect_Eye.FadeOut(_event, _duration);
            }
        }

        /// <summary>
        /// 睁眼，设置是否等待视效执行完成
        /// </summary>
        /// <param name="_duration"></param>
        /// <param name="_event"></param>
        public void Eye_Open_Event(float _duration, bool _isWaitEffect, Action _event)
        {
            // The parameter order differs from Eye_Close_Event and nothing has a default, so all
            // three arguments must be passed.
            if (!_isWaitEffect)
            {
                Effect_Eye.FadeIn_NoWait(_event, _duration);
            }
            else
            {
                Effect_Eye.FadeIn(_event, _duration);
            }
        }


        /// <summary>
        /// 场景加载！
        /// </summary>
        /// <param name="_sceneName"></param>
        /// <param name="_duration"></param>
        public void OBRORIO_LoadScene(String _sceneName, float _duration)
        {
            CurrentScene = _sceneName;

            // A user type not listed below does nothing beyond storing CurrentScene.
            switch (OBRORIO_Utility.L_UseType)
            {
                //服务端,不等待视效,加载场景
                case OBRORIO_Utility.UserType.Server:
                    Eye_Close_LoadTargetScene(_duration);
                    return;
                //客户端,处于起始场景时先加载Loading场景
                case OBRORIO_Utility.UserType.Client:
                    // CurrentScene already holds _sceneName here. For example, if StartScene is
                    // "A", OBRORIO_LoadScene("A", 1) takes the Eye_Close_LoadLoading(1) path.
                    if (CurrentScene == OBRORIO_Client.ClientInfo.StartScene)
                    {
                        Eye_Close_LoadLoading(_duration);
                        return;
                    }

                    Eye_Close_LoadTargetScene(_duration);
                    return;
                //单机情况，先加载loading场景现实
                case OBRORIO_Utility.UserType.PlayerMode:
                    Eye_Close_LoadTargetScene(_duration);
                    return;
            }
        }

        #region 逻辑模块

        /// <summary>
        /// 打开黑眼
        /// </summary>
        /// <param name="_duration"></param>
        private void Eye_Close_LoadTargetScene(float _duration)
        {
            // Always uses the non-waiting close and passes LoadScene_Call as the event.
            Eye_Close_Event(LoadScene_Call, false, _duration);
        }

        /// <summary>
        /// 加载场景回调
        /// </summary>
        private void LoadScene_Call()
        {
            Scene currentScene = SceneManager.GetActiveScene();

            // From any scene other than Loading, this only moves to Loading and returns. The
            // stored target is loaded only by a call made while Loading is active.
            if (!currentScene.name.Equals(OBRORIO_ID._Loading))
            {
                SceneManager.LoadScene(OBRORIO_ID._Loading);
                return;
            }

            currentScene = SceneManager.GetActiveScene();

            if (currentScene.name.Equals(OBRORIO_ID._Loading))
            {
                // SceneManager.LoadScene completes on a later frame, so IsLoadFinish becomes true
                // as soon as the load is requested, before the target scene is active.
                SceneManager.LoadScene(CurrentScene);
                OBRORIO_SceneManager.IsLoadFinish = true;
            }
        }

        /// <summary>
        /// 打开黑眼
        /// </summary>
        /// <param name="_duration"></param>
        private void Eye_Close_LoadLoading(float _duration)
        {
            Scene currentScene = SceneManager.GetActiveScene();

            // When the Loading scene is already active, nothing happens and LoadLoading_Call never
            // runs.
            if (!currentScene.name.Equals(OBRORIO_ID._Loading))
            {
                // Unlike the target-scene path, this one uses the waiting FadeOut.
                Effect_Eye.FadeOut(LoadLoading_Call, _duration);
            }
        }

        /// <summary>
        /// 加载Loading回调
        /// </summary>
        private void LoadLoading_Call()
        {
            // OBRORIO_SceneManager.CurScene is emptied before the switch to the Loading scene.
            OBRORIO_SceneManager.CurScene = "";
            SceneManager.LoadScene(OBRORIO_ID._Loading);
        }

        #endregion
    }
}
