/*
 * Replaces the standalone module's per-frame processing with one of two pointer sources, chosen by
 * OBRORIO_Utility.L_UseType. For General users it raycasts from the mouse and runs the full
 * StandaloneInputModule processing, unless the server reports blank-screen or monitor mode; in
 * those modes only hits on the IEM layer get that processing. For other users it raycasts from a
 * normalized screen point, tracks the hit handler object itself and raises enter, result and exit
 * events. In this gaze path, presses come from DA_CameraManager.Inl confirm events rather than
 * input polling, and those events act on the handler and item cached by the last selection pass.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;

namespace OBRORIO.UI
{
    /// <summary>
    /// VR多点输入
    /// </summary>
    public class OBRORIO_VRInputModule : StandaloneInputModule
    {
        /// <summary>
        /// Created lazily by whichever raycast path runs first and reused each frame after Reset.
        /// The confirm handlers send this same object, so their down, up and click events carry the
        /// latest frame's position and raycast.
        /// </summary>
        private PointerEventData pointerEventData;

        /// <summary>
        /// Non-null only while the gaze path has a selected object with an IEventSystemHandler
        /// component. OnEventDown and OnEventUp do nothing while it is null, and the mouse path
        /// never sets it.
        /// </summary>
        private IEventSystemHandler currentESHandler;

        /// <summary>
        /// Looked up on enter in HandleSelection and cleared on exit; it is the only target of
        /// OnEventStay.
        /// </summary>
        private OBRORIO_Item item = null;

        /// <summary>
        /// True when the entered object has a RectTransform, i.e. it is a UI element rather than a
        /// 3D object; recomputed only on enter.
        /// </summary>
        public bool TargetIsUGUI = false;

        /// <summary>
        /// 射线当前指向物体
        /// </summary>
        private GameObject currentSelectObj = null;

        /// <summary>
        /// The object the last enter work ran for, compared with the current selection to detect a
        /// switch between two handler objects with no exit in between.
        /// </summary>
        private GameObject enterObj = null;

        /// <summary>
        /// 是否第一次进入物体3d范围内
        /// </summary>
        public bool IsEnter = false;

        //射线点
        [HideInInspector]
        public Vector2 Point = Vector2.zero;

        /// <summary>
        /// 使用UI线
        /// </summary>
        public bool IsUseUnity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // General users get the mouse-driven path in Process; Client and any other value
                // use the gaze path.
                switch (OBRORIO_Utility.L_UseType)
                {
                    case OBRORIO_Utility.UserType.General:
                        return true;
                    case OBRORIO_Utility.UserType.Client:
                        return false;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// 选中的obj
        /// </summary>
        public GameObject CurrentSelectObj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (OBRORIO_Utility.L_UseType == OBRORIO_Utility.UserType.General)
                {
                    // When monitoring, the selection comes from OBRORIO_Col.Ray and is cached; a
                    // General user not monitoring returns the raycast hit without updating
                    // currentSelectObj.
                    if (OBRORIO_Server.ServerInfo.IsMonitor)
                    {
                        currentSelectObj = OBRORIO_Col.Ray.CurrentSelect;
                        return currentSelectObj;
                    }
                    else
                    {
                        return this.CurrentRaycastResult.gameObject;
                    }
                }
                else
                {
                    currentSelectObj = this.CurrentRaycastResult.gameObject;
                    return currentSelectObj;
                }
            }
        }

        /// <summary>
        /// 当前射线检测结果
        /// </summary>
        public RaycastResult CurrentRaycastResult;

        /// <summary>
        /// Raised only from HandleSelection, so none of the three ray events fire while the mouse
        /// path is active.
        /// </summary>
        public event Action OnRayEnter;

        /// <summary>
        /// Raised every gaze frame that finds a pointer-enter target, with the raw front hit, which
        /// may be a child of the selected object.
        /// </summary>
        public event Action<RaycastResult> OnRaycastResult;

        public event Action OnRayExit;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            base.Start();

            // The confirm events drive press, hold and release for this module; OnDestroy removes
            // the same three handlers, so both lists must be kept in step.
            DA_CameraManager.Inl.ConfirmStay += OnEventStay;
            DA_CameraManager.Inl.ConfirmUp += OnEventUp;
            DA_CameraManager.Inl.ConfirmDown += OnEventDown;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDestroy()
        {
            DA_CameraManager.Inl.ConfirmStay -= OnEventStay;
            DA_CameraManager.Inl.ConfirmUp -= OnEventUp;
            DA_CameraManager.Inl.ConfirmDown -= OnEventDown;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Process()
        {
            // Checked every frame, so a change of L_UseType takes effect on the next Process call.
            if (this.IsUseUnity)
            {
                this.OnUseUnity();
                return;
            }
            this.CastRayFromGaze();
            this.HandleSelection();
        }

        /// <summary>
        /// Cached result of the IEM layer check for rayLast, so the layer is tested only when the
        /// hovered object changes.
        /// </summary>
        bool CheckUseBaseProcess;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUseUnity()
        {
            if (pointerEventData == null)
            {
                pointerEventData = new PointerEventData(base.eventSystem);
            }
            //使用PC
            this.pointerEventData.Reset();
            this.pointerEventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            this.pointerEventData.delta = Vector2.zero;
            // RaycastAll fills the shared cache and FindFirstRaycast picks the front hit; the
            // cache is cleared after ProcessMove so the next raycast starts empty.
            base.eventSystem.RaycastAll(this.pointerEventData, this.m_RaycastResultCache);
            this.pointerEventData.pointerCurrentRaycast = this.CurrentRaycastResult = BaseInputModule.FindFirstRaycast(this.m_RaycastResultCache);
            this.ProcessMove(this.pointerEventData);
            m_RaycastResultCache.Clear();

            // In normal operation the full StandaloneInputModule processing runs and the filtering
            // below is skipped.
            if (!OBRORIO_Server.ServerInfo.IsBlankScreen && !OBRORIO_Server.ServerInfo.IsMonitor)
            {
                base.Process();
                return;
            }
            // With nothing hit, base processing is skipped for this frame and rayLast keeps its
            // previous value.
            if (!this.CurrentRaycastResult.gameObject)
            {
                return;
            }
            // Example: hovering the same IEM button over many frames checks its layer once; moving
            // onto a non-IEM object sets the flag to false, and base processing stops until an IEM
            // object is hit again.
            if (this.rayLast != this.CurrentRaycastResult.gameObject)
            {
                this.rayLast = this.CurrentRaycastResult.gameObject;
                CheckUseBaseProcess = OBRORIO_Kit.CheckObjLayer(CurrentRaycastResult.gameObject,OBRORIO_ID.Layer_IEM);//只对IEM物体有检测
            }
            if (CheckUseBaseProcess) base.Process();
        }
        /// <summary>
        /// 射线的最后一个对象
        /// </summary>
        private GameObject rayLast;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CastRayFromGaze()
        {
            //只需创建一次
            if (this.pointerEventData == null)
            {
                this.pointerEventData = new PointerEventData(base.eventSystem);
            }
            this.pointerEventData.Reset();
            // Point holds fractions of the screen, not pixels: with Point (0.5, 0.5) on a
            // 1920x1080 screen the pointer sits at (960, 540), the centre.
            this.pointerEventData.position = new Vector2(Screen.width * this.Point.x, Screen.height * this.Point.y);
            this.pointerEventData.delta = Vector2.zero;
            base.eventSystem.RaycastAll(this.pointerEventData, this.m_RaycastResultCache);
            this.pointerEventData.pointerCurrentRaycast = this.CurrentRaycastResult = BaseInputModule.FindFirstRaycast(this.m_RaycastResultCache);
            // ProcessMove updates pointerEnter, which HandleSelection reads right after, so
            // CastRayFromGaze must run first within the frame.
            this.ProcessMove(this.pointerEventData);
            this.m_RaycastResultCache.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleSelection()
        {
            // GetEventHandler walks up from the entered object to the first one with an
            // IPointerEnterHandler, so the selection can be a parent of what the ray hit, or null
            // when no ancestor handles enter.
            this.currentSelectObj = ExecuteEvents.GetEventHandler<IPointerEnterHandler>(pointerEventData.pointerEnter);
            if (this.currentSelectObj)
            {
                this.UpdateCurrentObject(this.currentSelectObj);
                // The handler cached here is what the confirm events later target; an object
                // without any IEventSystemHandler is selected but gets no enter work.
                this.currentESHandler = this.currentSelectObj.GetComponent<IEventSystemHandler>();
                if (this.currentESHandler != null)
                {
                    // Enter work runs once per target span: item, TargetIsUGUI and OnRayEnter are
                    // set on the first frame IsEnter is false or when the ray moves straight from
                    // one handler object to another.
                    if (!this.IsEnter || this.enterObj != this.currentSelectObj)
                    {
                        this.enterObj = this.currentSelectObj;
                        this.item = this.currentSelectObj.GetComponent<OBRORIO_Item>();
                        if (currentSelectObj.GetComponent<RectTransform>())
                        {
                            this.TargetIsUGUI = true;
                        }
                        else
                        {
                            this.TargetIsUGUI = false;
                        }
                        if (this.OnRayEnter != null)
                        {
                            this.OnRayEnter();
                        }
                    }
                    this.IsEnter = true;
                }
                if (this.OnRaycastResult != null)
                {
                    this.OnRaycastResult(this.CurrentRaycastResult);
                }
            }
            else
            {
                // Exit work runs once, on the first frame with no target after an enter; later
                // empty frames do nothing, and TargetIsUGUI and enterObj keep their last values.
                if (this.IsEnter)
                {
                    if (this.OnRayExit != null)
                    {
                        this.OnRayExit();
                    }
                    this.currentESHandler = null;
                    this.item = null;
                    this.IsEnter = false;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateCurrentObject(GameObject _selected)
        {
            // Sends pointer exit and enter events between the previous and new target. An object
            // that is already selected then gets only an update-selected event each frame, while a
            // new one becomes the EventSystem's selected object.
            base.HandlePointerExitAndEnter(pointerEventData, _selected);
            if (_selected == base.eventSystem.currentSelectedGameObject)
            {
                ExecuteEvents.Execute<IUpdateSelectedHandler>(base.eventSystem.currentSelectedGameObject, this.GetBaseEventData(), ExecuteEvents.updateSelectedHandler);
                return;
            }
            base.eventSystem.SetSelectedGameObject(_selected, pointerEventData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEventDown()
        {
            if (this.currentESHandler == null)
            {
                return;
            }
            ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(((MonoBehaviour)this.currentESHandler).gameObject, this.pointerEventData, ExecuteEvents.pointerDownHandler);
            // These fields mark a press in progress; OnEventUp resets them after firing the click.
            pointerEventData.rawPointerPress = ((MonoBehaviour)this.currentESHandler).gameObject;
            pointerEventData.eligibleForClick = true;
            pointerEventData.clickCount = 1;
            this.pointerEventData.clickTime = Time.unscaledTime;
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(currentSelectObj);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEventUp()
        {
            if (this.currentESHandler == null)
            {
                return;
            }
            // Up and click go to the handler cached at release time, so a press on one object and
            // a release on another sends the click to the second. ExecuteHierarchy delivers each
            // event to the nearest ancestor that handles it.
            ExecuteEvents.ExecuteHierarchy<IPointerUpHandler>(((MonoBehaviour)this.currentESHandler).gameObject, this.pointerEventData, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.ExecuteHierarchy<IPointerClickHandler>(((MonoBehaviour)this.currentESHandler).gameObject, this.pointerEventData, ExecuteEvents.pointerClickHandler);
            pointerEventData.pointerPress = null;
            pointerEventData.rawPointerPress = null;
            pointerEventData.eligibleForClick = false;
            pointerEventData.clickCount = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEventStay()
        {
            // Hold events reach only objects carrying OBRORIO_Item found on ray enter.
            if (item == null)
                return;
            // Called for each ConfirmStay event while an item is cached, with the pointer data of
            // the latest gaze frame.
            item.OnPointerStayDown(pointerEventData);
        }
    }
}
