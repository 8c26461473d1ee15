/*
 * An abstract Unity component that puts one set of monitor, blank-screen, screenshot and scene
 * properties over whichever shared info object the process is using. Each accessor checks
 * OBRORIO_Utility.L_UseType on every call and forwards to OBRORIO_Client.ClientInfo when it is
 * Client, or to OBRORIO_Server.ServerInfo when it is Server. A subclass therefore reads and writes
 * the same state as the networking code and keeps no copy of its own. When the type is neither,
 * getters return false or null and setters change nothing.
 */
using OBRORIO.NetWork;
using UnityEngine;

namespace OBRORIO.NetWork
{
    /// <summary>
    /// 编辑器用
    /// </summary>
    public abstract class OBRORIO_CS_InEditor : MonoBehaviour
    {
        /// <summary>
        /// 是否在监看
        /// </summary>
        public bool IsMonitor
        {
            // The role is checked again on each read, so a change to L_UseType at run time takes
            // effect at once; any role other than Client or Server reads as not monitoring.
            get
            {
                if (OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Client)
                {
                    return OBRORIO_Client.ClientInfo.IsMonitor;
                }
                else if (OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Server)
                {
                    return OBRORIO_Server.ServerInfo.IsMonitor;
                }
                else
                    return false;
            }
            // Assigning while the role is neither Client nor Server is silently dropped, so the
            // getter will still return false afterwards.
            set
            {
                if (OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Client)
                {
                    OBRORIO_Client.ClientInfo.IsMonitor = value;
                }
                else if (OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Server)
                {
                    OBRORIO_Server.ServerInfo.IsMonitor = value;
                }
            }
        }

        /// <summary>
        /// 是否锁屏
        /// </summary>
        public bool IsBlankScreen
        {
            // Same dispatch as IsMonitor: the blank-screen flag of the active client or server
            // info is returned, and false for any other role.
            get
            {
                if (OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Client)
                {
                    return OBRORIO_Client.ClientInfo.IsBlankScreen;
                }
                else if (OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Server)
                {
                    return OBRORIO_Server.ServerInfo.IsBlankScreen;
                }
                else
                    return false;
            }
            // Writes go straight to the info object for the current role; with no role set, the
            // value is discarded.
            set
            {
                if (OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Client)
                {
                    OBRORIO_Client.ClientInfo.IsBlankScreen = value;
                }
                else if (OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Server)
                {
                    OBRORIO_Server.ServerInfo.IsBlankScreen = value;
                }
            }
        }

        /// <summary>
        /// 是否截图
        /// </summary>
        public bool IsScreenshot
        {
            // Unlike the two properties above, the fallback false is reached by falling out of
            // both branches rather than through an else.
            get
            {
                if(OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Client)
                {
                    return OBRORIO_Client.ClientInfo.IsScreenshot;
                }else if(OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Server)
                {
                    return OBRORIO_Server.ServerInfo.IsScreenshot;
                }
                return false;
            }
            // For a role other than Client or Server, the assignment has no effect.
            set
            {
                if(OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Client)
                {
                    OBRORIO_Client.ClientInfo.IsScreenshot = value;
                }else if(OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Server)
                {
                    OBRORIO_Server.ServerInfo.IsScreenshot = value;
                }
            }
        }

        /// <summary>
        /// 开始界面的名字
        /// </summary>
        public string StartScene
        {
            // Read-only here; it returns null when no role is set, so callers that compare or load
            // the scene name must handle null.
            get
            {
                if(OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Client)
                {
                    return OBRORIO_Client.ClientInfo.StartScene;
                }else if(OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Server)
                {
                    return OBRORIO_Server.ServerInfo.StartScene;
                }
                return null;
            }
        }

        /// <summary>
        /// 当前界面
        /// </summary>
        public string CurrentScene
        {
            // Returns the scene name held by the active role's info object, or null for any other
            // role.
            get
            {
                if(OBRORIO_Utility.L_UseType ==OBRORIO_Utility.UserType.Client)
                {
                    return OBRORIO_Client.ClientInfo.CurrentScene;
                }else if(OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Server)
                {
                    return OBRORIO_Server.ServerInfo.CurrentScene;
                }
                return null;
            }
            // The new name is stored only on the current role's info object; with no role set it
            // is dropped, and the getter keeps returning null.
            set
            {
                if(OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Client)
                {
                    OBRORIO_Client.ClientInfo.CurrentScene = value;
                }else if(OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.Server)
                {
                    OBRORIO_Server.ServerInfo.CurrentScene = value;
                }
            }
        }
    }
}
