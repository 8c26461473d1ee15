/*
 * Client-side response to the blank-screen flag. Start hooks the shared open and close
 * blank-screen events, and Update also re-checks the flag every frame. While
 * OBRORIO_Client.ClientInfo.IsBlankScreen is set, the tagged eye effect closes and time freezes.
 * When the close event fires after the flag has cleared, the eye reopens and time resumes.
 */
namespace OBRORIO.NetWork
{

    using OBRORIO.NetWork;

    using OBRORIO.Effect;

    using UnityEngine;



    public

        /// <summary>

        /// 视觉阻断

        /// </summary>

        class OBRORIO_C_BlankScreen: OBRORIO_OBRORIO

    {
        [Header("默认:自动查找游戏对象自身,若找不到全局查找!")]
        public OBRORIO_Effect_GLEye Effect_Eye;
        public

        void Start()

        {

            // The lookup searches the whole scene by tag, so a tagged object must exist, or
            // GetComponent is called on null and throws.
            Effect_Eye = GameObject.FindGameObjectWithTag(OBRORIO_ID.Tag_IEM).GetComponent<OBRORIO_Effect_GLEye>();

            OBRORIO_CSBase.OnOpen_BlankScreen += ConstraintEyeClose;

            OBRORIO_CSBase.OnClose_BlankScreen += EyeOpen;

        }

        void Update()
        {
            // Polling re-applies the block even on frames where no open event fired.
            ConstraintEyeClose();
        }



        void ConstraintEyeClose()

        {

            if (OBRORIO_Client.ClientInfo.IsBlankScreen)

            {
                if (DeviceAdaption.DA_GL.eyeType == EyeType.close)
                    return;
                if (!OBRORIO_Kit.CheckScene())
                    return;

                if (Effect_Eye)
                {
                    // A close is not issued while the eye state is run.
                    if (DeviceAdaption.DA_GL.eyeType == EyeType.run)
                        return;

                    Effect_Eye.Eye_Close(null, 2);

                    Time.timeScale = 0;

                }

            }

        }







        void EyeOpen()
        {
            if (OBRORIO_Client.ClientInfo.IsBlankScreen)
                return;

            if (Effect_Eye)
            {
                if (DeviceAdaption.DA_GL.eyeType != EyeType.open)

                    Effect_Eye.Eye_Open(null, 2);

            }

            // Time resumes even when no eye effect was found.
            Time.timeScale = 1;

        }



    }

}
