/*
 * Mirrors an object's Transform into an OBRORIO_OXData backup and gates each write with two
 * permissions taken from the user type (server or client) and the scene mode. Awake seeds the
 * backup from the transform and registers the object with OBRORIO_OXManager. Each Update reassigns
 * scale, position and angles to themselves: the getters read backupData, so a forward permission
 * pushes backup values onto the transform. The data property reads the backup's data and, when
 * set, parses it straight into the transform.
 */
using UnityEngine;

using OBRORIO.OX.NetWork;

namespace OBRORIO.OX {
    public class OBRORIO_OX : MonoBehaviour {


        /// <summary>
        ///  前向转发许可
        /// </summary>
        bool forwardPower {
            // Any user type other than Server or Client gets false here, so the transform setters
            // never write the transform.
            get {
                switch (OBRORIO_Utility.L_UseType) {
                    case OBRORIO_Utility.UserType.Server:
                        return SetSFPower();
                    case OBRORIO_Utility.UserType.Client:
                        return SetCFPower();
                    default:
                        return false;
                }
            }
        }
        /// <summary>
        /// 反向转发许可
        /// </summary>
        bool backupPower {
            // Likewise any other user type gets false, so the setters never write backupData.
            get {
                switch (OBRORIO_Utility.L_UseType) {
                    case OBRORIO_Utility.UserType.Server:
                        return SetSBPower();
                    case OBRORIO_Utility.UserType.Client:
                        return SetCBPower();
                    default:
                        return false;
                }
            }
        }
        /// <summary>
        /// 是否允许交互
        /// </summary>
        public bool interactable;
        /// <summary>
        /// OXData实体
        /// </summary>
        [SerializeField]
        protected OBRORIO_OXData backupData;

        [SerializeField]
        SyncType m_SyncMode;

        /// <summary>
        /// Setting data goes through SetData, which writes the transform whatever the permissions
        /// say.
        /// </summary>
        public OBRORIO_Data data { get { return GetData(); } set { SetData(value); } }
        public SyncType SyncMode {
            get { return m_SyncMode; }
            set {
                m_SyncMode = value;
                backupData.SyncMode = value;
            }
        }

        /// <summary>
        /// 设置当出方发送数据许可
        /// </summary>
        protected virtual bool SetSFPower() {
            bool _forwardPower;
            switch (OBRORIO_Utility.L_SceneMode) {
                case SceneMode.Freedom:
                    // A server forwards in every mode except Freedom while it is a monitor.
                    if (OBRORIO_Server.ServerInfo.IsMonitor) {
                        _forwardPower = false;
                    } else {
                        _forwardPower = true;
                    }
                    break;
                case SceneMode.Guidance:
                    _forwardPower = true;
                    break;
                case SceneMode.Click:
                    _forwardPower = true;
                    break;
                default:
                    _forwardPower = true;
                    break;
            }
            return _forwardPower;
        }
        /// <summary>
        /// A client forwards in every mode except Guidance.
        /// </summary>
        protected virtual bool SetCFPower() {
            bool _forwardPower;
            switch (OBRORIO_Utility.L_SceneMode) {
                case SceneMode.Freedom:
                    _forwardPower = true;
                    break;
                case SceneMode.Guidance:
                    _forwardPower = false;
                    break;
                case SceneMode.Click:
                    _forwardPower = true;
                    break;
                default:
                    _forwardPower = true;
                    break;
            }
            return _forwardPower;
        }
        /// <summary>
        /// 设置当进入方收到数据的许可
        /// </summary>
        protected virtual bool SetSBPower() {
            // Returns true for every scene mode; subclasses may override it.
            bool _backupPower;
            switch (OBRORIO_Utility.L_SceneMode) {
                case SceneMode.Freedom:
                    _backupPower = true;
                    break;
                case SceneMode.Guidance:
                    _backupPower = true;
                    break;
                case SceneMode.Click:
                    _backupPower = true;
                    break;
                default:
                    _backupPower = true;
                    break;
            }
            return _backupPower;
        }
        /// <summary>
        /// A client in Guidance gets false here and from SetCFPower, so the setters change neither
        /// the backup nor the transform.
        /// </summary>
        protected virtual bool SetCBPower() {
            bool _backupPower;
            switch (OBRORIO_Utility.L_SceneMode) {
                case SceneMode.Freedom:
                    _backupPower = true;
                    break;
                case SceneMode.Guidance:
                    _backupPower = false;
                    break;
                case SceneMode.Click:
                    _backupPower = true;
                    break;
                default:
                    _backupPower = true;
                    break;
            }
            return _backupPower;
        }

        /// <summary>
        /// The getter reads backupData, not the transform, so the two can differ while forwarding
        /// is off.
        /// </summary>
        public Vector3 position {
            get { return backupData.position; }
            set {
                if (backupPower)
                    backupData.position = value;
                if (forwardPower)
                    transform.position = value;
            }
        }

        public Vector3 eulerAngles {
            get { return backupData.eulerAngles; }
            set {
                if (backupPower)
                    backupData.eulerAngles = value;
                if (forwardPower)
                    transform.eulerAngles = value;
            }
        }

        public Vector3 localScale {
            get { return backupData.localScale; }
            set {
                // Scale checks forward before backup, unlike position and angles; both write the
                // same value, so the order does not change the result.
                if (forwardPower)
                    transform.localScale = value;
                if (backupPower)
                    backupData.localScale = value;
            }
        }

        /// <summary>
        /// 初始化IEL_OX
        /// </summary>
        public void OnInit(OBRORIO_OX _instance) {
            // Reassigning runs the setter so backupData gets the serialized m_SyncMode.
            SyncMode = SyncMode;
            // Seeding the backup first means the first Update pushes the transform's own values
            // back instead of unset ones.
            backupData.localScale = transform.localScale;
            backupData.position = transform.position;
            backupData.eulerAngles = transform.eulerAngles;
            OBRORIO_OXManager.Register(_instance);
        }
        #region[生命周期]
        /// <summary>
        /// Subclasses that override Awake must call this to be seeded and registered.
        /// </summary>
        public virtual void Awake() {
            OnInit(this);
        }

        void Update() {
            // With forwarding on, the transform follows backupData every frame; with only backup
            // on, the backup gets its own value again.
            localScale = localScale;
            position = position;
            eulerAngles = eulerAngles;
        }
        #endregion
        /// <summary>
        /// 从backupData获取到的数据
        /// </summary>
        OBRORIO_Data GetData() {
            return backupData.data;
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        void SetData(OBRORIO_Data _data) {
            // This writes the transform directly and bypasses both permission gates. When forwardPower
            // is on, backupData is kept in step so Update does not copy old values back.
            transform.position = OBRORIO_OXData.ParssPosition(_data);
            transform.eulerAngles = OBRORIO_OXData.ParssEulerAngles(_data);
            transform.localScale = OBRORIO_OXData.ParssLocaleScale(_data);
            if (forwardPower) {
                backupData.position = transform.position;
                backupData.eulerAngles = transform.eulerAngles;
                backupData.localScale = transform.localScale;
            }
        }
    }
}
