/*
 * Adds swipe detection to the inherited button: the press position is stored on down, and on
 * release, when IsCheckDirection is set, the movement is classified by CheckDirection and the
 * matching Up, Down, Left or Right event fires. A detected swipe suppresses the following click,
 * so one gesture raises either a direction event or a click.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;


namespace OBRORIO.UI
{
    [AddComponentMenu("OBRORIO/UI/Button/OBRORIO_ButtonDirection")]
    public class OBRORIO_ButtonDirection : OBRORIO_ButtonDuration
    {
        /// <summary>
        /// Minimum pointer travel, in the screen pixels of PointerEventData.position, that counts
        /// as a swipe.
        /// </summary>
        [HideInInspector]
        public float SwipeWidth;

        private Vector2 StartPoint;
        private Vector2 EndPoint;

        [HideInInspector]
        public UnityEvent Event_Up;
        [HideInInspector]
        public UnityEvent Event_Down;
        [HideInInspector]
        public UnityEvent Event_Left;
        [HideInInspector]
        public UnityEvent Event_Right;

        [HideInInspector]
        public EventType eventType;

        [HideInInspector]
        public bool IsCheckDirection;
        BMDirection direction;
        
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        void Start()
        {

        }
        

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDown(PointerEventData eventData)
        {
            base.OnDown(eventData);
            StartPoint = eventData.position;
            // Cleared on every press so an earlier swipe cannot block this gesture's click.
            direction = BMDirection.NONE;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnUp(PointerEventData eventData)
        {
            base.OnUp(eventData);
            EndPoint = eventData.position;
            // EndPoint is recorded even when detection is off; direction then stays NONE and the
            // click goes through.
            if (!IsCheckDirection) return;
            
            direction = CheckDirection(StartPoint, EndPoint, SwipeWidth);
            if (direction == BMDirection.NONE)
            {
                return;
            }

            OnDirection(direction);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnClick(PointerEventData eventData)
        {
            // Unity raises click after up, so direction already holds the result of this release.
            if (direction != BMDirection.NONE) return;
            base.OnClick(eventData);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDirection(BMDirection _direction)
        {
            switch (_direction)
            {
                case BMDirection.Up:
                    Event_Up.Invoke();
                    break;
                case BMDirection.Down:
                    Event_Down.Invoke();
                    break;
                case BMDirection.Left:
                    Event_Left.Invoke();
                    break;
                case BMDirection.Right:
                    Event_Right.Invoke();
                    break;
                case BMDirection.NONE:
                    break;
            }
        }

        /// <summary>
        /// Each member is its own power of two so values can be OR-combined; the trailing comments
        /// give the bit position.
        /// </summary>
        [System.Flags]
        public enum EventType
        {
            Click = 1,//0
            Up = 2,//1
            Down = 4,//2
            Left = 8,//3
            Right = 16,//4
            Reach = 32//5
        }
    }
}
