using System.Collections.Generic;
using OBRORIO.NetWork;
using UnityEngine;

namespace OBRORIO.UI
{
    /// <summary>
    /// The screenshot strip of the client state panel: the names of the selected student's
    /// screenshots, fetched from the student; choosing one opens the photo panel.
    /// </summary>
    public class OBRORIO_UIThumb : MonoBehaviour
    {
        /// <summary>
        /// Screenshot names of the selected student, as the student listed them.
        /// </summary>
        public List<string> Thumbs = new List<string>();

        private OBRORIO_UIState uiState;
        private OBRORIO_ScreenshotBtton currentSelect;

        public OBRORIO_UIState UIState
        {
            get { return uiState; }
            set { uiState = value; }
        }

        /// <summary>
        /// The chosen screenshot; choosing one opens the photo panel.
        /// </summary>
        public OBRORIO_ScreenshotBtton CurrentSelect
        {
            get { return currentSelect; }
            set
            {
                currentSelect = value;
                if (currentSelect != null && uiState != null)
                {
                    uiState.OnSelectThumb();
                }
            }
        }

        public void OnInit()
        {
            Refresh();
        }

        /// <summary>
        /// Asks the selected student, when online, for its screenshot list.
        /// </summary>
        public void Refresh()
        {
            OBRORIO_ClientData client = uiState != null ? uiState.CurSelectClient : null;
            if (client == null || !client.ClientInfo.IsOnLine || uiState.UIManager == null)
            {
                Thumbs.Clear();
                return;
            }
            uiState.UIManager.StartLoadThumbs(client.ClientInfo.IP, OnLoadThumbs);
        }

        public void OnSelectClient()
        {
            currentSelect = null;
            Refresh();
        }

        /// <summary>
        /// The selected student went offline: its screenshots can no longer be fetched.
        /// </summary>
        public void ClientOffLine(OBRORIO_ClientInfo _info)
        {
            OBRORIO_ClientData client = uiState != null ? uiState.CurSelectClient : null;
            if (client != null && client.ClientInfo.ID == _info.ID)
            {
                Thumbs.Clear();
                currentSelect = null;
            }
        }

        /// <summary>
        /// Screenshot mode ended: the students may have new screenshots.
        /// </summary>
        public void OnCloseScreenshot()
        {
            Refresh();
        }

        private void OnLoadThumbs(OBRORIO_Data _data)
        {
            Thumbs.Clear();
            if (_data.CheckData("Names"))
            {
                string[] names = _data.Get_StringArray("Names");
                if (names != null)
                {
                    Thumbs.AddRange(names);
                }
            }
        }
    }
}
