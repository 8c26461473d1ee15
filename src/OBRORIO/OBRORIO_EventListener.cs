using UnityEngine;
using System.Runtime.CompilerServices;
using vJiGl01UUJfXfNWas3;

namespace OBRORIO
{
    /// <summary>
    /// Static facade over one shared OBRORIO_Listener; all registrations in the process go to the same
    /// event bus regardless of caller.
    /// </summary>
    public class OBRORIO_EventListener
    {
        /// <summary>
        /// 示例类
        /// </summary>
        private static OBRORIO_Listener listener=new OBRORIO_Listener();

        /// <summary>
        /// 注册事件
        /// </summary>
        /// <param name="_eventName">事件名称</param>
        /// <param name="_event">无参数事件</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void  OBRORIO_AddEventListener(string _eventName, System.Action _event)
        {
            if (listener == null)
            {
                // Logs instead of throwing so a missing bus does not break the caller; the
                // registration is then silently lost.
                Debug.Log(_Encoder.DecryptString_1("zC71TifjPKYZZ6B"));
                return;
            }
            listener.AddEventListener(_eventName, _event);
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="_eventName"></param>
        /// <param name="_event"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OBRORIO_AddEventListener<T>(string _eventName, System.Action<T> _event)
        {
            if (listener == null)
            {
                Debug.Log(_Encoder.DecryptString_1("zC71TifjPKYZZ6B"));
                return;
            }
            // Typed and untyped registrations are separate overloads; a listener must be triggered
            // with the same payload type it was added with.
            listener.AddEventListener<T>(_eventName, _event);
        }

        /// <summary>
        /// 触发事件
        /// </summary>
        /// <param name="_eventName"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OBRORIO_TriggerEvent(string _eventName)
        {
            if (listener == null)
            {
                Debug.Log(_Encoder.DecryptString_1("zC71TifjPKYZZ6B"));
                return;
            }
            listener.TriggerEvent(_eventName);
        }

        /// <summary>
        /// 触发事件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="_eventName"></param>
        /// <param name="_Data"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OBRORIO_TriggerEvent<T>(string _eventName, T _Data)
        {
            if (listener == null)
            {
                Debug.Log(_Encoder.DecryptString_1("zC71TifjPKYZZ6B"));
                return;
            }
            // The payload type T is taken from the call site, so passing a derived or boxed value
            // may not match a listener registered with a different T.
            listener.TriggerEvent<T>(_eventName, _Data);
        }

        /// <summary>
        /// 移除事件监听器
        /// </summary>
        /// <param name="_eventName">事件名称</param>
        /// <param name="_event">无参数事件</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OBRORIO_RemoveEventListener(string _eventName, System.Action _event)
        {
            if (listener == null)
            {
                Debug.Log(_Encoder.DecryptString_1("zC71TifjPKYZZ6B"));
                return;
            }
            // Removal needs the same delegate instance or method target that was added; a fresh
            // lambda will not match.
            listener.RemoveEventListener(_eventName, _event);
        }

        /// <summary>
        /// 移除事件监听器
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="_eventName"></param>
        /// <param name="_event"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OBRORIO_RemoveEventListener<T>(string _eventName, System.Action<T> _event)
        {
            if (listener == null)
            {
                Debug.Log(_Encoder.DecryptString_1("zC71TifjPKYZZ6B"));
                return;
            }
            listener.RemoveEventListener<T>(_eventName, _event);
        }
    }
}
