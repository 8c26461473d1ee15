/*
 * Shows the class header (grade and class names, online and offline counts) and the details of one
 * chosen client: ID with name, student number and online state. Every value is read from the
 * owning OBRORIO_UIState's UI manager or from the client's ClientInfo. Each Text field is
 * serialized but falls back to a lookup by path when left unassigned. Refresh(target) always
 * redraws the header and redraws the client part only when the target is non-null.
 */
#region

using OBRORIO.Attribute;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace OBRORIO.UI
{
    public class OBRORIO_UIStateText : MonoBehaviour
    {
        [SerializeField] [OBRORIO_GetSet("UIState")]
        private OBRORIO_UIState uiState;

        [SerializeField] [OBRORIO_GetSet("ClassName")]
        private Text className;

        [SerializeField] [OBRORIO_GetSet("OnLineCount")]
        private Text onLineCount;

        [SerializeField] [OBRORIO_GetSet("OffLineCount")]
        private Text offLineCount;

        [SerializeField] [OBRORIO_GetSet("IDAndName")]
        private Text idAndName;

        [SerializeField] [OBRORIO_GetSet("StudentNo")]
        private Text studentNo;

        [SerializeField] [OBRORIO_GetSet("IsOnLine")]
        private Text isOnLine;

        /// <summary>
        /// The client whose details are displayed; it is kept across calls that pass null, so the
        /// client part keeps its last content.
        /// </summary>
        private OBRORIO_ClientData Current;

        public OBRORIO_UIState UIState
        {
            get
            {
                // When no panel is assigned, the nearest OBRORIO_UIState parent is found and
                // kept.
                if (!uiState) uiState = OBRORIO_Kit.FindParent<OBRORIO_UIState>(gameObject);

                return uiState;
            }
            set => uiState = value;
        }

        public Text ClassName
        {
            get
            {
                if (!className) className = OBRORIO_Kit.FindChild<Text>(gameObject, OBRORIO_Path.UI_State_ClassName);

                return className;
            }
            set => className = value;
        }

        public Text OnLineCount
        {
            get
            {
                if (!onLineCount)
                    onLineCount = OBRORIO_Kit.FindChild<Text>(gameObject, OBRORIO_Path.UI_State_OnLineCount);

                return onLineCount;
            }
            set => onLineCount = value;
        }

        public Text OffLineCount
        {
            get
            {
                if (!offLineCount)
                    offLineCount = OBRORIO_Kit.FindChild<Text>(gameObject, OBRORIO_Path.UI_State_OffLineCount);

                return offLineCount;
            }
            set => offLineCount = value;
        }

        public Text IDAndName
        {
            get
            {
                if (!idAndName)
                    idAndName = OBRORIO_Kit.FindChild<Text>(gameObject, OBRORIO_Path.UI_State_ClientIDAndName);

                return idAndName;
            }
            set => idAndName = value;
        }

        public Text StudentNo
        {
            get
            {
                if (!studentNo) studentNo = OBRORIO_Kit.FindChild<Text>(gameObject, OBRORIO_Path.UI_State_StudentNo);

                return studentNo;
            }
            set => studentNo = value;
        }

        public Text IsOnLine
        {
            get
            {
                if (!isOnLine) isOnLine = OBRORIO_Kit.FindChild<Text>(gameObject, OBRORIO_Path.UI_State_IsOnline);

                return isOnLine;
            }
            set => isOnLine = value;
        }

        public void Refresh(OBRORIO_ClientData _target)
        {
            RefreshState();
            // The header counts are redrawn even when no client is given.
            if (_target == null) return;
            Current = _target;
            Refresh();
        }

        private void RefreshState()
        {
            // Without a parent panel the server data can't be reached, so the texts keep their old
            // content.
            if (!UIState) return;
            // The labels end in spaces that pad them from the next text on the same line.
            ClassName.text = "班级：" + UIState.UIManager.ServerInfo.GradeName +
                             "  Class：" + UIState.UIManager.ServerInfo.ClassName + "  ";
            OnLineCount.text = "在线人数：" + UIState.UIManager.ServerInfo.OnLineCount + "    ";
            OffLineCount.text = "离线人数：" + UIState.UIManager.ServerInfo.OffLineCount + "    ";
        }

        private void Refresh()
        {
            if (!UIState) return;
            if (!Current) return;

            // For ID 12 this reads "12#" followed by the client name; the student-number line
            // below shows the same ID.
            IDAndName.text = Current.ClientInfo.ID + "#" + Current.ClientInfo.ClientName;

            StudentNo.text = "学号：" + Current.ClientInfo.ID;
            // The online text comes from the client's own IsOnLine flag, not from the server's
            // counts drawn in the header.
            if (Current.ClientInfo.IsOnLine)
                IsOnLine.text = "在线    ";
            else
                IsOnLine.text = "离线    ";
        }
    }
}
