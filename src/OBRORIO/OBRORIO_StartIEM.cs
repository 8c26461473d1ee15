/*
 * Bootstraps the application from a tagged startup object that survives scene loads. The first
 * instance to initialise removes duplicate tagged objects and applies the utility settings. It
 * then branches on the configured user type: client or server info is initialised, that side's
 * login component is found under this object and initialised, and the matching inspector event is
 * raised. The static IsInit flag is shared by every instance, so once it is set later Awake calls
 * only mark their object persistent or destroy it.
 */
namespace OBRORIO
{
    using OBRORIO.NetWork;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using UnityEngine.Events;

    public class OBRORIO_StartIEM : MonoBehaviour
    {
        /// <summary>
        /// When false, Awake only marks the object persistent and skips duplicate removal and
        /// initialisation.
        /// </summary>
        public bool IsLoadScene;
        public UnityEvent OnAwake_ClientScene;
        public UnityEvent OnAwake_ServerScene;
        public UnityEvent OnAwake_PlayerScene;
        /// <summary>
        /// Static, so it survives scene loads and holds across every instance of this component.
        /// </summary>
        public static bool IsInit;
        private OBRORIO_S_Login ServerLogin;
        private OBRORIO_C_Login ClientLogin;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Awake()
        {
            // Passing a component preserves its whole GameObject across scene loads.
            UnityEngine.Object.DontDestroyOnLoad(this);
            if (!this.IsLoadScene)
            {
                return;
            }

            // The result includes this object, and the order is whatever Unity returns.
            GameObject[] iemObjects = GameObject.FindGameObjectsWithTag(OBRORIO_ID.Tag_IEM);
            if (iemObjects.Length > 1)
            {
                if (IsInit)
                {
                    // An initialised instance already persists, so this later copy is the one removed.
                    Destroy(this.gameObject);
                    return;
                }
                // Before initialisation, the first entry found is kept and all later ones are
                // destroyed; with three tagged objects, entries 1 and 2 go and entry 0 stays.
                for (int index = 1; index < iemObjects.Length; index++)
                {
                    Destroy(iemObjects[index]);
                }
            }

            if (IsInit)
            {
                return;
            }

            OBRORIO_Utility.Ins.OnInit();
            // The mode is applied from the current L_UseType before the switch reads the same
            // value.
            OBRORIO_Utility.SetUserMode(OBRORIO_Utility.L_UseType);
            switch (OBRORIO_Utility.L_UseType)
            {
                case OBRORIO_Utility.UserType.PlayerMode:
                    this.OnAwake_PlayerScene.Invoke();
                    break;

                case OBRORIO_Utility.UserType.Client:
                    OBRORIO_Client.ClientInfo.OnInit();
                    // The login component is looked up by path under this object and initialised
                    // before the event fires, so listeners of OnAwake_ClientScene see it ready.
                    this.ClientLogin = OBRORIO_Kit.FindChild<OBRORIO_C_Login>(this.gameObject, OBRORIO_Path.Client_LoginCS);
                    this.ClientLogin.OnInit();
                    this.OnAwake_ClientScene.Invoke();
                    break;

                case OBRORIO_Utility.UserType.Server:
                    OBRORIO_Server.ServerInfo.OnInit();
                    this.ServerLogin = OBRORIO_Kit.FindChild<OBRORIO_S_Login>(this.gameObject, OBRORIO_Path.Server_LoginCS);
                    this.ServerLogin.OnInit();
                    this.OnAwake_ServerScene.Invoke();
                    break;
            }

            // Set after the switch whatever the user type was, so a type matching no case is still
            // marked initialised and never retried.
            IsInit = true;
        }
    }
}
