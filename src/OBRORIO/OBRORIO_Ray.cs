/*
 * Each frame, a ray is cast from the main camera along its forward direction to find a collider
 * carrying an event-system handler. The component then sends pointer enter and exit calls to that
 * handler. It raises OnRaycasthit on every frame with such a hit, OnRayItemEnter when the hit
 * handler changes, and OnRayItemExit when the ray leaves all handlers. LastUGUIItem holds the
 * handler currently entered and is shared with OnMonitorExit.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;

namespace OBRORIO
{
    [AddComponentMenu("OBRORIO/Input/OBRORIO_Ray")]
    [DisallowMultipleComponent]
    public class OBRORIO_Ray : OBRORIO_SDKServer
    {
        /// <summary>
        /// Backing delegate for OnRaycasthit, invoked directly by EyeRaycast.
        /// </summary>
        private Action<RaycastHit> acb;

        public event Action<RaycastHit> OnRaycasthit
        {
            // Read, combine, then compare-and-swap. If another thread replaced acb in between, the
            // swap fails and the loop retries with the new value, so no subscription is lost.
            add
            {
                Action<RaycastHit> oldv, newv;
                do
                {
                    oldv = acb;
                    newv = (Action<RaycastHit>)Delegate.Combine(oldv, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref acb, newv, oldv) != oldv);
            }

            remove
            {
                Action<RaycastHit> oldv, newv;
                do
                {
                    oldv = acb;
                    newv = (Action<RaycastHit>)Delegate.Remove(oldv, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref acb, newv, oldv) != oldv);
            }
        }

        public LayerMask m_ExclusionLayers; // 레이캐스팅은 충돌판정이므로 오브젝트가 충돌중인 벽 뒤에서 절호 보이지 않음.그래서 해당되는 레이어를 제외시키기 위한 옵션임.

        public bool ShowDebugRay;//기즈모로 표현되는 에디터에서 드로우레이 상태 온오프 옵션
        public bool AutoRayLength; // 레이 길이 자동 조정 옵션
        public float DebugRayLength; // 기즈모 레이가 표현될 길이
        public float DebugRayDuration; // 기즈모 레이가 표현될 시간
        public float RayLength; // 실제 레이캐스트가 적용될 길이

        /// <summary>
        /// acc backs OnRayItemEnter and acd backs OnRayItemExit. Both use the same compare-and-swap
        /// accessors.
        /// </summary>
        private Action acc, acd;

        public event Action OnRayItemEnter
        {
            add
            {
                Action oldv, newv;
                do
                {
                    oldv = acc;
                    newv = (Action)Delegate.Combine(oldv, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref acc, newv, oldv) != oldv);
            }

            remove
            {
                Action oldv, newv;
                do
                {
                    oldv = acc;
                    newv = (Action)Delegate.Remove(oldv, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref acc, newv, oldv) != oldv);
            }
        }

        public event Action OnRayItemExit
        {
            add
            {
                Action oldv, newv;
                do
                {
                    oldv = acd;
                    newv = (Action)Delegate.Combine(oldv, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref acd, newv, oldv) != oldv);
            }

            remove
            {
                Action oldv, newv;
                do
                {
                    oldv = acd;
                    newv = (Action)Delegate.Remove(oldv, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref acd, newv, oldv) != oldv);
            }
        }

        /// <summary>
        /// CurrentUGUIItem is the handler found this frame. LastUGUIItem is the one currently
        /// entered, and the two are compared by reference to detect a change.
        /// </summary>
        private IEventSystemHandler CurrentUGUIItem, LastUGUIItem;

        /// <summary>
        /// GameObject of the entered collider, cleared when the ray stops hitting anything.
        /// </summary>
        public GameObject CurrentSelect;

        protected override void Awake()
        {
            if (OBRORIO_Utility.L_UseType == UseType.Local) // 샘플로 구동중일 경우
            {
                base.Awake();
            }

            if (AutoRayLength) // 레이길이 자동 옵션이 true일 경우
            {
                // With a far clip plane of 1000, both the cast and the debug ray become 1000 units
                // long.
                RayLength = OBRORIO_OBRORIO.MainCamera.farClipPlane; // 레이길이를 메인카메라 플레인 값으로 설정
                DebugRayLength = OBRORIO_OBRORIO.MainCamera.farClipPlane; // 기즈모 레이 길이를 메인카메라 플레인 값으로 설정
            }
        }

        private void OnEnable()
        {
            
        }
        private void Update()
        {
            if (!enabled) return;

            // The debug line uses DebugRayLength, while the cast uses RayLength, so the drawn line
            // can differ from the tested ray.
            if (ShowDebugRay) Debug.DrawRay(OBRORIO_OBRORIO.L_MainCamera.transform.position, OBRORIO_OBRORIO.L_MainCamera.transform.forward * DebugRayLength, Color.blue, DebugRayDuration);

            // The raycast runs only in local mode on a monitor.
            if (OBRORIO_Utility.L_UseType == UseType.Local && OBRORIO_Server.ServerInfo.IsMonitor) EyeRaycast();
        }

        private void EyeRaycast()
        {
            RaycastHit l_Hit;
            // The field is passed as Physics.Raycast's layer mask, so only colliders on the layers
            // it selects can be hit.
            if (Physics.Raycast(new Ray(OBRORIO_OBRORIO.L_MainCamera.transform.position, OBRORIO_OBRORIO.L_MainCamera.transform.forward), out l_Hit, RayLength, m_ExclusionLayers))
            {
                CurrentUGUIItem = l_Hit.collider.GetComponent<IEventSystemHandler>();

                // A hit on a collider without a handler returns here without any exit, so the
                // previously entered item stays entered.
                if (CurrentUGUIItem == null) return;

                // Raised on every frame that hits a handler, not only on a change.
                if (acb != null) acb(l_Hit);

                // Staying on the same handler across frames sends no repeated enter.
                if (CurrentUGUIItem != LastUGUIItem)
                {
                    // The old item exits before the new one enters, so two items are never entered
                    // at once. Enter and exit are sent only to handlers that implement them, and
                    // they receive null event data.
                    if (LastUGUIItem != null)
                    {
                        (LastUGUIItem as IPointerExitHandler)?.OnPointerExit(null);

                        LastUGUIItem = null;
                    }

                    // When the ray moves straight from one item to another, only OnRayItemEnter is
                    // raised, not OnRayItemExit.
                    if (acc != null) acc();

                    (CurrentUGUIItem as IPointerEnterHandler)?.OnPointerEnter(null);

                    CurrentSelect = l_Hit.collider.gameObject;

                    LastUGUIItem = CurrentUGUIItem;
                }
            }
            else
            {
                // Exit is sent only if an item was entered. Clearing all three fields makes the
                // next hit count as a fresh enter.
                if (LastUGUIItem != null)
                {
                    (LastUGUIItem as IPointerExitHandler)?.OnPointerExit(null);

                    if (acd != null) acd();

                    CurrentUGUIItem = null;
                    LastUGUIItem = null;
                    CurrentSelect = null;
                }
            }
        }

        /// <summary>
        /// LastUGUIItem is left set here, so a later hit on the same handler is not treated as a
        /// new enter.
        /// </summary>
        protected override void OnMonitorExit()
        {
            base.OnMonitorExit();

            if (LastUGUIItem != null)
            {
                (LastUGUIItem as IPointerExitHandler)?.OnPointerExit(null);

                if (acd != null) acd();
            }
        }

        protected override void OnDestroy()
        {
            // Base cleanup runs only in local mode, matching the conditional base.Awake.
            if (OBRORIO_Utility.L_UseType == UseType.Local) base.OnDestroy();
        }


    }
}
