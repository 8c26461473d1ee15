using OBRORIO.NetWork;
using UnityEngine;

namespace OBRORIO.UI
{
    /// <summary>
    /// The photo panel: fetches the chosen screenshot of the selected student (the current photo of
    /// its slider, or the one chosen on the state panel) and keeps where it was saved.
    /// </summary>
    public class OBRORIO_UIPhoto : OBRORIO_UIPanel
    {
        /// <summary>
        /// The student whose screenshots are shown.
        /// </summary>
        public OBRORIO_ClientInfo Client;

        /// <summary>
        /// The last fetched screenshot: its name, the file it was saved to, and whether it came.
        /// </summary>
        public string ImageName;
        public string ImagePath;
        public bool IsSucceed;

        public override void OnInit()
        {
            OnSelectClient();
        }

        /// <summary>
        /// Takes the student selected on the state panel.
        /// </summary>
        public void OnSelectClient()
        {
            OBRORIO_UIState state = UIState;
            Client = state != null && state.CurSelectClient != null ? state.CurSelectClient.ClientInfo : null;
            ImageName = null;
            ImagePath = null;
            IsSucceed = false;
        }

        /// <summary>
        /// Fetches the current screenshot from the student.
        /// </summary>
        public void StartLoad()
        {
            if (Client == null || !Client.IsOnLine || UIManager == null)
            {
                return;
            }
            string name = CurrentName();
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            UIManager.StartLoadImage(Client.IP, name, OnLoadImage);
        }

        private void OnLoadImage(string _path, string _name, bool _isSucceed)
        {
            ImageName = _name;
            ImagePath = _path;
            IsSucceed = _isSucceed;
        }

        private OBRORIO_UIState UIState
        {
            get { return UIManager != null ? UIManager.FindScript(OBRORIO_UIScript.UI_State) as OBRORIO_UIState : null; }
        }

        /// <summary>
        /// The slider's current photo when the slider has photos, otherwise the screenshot chosen
        /// on the state panel.
        /// </summary>
        private string CurrentName()
        {
            OBRORIO_PhotoSlider slider = GetComponentInChildren<OBRORIO_PhotoSlider>(true);
            if (slider != null && slider.transform.childCount > 0)
            {
                return slider.FindCurrent().name;
            }
            OBRORIO_UIState state = UIState;
            if (state != null && state.UIThumb != null && state.UIThumb.CurrentSelect != null)
            {
                return state.UIThumb.CurrentSelect.name;
            }
            return null;
        }
    }
}
