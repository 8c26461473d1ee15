/*
 * Periodically builds a state packet on a client acting as monitor and sends it to the server's
 * "Default" service. Update throttles calls to On_MonitorUpdate by SendRate, measured in unscaled
 * time. On_MonitorUpdate collects optional payloads from the OBRORIO_CSBase and OBRORIO_Client
 * update hooks, stamping each with this client's ID and name. When IsOpenDefaultSync is on, it
 * adds the poses chosen by the MDefaultSet flags through DefaultSendData. Sensor far and near
 * events toggle a saved camera pose, and that pose is written back onto the camera before the
 * camera values are read.
 */
using UnityEngine;
using OBRORIO;

namespace OBRORIO.NetWork
{
    /// <summary> 演示端同步 </summary>
    public class OBRORIO_C_Monitor : OBRORIO_Service
    {
        /// <summary> 默认方式从客户端获取数据，设置为true则启用，默认false</summary>
        [HideInInspector]
        public bool IsOpenDefaultSync = false;

        /// <summary> 默认传递gearVR主相机父节点的的地址xyz </summary>
        [HideInInspector]
        public bool MDefaultSet_GearVRMainPX;
        /// <summary> 默认传递gearVR主相机父节点的的地址xyz </summary>
        [HideInInspector]
        public bool MDefaultSet_GearVRMainPY;
        /// <summary> 默认传递gearVR主相机父节点的的地址xyz </summary>
        [HideInInspector]
        public bool MDefaultSet_GearVRMainPZ;

        /// <summary> 默认传递gearVR主相机父节点的角度xyz </summary>
        [HideInInspector]
        public bool MDefaultSet_GearVRMainRX;
        /// <summary> 默认传递gearVR主相机父节点的角度xyz </summary>
        [HideInInspector]
        public bool MDefaultSet_GearVRMainRY;
        /// <summary> 默认传递gearVR主相机父节点的角度xyz </summary>
        [HideInInspector]
        public bool MDefaultSet_GearVRMainRZ;


        /// <summary> 默认传递VRTK_LeftController_SDK下的相机的位置xyz </summary>
        [HideInInspector]
        public bool MDefaultSet_L_MainCameraPX;
        /// <summary> 默认传递VRTK_LeftController_SDK下的相机的位置xyz </summary>
        [HideInInspector]
        public bool MDefaultSet_L_MainCameraPY;
        /// <summary> 默认传递VRTK_LeftController_SDK下的相机的位置xyz </summary>
        [HideInInspector]
        public bool MDefaultSet_L_MainCameraPZ;

        /// <summary> 默认传递VRTK_LeftController_SDK下的相机的角度xyz </summary>
        [HideInInspector]
        public bool MDefaultSet_L_MainCameraRX;
        /// <summary> 默认传递VRTK_LeftController_SDK下的相机的角度xyz </summary>
        [HideInInspector]
        public bool MDefaultSet_L_MainCameraRY;
        /// <summary> 默认传递VRTK_LeftController_SDK下的相机的角度xyz </summary>
        [HideInInspector]
        public bool MDefaultSet_L_MainCameraRZ;

        /// <summary>限制监控脚本获取数据的频率(默认32ms一次),单位为 秒</summary>
        public static float SendRate = 0.032f;

        /// <summary> 计时器 </summary>
        private float Timer = 0f;
        /// <summary> 是否远离传感器设备了 </summary>
        private bool IsSensorFar = false;
        /// <summary> 远离传感器时保存的相机位置与角度 </summary>
        private Vector3 SavePos;
        /// <summary>
        /// Filled only by OnSensorFar and read in DefaultSendData while IsSensorFar is true.
        /// </summary>
        private Vector3 SaveEule;

        /// <summary> 输入数据 </summary>
        private InputEventType CurrentInputData;

        /// <summary> 初始化 </summary>
        void Start()
        {
            // The monitor open and close events from OBRORIO_CSBase are forwarded to
            // OBRORIO_Client's enter and exit callbacks.
            OBRORIO_CSBase.OnOpen_Monitor += OnMonitorEnter;
            OBRORIO_CSBase.OnClose_Monitor += OnMonitorExit;
            // Subscribing in Start means DA_CameraManager.Inl must already exist by then, or this
            // line throws.
            DA_CameraManager.Inl.SensorFar += OnSensorFar;
            DA_CameraManager.Inl.SensorNear += OnSensorNear;
        }

        /// <summary> 更新 </summary>
        void Update()
        {
            if (OBRORIO_Client.ClientInfo.IsMonitor)
            {
                // Unscaled time keeps the rate independent of Time.timeScale, so a paused game
                // still sends. At 60 fps (about 0.0167 s a frame) the sum is 0.0333 on the second
                // frame, which passes 0.032, so packets go out about every other frame.
                if ((Timer += Time.unscaledDeltaTime) > SendRate)
                {
                    On_MonitorUpdate();
                    // Resetting to zero rather than subtracting SendRate drops the overshoot, so
                    // the real interval is always at least one frame longer than SendRate.
                    Timer = 0;
                }
            }
        }

        /// <summary> 进入监控 </summary>
        void OnMonitorEnter()
        {
            OBRORIO_Client.OnMonitorEnter?.Invoke(null);
        }

        /// <summary> 退出监控 </summary>
        void OnMonitorExit()
        {
            OBRORIO_Client.OnMonitorExit?.Invoke(null);
        }

        /// <summary> 当传感器位置远离的时候 </summary>
        void OnSensorFar()
        {
            // 保存位置
            SavePos = OBRORIO_OBRORIO.L_MainCamera.transform.position;

            // 保存角度
            SaveEule = OBRORIO_OBRORIO.L_MainCamera.transform.eulerAngles;

            // From here on, every DefaultSendData call puts the camera back to the pose saved
            // above.
            IsSensorFar = true;
        }

        /// <summary> 传感器回来的时候 </summary>
        void OnSensorNear()
        {
            IsSensorFar = false;
        }

        /// <summary> 按发送频率更新 </summary>
        private void On_MonitorUpdate()
        {
            // Repeats the check in Update, so the method is also guarded when it is reached some
            // other way.
            if (!OBRORIO_Client.ClientInfo.IsMonitor)
            {
                return;
            }

            // No packet is built or sent while OBRORIO_Kit reports loading.
            if (OBRORIO_Kit.CheckIsLoading())
            {
                return;
            }

            OBRORIO_Data SendData = new OBRORIO_Data();

            // 附加数据
            if (OBRORIO_CSBase.OnMonitorUpdate != null)
            {
                // The hook's return value replaces the empty packet created above. ID and name are
                // added only when the hook returned data that is not empty.
                SendData = OBRORIO_CSBase.OnMonitorUpdate(null);
                if (!SendData.CheckIsNull())
                {
                    // ID
                    SendData.SetInt(OBRORIO_Protocol.NW_ID, OBRORIO_Client.ClientInfo.ID);

                    // 玩家名字
                    SendData.SetString(OBRORIO_Protocol.NW_Name, OBRORIO_Client.ClientInfo.ClientName);
                }
            }

            // OBRORIO.Framework或者说链接的客户端的更新
            if (OBRORIO_Client.OnUpdate_Monitor != null)
            {
                // Guards against the previous hook having returned null before the result is
                // passed by reference.
                if (SendData == null)
                {
                    SendData = new OBRORIO_Data();
                }

                // The client hook can fill in or replace SendData through the ref. The ID and name
                // stamp is then reapplied, so they are still present when the hook discards the
                // earlier packet.
                OBRORIO_Client.OnUpdate_Monitor(ref SendData);

                if (!SendData.CheckIsNull())
                {
                    // ID
                    SendData.SetInt(OBRORIO_Protocol.NW_ID, OBRORIO_Client.ClientInfo.ID);

                    // 玩家名字
                    SendData.SetString(OBRORIO_Protocol.NW_Name, OBRORIO_Client.ClientInfo.ClientName);
                }
            }

            // The wrapper is filled below and sent to the server's monitor service (OBRORIO_S_Monitor,
            // registered under "Default").
            OBRORIO_Data data = new OBRORIO_Data();
            // The custom payload is nested under its own key only when it has content. Otherwise
            // the wrapper may hold just the default sync, or nothing.
            if (!SendData.CheckIsNull())
            {
                data.SetData(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(117874), SendData);
            }

            // 发送主相机父节点和相机的位置和角度
            if (IsOpenDefaultSync)
            {
                // DefaultSendData can return null, and that null is stored as it is.
                data.SetData(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(646), DefaultSendData());
            }

            // Sent on every tick that passes the checks above, even when data ended up with no
            // entries.
            OBRORIO_Client.SendToServer("Default", data);
        }

        /// <summary> 发送默认数据 </summary>
        private OBRORIO_Data DefaultSendData()
        {
            OBRORIO_Data SendData = null;

            // The parent node's position is world space, while its angles are local.
            OBRORIO_Data _Main = new OBRORIO_Data();

            // 位置
            if (MDefaultSet_GearVRMainPX)
            {
                _Main.SetFloat(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(117890), OBRORIO_OBRORIO.L_VRMain.transform.position.x);
            }
            if (MDefaultSet_GearVRMainPY)
            {
                _Main.SetFloat(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(117900), OBRORIO_OBRORIO.L_VRMain.transform.position.y);
            }
            if (MDefaultSet_GearVRMainPZ)
            {
                _Main.SetFloat(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(117910), OBRORIO_OBRORIO.L_VRMain.transform.position.z);
            }

            // 角度
            if (MDefaultSet_GearVRMainRX)
            {
                _Main.SetFloat(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(117920), OBRORIO_OBRORIO.L_VRMain.transform.localEulerAngles.x);
            }
            if (MDefaultSet_GearVRMainRY)
            {
                _Main.SetFloat(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(117930), OBRORIO_OBRORIO.L_VRMain.transform.localEulerAngles.y);
            }
            if (MDefaultSet_GearVRMainRZ)
            {
                _Main.SetFloat(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(117940), OBRORIO_OBRORIO.L_VRMain.transform.localEulerAngles.z);
            }

            // Camera values are gathered in a separate container, which is nested next to _Main
            // under its own key below.
            OBRORIO_Data _Camera = new OBRORIO_Data();

            // 还原玩家的位置和角度
            if (IsSensorFar)
            {
                // Overwrites the live camera transform on every send tick while the sensor is far.
                // The values sent below therefore come from the saved pose and not from the
                // tracked pose.
                OBRORIO_OBRORIO.L_MainCamera.transform.position = SavePos;
                OBRORIO_OBRORIO.L_MainCamera.transform.localEulerAngles = SaveEule;
            }

            // 位置
            if (MDefaultSet_L_MainCameraPX)
            {
                _Camera.SetFloat(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(117950), OBRORIO_OBRORIO.L_MainCamera.transform.position.x);
            }
            if (MDefaultSet_L_MainCameraPY)
            {
                _Camera.SetFloat(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(117960), OBRORIO_OBRORIO.L_MainCamera.transform.position.y);
            }
            if (MDefaultSet_L_MainCameraPZ)
            {
                _Camera.SetFloat(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(117970), OBRORIO_OBRORIO.L_MainCamera.transform.position.z);
            }

            // 角度
            if (MDefaultSet_L_MainCameraRX)
            {
                _Camera.SetFloat(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(117980), OBRORIO_OBRORIO.L_MainCamera.transform.localEulerAngles.x);
            }
            if (MDefaultSet_L_MainCameraRY)
            {
                _Camera.SetFloat(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(117990), OBRORIO_OBRORIO.L_MainCamera.transform.localEulerAngles.y);
            }
            if (MDefaultSet_L_MainCameraRZ)
            {
                _Camera.SetFloat(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(118000), OBRORIO_OBRORIO.L_MainCamera.transform.localEulerAngles.z);
            }

            // Both containers are always attached, even when every flag is off and they are empty.
            SendData = new OBRORIO_Data();
            SendData.SetData(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(118010), _Main);
            SendData.SetData(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(118018), _Camera);

            // 输入
            OBRORIO_C_Input.On_MonitorUpdate(ref SendData);

            // The packet is kept only when at least one rotation flag is set. For example, with
            // only MDefaultSet_GearVRMainPX on, the built packet, including the input data, is
            // dropped and null is returned.
            if (MDefaultSet_L_MainCameraRX || MDefaultSet_L_MainCameraRY || MDefaultSet_L_MainCameraRZ
                || MDefaultSet_GearVRMainRX || MDefaultSet_GearVRMainRY || MDefaultSet_GearVRMainRZ)
            {
                return SendData;
            }

            return null;
        }
    }
}
