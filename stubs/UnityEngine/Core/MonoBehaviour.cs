// Stands in for the Unity engine: MonoBehaviour (lifecycle messages run by the stand-in player loop, coroutines, Invoke).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal Messages m_Messages;
        [NonSerialized] internal bool m_Awoken, m_EnableCalled, m_Started, m_StartQueued;

        public Coroutine StartCoroutine(IEnumerator routine) { return Scheduler.Start(this, routine, null); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.FindByName(GetType(), methodName, value != null, value);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)Messages.Call(this, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            return Scheduler.Start(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine) { Scheduler.Stop(this, c => c.m_Root == routine); }
        public void StopCoroutine(Coroutine routine) { Scheduler.Stop(this, c => c == routine); }
        public void StopCoroutine(string methodName) { Scheduler.Stop(this, c => c.m_MethodName == methodName); }
        public void StopAllCoroutines() { Scheduler.StopAll(this); }

        // Calls the named method (any visibility, no parameter) after time seconds of game time.
        public void Invoke(string methodName, float time) { Scheduler.AddInvoke(this, methodName, time); }

        public static void print(object message) { Debug.Log(message); }
    }
}
