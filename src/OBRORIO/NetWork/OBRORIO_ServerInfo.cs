/*
 * Holds server session state (blank screen, screenshot, monitored client, scene and scene mode)
 * and a table of clients, and converts that state to and from OBRORIO_Data for syncing. The
 * overridden Set methods refuse to turn features on when OBRORIO_Kit.CheckScene fails. Blank
 * screen forces monitor and screenshot off, and the OBRORIO_CSBase callbacks are raised only on a
 * real change. Turning monitor off also drops the monitored client. Lookup helpers find a client
 * by name, MAC or ID, or update its online state and recount.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace OBRORIO.NetWork
{
    public class OBRORIO_ServerInfo : OBRORIO_CSInfo
    {
        private string className;
        private string gradeName;
        private string teacherName;
        private string lessonName;

        /// <summary>
        /// Filled lazily from OBRORIO_Server on first read; an empty result is fetched again on
        /// the next read instead of being cached.
        /// </summary>
        public string ClassName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (string.IsNullOrEmpty(className))
                {
                    className = OBRORIO_Server.GetClassName();
                }

                return className;
            }
        }

        public string GradeName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (string.IsNullOrEmpty(gradeName))
                {
                    gradeName = OBRORIO_Server.GetGridName();
                }

                return gradeName;
            }
        }

        public string TeacherName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (string.IsNullOrEmpty(teacherName))
                {
                    teacherName = OBRORIO_Server.GetTeacherName();
                }

                return teacherName;
            }
        }

        public string LessonName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (string.IsNullOrEmpty(lessonName))
                {
                    lessonName = OBRORIO_Server.GetLessonName();
                }

                return lessonName;
            }
        }

        /// <summary>
        /// SetIsMonitor writes this field directly, skipping the CurrentMonitor setter's checks, so
        /// it can be cleared even during blank screen.
        /// </summary>
        private OBRORIO.UI.OBRORIO_ClientData currentMonitor;

        public OBRORIO.UI.OBRORIO_ClientData CurrentMonitor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return currentMonitor;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (currentMonitor == value)
                {
                    return;
                }

                // While blank screen is on, the monitored client cannot change, and it cannot be
                // cleared through this setter either.
                if (IsBlankScreen)
                {
                    return;
                }

                // When CheckScene fails, the assignment is dropped silently and the previous
                // monitor stays.
                if (OBRORIO_Kit.CheckScene())
                {
                    currentMonitor = value;

                    // Uses the implicit bool conversion, so assigning null turns monitor off and
                    // assigning a client turns it on.
                    if (currentMonitor)
                    {
                        IsMonitor = true;
                    }
                    else
                    {
                        IsMonitor = false;
                    }
                }
            }
        }

        public int OnLineCount;
        public int OffLineCount;
        /// <summary>
        /// The loops below read keys 1..Count, so the table is expected to hold consecutive keys
        /// starting at 1. A missing key makes the indexer throw KeyNotFoundException.
        /// </summary>
        public Dictionary<int, OBRORIO.UI.OBRORIO_ClientData> Cliens;

        /// <summary>
        /// Leaves Cliens null. UpdateCount copes with that by reporting zero counts, but the lookup
        /// methods need the table assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OBRORIO_ServerInfo()
        {
        }

        /// <summary>
        /// A copy of a server state received by a client; null leaves every field at its default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OBRORIO_ServerInfo(OBRORIO_Data _data)
        {
            if (_data != null)
            {
                // Goes through the Data setter, which applies only the keys present.
                Data = _data;
            }
        }

        public override OBRORIO_Data Data
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A fresh OBRORIO_Data is built on every read, so changes to the returned object
                // do not feed back into this instance.
                OBRORIO_Data data = new OBRORIO_Data();

                //数据更新--------------------------
                if (CurrentMonitor != null && IsMonitor)
                {
                    // The Mac is sent only while a client is monitored. A receiver that finds no
                    // Sync_CurMMac key keeps its current monitor.
                    data.SetString(OBRORIO_Protocol.Sync_CurMMac, CurrentMonitor.ClientInfo.Mac);
                }

                data.SetBool(OBRORIO_Protocol.Sync_IsScreenshot, IsScreenshot);
                data.SetBool(OBRORIO_Protocol.Sync_IsBlankScreen, IsBlankScreen);
                data.SetInt(OBRORIO_Protocol.Sync_SameSceneLoadCount, SameSceneLoadCount);
                data.SetString(OBRORIO_Protocol.Sync_Scene, CurrentScene);
                data.SetInt(OBRORIO_Protocol.Sync_SceneMode, (int) CurrentSceneMode);

                return data;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Each field is applied only when its key is present, so partial data updates just
                // those fields. Blank screen comes first, so the CurrentMonitor setter below
                // already sees the incoming blank-screen state.
                if (value.CheckData(OBRORIO_Protocol.Sync_IsBlankScreen))
                {
                    IsBlankScreen = value.GetBool(OBRORIO_Protocol.Sync_IsBlankScreen, true);
                }

                if (value.CheckData(OBRORIO_Protocol.Sync_IsScreenshot))
                {
                    IsScreenshot = value.GetBool(OBRORIO_Protocol.Sync_IsScreenshot, true);
                }

                if (value.CheckData(OBRORIO_Protocol.Sync_Scene))
                {
                    CurrentScene = value.GetString(OBRORIO_Protocol.Sync_Scene, false);
                }

                if (value.CheckData(OBRORIO_Protocol.Sync_SceneMode))
                {
                    // The cast is not range checked; an unknown int becomes an unnamed SceneMode
                    // value.
                    CurrentSceneMode = (SceneMode) value.GetInt(OBRORIO_Protocol.Sync_SceneMode);
                }

                // This goes through the CurrentMonitor setter, so blank screen or a failed
                // CheckScene can leave it null, in which case the Mac write below is skipped.
                if (value.CheckData(OBRORIO_Protocol.Sync_CurMMac))
                {
                    if (CurrentMonitor == null)
                    {
                        CurrentMonitor = new OBRORIO.UI.OBRORIO_ClientData();
                    }

                    if (CurrentMonitor != null)
                    {
                        // Only the Mac is filled in, so a client created just above carries no
                        // other details from the data.
                        CurrentMonitor.ClientInfo.Mac = value.GetString(OBRORIO_Protocol.Sync_CurMMac, false);
                    }
                }
            }
        }


        /// <summary>
        /// Blank screen and a failed CheckScene both force the value to false, so a request to turn
        /// on can end up turning screenshot off. For example, with screenshot on and blank screen
        /// on, a request for true stores false and raises OnClose_Screenshot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void SetIsScreenshot(bool _value)
        {
            //黑屏时不允许改动截屏状态
            if (IsBlankScreen)
            {
                _value = false;
            }

            if (!OBRORIO_Kit.CheckScene())
            {
                _value = false;
            }

            // This comparison runs after the overrides, so requesting true while blank with
            // screenshot already off changes nothing and raises no event.
            if (isScreenshot == _value)
            {
                return;
            }

            isScreenshot = _value;

            if (_value)
            {
                if (OBRORIO_CSBase.OnOpen_Screenshot != null)
                {
                    OBRORIO_CSBase.OnOpen_Screenshot();
                }
            }
            else
            {
                if (OBRORIO_CSBase.OnClose_Screenshot != null)
                {
                    OBRORIO_CSBase.OnClose_Screenshot();
                }
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void SetIsMonitor(bool _value)
        {
            // Same override rules as screenshot: a failed CheckScene or active blank screen forces
            // monitor off.
            if (!OBRORIO_Kit.CheckScene())
            {
                _value = false;
            }

            if (IsBlankScreen)
            {
                _value = false;
            }

            if (isMonitor == _value)
            {
                return;
            }

            isMonitor = _value;
            if (_value)
            {
                if (OBRORIO_CSBase.OnOpen_Monitor != null)
                {
                    OBRORIO_CSBase.OnOpen_Monitor();
                }
            }
            else
            {
                if (OBRORIO_CSBase.OnClose_Monitor != null)
                {
                    OBRORIO_CSBase.OnClose_Monitor();
                }

                // Cleared after the close callback, so its handlers can still read the monitored
                // client.
                currentMonitor = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void SetIsBlankScreen(bool _value)
        {
            // Blank screen can turn on only when CheckScene passes; turning it off is never
            // blocked.
            if (!OBRORIO_Kit.CheckScene())
            {
                _value = false;
            }

            if (_value == isBlankScreen)
            {
                return;
            }

            // Stored first, so SetIsMonitor and SetIsScreenshot, which check IsBlankScreen,
            // already see it on and force false.
            isBlankScreen = _value;

            //开启黑屏
            if (_value)
            {
                // Monitor and screenshot are closed before OnOpen_BlankScreen, so their close
                // callbacks run before the blank-screen handlers.
                if (IsMonitor)
                {
                    IsMonitor = false;
                }

                if (IsScreenshot)
                {
                    IsScreenshot = false;
                }

                if (OBRORIO_CSBase.OnOpen_BlankScreen != null)
                {
                    OBRORIO_CSBase.OnOpen_BlankScreen();
                }
            }
            //关闭黑屏
            else
            {
                if (OBRORIO_CSBase.OnClose_BlankScreen != null)
                {
                    OBRORIO_CSBase.OnClose_BlankScreen();
                }
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void SetCurrentSceneMode(SceneMode _value)
        {
            // An equal mode returns early, so handlers run once per real change.
            if (currentSceneMode == _value)
            {
                return;
            }

            if (OBRORIO_CSBase.OnChangeSceneMode != null)
            {
                OBRORIO_CSBase.OnChangeSceneMode(_value);
            }

            currentSceneMode = _value;
        }

        #region 方法

        /// <summary>
        /// 重置状态
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReSetInfo()
        {
            // All three are set to false. Since off is never blocked by blank screen, each close
            // callback fires only if that state was on.
            IsBlankScreen = false;
            IsMonitor = false;
            IsScreenshot = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateCount()
        {
            // Counts are zeroed first, so a null table yields 0 online and 0 offline.
            OnLineCount = 0;
            OffLineCount = 0;
            if (Cliens == null)
            {
                return;
            }

            // With keys {1,2,3} and two entries online, this gives OnLineCount 2 and OffLineCount
            // 1.
            for (int i = 1; i <= Cliens.Count; i++)
            {
                if (Cliens[i].ClientInfo.IsOnLine)
                {
                    OnLineCount++;
                }
                else
                {
                    OffLineCount++;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OBRORIO_ClientInfo UpdateTargetClient(OBRORIO_ClientInfo _info)
        {
            // Matches by Mac and copies only IsOnLine and IP from _info. It returns the stored
            // entry's info, not _info, or null when no Mac matches.
            for (int i = 1; i <= Cliens.Count; i++)
            {
                if (Cliens[i].ClientInfo.Mac.Equals(_info.Mac))
                {
                    Cliens[i].ClientInfo.IsOnLine = _info.IsOnLine;
                    Cliens[i].ClientInfo.IP = _info.IP;

                    if (Cliens[i].ClientInfo.IsOnLine)
                    {
                        // The two placeholder names swap with the online state; any other name is
                        // left as it is.
                        if (Cliens[i].ClientInfo.ClientName.Equals("暂无人登陆"))
                        {
                            Cliens[i].ClientInfo.ClientName = "信息未登记";
                        }
                    }
                    else
                    {
                        if (Cliens[i].ClientInfo.ClientName.Equals("信息未登记"))
                        {
                            Cliens[i].ClientInfo.ClientName = "暂无人登陆";
                        }
                    }

                    // Counts are refreshed before the entry's own UI refresh calls.
                    UpdateCount();
                    Cliens[i].Refresh();
                    Cliens[i].UpdateClientNameUI();
                    return Cliens[i].ClientInfo;
                }
            }

            return null;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public OBRORIO_ClientInfo FindClient(string _clientName)
        {
            // The first match in key order 1..Count wins, so with duplicate names the lowest key
            // is returned.
            for (int i = 1; i <= Cliens.Count; i++)
            {
                if (Cliens[i].ClientInfo.ClientName.Equals(_clientName))
                {
                    return Cliens[i].ClientInfo;
                }
            }

            return null;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public OBRORIO_ClientInfo FindClient_Mac(string _mac)
        {
            // Enumerates the whole dictionary rather than keys 1..Count, so entries under any key
            // are found; Dictionary does not define the enumeration order.
            foreach (var item in Cliens)
            {
                if (item.Value.ClientInfo.Mac.Equals(_mac))
                {
                    return item.Value.ClientInfo;
                }
            }

            return null;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public OBRORIO_ClientInfo FindClient(int _clientID)
        {
            for (int i = 1; i <= Cliens.Count; i++)
            {
                // Compares ClientInfo.ID, not the dictionary key, so a client is found by its ID
                // even when that differs from its key.
                if (Cliens[i].ClientInfo.ID.Equals(_clientID))
                {
                    return Cliens[i].ClientInfo;
                }
            }

            return null;
        }

        #endregion
    }
}
