using UnityEngine;

namespace CydaLin.Paths
{
    /// <summary>
    /// Moves this object along a path: distance grows by speed each step of the chosen update mode
    /// and the object is put at that distance on the path.
    /// </summary>
    [AddComponentMenu("CydaLin/Path/Move Along Path")]
    public class MoveAlongPath : MonoBehaviour
    {
        public Path path;

        /// <summary>
        /// Units per second along the path; negative moves back.
        /// </summary>
        public float speed;

        /// <summary>
        /// The distance from the path's first node.
        /// </summary>
        public float distance;

        [SerializeField]
        protected UpdateMode _updateMode = UpdateMode.Update;

        /// <summary>
        /// Whether the object moves at run time.
        /// </summary>
        public bool isRuntime = true;

        /// <summary>
        /// Whether the object runs the path backward (from the end toward the start).
        /// </summary>
        public bool isFall;

        protected virtual void Update()
        {
            if (_updateMode == UpdateMode.Update)
                Move(Time.deltaTime);
        }

        protected virtual void LateUpdate()
        {
            if (_updateMode == UpdateMode.LateUpdate)
                Move(Time.deltaTime);
        }

        protected virtual void FixedUpdate()
        {
            if (_updateMode == UpdateMode.FixedUpdate)
                Move(Time.fixedDeltaTime);
        }

        void Move(float deltaTime)
        {
            if (!isRuntime || path == null)
                return;
            distance += speed * deltaTime;
            transform.position = path.GetPointByLength(distance);
        }
    }
}
