/*
 * Exposes the framework's interaction parts (ray, VR input, simulated head rotation, visual focus,
 * the UI input module and the physics raycaster) as static properties of one singleton component.
 * Every property goes through Ins and caches what it finds in a field of that singleton, so the
 * search runs only while the field is empty or destroyed. The parts come from three places: the
 * singleton's own GameObject, a named child of it, or the main camera from the base class. Ins can
 * return null while initialisation is pending, so reading a property before then throws on the
 * null dereference.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.EventSystems;

namespace OBRORIO
{
    /// <summary>
    /// 总接口!
    /// 主要功能:交互、射线、焦点视图、输入模块
    /// </summary>
    [DisallowMultipleComponent]
    public class OBRORIO_Col : OBRORIO_OBRORIO
    {
        /// <summary>
        /// Static cache of the component. OnDestroy clears it so the next read of Ins searches
        /// again.
        /// </summary>
        private static OBRORIO_Col ins;                                     // 单例

        //OBRORIO_ 接口管理器
        private OBRORIO_Ray ray;                                            // UI_射线管理器
        private OBRORIO_VRInput vrInputeventSystem;                         // OBRORIO_VR事件系统
        private OBRORIO_VRRotationSimulate vRRSimulate;                     // OBRORIO_VR模拟旋转
        private OBRORIO_VRVisualfocus vRVisualfocus;                        // OBRORIO_VR视点聚焦
        private UI.OBRORIO_VRInputModule vrInputModule;                     // OBRORIO_VR输入模块
        private Camera _camera;                                         // 系统相机
        private PhysicsRaycaster m_raycaster;                           // UGUI物理射线

        #region IEL中间件接口

        /// <summary>
        /// Lazily resolves the singleton. If the framework is already initialised, it looks up the
        /// OBRORIO_Col child under the object tagged Tag_OBRORIO. Otherwise it starts OBRORIO_Init and assigns
        /// ins in the callback, so the first call can return null when that callback has not run
        /// yet.
        /// </summary>
        private static OBRORIO_Col Ins
        {
            get
            {
                // Unity's bool conversion on Object treats a destroyed component as false, so a
                // stale reference also triggers a new search.
                if (!ins)
                {
                    if (OBRORIO_Manager.IsInitFinish)
                    {
                        ins = OBRORIO_Kit.FindChild<OBRORIO_Col>(GameObject.FindGameObjectWithTag(OBRORIO_ID.Tag_OBRORIO),
                            OBRORIO_ID._OBRORIO);
                    }
                    else
                    {
                        OBRORIO_Init.Init(() =>
                        {
                            ins = OBRORIO_Kit.FindChild<OBRORIO_Col>(GameObject.FindGameObjectWithTag(OBRORIO_ID.Tag_OBRORIO), OBRORIO_ID._OBRORIO);
                            // OnInit runs after ins is assigned, so code inside it that reads Ins
                            // gets the found component rather than starting initialisation again.
                            OBRORIO_Manager.OnInit();
                        });
                    }
                }

                return ins;
            }
        }

        /// <summary>
        /// 射线接口！
        /// </summary>
        public static OBRORIO_Ray Ray
        {
            get
            {
                if (!Ins.ray)
                {
                    // Taken from the singleton's own GameObject. If no OBRORIO_Ray is there, the
                    // field stays null and GetComponent runs again on every read.
                    Ins.ray = Ins.GetComponent<OBRORIO_Ray>();
                }

                return Ins.ray;
            }
        }

        /// <summary>
        /// VR接口!
        /// </summary>
        public static OBRORIO_VRInput VRInput
        {
            get
            {
                if (!Ins.vrInputeventSystem)
                {
                    Ins.vrInputeventSystem = Ins.GetComponent<OBRORIO_VRInput>();
                }

                return Ins.vrInputeventSystem;
            }
        }

        /// <summary>
        /// VR控制转头!
        /// </summary>
        public static OBRORIO_VRRotationSimulate VRRotationSimulate
        {
            get
            {
                if (!Ins.vRRSimulate)
                {
                    Ins.vRRSimulate = Ins.GetComponent<OBRORIO_VRRotationSimulate>();
                }

                return Ins.vRRSimulate;
            }
        }

        /// <summary>
        /// 焦点视图!
        /// </summary>
        public static OBRORIO_VRVisualfocus VRVisualfocus
        {
            get
            {
                if (!Ins.vRVisualfocus)
                {
                    // Searched under the main camera, not under the singleton, so this depends on
                    // OBRORIO_OBRORIO.MainCamera being resolvable first.
                    Ins.vRVisualfocus = OBRORIO_Kit.FindChild<OBRORIO_VRVisualfocus>(MainCamera.gameObject, OBRORIO_ID._VRVisualfocus);
                }

                return Ins.vRVisualfocus;
            }
        }

        /// <summary>
        /// UI输入模块管理器
        /// </summary>
        public static UI.OBRORIO_VRInputModule VRInputModule
        {
            get
            {
                if (!Ins.vrInputModule)
                {
                    // Looked up as a child of the singleton's GameObject, using the name held in
                    // OBRORIO_ID._IELUI.
                    Ins.vrInputModule = OBRORIO_Kit.FindChild<UI.OBRORIO_VRInputModule>(Ins.gameObject, OBRORIO_ID._IELUI);
                }

                return Ins.vrInputModule;
            }
        }

        /// <summary>
        /// UGUI射线！
        /// </summary>
        public static PhysicsRaycaster Raycaster
        {
            get
            {
                if (!Ins.m_raycaster)
                {
                    // Read from the main camera's GameObject. A camera without a PhysicsRaycaster
                    // leaves the cache null, and the lookup then repeats on each read.
                    Ins.m_raycaster = MainCamera.GetComponent<PhysicsRaycaster>();
                }

                return Ins.m_raycaster;
            }
        }


        private void OnDestroy()
        {
            // Only the static reference is reset. The cached component fields belong to this
            // instance and are discarded with it.
            ins = null;
        }

        #endregion
    }
}
