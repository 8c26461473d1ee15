/*
 * Drives a VR gaze cursor: a world-space object with three child visuals (Normal, Select, Click),
 * of which CurrentState keeps one active at a time. Awake defers OnInit until
 * OBRORIO_Manager.IsInitFinish, and OnInit subscribes to ray events chosen by user type: Server
 * takes RaycastHit events from OBRORIO_Col.Ray, while Client and PlayerMode take RaycastResult
 * events from the VR input module. Ray enter and exit switch between Select and Normal, OnClick
 * switches to Click, and the end of the click animation returns to Select. In the Normal state
 * Update holds the cursor DefaultDistance in front of the camera, and hit callbacks move it onto
 * the hit and scale it by distance.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace OBRORIO
{
    [AddComponentMenu("OBRORIO/Input/OBRORIO_VRVisualfocus")]
    public class OBRORIO_VRVisualfocus : OBRORIO_OBRORIO
    {
        /// <summary>
        /// Which child visual is shown; the default value is Normal.
        /// </summary>
        public enum StateType
        {
            Normal,
            Select,
            Click
        }

        [SerializeField] GameObject normal;
        [SerializeField] GameObject select;
        [SerializeField] GameObject click;
        [SerializeField] GameObject vrVisualfocus;
        [HideInInspector] public OBRORIO_AnimatonEvent ClickAton;
        [HideInInspector] public OBRORIO_AnimatonEvent SelectAton;
        
        /// <summary>
        /// Cached Camera of L_MainCamera, filled on first read of MainCamera.
        /// </summary>
        private Camera camera;

        public Camera MainCamera
        {
            get
            {
                if (camera == null)
                {
                    camera = L_MainCamera.GetComponent<Camera>();
                }

                return camera;
            }
        }

        public GameObject Normal
        {
            get
            {
                if (normal == null)
                {
                    // Looked up under the cursor root, which also runs the VRVisualfocus getter
                    // and its setup, then centred on the root.
                    normal = OBRORIO_Kit.FindChild(VRVisualfocus, "Normal");
                    normal.transform.localPosition = Vector3.zero;
                }

                return normal;
            }
            set => normal = value;
        }

        public GameObject Select
        {
            get
            {
                if (select == null)
                {
                    select = OBRORIO_Kit.FindChild(VRVisualfocus, "Select");
                    select.transform.localPosition = Vector3.zero;
                }

                return select;
            }
            set => select = value;
        }

        public GameObject Click
        {
            get
            {
                // Unlike Normal and Select, the found object is not re-centred, and it also fills
                // ClickAton when that is still empty.
                if (!click)
                {
                    click = OBRORIO_Kit.FindChild(VRVisualfocus, "Click");

                    if (!ClickAton)
                    {
                        ClickAton = click.GetComponent<OBRORIO_AnimatonEvent>();
                    }
                }

                return click;
            }
        }

        /// <summary>
        /// Captured only when the VRVisualfocus getter fills its backing field, and used as the
        /// base for every rotation and scale set later.
        /// </summary>
        private Quaternion originalRotation;
        private Vector3 originalScale;

        public GameObject VRVisualfocus
        {
            get
            {
                // First access makes this component's own object the cursor root and points a
                // parent Canvas at the main camera, so canvas events use that camera.
                if (!vrVisualfocus)
                {
                    vrVisualfocus = base.gameObject;
                    Canvas canvas = base.gameObject.transform.parent.GetComponent<Canvas>();
                    if (canvas)
                    {
                        canvas.worldCamera = MainCamera;
                    }

                    if (vrVisualfocus)
                    {
                        originalRotation = vrVisualfocus.transform.localRotation;
                        originalScale = vrVisualfocus.transform.localScale;
                        ReSetPosition();
                    }
                }

                return vrVisualfocus;
            }
        }

        private StateType currentState;
        public StateType CurrentState
        {
            get => currentState;
            set
            {
                // Repeated values are ignored, and because the field starts as Normal, a first
                // assignment of Normal leaves the children as they are in the scene.
                if (currentState == value)
                {
                    return;
                }

                switch (value)
                {
                    case StateType.Normal:
                        Normal.SetActive(true);
                        Select.SetActive(false);
                        Click.SetActive(false);
                        break;
                    case StateType.Select:
                        Normal.SetActive(false);
                        Click.SetActive(false);
                        Select.SetActive(true);
                        break;
                    case StateType.Click:
                        Normal.SetActive(false);
                        Select.SetActive(false);
                        Click.SetActive(true);
                        break;
                }

                currentState = value;
            }
        }

        /// <summary>
        /// Multiplies the distance-based scale, so the cursor size grows with distance. For
        /// example, an original scale of 1 at distance 2 with Scale 0.5 gives a scale of 1.
        /// </summary>
        [Range(0.1f, 1)] public float Scale;
        [SerializeField] public float DefaultDistance;

        private void OnInit()
        {
            switch (OBRORIO_Utility.L_UseType)
            {
                case OBRORIO_Utility.UserType.Server:
                    OBRORIO_Col.Ray.OnRaycasthit += SetPosition;
                    OBRORIO_Col.Ray.OnRayItemEnter += RayEnter;
                    OBRORIO_Col.Ray.OnRayItemExit += RayExit;
                    break;
                case OBRORIO_Utility.UserType.Client:
                    OBRORIO_Col.VRInputModule.OnRayEnter += RayEnter;
                    OBRORIO_Col.VRInputModule.OnRayExit += RayExit;
                    OBRORIO_Col.VRInputModule.OnRaycastResult += OnRaycastResult;
                    break;
                case OBRORIO_Utility.UserType.PlayerMode:
                    OBRORIO_Col.VRInputModule.OnRayEnter += RayEnter;
                    OBRORIO_Col.VRInputModule.OnRayExit += RayExit;
                    OBRORIO_Col.VRInputModule.OnRaycastResult += OnRaycastResult;
                    break;
                default:
                    // Any other user type is rejected here, before the click listener is added.
                    throw new ArgumentOutOfRangeException();
            }

            OBRORIO_Manager.VRInput.OnClick.AddListener(OnClick);

            // Self-assignment forces the lazy getter, which captures the original rotation and
            // scale and places the cursor.
            Normal = Normal;

            if (!SelectAton)
            {
                SelectAton = Select.GetComponent<OBRORIO_AnimatonEvent>();
            }

            // The clip-end listener is attached only inside this branch, so only when ClickAton is
            // still empty at this point.
            if (!ClickAton)
            {
                ClickAton = Click.GetComponent<OBRORIO_AnimatonEvent>();
                ClickAton.OnClipEnd.AddListener(OnClickAnimFinish);
            }
        }

        private void Awake()
        {
            OBRORIO_Kit.DelayedInvoke(this, () => OBRORIO_Manager.IsInitFinish, OnInit,OBRORIO.Effect.OBRORIO_Typewriter.TimeModeType.Unscaled);
        }

        private void RayEnter()
        {
            CurrentState = StateType.Select;

            if (!SelectAton)
            {
                return;
            }
            
            // The select animation restarts on every entry. If no animation component exists, only
            // the visual changes.
            SelectAton.RePlay();
        }

        private void RayExit()
        {
            CurrentState = StateType.Normal;
        }

        /// <summary>
        /// After a click, the cursor shows Select again with its animation paused rather than
        /// replayed.
        /// </summary>
        private void OnClickAnimFinish()
        {
            if (SelectAton)
            {
                SelectAton.Pause();
            }

            CurrentState = StateType.Select;
        }

        public void OnClick()
        {
            // PlayerMode has no case, so clicks change nothing in that mode.
            switch (OBRORIO_Utility.L_UseType)
            {
                case OBRORIO_Utility.UserType.Server:
                    // On a server, only a monitor shows click feedback, and in every mode a
                    // selected object must exist.
                    if (!OBRORIO_Server.ServerInfo.IsMonitor)
                    {
                        return;
                    }

                    if (!OBRORIO_Col.VRInputModule.CurrentSelectObj)
                    {
                        return;
                    }

                    CurrentState = StateType.Click;
                    break;
                case OBRORIO_Utility.UserType.Client:
                    if (!OBRORIO_Col.VRInputModule.CurrentSelectObj)
                    {
                        return;
                    }

                    CurrentState = StateType.Click;
                    break;
            }
        }

        private void Update()
        {
            if (!enabled)
            {
                return;
            }

            // Outside Normal, the cursor stays where the last hit callback put it.
            if (CurrentState != StateType.Normal)
            {
                return;
            }

            ReSetPosition();
        }

        private void ReSetPosition()
        {
            if (!enabled)
            {
                return;
            }

            // The backing field is read directly, so nothing moves until the VRVisualfocus getter
            // has run.
            if (vrVisualfocus == null)
            {
                return;
            }

            vrVisualfocus.transform.position = L_MainCamera.transform.position + L_MainCamera.transform.forward * DefaultDistance;
            vrVisualfocus.transform.localRotation = originalRotation;
            // Scaling by DefaultDistance matches the hit callbacks, which scale by hit distance,
            // so the size stays the same when the cursor switches between resting and hitting.
            vrVisualfocus.transform.localScale = originalScale * DefaultDistance * Scale;
        }

        private void SetPosition(RaycastHit _hit)
        {
            if (VRVisualfocus == null)
            {
                return;
            }

            if (!enabled)
            {
                return;
            }

            VRVisualfocus.transform.position = _hit.point;

            // Scale rises in proportion to the hit distance, which keeps the on-screen size
            // roughly constant.
            VRVisualfocus.transform.localScale = originalScale * _hit.distance * Scale;

            // Only the Normal state lies flat on the surface. Select and Click keep the original
            // local rotation.
            if (CurrentState != StateType.Normal)
            {
                VRVisualfocus.transform.localRotation = originalRotation;
                return;
            }

            // Turns the cursor's forward axis onto the surface normal.
            VRVisualfocus.transform.rotation = Quaternion.FromToRotation(Vector3.forward, _hit.normal);
        }

        private void OnRaycastResult(RaycastResult _hit)
        {
            if (!enabled)
            {
                return;
            }

            // UGUI targets are placed from the screen position instead of the world hit point.
            if (OBRORIO_Col.VRInputModule.TargetIsUGUI)
            {
                SetUGUIPosition(_hit);
                return;
            }
            
            SetPosition(_hit);
        }

        private void SetPosition(RaycastResult _hit)
        {
            if (VRVisualfocus == null)
            {
                return;
            }
            
            VRVisualfocus.transform.position = _hit.worldPosition;
            
            VRVisualfocus.transform.localScale = originalScale * _hit.distance * Scale;

            if (CurrentState != StateType.Normal)
            {
                VRVisualfocus.transform.localRotation = originalRotation;
                return;
            }
  
            VRVisualfocus.transform.rotation = Quaternion.FromToRotation(Vector3.forward, _hit.worldNormal);
        }

        private void SetUGUIPosition(RaycastResult _hit)
        {
            if (VRVisualfocus == null)
            {
                return;
            }

            // The depth for the screen-to-world conversion is the distance from the camera to the
            // hit object's pivot, not to the exact hit point.
            float distanceToCamera = Vector3.Distance(_hit.gameObject.transform.position, MainCamera.transform.position);
            
            Vector3 screenPos = new Vector3(_hit.screenPosition.x, _hit.screenPosition.y, distanceToCamera);
            
            // Screen x and y are taken from the event, and z is that depth in world units in front
            // of the camera.
            Vector3 worldPosition =  MainCamera.ScreenToWorldPoint(screenPos);
            
            VRVisualfocus.transform.position = worldPosition;
            
            // Scale uses the event's reported distance, not the depth computed above.
            VRVisualfocus.transform.localScale = originalScale * _hit.distance * Scale;
            
            if (CurrentState != StateType.Normal)
            {
                VRVisualfocus.transform.localRotation = originalRotation;
                return;
            }
        
            VRVisualfocus.transform.rotation = Quaternion.FromToRotation(Vector3.forward, _hit.worldNormal);
        }
    }
}
