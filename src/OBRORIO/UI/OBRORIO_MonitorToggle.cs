using UnityEngine;

namespace OBRORIO.UI
{
    /// <summary>
    /// The monitor switch on the client state panel: on while the selected student is the one
    /// being monitored.
    /// </summary>
    public class OBRORIO_MonitorToggle : MonoBehaviour
    {
        /// <summary>
        /// What the switch shows.
        /// </summary>
        public bool IsOn;

        public void SetMonitorUI(bool _isOn)
        {
            IsOn = _isOn;
            OBRORIO_ButtonBase button = GetComponent<OBRORIO_ButtonBase>();
            if (button != null)
            {
                button.CurrentState = _isOn ? ButtonState.Click : ButtonState.Normal;
            }
        }

        public void Refresh()
        {
            OBRORIO_UIState uiState = OBRORIO_Kit.FindParent<OBRORIO_UIState>(gameObject);
            bool isOn = uiState != null && uiState.CurSelectClient != null
                && OBRORIO_Server.ServerInfo.IsMonitor
                && OBRORIO_Server.ServerInfo.CurrentMonitor == uiState.CurSelectClient;
            SetMonitorUI(isOn);
        }
    }
}
