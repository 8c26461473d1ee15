/*
 * Client-side record of a networked session: identity fields, online state, and the monitor,
 * blank-screen, screenshot and scene-mode flags inherited from OBRORIO_CSInfo. The Data property
 * turns this record into an OBRORIO_Data key set and reads one back; keys that are present
 * overwrite the matching fields. The overridden setters change a flag only when its value really
 * changes. When L_UseType is Client, they then raise the matching open or close event on
 * OBRORIO_CSBase. Monitoring is tied to CurMMac: it can be on only while the monitored MAC equals
 * this client's own Mac.
 */
using System;
using UnityEngine;

namespace OBRORIO.NetWork
{
    /// <summary>
    /// 客户端数据类
    /// </summary>
    public class OBRORIO_ClientInfo : OBRORIO_CSInfo
    {
        /// <summary>
        /// 客户端mac地址
        /// </summary>
        public string Mac;

        /// <summary>
        /// 客户端IP地址
        /// </summary>
        public string IP;

        /// <summary>
        /// 客户端ID
        /// </summary>
        public int ID;

        /// <summary>
        /// 客户端所属专业
        /// </summary>
        public string GradeName;

        /// <summary>
        /// 客户端所属年级
        /// </summary>
        public string ClassName;

        /// <summary>
        /// 客户端所属学号
        /// </summary>
        public int StudentNo;

        /// <summary>
        /// 客户端昵称
        /// </summary>
        public string ClientName;

        /// <summary>
        /// 客户端当前状态
        /// </summary>
        public bool IsOnLine;

        /// <summary>
        /// 当前监看的截图客户端的mac地址
        /// </summary>
        private string curMMac;

        /// <summary>
        /// 当前监看的截图客户端的mac地址
        /// </summary>
        public string CurMMac
        {
            // Reads return the stored MAC, but every write goes through SetCurMac, which also
            // recomputes IsMonitor.
            get { return curMMac; }
            set
            {
                SetCurMac(value);
            }
        }

        /// <summary>
        /// 数据获得设置
        /// </summary>
        public override OBRORIO_Data Data
        {
            // Each read builds a fresh OBRORIO_Data from the current fields, so editing the
            // returned object does not change this instance. CurMMac and IsScreenshot are not
            // among the keys written.
            get
            {
                OBRORIO_Data data = new OBRORIO_Data();
                data.SetString("Mac", Mac);
                data.SetString("IP", IP);
                data.SetInt("ID", ID);
                data.SetString("ClientName", ClientName);
                data.SetBool(OBRORIO_Protocol.Sync_IsBlankScreen, this.IsBlankScreen);
                data.SetBool("IsMonitor", this.IsMonitor);
                data.SetBool("IsOnLine", this.IsOnLine);
                data.SetInt(OBRORIO_Protocol.Sync_SceneMode, (int)CurrentSceneMode);
                return data;
            }
            // This applies a partial update. A field changes only when its key is present, so a
            // packet holding just "IP" leaves every other value as it was.
            set
            {
                OBRORIO_Data data = value;
                if (data.CheckData("Mac"))
                    Mac = data.GetString("Mac", false);
                if (data.CheckData("IP"))
                    IP = data.GetString("IP", false);
                if (data.CheckData("ID"))
                    ID = data.GetInt("ID");
                if (data.CheckData("ClientName"))
                    ClientName = data.GetString("ClientName", false);
                if (data.CheckData(OBRORIO_Protocol.Sync_SceneMode))
                    CurrentSceneMode = (SceneMode)data.GetInt(OBRORIO_Protocol.Sync_SceneMode);
                if (data.CheckData(OBRORIO_Protocol.Sync_IsBlankScreen))
                    IsBlankScreen = data.GetBool(OBRORIO_Protocol.Sync_IsBlankScreen, true);
                // Monitoring is the one exception. A packet without Sync_CurMMac turns IsMonitor
                // off, while one that carries it recomputes IsMonitor through SetCurMac.
                if (data.CheckData(OBRORIO_Protocol.Sync_CurMMac))
                    CurMMac = data.GetString(OBRORIO_Protocol.Sync_CurMMac, false);
                else
                    IsMonitor = false;
                if (data.CheckData("IsOnLine"))
                    IsOnLine = data.GetBool("IsOnLine", true);
            }

        }

        /// <summary>
        /// 设置屏幕锁定
        /// </summary>
        /// <param name="_value"></param>
        protected override void SetIsBlankScreen(bool _value)
        {
            // When OBRORIO_Kit.CheckScene() fails, a request to lock is turned into an unlock.
            if (!OBRORIO_Kit.CheckScene())
                _value = false;
            // Repeating the current value returns here, so the events below fire only on a real
            // change.
            if (_value == isBlankScreen)
                return;
            isBlankScreen = _value;
            // Locking the screen also switches off monitoring and screenshots, so none of these
            // can stay active on a locked client.
            if (_value)
            {
                if (IsMonitor)
                    IsMonitor = false;
                if (IsScreenshot)
                    IsScreenshot = false;
            }
            // The field is updated for every role, but only a Client raises the events.
            if (OBRORIO_Utility.L_UseType != OBRORIO_Utility.UserType.Client)
                return;
            if (isBlankScreen)
            {
                if (OBRORIO_CSBase.OnOpen_BlankScreen != null)
                    OBRORIO_CSBase.OnOpen_BlankScreen();
            }
            else
            {
                if (OBRORIO_CSBase.OnClose_BlankScreen != null)
                    OBRORIO_CSBase.OnClose_BlankScreen();
            }
        }

        /// <summary>
        /// 设置截图
        /// </summary>
        /// <param name="_value"></param>
        protected override void SetIsScreenshot(bool _value)
        {
            // Screenshots follow the same scene check and no-change early return as the blank
            // screen. Unlike locking, turning screenshots on leaves the other flags alone.
            if (!OBRORIO_Kit.CheckScene())
                _value = false;
            if (_value == isScreenshot)
                return;
            isScreenshot = _value;
            if (OBRORIO_Utility.L_UseType != OBRORIO_Utility.UserType.Client)
                return;
            if (isScreenshot)
            {
                if (OBRORIO_CSBase.OnOpen_Screenshot != null)
                    OBRORIO_CSBase.OnOpen_Screenshot();
            }
            else
            {
                if (OBRORIO_CSBase.OnClose_Screenshot != null)
                    OBRORIO_CSBase.OnClose_Screenshot();
            }

        }

        /// <summary>
        /// 设置监看
        /// </summary>
        /// <param name="_value"></param>
        protected override void SetIsMonitor(bool _value)
        {
            // Monitoring can be switched on only for the client being watched. For example, with
            // Mac "A" and curMMac "B", a true request becomes false.
            if (!Mac.Equals(curMMac))
                _value = false;
            if (isMonitor == _value)
                return;
            isMonitor = _value;
            if (OBRORIO_Utility.L_UseType != OBRORIO_Utility.UserType.Client)
                return;
            if (isMonitor)
            {
                if (OBRORIO_CSBase.OnOpen_Monitor != null)
                    OBRORIO_CSBase.OnOpen_Monitor();
                Debug.Log("Monitor opened");
            }
            else
            {
                if (OBRORIO_CSBase.OnClose_Monitor != null)
                    OBRORIO_CSBase.OnClose_Monitor();
                Debug.Log("Monitor closed");
            }
        }

        /// <summary>
        /// The event is raised before currentSceneMode is assigned. Handlers receive the new mode
        /// as an argument while the field still holds the old one.
        /// </summary>
        protected override void SetCurrentSceneMode(SceneMode _value)
        {
            if (currentSceneMode != _value)
            {
                if (OBRORIO_CSBase.OnChangeSceneMode != null)
                    OBRORIO_CSBase.OnChangeSceneMode(_value);
                currentSceneMode = _value;
            }
        }

        /// <summary>
        /// 设置监看的mac地址
        /// </summary>
        /// <param name="_mac"></param>
        private void SetCurMac(string _mac)
        {
            // The new MAC is stored first, because SetIsMonitor compares Mac against curMMac and
            // would otherwise use the previous value.
            curMMac = _mac;
            if (Mac.Equals(curMMac))
                IsMonitor = true;
            else
                IsMonitor = false;
        }

        /// <summary>
        /// 打印数据
        /// </summary>
        public void Log()
        {
            // Writes a snapshot of the identity and flag values to the Unity console, one line per
            // value. Mac, CurMMac, IsScreenshot and the scene mode are not printed.
            Debug.Log("Client IP = " + IP);
            Debug.Log("Client Id = " + ID);
            Debug.Log("Client Name = " + ClientName);
            Debug.Log("Client IsBlacScreen = " + IsBlankScreen);
            Debug.Log("Client IsMonitor = " + IsMonitor);
        }
    }
}
