/*
 * Turns an object's transform values into a keyed OBRORIO_Data record and back, depending on the
 * SyncMode flags. Reading the data property builds a new record each time. Assigning it applies
 * the record. When SyncMode lacks Transform, reading gives an empty record and assigning changes
 * nothing. The static Parss helpers read a single key without needing an instance.
 */
using System;
using UnityEngine;

namespace OBRORIO.OX.NetWork
{
    [Serializable]
    public partial class OBRORIO_OXData
    {
        /// <summary>
        /// Each read returns a newly built record, so editing that record changes nothing until it
        /// is assigned back.
        /// </summary>
        public OBRORIO_Data data
        {
            get { return GetData(); }
            set { SetData(value); }
        }
        private OBRORIO_Data _data;  //交互数据


        public SyncType SyncMode; //交互模式

        //获取数据
        private OBRORIO_Data GetData()
        {
            OBRORIO_Data _data = new OBRORIO_Data();
            if (CheckSyncMode(SyncType.Transform))  //当同步变换  获取全部数据
            {
                // Rotation is stored as Euler angles under the key "rotation", not as a
                // quaternion.
                _data.SetVector3("position", position);
                _data.SetVector3("rotation", eulerAngles);
                _data.SetVector3("localScale", localScale);
            }
            return _data;
        }

        //设置数据
        private void SetData(OBRORIO_Data _data)
        {
            if (CheckSyncMode(SyncType.Transform))  //当同步变换  设置全部数据
            {
                // All three keys are read without a CheckData test, unlike the Parss helpers.
                position = _data.GetVector3("position");
                eulerAngles = _data.GetVector3("rotation");
                localScale = _data.GetVector3("localScale");
            }
        }

        //解析位置数据
        public static Vector3 ParssPosition(OBRORIO_Data _data)
        {
            if(_data.CheckData("position") )
            {
                return _data.GetVector3("position");
            }
            // A missing key yields Vector3.zero. For ParssLocaleScale this means a zero scale, not
            // one.
            return Vector3.zero; 
        }
        //解析旋转数据
        public static Vector3 ParssEulerAngles(OBRORIO_Data _data)
        {
            if (_data.CheckData("rotation"))
            {
                return _data.GetVector3("rotation");
            }
            return Vector3.zero;
        }
        //解析缩放数据
        public static Vector3 ParssLocaleScale(OBRORIO_Data _data)
        {
            if (_data.CheckData("localScale"))
            {
                return _data.GetVector3("localScale");
            }
            return Vector3.zero;
        }

        //检测同步模式
        public bool CheckSyncMode(SyncType _syncType)
        {
            // This is a bitwise flag test. It is true when SyncMode shares any bit with the
            // argument, for example SyncMode = Transform combined with another flag, tested
            // against Transform, gives true.
            return (SyncMode & _syncType) == 0 ? false : true;  //检测交互模式
        }
    }
}
