/*
 * Gives static access to camera, VR rig and hand objects, which are mostly read from
 * DA_CameraManager and cached in static fields. A getter that finds its field null calls Init
 * first and, for most objects, then copies the manager's object into the field. Unity reports a
 * destroyed GameObject as equal to null, so objects lost on a scene change are fetched again on
 * the next read. MainCamera builds on L_MainCamera, and L_MainCamera and L_VRMain also accept
 * values that bypass the manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace OBRORIO
{
    /// <summary>
    /// OBRORIO_接口！
    /// 提供硬件设备接口
    /// </summary>
    public class OBRORIO_OBRORIO : MonoBehaviour
    {
        #region 接口

        private static GameObject L_gearVRMain;
        private static GameObject L_mainCamera;
        /// <summary>
        /// Camera component taken from L_MainCamera and kept until it is destroyed. Setting
        /// L_MainCamera does not reset it.
        /// </summary>
        private static Camera _camera;
        
        //VR视图
        public static bool L_IsShowHandUI
        {
            // The getter reads the manager without calling Init. Only the setter initialises
            // first.
            get => DA_CameraManager.IsShowHandUI;
            set
            {
                Init();
                DA_CameraManager.IsShowHandUI = value;
            }
        }

        private static GameObject L_ies;

        /// <summary>
        /// IES视角父物体
        /// </summary>
        public static GameObject L_IES
        {
            get
            {
                if (L_ies == null)
                {
                    Init();
                    L_ies = DA_CameraManager.IES;
                }

                return L_ies;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private static void Init()
        {
            // Starts initialisation only when both the camera manager's Inl is null and the
            // manager reports it has not finished. OnInit is passed as the completion callback,
            // the same step OBRORIO_Col.Ins runs.
            if ((DA_CameraManager.Inl == null) && (!OBRORIO_Manager.IsInitFinish))
            {
                OBRORIO_Init.Init(OBRORIO_Manager.OnInit);
            }
        }

        private static GameObject L_leftHand;

        /// <summary>
        /// 获取左手！
        /// </summary>
        public static GameObject L_LeftHand
        {
            get
            {
                if (L_leftHand == null)
                {
                    Init();
                }

                return L_leftHand;
            }
        }

        private static GameObject L_rightHand;

        /// <summary>
        /// 获取右手！
        /// </summary>
        public static GameObject L_RightHand
        {
            get
            {
                if (L_rightHand == null)
                {
                    Init();
                }

                return L_rightHand;
            }
        }

        /// <summary>
        /// VR摄像头集合
        /// </summary>
        public static GameObject L_VRMain
        {
            get
            {
                if (L_gearVRMain == null)
                {
                    Init();
                    L_gearVRMain = DA_CameraManager.VRMain;
                }

                return L_gearVRMain;
            }

            // An assigned value is returned by later reads without consulting the manager, unless
            // it is null or destroyed.
            set => L_gearVRMain = value;
        }

        /// <summary>
        /// VR左摄像头
        /// </summary>
        public static Camera LCamera => DA_CameraManager.LCamera;

        /// <summary>
        /// 主摄像机  VR为摄像机集合！！！
        /// </summary>
        public static GameObject L_MainCamera
        {
            get
            {
                if (L_mainCamera == null)
                {
                    Init();
                    // While the field is non-null, later reads return it even if
                    // DA_CameraManager.currentCamera has changed.
                    L_mainCamera = DA_CameraManager.currentCamera;
                }


                return L_mainCamera;
            }

            set => L_mainCamera = value;
        }

        /// <summary>
        /// 主摄像头  VR为左摄像头(不暴露在外，因为当前版本无需使用右摄像机!)
        /// </summary>
        public static Camera MainCamera
        {
            get
            {
                if (!_camera)
                {
                    // If L_MainCamera carries no Camera, _camera stays null and this lookup
                    // repeats on every read.
                    _camera = L_MainCamera.GetComponent<Camera>();
                }

                return _camera;
            }
        }

        /// <summary>
        /// 摄像机刷新
        /// </summary>
        public static void CameraRefresh()
        {
        }

        #endregion

        #region 工具

        /// <summary>
        /// 日志
        /// </summary>
        /// <param name="_info"></param>
        public static void Log(string _info)
        {
            // Both log methods forward unchanged to OBRORIO_Log.
            OBRORIO_Log.Log(_info);
        }

        /// <summary>
        /// 错误日志
        /// </summary>
        /// <param name="_info"></param>
        public static void LogError(string _info)
        {
            OBRORIO_Log.LogError(_info);
        }

        #endregion
    }
}
