using UnityEngine;

namespace CALROZA {
    /// <summary>指定したオブジェクトを追う：上下あり</summary>
    public partial class FollowTarget : MonoBehaviour {
        /// <summary>追いかける対象</summary>
        public Transform target;
        /// <summary>追いかける速度</summary>
        public float speed;
        /// <summary>対象からの距離</summary>
        public float distance;
        Vector3 velocity;

        /// <summary>
        /// When no target is set, OBRORIO.OBRORIO_OBRORIO.L_MainCamera's transform is used and stays assigned
        /// from then on.
        /// </summary>
        void Update() {
            if (target == null) {
                target = OBRORIO.OBRORIO_OBRORIO.L_MainCamera.transform;
            }
            Vector3 pos = target.transform.position + target.transform.forward * distance;
            // Keeps this object's own height, so it only trails the target horizontally.
            pos = new Vector3(pos.x, transform.position.y, pos.z);

            transform.position = Vector3.SmoothDamp(
                transform.position, pos, ref velocity, speed * Time.deltaTime);
            transform.LookAt(target);
        }
    }
}
