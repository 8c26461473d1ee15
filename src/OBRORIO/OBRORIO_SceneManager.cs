/*
 * Runs scene changes through a transition effect and keeps shared load state up to date. Start and
 * OnLevelWasLoaded pick the effect component that matches EffectType. OBRORIO_Load_Scene tells the
 * OnLoadScene callback, stores the name in the static CurScene and updates the server or client
 * info. It then passes CurScene and Duration to the chosen effect's OBRORIO_LoadScene.
 * OBRORIO_LoadScenes takes the next name from DalsaLia's rotation, and OBRORIO_LoadScenesReset
 * restarts that rotation.
 */
using System;
using OBRORIO.Effect;
using OBRORIO.NetWork;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace OBRORIO
{
    [AddComponentMenu("OBRORIO/LoadScene/OBRORIO_SceneManager")]
    public class OBRORIO_SceneManager : OBRORIO_OBRORIO
    {
        /// <summary>
        /// Shared by every instance and set before any effect runs, so the effect methods read the
        /// requested name from here.
        /// </summary>
        public static string CurScene = "";

        public static bool IsLoadFinish = false;

        [HideInInspector] public bool IsEffect;

        public enum OBRORIO_LoadEffectType { NONE, Eye, GLEye }

        [HideInInspector] public OBRORIO_LoadEffectType EffectType = OBRORIO_LoadEffectType.GLEye;

        public OBRORIO_EffectBase Effect;

        public float Duration = 1F;

        private void Start()
        {
            // With NONE, Effect keeps whatever the Inspector assigned.
            switch (EffectType)
            {
                case OBRORIO_LoadEffectType.Eye:
                    Effect = gameObject.GetComponent<OBRORIO_Effect_Eye>();
                    break;
                case OBRORIO_LoadEffectType.GLEye:
                    Effect = gameObject.GetComponent<OBRORIO_Effect_GLEye>();
                    break;
            }
        }

        /// <summary>
        /// Picks the effect again after each level load. If this object has no matching component,
        /// it searches the whole scene. With NONE, Effect is left unchanged.
        /// </summary>
        public void OnLevelWasLoaded(int level)
        {
            switch (EffectType)
            {
                case OBRORIO_LoadEffectType.Eye:
                    Effect = gameObject.GetComponent<OBRORIO_Effect_Eye>();
                    if (Effect == null)
                    {
                        Effect = FindObjectOfType<OBRORIO_Effect_Eye>();
                    }
                    break;
                case OBRORIO_LoadEffectType.GLEye:
                    Effect = gameObject.GetComponent<OBRORIO_Effect_GLEye>();
                    if (Effect == null)
                    {
                        Effect = FindObjectOfType<OBRORIO_Effect_GLEye>();
                    }
                    break;
            }
        }

        //서버에서 클라이언트에게 불러올 신을 보내주는 메소드
        public void OBRORIO_Load_Scene(string _sceneName)
        {
            // A failing callback is only logged, so the scene bookkeeping and the effect still
            // run.
            try
            {
                if (OBRORIO_CSBase.OnLoadScene != null)
                    OBRORIO_CSBase.OnLoadScene(_sceneName);
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
            }

            CurScene = _sceneName;

            if (OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Server)
            {
                // Counts repeated loads of one scene. With CurrentScene "A", loading "A" adds one
                // to the count, while loading "B" sets it to 0 and makes "B" current.
                if (OBRORIO_Server.ServerInfo.CurrentScene.Equals(CurScene))
                {
                    OBRORIO_Server.ServerInfo.SameSceneLoadCount++;
                }
                else
                {
                    OBRORIO_Server.ServerInfo.SameSceneLoadCount = 0;
                }
                OBRORIO_Server.ServerInfo.CurrentScene = CurScene;
                OBRORIO_Server.ServerInfo.IsMonitor = false;
                OBRORIO_LoadScene_Effect();
                return;
            }

            if (OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Client)
            {
                OBRORIO_Client.ClientInfo.IsMonitor = false;
                OBRORIO_LoadScene_Effect();
                return;
            }

            // Any other user type skips the info updates and goes straight to the effect.
            OBRORIO_LoadScene_Effect();
        }

        private void OBRORIO_LoadScene_Effect()
        {
            // If IsEffect is false or the type is NONE, nothing is passed to an effect.
            if (IsEffect)
                switch (EffectType)
                {
                    case OBRORIO_LoadEffectType.Eye:
                        OBRORIO_LoadScene_EffectEye();
                        break;
                    case OBRORIO_LoadEffectType.GLEye:
                        OBRORIO_LoadScene_EffectGLEye();
                        break;
                    case OBRORIO_LoadEffectType.NONE:
                        break;
                }
        }

        private void OBRORIO_LoadScene_EffectEye()
        {
            // A missing effect is logged and the request goes no further.
            if (Effect == null)
            {
                Debug.Log("Effect가 적용되지 않음 Check");
                return;
            }
            ((OBRORIO_Effect_Eye) Effect).OBRORIO_LoadScene(CurScene, Duration);
        }

        private void OBRORIO_LoadScene_EffectGLEye()
        {
            if (Effect == null)
            {
                Debug.Log("Effect가 적용되지 않음 Check");
                return;
            }
            ((OBRORIO_Effect_GLEye)Effect).OBRORIO_LoadScene(CurScene, Duration);
        }

        public void OBRORIO_Load_TargetScene(string _sceneName)
        {
            // Does not reload a scene that is already active.
            if (!SceneManager.GetActiveScene().name.Equals(_sceneName))
            {
                SceneManager.LoadScene(_sceneName);
            }
        }

        public void OBRORIO_Load_LoadingScene()
        {
            // The loading scene is loaded only when it is not already active.
            if (!SceneManager.GetActiveScene().name.Equals(OBRORIO_ID._Loading))
            {
                SceneManager.LoadScene(OBRORIO_ID._Loading);
            }
        }

        public void OBRORIO_LoadScenes()
        {
            // Only Server and PlayerMode take the next rotation name. Other user types only log
            // the current CurScene.
            switch (OBRORIO_Utility.L_UseType)
            {
                case OBRORIO_Utility.UserType.Server:
                    OBRORIO_Load_Scene(DalsaLia.GetNextScene());
                    break;
                case OBRORIO_Utility.UserType.PlayerMode:
                    OBRORIO_Load_Scene(DalsaLia.GetNextScene());
                    break;
            }
            Debug.Log(CurScene);
        }

        public void OBRORIO_LoadScenesReset()
        {
            // The next OBRORIO_LoadScenes call will start again from the first listed scene.
            DalsaLia.Reset();
        }
    }
}
