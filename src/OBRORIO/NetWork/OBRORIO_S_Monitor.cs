/*
 * Runs the monitor side of a networked VR session. It registers under the "Default" key and sets
 * the local device type to DT_NONE while a monitor is open. It restores the mode captured in Start
 * when the monitor closes or a client goes offline, and relays enter and exit to OBRORIO_Server
 * listeners. Incoming data reaches OBRORIO_access, which acts only in monitor mode: it can apply a
 * camera pose packet through DefaultSendData, then hands the "MonitorUpdate" sub-packet to two
 * update callbacks. DefaultSendData rewrites the rig and camera transforms axis by axis and passes
 * the packet on to OBRORIO_S_Input.
 */
using UnityEngine;
using UnityEngine.UI;

namespace OBRORIO.NetWork
{
    public class OBRORIO_S_Monitor : OBRORIO_Service
    {
        /// <summary>
        /// Gates DefaultSendData; while false, "I_UpdateMonitorCameraPos" entries in incoming data
        /// are ignored.
        /// </summary>
        [HideInInspector] public bool IsOpenDefaultSync;

        /// <summary>
        /// Per-axis flags for L_VRMain position: true takes that axis from the incoming packet,
        /// false keeps the object's current value. The rotation flags and the L_MainCamera flags
        /// below follow the same rule.
        /// </summary>
        [HideInInspector] public bool MDefaultSet_GearVRMainPX;
        [HideInInspector] public bool MDefaultSet_GearVRMainPY;
        [HideInInspector] public bool MDefaultSet_GearVRMainPZ;

        [HideInInspector] public bool MDefaultSet_GearVRMainRX;
        [HideInInspector] public bool MDefaultSet_GearVRMainRY;
        [HideInInspector] public bool MDefaultSet_GearVRMainRZ;

        [HideInInspector] public bool MDefaultSet_L_MainCameraPX;
        [HideInInspector] public bool MDefaultSet_L_MainCameraPY;
        [HideInInspector] public bool MDefaultSet_L_MainCameraPZ;

        [HideInInspector] public bool MDefaultSet_L_MainCameraRX;
        [HideInInspector] public bool MDefaultSet_L_MainCameraRY;
        [HideInInspector] public bool MDefaultSet_L_MainCameraRZ;

        private static GameObject SelectClient;
        public static OBRORIO_ClientInfo CurMonitorClient;

        /// <summary>
        /// The device mode captured in Start. Monitor exit and client drop-out write it back into
        /// OBRORIO_Utility.L_DeviceType.
        /// </summary>
        public static OBRORIO_Utility.DeviceType device;

        private void Start()
        {
            // Registered under the "Default" key so incoming data routed to that key reaches
            // OBRORIO_access.
            OBRORIO_Register("Default", this);
            // Captured before the event subscriptions below, because On_MonitorEnter overwrites
            // L_DeviceType with DT_NONE and both exit paths restore it from this field.
            device = OBRORIO_Utility.L_DeviceType;

            OBRORIO_CSBase.OnOpen_Monitor += On_MonitorEnter;
            OBRORIO_CSBase.OnClose_Monitor += On_MonitorExit;

            // A client dropping out restores the device mode but does not raise OnMonitorExit.
            OBRORIO_Server.OnClientOffLine += On_MonitorOffLineExit;
        }

        void Update()
        {
            
        }
        public void On_MonitorEnter()
        {
            // The device type stays DT_NONE until On_MonitorExit or On_MonitorOffLineExit writes
            // the saved mode back.
            OBRORIO_Utility.L_DeviceType = OBRORIO_Utility.DeviceType.DT_NONE;

            if (OBRORIO_Server.OnMonitorEnter != null)
            {
                // Listeners receive the ClientInfo of the monitor the server currently records.
                OBRORIO_Server.OnMonitorEnter(OBRORIO_Server.ServerInfo.CurrentMonitor.ClientInfo);
            }
        }
        public void On_MonitorExit()
        {
            OBRORIO_Utility.L_DeviceType = device;

            if (OBRORIO_Server.OnMonitorExit != null)
            {
                // Listeners are still invoked when no current monitor is recorded, in which case
                // they receive null.
                if (OBRORIO_Server.ServerInfo.CurrentMonitor)
                {
                    OBRORIO_Server.OnMonitorExit(OBRORIO_Server.ServerInfo.CurrentMonitor.ClientInfo);
                }
                else
                {
                    OBRORIO_Server.OnMonitorExit(null);
                }
            }
        }
        /// <summary>
        /// Restores the saved mode whichever client went offline; _info is not inspected.
        /// </summary>
        public void On_MonitorOffLineExit(OBRORIO_ClientInfo _info)
        {
            OBRORIO_Utility.L_DeviceType = device;
        }

        protected override OBRORIO_Data OBRORIO_access(OBRORIO_Data _data)
        {
            // On a server not in monitor mode this returns before reading the data, so neither
            // camera sync nor the update callbacks run.
            if (!OBRORIO_Server.ServerInfo.IsMonitor)
                return null;

            if (_data == null)
                return null;

            // Camera sync happens before the update callbacks, so those listeners see transforms
            // that have already moved.
            if (IsOpenDefaultSync && _data.CheckData("I_UpdateMonitorCameraPos"))
            {
                DefaultSendData(_data.GetData("I_UpdateMonitorCameraPos"));
            }

            OBRORIO_Data updateInput = null;
            OBRORIO_Data monitorUpdate = null;

            // Both callbacks get the same "MonitorUpdate" sub-packet, or null when the data lacks
            // that key. Each runs only if it has subscribers.
            if (OBRORIO_CSBase.OnMonitorUpdate != null)
            {
                monitorUpdate = null;
                if (_data.CheckData("MonitorUpdate"))
                {
                    monitorUpdate = _data.GetData("MonitorUpdate");
                }

                OBRORIO_CSBase.OnMonitorUpdate(monitorUpdate);
            }

            if (OBRORIO_Server.OnUpdate_Monitor != null)
            {
                updateInput = null;
                if (_data.CheckData("MonitorUpdate"))
                {
                    updateInput = _data.GetData("MonitorUpdate");
                }

                OBRORIO_Server.OnUpdate_Monitor(updateInput);
            }

            // No reply data is produced on any path.
            return null;
        }

        private void DefaultSendData(OBRORIO_Data _data)
        {
            if (_data == null)
                return;

            OBRORIO_Data mainData = new OBRORIO_Data();
            // Example: with only MDefaultSet_GearVRMainPY true, a packet whose MainPY is 1.6 moves
            // L_VRMain to (current x, 1.6, current z) and leaves its rotation as it was.
            if (_data.CheckData("GearVRMain"))
            {
                mainData = _data.GetData("GearVRMain");

                float ItemPX = 0, ItemPY = 0, ItemPZ = 0;
                float ItemRX = 0, ItemRY = 0, ItemRZ = 0;

                if (MDefaultSet_GearVRMainPX)
                {
                    ItemPX = mainData.GetFloat("MainPX");
                }
                else
                {
                    // Position uses world coordinates but rotation uses localEulerAngles, so
                    // packet rotations are applied relative to the parent.
                    ItemPX = OBRORIO_OBRORIO.L_VRMain.transform.position.x;
                }
                if (MDefaultSet_GearVRMainPY)
                {
                    ItemPY = mainData.GetFloat("MainPY");
                }
                else
                {
                    ItemPY = OBRORIO_OBRORIO.L_VRMain.transform.position.y;
                }
                if (MDefaultSet_GearVRMainPZ)
                {
                    ItemPZ = mainData.GetFloat("MainPZ");
                }
                else
                {
                    ItemPZ = OBRORIO_OBRORIO.L_VRMain.transform.position.z;
                }


                if (MDefaultSet_GearVRMainRX)
                {
                    ItemRX = mainData.GetFloat("MainRX");
                }
                else
                {
                    ItemRX = OBRORIO_OBRORIO.L_VRMain.transform.localEulerAngles.x;
                }
                if (MDefaultSet_GearVRMainRY)
                {
                    ItemRY = mainData.GetFloat("MainRY");
                }
                else
                {
                    ItemRY = OBRORIO_OBRORIO.L_VRMain.transform.localEulerAngles.y;
                }
                if (MDefaultSet_GearVRMainRZ)
                {
                    ItemRZ = mainData.GetFloat("MainRZ");
                }
                else
                {
                    ItemRZ = OBRORIO_OBRORIO.L_VRMain.transform.localEulerAngles.z;
                }

                // Both assignments run even if every flag is false, which only reassigns the
                // current values.
                OBRORIO_OBRORIO.L_VRMain.transform.position = new Vector3(ItemPX, ItemPY, ItemPZ);
                OBRORIO_OBRORIO.L_VRMain.transform.localEulerAngles = new Vector3(ItemRX, ItemRY, ItemRZ);
            }

            OBRORIO_Data leftData = new OBRORIO_Data();
            // Checked independently of "GearVRMain", so a packet may carry either block, both, or
            // neither.
            if (_data.CheckData("L_MainCamera"))
            {
                leftData = _data.GetData("L_MainCamera");

                float ItemPX1 = 0, ItemPY1 = 0, ItemPZ1 = 0;
                float ItemRX1 = 0, ItemRY1 = 0, ItemRZ1 = 0;

                if (MDefaultSet_L_MainCameraPX)
                {
                    ItemPX1 = leftData.GetFloat("LeftPX");
                }
                else
                {
                    ItemPX1 = OBRORIO_OBRORIO.L_MainCamera.transform.position.x;
                }
                if (MDefaultSet_L_MainCameraPY)
                {
                    ItemPY1 = leftData.GetFloat("LeftPY");
                }
                else
                {
                    ItemPY1 = OBRORIO_OBRORIO.L_MainCamera.transform.position.y;
                }
                if (MDefaultSet_L_MainCameraPZ)
                {
                    ItemPZ1 = leftData.GetFloat("LeftPZ");
                }
                else
                {
                    ItemPZ1 = OBRORIO_OBRORIO.L_MainCamera.transform.position.z;
                }

                if (MDefaultSet_L_MainCameraRX)
                {
                    ItemRX1 = leftData.GetFloat("LeftRX");
                }
                else
                {
                    ItemRX1 = OBRORIO_OBRORIO.L_MainCamera.transform.localEulerAngles.x;
                }
                if (MDefaultSet_L_MainCameraRY)
                {
                    ItemRY1 = leftData.GetFloat("LeftRY");
                }
                else
                {
                    ItemRY1 = OBRORIO_OBRORIO.L_MainCamera.transform.localEulerAngles.y;
                }
                if (MDefaultSet_L_MainCameraRZ)
                {
                    ItemRZ1 = leftData.GetFloat("LeftRZ");
                }
                else
                {
                    ItemRZ1 = OBRORIO_OBRORIO.L_MainCamera.transform.localEulerAngles.z;
                }


                OBRORIO_OBRORIO.L_MainCamera.transform.position = new Vector3(ItemPX1, ItemPY1, ItemPZ1);
                OBRORIO_OBRORIO.L_MainCamera.transform.localEulerAngles = new Vector3(ItemRX1, ItemRY1, ItemRZ1);
            }

            // Runs even when neither block was present, and passes the whole pose packet rather
            // than only the applied values.
            OBRORIO_S_Input.OnMonitorInputData(_data);
        }
    }
}
