/*
 * Serializable value pair of an integer index and a float time, set by the constructor or
 * overwritten in place by Set.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace CydaLin.Paths
{
    [Serializable]
    public struct Location
    {
        public int index;
        public float time;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Location(int index, float time)
        {
            this.index = index;
            this.time = time;
        }

        /// <summary>
        /// Set changes this struct instance in place, so calling it on a copy leaves the original
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Set(int index, float time)
        {
            this.index = index;
            this.time = time;
        }
    }
}
