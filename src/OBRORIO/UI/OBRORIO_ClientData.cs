using OBRORIO.NetWork;
using UnityEngine;
using UnityEngine.UI;

namespace OBRORIO.UI
{
    /// <summary>
    /// One student's entry in the teacher's client list (made from OBRORIO_UIState.ClientPrefab):
    /// its label shows the student's name, and its button state shows online, selected and
    /// monitored.
    /// </summary>
    public class OBRORIO_ClientData : MonoBehaviour
    {
        /// <summary>
        /// The student this entry stands for.
        /// </summary>
        public OBRORIO_ClientInfo ClientInfo = new OBRORIO_ClientInfo();

        private OBRORIO_UIState uiState;

        public OBRORIO_UIState UIState
        {
            get { return uiState; }
            set { uiState = value; }
        }

        /// <summary>
        /// The entry's own label, first Text below it.
        /// </summary>
        private Text NameText
        {
            get { return GetComponentInChildren<Text>(true); }
        }

        /// <summary>
        /// The entry's button, when the prefab has one.
        /// </summary>
        private OBRORIO_ButtonBase Button
        {
            get { return GetComponent<OBRORIO_ButtonBase>(); }
        }

        /// <summary>
        /// Shows the student's current state: monitored, then selected, then online or offline.
        /// </summary>
        public void Refresh()
        {
            UpdateClientNameUI();
            OBRORIO_ButtonBase button = Button;
            if (button == null)
            {
                return;
            }
            if (!ClientInfo.IsOnLine)
            {
                button.CurrentState = ButtonState.Disabled;
            }
            else if (IsMonitored())
            {
                button.CurrentState = ButtonState.Monitor;
            }
            else if (IsSelected())
            {
                button.CurrentState = ButtonState.Click;
            }
            else
            {
                button.CurrentState = ButtonState.Normal;
            }
        }

        public void UpdateClientNameUI()
        {
            Text label = NameText;
            if (label != null)
            {
                label.text = ClientInfo.ClientName;
            }
        }

        /// <summary>
        /// Called when the panel selects this entry: the other entries drop their selected look.
        /// </summary>
        public void CheckSelect()
        {
            OBRORIO_ServerInfo info = OBRORIO_Server.ServerInfo;
            if (info.Cliens == null)
            {
                Refresh();
                return;
            }
            foreach (var item in info.Cliens)
            {
                if (item.Value)
                {
                    item.Value.Refresh();
                }
            }
        }

        public void OnMonitorEnter()
        {
            Refresh();
        }

        public void OnMonitorExit()
        {
            Refresh();
        }

        private bool IsSelected()
        {
            return uiState != null && uiState.CurSelectClient == this;
        }

        private bool IsMonitored()
        {
            OBRORIO_ServerInfo info = OBRORIO_Server.ServerInfo;
            return info.IsMonitor && info.CurrentMonitor == this;
        }
    }
}
