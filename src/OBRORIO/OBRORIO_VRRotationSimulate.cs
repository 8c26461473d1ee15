/*
 * Simulates headset rotation by turning the main camera: each frame Update reads the global device
 * type and either follows right-mouse drags on PC, follows the first touch on a pad, or, when the
 * type is DT_NONE, only re-reads the camera's current angles. Pitch and yaw are kept in RotationX
 * and RotationY and written back to the camera's local Euler angles. Pitch stays within
 * minLimit..maxLimit. Interactable turns simulation off by setting the global device type to
 * DT_NONE and restores the saved type when turned back on.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using OBRORIO;
namespace OBRORIO
{
    /// <summary>
    /// Pad 对象旋转坐标速度
    /// </summary>
    [AddComponentMenu("OBRORIO/Input/OBRORIO_VRRotationSimulate")]
    [DisallowMultipleComponent]
    public class OBRORIO_VRRotationSimulate : OBRORIO_OBRORIO
    {
        [Header("模拟VR眼镜旋转的速度:")]
        public float RotateSpeed;

        //偏移量
        private float RotationX;
        /// <summary>
        /// Yaw grows without bound, while RotationX is clamped to the pitch limits after each input
        /// step.
        /// </summary>
        private float RotationY;

        [HideInInspector]
        public float bottomLimit;//底部限制

        private float minLimit = -60;
        private float maxLimit = 60;

        /// <summary>
        /// 输入模式
        /// </summary>
        OBRORIO_Utility.DeviceType tempDevice;
        /// <summary>
        /// The setter returns early when the value is unchanged, so turning it off twice cannot
        /// overwrite the saved device type with DT_NONE.
        /// </summary>
        bool interactable = true;
        /// <summary>
        /// 模拟器交互
        /// </summary>
        public bool Interactable
        {
            get
            {
                return interactable;
            }

            set
            {
                if (interactable == value)
                    return;
                if (value)
                {
                    OBRORIO_Utility.L_DeviceType = tempDevice;
                }
                else
                {
                    tempDevice = OBRORIO_Utility.L_DeviceType;
                    OBRORIO_Utility.L_DeviceType = OBRORIO_Utility.DeviceType.DT_NONE;
                }
                interactable = value;
            }
        }

        [Tooltip("当选择UI时关闭模拟,此功能之作用于Pad!")]
        public bool OnSelectUIUnActive;//特选项

        void Start()
        {
            // Starts from the camera's existing angles so the first input frame does not snap the
            // view.
            CorrectRotation();//修正
        }

        /// <summary>
        /// Correct the rotation.坐标修正
        /// </summary>
        public void CorrectRotation()
        {
            RotationX = L_MainCamera.transform.localEulerAngles.x;
            RotationY = L_MainCamera.transform.localEulerAngles.y;
            // Unity reports localEulerAngles in 0..360, so a pitch of 350 must become -10 before
            // any clamp to ±60.
            RotationX = ChangeAnlge(RotationX, minLimit, maxLimit);
        }

        void Update()
        {
            switch (OBRORIO_Utility.L_DeviceType)
            {
                case OBRORIO_Utility.DeviceType.DT_NONE:
                    // While simulation is off, the stored angles keep tracking the camera, so
                    // re-enabling continues from wherever it was moved.
                    CorrectRotation();
                    return;
                case OBRORIO_Utility.DeviceType.DT_PC:
                    OnPCMouseMove();
                    return;
                case OBRORIO_Utility.DeviceType.DT_PAD:
                    //Server
                    if (OBRORIO_Server.ServerInfo.IsMonitor)
                        return;

                    OnAndroidCameraCOntrol();
                    break;
                default:
                    return;
            }

        }

        void OnPCMouseMove()
        {
            // Mouse button 1 is the right button; the camera is still rewritten below every frame,
            // even without a drag.
            if (Input.GetMouseButton(1) == true)
            {
                RotationY += Input.GetAxis("Mouse X") * RotateSpeed * 0.008f;
                RotationX -= Input.GetAxis("Mouse Y") * RotateSpeed * 0.008f;
                RotationX = ClampAnlge(RotationX, minLimit, maxLimit);
            }
            L_MainCamera.transform.localEulerAngles = new Vector3(RotationX, RotationY, 0);
        }

        /// <summary>
        /// Resets the pad camera.
        /// </summary>
        /// <param name="x">The x coordinate.横轴</param>
        /// <param name="y">The y coordinate.纵轴.</param>
        public void ResetPadCamera(float x, float y)
        {
            // Only the stored angles change; the PC or pad path applies them to the camera on the
            // next Update.
            RotationX = x;
            RotationY = y;
        }

        void OnAndroidCameraCOntrol()
        {
            //1.如果Touch点在UI上，不进行控制
            if (OnSelectUIUnActive && EventSystem.current)
            {
                if (EventSystem.current.IsPointerOverGameObject())
                    return;
            }

            if (Input.touchCount > 0)
            {
                // Only the first touch steers; its per-frame delta is scaled by RotateSpeed times
                // 0.003.
                Touch touch = Input.GetTouch(0);

                // A touch lying below bottomLimit (screen pixels from the bottom edge) is ignored
                // for both axes.
                if (touch.position.y < bottomLimit) return;

                //2.得到第一个触摸
                RotationY += touch.deltaPosition.x * RotateSpeed * 0.003f;

                //3.根据触摸的位置更新屏幕的位置
                RotationX -= touch.deltaPosition.y * RotateSpeed * 0.003f;
                RotationX = ClampAnlge(RotationX, minLimit, maxLimit);
            }
            L_MainCamera.transform.localEulerAngles = new Vector3(RotationX, RotationY, 0);
        }

        private float ClampAnlge(float _angle, float _min, float _max)
        {
            if (_angle < -360)
                _angle += 360;
            if (_angle > 360)
                _angle -= 360;
            // Wraps by at most one turn, then clamps; for example -70 becomes -60.
            return Mathf.Clamp(_angle, _min, _max);
        }

        private float ChangeAnlge(float _angle, float _min, float _max)
        {
            if (_angle < -360)
                _angle += 360;
            if (_angle > 360)
                _angle -= 360;
            // Example: 350 exceeds 60, so it becomes -10; 30 is left as is. Unlike ClampAnlge,
            // this does not clamp.
            if (_angle > _max)
                _angle -= 360;
            if (_angle < _min)
                _angle += 360;

            return _angle;
        }
    }
}
