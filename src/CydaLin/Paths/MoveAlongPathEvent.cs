/*
 * Fires UnityEvents at set distances along a path. After the base class moves the object in the
 * selected update loop, each event whose distance falls inside the span just travelled is invoked.
 * Each update method saves the old distance, lets the base class advance it, and fires events for
 * that span. When the move passes one path length, it wraps the distance and fires the extra span
 * crossed by the wrap. eventDistance and _events are matched by index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace CydaLin.Paths
{
    [AddComponentMenu("CydaLin/Path/Move Along Path Event")]
    public sealed class MoveAlongPathEvent : MoveAlongPath
    {
        /// <summary>
        /// 事件距离，发生在同样距离会正序调用
        /// </summary>
        public List<float> eventDistance = new List<float>();

        /// <summary>
        /// 事件发生的顺序与距离相对
        /// </summary>
        [SerializeField]
        public List<UnityEvent> _events;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EventInvoke(float now, float to)
        {
            // Mathf.Sign returns 1 for zero, so a step with no movement counts as forward.
            bool forward = Mathf.Sign(to - now) >= 0;
            // Negative distances are counted back from the end of the path: with length 10, -3
            // becomes 7, while positive values pass through unchanged.
            now = now < 0 ? path.length - Mathf.Abs(now) : Mathf.Abs(now);
            to = to < 0 ? path.length - Mathf.Abs(to) : Mathf.Abs(to);
            // Swapping the bounds for a backward move keeps now <= to, so the loop below checks
            // only one ascending range.
            if (!forward)
            {
                var temp = now;
                now = to;
                to = temp;
            }

            // Events fire in list order, so entries at equal distances fire front to back. _events
            // needs at least as many entries as eventDistance.
            for (int i = 0; i < eventDistance.Count; i++)
            {
                if (eventDistance[i] < now) continue;
                // The range is closed at both ends. From 2 to 5, events at 2 and 5 fire and 6 does
                // not, and an event on a shared boundary fires in both spans.
                if (eventDistance[i] <= to)
                {
                    _events[i].Invoke();
                }
            }
        }

        protected override void Update()
        {
            if (_updateMode != UpdateMode.Update)
            {
                return;
            }
            if (!isRuntime)
            {
                return;
            }
            // The old distance must be read before base.Update moves it, because it is the start
            // of the span.
            var lastDis = distance;
            base.Update();
            EventInvoke(lastDis, distance);
            if (isFall)
            {
                // Wrapping below the start: shift up one length, then fire the span from the old
                // distance down to zero and from the end down to the new distance.
                if (distance < -path.length || Mathf.Sign(lastDis) != Mathf.Sign(distance))
                {
                    distance += path.length;
                    EventInvoke(lastDis, 0);
                    EventInvoke(path.length, distance);
                }
            }
            else if (distance > path.length || Mathf.Sign(lastDis) != Mathf.Sign(distance))
            {
                // With length 10, distance 12 becomes 2 and the span 0 to 2 fires. The first call
                // has already covered the old distance up to 12.
                distance %= path.length;
                EventInvoke(0, distance);
            }
        }

        /// <summary>
        /// Same steps as Update, run only when _updateMode is LateUpdate.
        /// </summary>
        protected override void LateUpdate()
        {
            if (_updateMode != UpdateMode.LateUpdate)
            {
                return;
            }
            if (!isRuntime)
            {
                return;
            }
            var lastDis = distance;
            base.LateUpdate();
            EventInvoke(lastDis, distance);
            if (isFall)
            {
                if (distance < -path.length || Mathf.Sign(lastDis) != Mathf.Sign(distance))
                {
                    distance += path.length;
                    EventInvoke(lastDis, 0);
                    EventInvoke(path.length, distance);
                }
            }
            else if (distance > path.length || Mathf.Sign(lastDis) != Mathf.Sign(distance))
            {
                distance %= path.length;
                EventInvoke(0, distance);
            }
        }

        /// <summary>
        /// Same steps as Update, run only when _updateMode is FixedUpdate.
        /// </summary>
        protected override void FixedUpdate()
        {
            if (_updateMode != UpdateMode.FixedUpdate)
            {
                return;
            }
            if (!isRuntime)
            {
                return;
            }
            var lastDis = distance;
            base.FixedUpdate();
            EventInvoke(lastDis, distance);
            if (isFall)
            {
                if (distance < -path.length || Mathf.Sign(lastDis) != Mathf.Sign(distance))
                {
                    distance += path.length;
                    EventInvoke(lastDis, 0);
                    EventInvoke(path.length, distance);
                }
            }
            else if (distance > path.length || Mathf.Sign(lastDis) != Mathf.Sign(distance))
            {
                distance %= path.length;
                EventInvoke(0, distance);
            }
        }

        /// <summary>
        /// Writes con to the Unity console.
        /// </summary>
        public void _Debug(string con)
        {
            Debug.Log(con);
        }
    }
}
