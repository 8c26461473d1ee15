/*
 * Handlers are kept under string event names, and each name holds at most one delegate.
 * AddEventListener stores a handler under a name. TriggerEvent calls the stored handler only if
 * its delegate type matches the trigger's signature, with or without one data argument.
 * RemoveEventListener deletes the name's entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace OBRORIO
{
    public class OBRORIO_Listener
    {
        Dictionary<string, Delegate> listener;

        public Dictionary<string, Delegate> Listener
        {
            get
            {
                return listener;
            }
        }

        void OnCheckInit(string _eventName)
        {
            // An existing name is left as it is, so a repeated add reaches the assignment below
            // without a duplicate-key error.
            if (listener.ContainsKey(_eventName)) return;
            else listener.Add(_eventName, null);
        }

        public void AddEventListener(string _eventName, Action _event)
        {
            OnCheckInit(_eventName);
            // Plain assignment, not Delegate.Combine: a second add under the same name replaces
            // the first handler.
            listener[_eventName] = _event;
        }

        public void AddEventListener<T>(string _eventName, Action<T> _event)
        {
            OnCheckInit(_eventName);
            listener[_eventName] = _event;
        }

        public void TriggerEvent(string _eventName)
        {
            Delegate l;
            if (listener.TryGetValue(_eventName, out l))
            {
                // Each invocation-list entry is cast to Action. A handler stored as Action<T>
                // fails the cast and is skipped without error.
                foreach(Delegate item in l.GetInvocationList()) 
                {
                    Action action = item as Action;

                    if(action != null)
                    {
                        action();
                    }
                }
            }
        }

        public void TriggerEvent<T>(string _eventName, T _data)
        {
            Delegate l;
            if (listener.TryGetValue(_eventName, out l))
            {
                foreach (Delegate item in l.GetInvocationList())
                {
                    // The cast is exact, so a handler stored as Action<int> is skipped when the
                    // event is triggered with a string.
                    Action<T> action = item as Action<T>;

                    if (action != null)
                    {
                        action(_data);
                    }
                }
            }
        }

        public void RemoveEventListener(string _eventName, Action _event)
        {
            if (listener.ContainsKey(_eventName))
            {
                if (listener[_eventName] != null)
                {
                    listener[_eventName] = (Action)Delegate.Remove(listener[_eventName], _event);

                    // After the delegate is removed, the whole entry is deleted. Any other handler
                    // left in it goes too, and the name is no longer present.
                    listener.Remove(_eventName);
                }
            }
        }

        public void RemoveEventListener<T>(string _eventName, Action<T> _event)
        {
            if (listener.ContainsKey(_eventName))
            {
                if (listener[_eventName] != null)
                {
                    listener[_eventName] = (Action<T>)Delegate.Remove(listener[_eventName], _event);

                    // Like the non-generic overload, this deletes the entry whether or not the
                    // removed delegate matched.
                    listener.Remove(_eventName);
                }
            }
        }
    }
}
