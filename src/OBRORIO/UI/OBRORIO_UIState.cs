/*
 * Drives the class-state panel. On init it builds one client widget per student from ClientPrefab,
 * registers each in ServerInfo.Cliens and hands itself to the thumbs view. Selecting a client
 * through CurSelectClient updates the monitor toggle, the state text, the thumbs and the photo
 * view, while setting IsUI_Monitor moves the monitored client and hides the panel. Most network
 * and screen events from the UI manager end in RefreshAll, which re-reads CurrentMonitor and the
 * counts from ServerInfo so the panel follows the server's state. The child views are looked up on
 * first use and cached.
 */
#region

using OBRORIO.NetWork;
using UnityEngine;

#endregion

namespace OBRORIO.UI
{
    public class OBRORIO_UIState : OBRORIO_UIPanel
    {
        /// <summary>
        /// Backing field for CurSelectClient; writing it directly skips CheckSelect and the view
        /// updates that the property performs.
        /// </summary>
        public OBRORIO_ClientData curSelectClient;

        public GameObject ClientPrefab;

        /// <summary>
        /// Local copy of ServerInfo.CurrentMonitor; RefreshAll overwrites it from the server, so a
        /// value set here lasts only until the next refresh.
        /// </summary>
        public OBRORIO_ClientData CurMonitor;

        private bool isUI_Monitor;

        private OBRORIO_MonitorToggle uiMonitor;

        private OBRORIO_UIStateText uiStateText;

        private OBRORIO_UIThumb uiThumb;

        private OBRORIO_UIPhoto ui_Photo;

        public OBRORIO_MonitorToggle UIMonitor
        {
            get
            {
                // Unity's overloaded bool test also treats a destroyed component as missing, so in
                // that case the child is looked up again.
                if (!uiMonitor) uiMonitor = OBRORIO_Kit.FindChild<OBRORIO_MonitorToggle>(gameObject, OBRORIO_Path.UI_MonitorToggle);

                return uiMonitor;
            }
        }

        public OBRORIO_ClientData CurSelectClient
        {
            get => curSelectClient;
            // A null value is stored but triggers no update, so the views keep showing the
            // previous client.
            set
            {
                curSelectClient = value;
                if (curSelectClient)
                {
                    curSelectClient.CheckSelect();
                    OnSelectClient();
                }
            }
        }


        public bool IsUI_Monitor
        {
            get => isUI_Monitor;
            // Every assignment runs enter or exit, even when the value has not changed.
            set
            {
                isUI_Monitor = value;
                if (isUI_Monitor)
                    OnUIMonitorEnter();
                else
                    OnUIMonitorExit();
            }
        }

        public OBRORIO_UIStateText UIStateText
        {
            get
            {
                if (!uiStateText) uiStateText = OBRORIO_Kit.FindChild<OBRORIO_UIStateText>(gameObject, OBRORIO_Path.UI_StateInfo);

                return uiStateText;
            }
            set => uiStateText = value;
        }

        public OBRORIO_UIThumb UIThumb
        {
            get
            {
                if (uiThumb == null) uiThumb = OBRORIO_Kit.FindChild<OBRORIO_UIThumb>(gameObject, OBRORIO_Path.UI_State_ThumbsRoot);

                return uiThumb;
            }
        }

        public OBRORIO_UIPhoto UI_Photo
        {
            get
            {
                // The photo view comes from the UI manager rather than from this panel's children.
                if (ui_Photo == null) ui_Photo = (OBRORIO_UIPhoto) UIManager.FindScript(OBRORIO_UIScript.UI_Photo);

                return ui_Photo;
            }
        }

        private void OnEnable()
        {
            RefreshAll();
        }

        public override void OnInit()
        {
            OnInitClients();
        }

        public void RefreshAll()
        {
            // CurMonitor is taken from the server first, and the counts are updated before
            // UIStateText reads them.
            CurMonitor = UIManager.ServerInfo.CurrentMonitor;
            UIManager.ServerInfo.UpdateCount();
            UIStateText.Refresh(CurSelectClient);
            UIMonitor.Refresh();
            UIThumb.Refresh();
        }

        public void CloseState()
        {
            if (UIManager == null)
                return;
            gameObject.SetActive(false);
        }

        public void OnSelectClient()
        {
            if (!UIManager) return;
            // The toggle is switched on only when the selected client is the one being monitored.
            if (CurMonitor == CurSelectClient)
                UIMonitor.SetMonitorUI(true);
            else
                UIMonitor.SetMonitorUI(false);
            UIStateText.Refresh(CurSelectClient);
            UIThumb.OnSelectClient();
            UI_Photo.OnSelectClient();
        }

        private void OnUIMonitorEnter()
        {
            if (!CurSelectClient) return;
            // Any earlier monitor is released first; that call returns early when nothing is
            // monitored, and otherwise it also hides the panel.
            OnUIMonitorExit();
            CurMonitor = CurSelectClient;
            CurMonitor.OnMonitorEnter();
            UIManager.ServerInfo.CurrentMonitor = CurMonitor;
            // The title names the monitored client, so it is set only when ServerInfo granted the
            // monitor (it refuses while the screens are blank).
            if (UIManager.ServerInfo.CurrentMonitor == CurMonitor) SetTitle_Prompt_Monitor(true);
            CloseState();
        }

        private void OnUIMonitorExit()
        {
            if (!CurSelectClient) return;
            if (!CurMonitor) return;

            CurMonitor.OnMonitorExit();
            if (CurMonitor == null) SetTitle_Prompt_Monitor(false);

            CloseState();
        }

        public override void OnClientLogin(OBRORIO_ClientInfo _info)
        {
            RefreshAll();
            if (!CurSelectClient) return;

            if (_info.ID == CurSelectClient.ClientInfo.ID) UIThumb.Refresh();
        }

        public override void OnClientOffLine(OBRORIO_ClientInfo _info)
        {
            // Monitoring ends only when the client going offline is the monitored one; for any
            // other client only the counts and thumbs are refreshed.
            if (CurMonitor && _info.ID.Equals(CurMonitor.ClientInfo.ID))
            {
                if (UIManager.ServerInfo.IsMonitor)
                {
                    UIManager.ServerInfo.IsMonitor = false;
                    CurMonitor.Refresh();
                }

                SetTitle_Prompt_Monitor(false);
            }

            RefreshAll();
            UIThumb.ClientOffLine(_info);
        }

        public override void OnOpenBlankScreen()
        {
            RefreshAll();
        }

        public override void OnCloseBlankScreen()
        {
            RefreshAll();
        }

        public override void OnCloseScreenshot()
        {
            UIThumb.OnCloseScreenshot();
        }

        public override void OnMonitorEnter()
        {
            SetTitle_Prompt_Monitor(true);
        }

        public override void OnMonitorExit()
        {
            SetTitle_Prompt_Monitor(false);
        }

        public void OnSelectThumb()
        {
            UIManager.SetActiveUI(true, OBRORIO_UIScript.UI_Photo);
        }

        public void OnInitClients()
        {
            GameObject ClientRoot = OBRORIO_Kit.FindChild(gameObject, OBRORIO_Path.UI_Clients);

            // The client table is replaced on every init, which drops any earlier entries.
            UIManager.ServerInfo.Cliens = new System.Collections.Generic.Dictionary<int, OBRORIO_ClientData>();

            var classStudents = UIManager.GetClassStudents();

            OBRORIO_ClientInfo ClientInfo = null;

            OBRORIO_ClientData clientData = null;

            // Indices run from 1 to Count inclusive, so classStudents must hold an entry at each
            // of them. With 3 students, entries 1, 2 and 3 are read and the same numbers become
            // the Cliens keys.
            for (var i = 1; i < classStudents.Count + 1; i++)
            {
                ClientInfo = classStudents[i];
                // Every student starts out marked offline.
                ClientInfo.IsOnLine = false;
                clientData = CreateClient(ClientInfo, ClientRoot);
                clientData.UIState = this;
                UIManager.ServerInfo.Cliens.Add(i, clientData);
            }

            RefreshAll();

            // The first client's details are shown without going through CurSelectClient, so no
            // selection is made and the thumbs and photo are not updated.
            if (UIManager.ServerInfo.Cliens.ContainsKey(1))
                UIStateText.Refresh(UIManager.ServerInfo.Cliens[1]);

            UIThumb.UIState = this;
            UIThumb.OnInit();
        }

        private OBRORIO_ClientData CreateClient(OBRORIO_ClientInfo _info, GameObject _ClientRoot)
        {
            var cObject = Instantiate(ClientPrefab);
            cObject.name = _info.ClientName;
            // Passing false keeps the prefab's local layout instead of its world position under
            // the new parent; the scale is then forced to 1 as well.
            cObject.transform.SetParent(_ClientRoot.transform, false);
            cObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            var clientData = cObject.GetComponent<OBRORIO_ClientData>();
            clientData.ClientInfo = _info;
            return clientData;
        }

        public void SetTitle_Prompt_Monitor(bool _active)
        {
            if (_active)
            {
                // Requires ServerInfo.CurrentMonitor to be set, because its client name is
                // appended to the monitor prompt.
                UIManager.SetTitle_Prompt(_active,
                    OBRORIO_Info.UI_TitlePrompt_Monitor + UIManager.ServerInfo.CurrentMonitor.ClientInfo.ClientName);
                return;
            }

            // A request to hide the prompt is overridden while a blank screen is active, so the
            // prompt stays shown.
            if (UIManager.ServerInfo.IsBlankScreen) _active = true;
            UIManager.SetTitle_Prompt(_active);
        }
    }
}
