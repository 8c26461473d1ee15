/*
 * Serializable data record pairing a Path keyframe list with a Unity component and an integer last
 * index.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace CydaLin.Paths
{
    [Serializable]
    public class KeyframeListTargetComponentPair
    {
        public Path.KeyframeList keyframeList;
        public Component targetComponent;
        public int lastIndex;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public KeyframeListTargetComponentPair() { }
    }
}
