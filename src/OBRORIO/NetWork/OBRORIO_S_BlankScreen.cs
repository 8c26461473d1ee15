/*
 * Server-side blank-screen control that sets time only from
 * OBRORIO_Server.ServerInfo.IsBlankScreen. Start hooks the shared open and close events. Both
 * handlers notify OBRORIO_Server.OnBlankScreen and then call BlankScreen. BlankScreen sets
 * Time.timeScale to 0 when the flag is on and to 1 when it is off. The flag's current value, not
 * which event fired, therefore decides the result. Loading the _TobeContinue scene re-applies an
 * active block.
 */
namespace OBRORIO.NetWork
{

    using OBRORIO.NetWork;

    using OBRORIO.Effect;

    using UnityEngine;

    using UnityEngine.SceneManagement;



    public class OBRORIO_S_BlankScreen: OBRORIO_OBRORIO

    {

        #region BlankScreen

		[Header("默认:自动查找游戏对象自身,若找不到全局查找!")]
        public OBRORIO_Effect_GLEye Effect_Eye;

        public

        void Start()

        {

            // The lookup searches the whole scene by tag and throws if no object carries the tag.
            Effect_Eye = GameObject.FindGameObjectWithTag(OBRORIO_ID.Tag_IEM).GetComponent<OBRORIO_Effect_GLEye>();

            OBRORIO_CSBase.OnOpen_BlankScreen += OnOpen_BlankScreen;

            OBRORIO_CSBase.OnClose_BlankScreen += OnClose_BlankScreen;

        }

        void Update()

        {

            /*视觉阻断功能*/

            /*服务器自己控制,不能通过客户端影响服务端*/



        }





        public void OnLevelWasLoaded(int level)

        {

            Scene scene = SceneManager.GetActiveScene();

            // Only this scene re-applies the block, and only while the server flag is on.
            if (scene.name.Equals(OBRORIO_ID._TobeContinue))

            {

                if (OBRORIO_Server.ServerInfo.IsBlankScreen)

                {

                    OnOpen_BlankScreen();

                }

            }







        }



        /// <summary>

        /// 自动回调-屏蔽视觉

        /// </summary>

        public void OnOpen_BlankScreen()

        {

            //给定戏份,显示需要

            if (OBRORIO_Server.OnBlankScreen != null)

            {

                // Listeners are notified before the time scale changes.
                OBRORIO_Server.OnBlankScreen();

            }

            BlankScreen();

        }





        public void OnClose_BlankScreen()

        {

            if (OBRORIO_Server.OnBlankScreen != null)

            {

                // This does the same work as the open handler, so closing only resumes time if the
                // flag is already off.
                OBRORIO_Server.OnBlankScreen();

            }

            BlankScreen();

        }







        /// <summary>

        /// 功能:屏蔽视觉,日后拓展

        /// </summary>

        public void BlankScreen()

        {

            // With the flag off, time is set to 1 and the method returns; with it on, time is set
            // to 0.
            if (!OBRORIO_Server.ServerInfo.IsBlankScreen)

            {

                if (Application.isPlaying)

                {

                    //只有游玩的时候才能修改时间比例,EditObox无关

                    Time.timeScale = 1;

                }
                return;

            }

            if (Application.isPlaying)

            {

                Time.timeScale = 0;
            }

        }

        #endregion



    }
}
