/*
 * Holds one lazily created registry of interactive instances, and merges their data into a single
 * record or spreads it back out. GetData stores each instance's non-empty data under that
 * instance's name. SetData gives each registered instance the sub-record stored under its name.
 * CheckPower sets the direction of sync. In Guidance mode only OnSync passes, so the server sends
 * and clients apply. In Freedom mode only OnMonitor passes, so monitoring clients send and the
 * server applies.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OBRORIO.OX.NetWork
{
    public class OBRORIO_OXManager
    {
        private static OBRORIO_OXManager ins;
        private static OBRORIO_OXManager Ins
        {
            get
            {
                if (ins == null)
                {
                    // Created on first use by any static member, so Register can be called before
                    // anything else.
                    ins = new OBRORIO_OXManager();
                }
                return ins;
            }
        }

        /// <summary>
        /// The registered instances, in registration order.
        /// </summary>
        private List<OBRORIO_OX> AllOX = new List<OBRORIO_OX>();

        //注册交互实例
        public static void Register(OBRORIO_OX _instance)
        {
            // Registering the same instance again is ignored, so its data is not merged twice.
            if (!Ins.AllOX.Contains(_instance))
            {
                Ins.AllOX.Add(_instance);
            }
        }

        //清除注册（场景切换时等 清除内存）
        public static void ClearRegister()
        {
            // After clearing, GetData returns an empty record and SetData does nothing until
            // instances register again.
            Ins.AllOX.Clear();
        }

        //获得所有 交互物体的数据
        public static OBRORIO_Data GetData()
        {
            OBRORIO_Data _data = new OBRORIO_Data();
            for (int i = 0; i < Ins.AllOX.Count; i++)
            {

                // Instances with empty data are left out, so a receiver leaves those objects
                // unchanged.
                if (Ins.AllOX[i].data.Lenght > 0)
                {
                    // The instance name is the key. Two instances with the same name share one
                    // key.
                    _data.SetData(Ins.AllOX[i].name, Ins.AllOX[i].data);
                }
            }
            return _data;
        }

        //设置数据
        public static void SetData(OBRORIO_Data _value)
        {
            OBRORIO_Data _data = _value;
            for(int i = 0;i < Ins.AllOX.Count; i++)
            {
                // Instances whose name is missing from the record keep their current data.
                // Same-named instances both receive the same sub-record.
                if (_data.CheckData(Ins.AllOX[i].name))
                {
                    Ins.AllOX[i].data = _data.GetData(Ins.AllOX[i].name);
                }
            }
        }

        /// <summary>
        /// 检测权限
        /// </summary>
        /// <param name="_funcRange"></param>
        /// <returns></returns>
        public static bool CheckPower(FuncRange _funcRange)
        {
            // Starts false, so PlayerMode, Click mode and any scene mode not listed all deny both
            // directions.
            bool result = false;
            switch (OBRORIO_Utility.L_UseType)
            {
                case OBRORIO_Utility.UserType.Server:
                    switch (OBRORIO_Utility.L_SceneMode)
                    {
                        // A server in Click mode neither sends nor applies data.
                        case SceneMode.Click:
                            result = false;
                            break;
                        case SceneMode.Guidance:
                            result = CheckSGuidance(_funcRange);
                            break;
                        case SceneMode.Freedom:
                            result = CheckSFreedom(_funcRange);
                            break;
                    }
                    break;

                case OBRORIO_Utility.UserType.Client:
                    switch (OBRORIO_Utility.L_SceneMode)
                    {
                        case SceneMode.Click:
                            break;
                        case SceneMode.Guidance:
                            result = CheckCGuidance(_funcRange);
                            break;
                        case SceneMode.Freedom:
                            result = CheckCFreedom(_funcRange);
                            break;
                    }
                    break;

                case OBRORIO_Utility.UserType.PlayerMode:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Server in Freedom mode: it may apply monitor data from clients but does not broadcast.
        /// </summary>
        private static bool CheckSFreedom(FuncRange _funcRange)
        {
            bool temp = false;
            switch (_funcRange)
            {
                case FuncRange.OnMonitor:
                    temp = true;
                    break;

                case FuncRange.OnSync:
                    temp = false;
                    break;
            }

            return temp;
        }

        /// <summary>
        /// Server in Guidance mode: it broadcasts OX_Sync and ignores monitor updates. temp is only
        /// returned for values other than the two listed.
        /// </summary>
        private static bool CheckSGuidance(FuncRange _funcRange)
        {
            bool temp = false;
            switch (_funcRange)
            {
                case FuncRange.OnMonitor:
                    return false;

                case FuncRange.OnSync:
                    return true;
            }

            return temp;
        }


        /// <summary>
        /// Client in Freedom mode: a monitoring client sends, and incoming OX_Sync is not applied.
        /// </summary>
        private static bool CheckCFreedom(FuncRange _funcRange)
        {
            bool temp = false;
            switch (_funcRange)
            {
                case FuncRange.OnMonitor:
                    temp = true;
                    break;

                case FuncRange.OnSync:
                    temp = false;
                    break;
            }

            return temp;
        }

        /// <summary>
        /// Client in Guidance mode: it applies server data and does not send monitor updates.
        /// </summary>
        private static bool CheckCGuidance(FuncRange _funcRange)
        {
            bool temp = false;
            switch (_funcRange)
            {
                case FuncRange.OnMonitor:
                    return false;

                case FuncRange.OnSync:
                    return true;
            }

            return temp;
        }
    }
}
