using System;
using System.Collections.Generic;
using UnityEngine;

namespace CydaLin.Paths
{
    /// <summary>
    /// A path through its nodes (positions local to this transform), joined by straight segments.
    /// </summary>
    [AddComponentMenu("CydaLin/Path/Path")]
    public class Path : MonoBehaviour
    {
        /// <summary>
        /// Keyframes laid along the path for a target component.
        /// </summary>
        [Serializable]
        public class KeyframeList
        {
        }

        public List<Vector3> nodes = new List<Vector3>();

        /// <summary>
        /// The length of the path in world units.
        /// </summary>
        public float length
        {
            get
            {
                float sum = 0f;
                for (int i = 1; i < nodes.Count; i++)
                {
                    sum += Vector3.Distance(transform.TransformPoint(nodes[i - 1]), transform.TransformPoint(nodes[i]));
                }
                return sum;
            }
        }

        /// <summary>
        /// The world point at the given distance from the first node; a negative distance counts back
        /// from the end, and the point stays between the first and the last node.
        /// </summary>
        public Vector3 GetPointByLength(float distance)
        {
            if (nodes.Count == 0)
                return transform.position;

            float total = length;
            distance = distance < 0 ? total - Mathf.Abs(distance) : distance;
            distance = Mathf.Clamp(distance, 0f, total);

            for (int i = 1; i < nodes.Count; i++)
            {
                Vector3 a = transform.TransformPoint(nodes[i - 1]);
                Vector3 b = transform.TransformPoint(nodes[i]);
                float segment = Vector3.Distance(a, b);
                if (distance <= segment && segment > 0f)
                    return Vector3.Lerp(a, b, distance / segment);
                distance -= segment;
            }
            return transform.TransformPoint(nodes[nodes.Count - 1]);
        }
    }
}
