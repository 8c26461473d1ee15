/*
 * Routes animator state callbacks to clip handlers by animator name. One shared instance lives in
 * a static field: it registers itself in Start, or the Instance getter creates one on a new
 * GameObject. OnEnter, OnUpdate and OnExit each find the ClipEvents entry whose Ator name matches
 * and pass the state info to it.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace OBRORIO
{
    [AddComponentMenu("OBRORIO/Action/OBRORIO_AnimatorCol")]
    public class OBRORIO_AnimatorCol : OBRORIO_OBRORIO
    {
        public static OBRORIO_AnimatorCol _inl;
        public bool ChangeSceneDestroy;
        public OBRORIO_ClipBase[] ClipEvents;

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Start()
        {
            OBRORIO_AnimatorCol._inl = this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Update()
        {
        }

        public static OBRORIO_AnimatorCol Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_inl == null)
                {
                    // Unity's null check is also true for a destroyed component, so a destroyed
                    // instance is replaced here as well. The new one starts with an empty
                    // ClipEvents array, so its lookups match nothing until entries are added.
                    _inl = new GameObject("OBRORIO_AnimatorCol").AddComponent<OBRORIO_AnimatorCol>();
                    _inl.ClipEvents = new OBRORIO_ClipBase[0];
                }
                return _inl;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnLevelWasLoaded()
        {
            if (ChangeSceneDestroy)
            {
                // Clearing the reference makes the next Instance access build a fresh router
                // instead of reusing this one.
                _inl = null;
            }
        }

        /// <summary>
        /// Searches in order and returns the first index whose Ator name matches. It returns -1
        /// when nothing matches, and also as soon as it meets an entry with a null Ator, even if a
        /// later entry would match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int CheckClipIndex(string _ator)
        {
            for (int i = 0; i < ClipEvents.Length; i++)
            {
                if (ClipEvents[i].Ator == null)
                {
                    Debug.Log("检测到Clip事件冗余！请选择移除事件对象或者删除对象！");
                    return -1;
                }
                else if (ClipEvents[i].Ator.name == _ator)
                {
                    return i;
                }
                else
                {
                    continue;
                }
            }
            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnter(string _AtorName, AnimatorStateInfo _StateClip)
        {
            int _ClipIndex = CheckClipIndex(_AtorName);
            try
            {
                // Only the upper bound is checked. An index of -1 from the lookup makes the array
                // access throw, and the catch logs that index instead.
                if (_ClipIndex < ClipEvents.Length)
                {
                    ClipEvents[_ClipIndex].OnClipEnter(_StateClip);
                }
            }
            catch
            {
                Debug.Log("Clip事件为空:" + _ClipIndex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnUpdate(string _AtorName, AnimatorStateInfo _StateAlip)
        {
            int _ClipIndex = this.CheckClipIndex(_AtorName);
            if (_ClipIndex >= 0 && _ClipIndex < ClipEvents.Length)
            {
                ClipEvents[_ClipIndex].OnAlipUpdate(_StateAlip);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnExit(string _AtorName, AnimatorStateInfo _StateAlip)
        {
            int ClipIndex = this.CheckClipIndex(_AtorName);
            if (ClipIndex >= 0 && ClipIndex < ClipEvents.Length)
            {
                ClipEvents[ClipIndex].OnAlipExit(_StateAlip);
            }
        }
    }
}
