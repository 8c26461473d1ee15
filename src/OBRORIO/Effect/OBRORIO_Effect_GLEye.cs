/*
 * Fades the screen to black and back and uses a fade-out to hide scene loads. Eye_Close and
 * Eye_Open choose a path from the run mode in OBRORIO_Utility.L_UseType. When a blank-screen flag
 * applies they run the callback at once; otherwise they start WaitAndBlack, which retries
 * DA_CameraManager.Inl.SetBlackScreen every frame. OBRORIO_LoadScene stores the target name in
 * CurrentScene and fades out with a callback that loads either the loading scene or the target.
 * CallLoadScene is raised before that fade and lowered in LoadScene_Call, and the static IsOpenEye
 * is written by the fade callbacks.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace OBRORIO.Effect
{
    public class OBRORIO_Effect_GLEye : OBRORIO_EffectBase
    {
        /// <summary>
        /// DA_GLEye component on the main camera; Start fills it only if it is still null, and
        /// OnLevelWasLoaded always replaces it.
        /// </summary>
        private DA_GLEye cb;
        private string CurrentScene;
        public static bool IsOpenEye = true;
        private bool CallLoadScene;

        private void Start()
        {
            if (cb == null)
            {
                cb = OBRORIO_OBRORIO.L_MainCamera.GetComponent<DA_GLEye>();
            }
        }

        /// <summary>
        /// Re-fetches after every level load, so cb follows whatever OBRORIO_OBRORIO.L_MainCamera
        /// holds in the new scene.
        /// </summary>
        public void OnLevelWasLoaded(int level)
        {
            cb = OBRORIO_OBRORIO.L_MainCamera.GetComponent<DA_GLEye>();
        }

        
        /// <summary>
        /// Returns true on every path that does not throw. A server with a blank screen, or a
        /// client already in the close state, gets its callback immediately without any fade.
        /// PlayerMode falls through to the shared fade, and an unknown mode throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public bool Eye_Close(Action _callBack, float _duration = 2f)
        {
            switch (OBRORIO_Utility.L_UseType)
            {
                case OBRORIO_Utility.UserType.Server:
                    if (OBRORIO_Server.ServerInfo.IsBlankScreen)
                    {
                        if (_callBack != null)
                        {
                            _callBack.Invoke();
                        }
                        return true;
                    }
                    break;
                case OBRORIO_Utility.UserType.Client:
                    if (OBRORIO_Client.ClientInfo.IsBlankScreen)
                    {
                        if (DA_GLEye.ins.GetEyeType == EyeType.close)
                        {
                            if (_callBack != null)
                            {
                                _callBack.Invoke();
                            }
                            return true;
                        }

                        // Cancels earlier fade coroutines so only this request keeps polling
                        // SetBlackScreen.
                        StopAllCoroutines();
                        StartCoroutine(WaitAndBlack(_callBack, true, _duration));
                        return true;
                    }
                    break;
                case OBRORIO_Utility.UserType.PlayerMode:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            //자동 검은색 셋팅
            if (CallLoadScene)
            {
                // While a scene load is pending, running coroutines are kept and this fade starts
                // beside them. Otherwise, below, older fades are stopped first.
                StartCoroutine(WaitAndBlack(_callBack, true, _duration));
                return true;
            }

            StopAllCoroutines();
            StartCoroutine(WaitAndBlack(_callBack, true, _duration));
            return true;
        }

        private IEnumerator WaitAndBlack(Action _callBack, bool toBlack, float _duration)
        {
            // Polls once per frame until SetBlackScreen returns true, which is taken as the fade
            // request being accepted. The wrapped callback runs the caller's action first, then
            // sets IsOpenEye to match the new state.
            while (!DA_CameraManager.Inl.SetBlackScreen(() =>
            {
                if (_callBack != null)
                {
                    _callBack.Invoke();
                }

                IsOpenEye = !toBlack;
            }, toBlack, _duration))
            {
                yield return new WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// Waits each frame while the eye state is run. It then quits without queueing the callback
        /// if the state is already close; otherwise it sets the duration, queues the callback on cb
        /// and closes the eye.
        /// </summary>
        private IEnumerator GL_Eye_Close_Call(Action _callBack, float _duration)
        {
            while (DA_GLEye.ins.GetEyeType == EyeType.run)
            {
                yield return new WaitForEndOfFrame();
            }

            if (DA_GLEye.ins.GetEyeType == EyeType.close)
            {
                yield break;
            }

            cb.UpdateTime = _duration;
            if (_callBack != null)
            {
                cb.AddEvent(_callBack);
            }

            cb.CloseEye();

            IsOpenEye = false;
        }

        /// <summary>
        /// true일 경우 리턴함
        /// </summary>
        /// <param name="_duration"></param>
        /// <returns></returns>
        public bool Eye_Open(Action _callBack, float _duration = 2f)
        {
            // Unlike Eye_Close, the server path ignores any blank-screen flag and always fades.
            // Only a client with IsBlankScreen gets its callback immediately.
            switch (OBRORIO_Utility.L_UseType)
            {
                case OBRORIO_Utility.UserType.Server:
                    break;
                case OBRORIO_Utility.UserType.Client:

                    //자동 검은색 셋팅
                    if (OBRORIO_Client.ClientInfo.IsBlankScreen)
                    {
                        if (_callBack != null)
                        {
                            _callBack.Invoke();
                        }
                        return true;
                    }
                    break;
                case OBRORIO_Utility.UserType.PlayerMode:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            if (CallLoadScene)
            {
                // Same rule as in Eye_Close: during a pending load, existing coroutines are not
                // stopped.
                StartCoroutine(WaitAndBlack(_callBack, false, _duration));
                return true;
            }

            StopAllCoroutines();
            StartCoroutine(WaitAndBlack(_callBack, false, _duration));
            return true;
        }

        /// <summary>
        /// Mirrors GL_Eye_Close_Call, but quits without queueing the callback when the state is
        /// none, and sets IsOpenEye to true after opening.
        /// </summary>
        private IEnumerator GL_Eye_Open_Call(Action _callBack, float _duration)
        {
            while (DA_GLEye.ins.GetEyeType == EyeType.run)
            {
                yield return new WaitForEndOfFrame();
            }

            if (DA_GLEye.ins.GetEyeType == EyeType.none)
            {
                yield break;
            }

            if (_callBack != null)
            {
                cb.AddEvent(_callBack);
            }

            cb.UpdateTime = _duration;
            cb.OpenEye();

            IsOpenEye = true;
        }

        /// <summary>
        /// 씬이 여러개일 경우 사용하면됨 (인트로 -> 로비 => PC는 눈을 뜨는만큼 씬이 보여줌)
        /// 만일 씬의 전체 이름을 이용한 방식(OBRORIO_SceneManager.CurScene)으로 연출할려면 로딩씬에서 씬을 컨트롤함 
        /// -> 로딩씬은 1초만 체크하므로 모바일이나 저사양컴퓨터는 버벅거림
        /// </summary>
        /// <param name="_sceneName"></param>
        /// <param name="_duration"></param>
        public void OBRORIO_LoadScene(string _sceneName, float _duration = 0.5f)
        {
            // Kept for LoadScene_Call, which runs later as the fade callback and needs the target
            // name.
            CurrentScene = _sceneName;
            switch (OBRORIO_Utility.L_UseType)
            {
                case OBRORIO_Utility.UserType.Server:
                    Eye_Close_LoadTargetScene(_duration);
                    break;
                case OBRORIO_Utility.UserType.Client:
                    // A client heading to ClientInfo.StartScene goes through Eye_Close_LoadLoading
                    // instead. That path neither raises CallLoadScene nor loads the target itself.
                    // Modes not listed only store the name.
                    if (CurrentScene == OBRORIO_Client.ClientInfo.StartScene)
                    {
                        Eye_Close_LoadLoading(_duration);
                        return;
                    }

                    Eye_Close_LoadTargetScene(_duration);
                    break;
                case OBRORIO_Utility.UserType.PlayerMode:
                    Eye_Close_LoadTargetScene(_duration);
                    break;
            }
        }

        private void Eye_Close_LoadTargetScene(float _duration)
        {
            // Raised before Eye_Close so that its CallLoadScene branch applies to this fade.
            CallLoadScene = true;
            Eye_Close(LoadScene_Call, _duration);
        }

        /// <summary>
        /// Works in two steps. Called from a normal scene, it loads the loading scene. Called while
        /// the loading scene is active, it loads CurrentScene and sets
        /// OBRORIO_SceneManager.IsLoadFinish. For example, going from a lobby to a stage with this
        /// callback first lands in the loading scene.
        /// </summary>
        private void LoadScene_Call()
        {
            Scene CurScene = SceneManager.GetActiveScene();
            //로딩씬이면 로딩씬에 있음
            if (CurScene.name.Equals(OBRORIO_ID._Loading))
            {
                CurScene = SceneManager.GetActiveScene();
                if (CurScene.name.Equals(OBRORIO_ID._Loading))
                {
                    SceneManager.LoadScene(CurrentScene);
                    OBRORIO_SceneManager.IsLoadFinish = true;
                }
            }
            else
            {
                //로딩씬으로 이동
                SceneManager.LoadScene(OBRORIO_ID._Loading);
            }

            // Lowered on both branches, so a later Eye_Close stops old coroutines again.
            CallLoadScene = false;
        }

        /// <summary>
        /// Does nothing when the loading scene is already active; in that case no fade starts and
        /// no callback runs.
        /// </summary>
        private void Eye_Close_LoadLoading(float _duration)
        {
            Scene CurScene = SceneManager.GetActiveScene();
            //로딩씬이면 로딩씬에 있음
            if (!CurScene.name.Equals(OBRORIO_ID._Loading))
            {
                Eye_Close(LoadLoading_Call, _duration);
            }
        }


        private void LoadLoading_Call()
        {
            // Clears the stored scene name before switching to the loading scene.
            OBRORIO_SceneManager.CurScene = "";
            SceneManager.LoadScene(OBRORIO_ID._Loading);
        }
    }
}
