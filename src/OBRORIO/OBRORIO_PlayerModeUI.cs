/*
 * Drives a world-space canvas that Escape toggles and a scrollbar that eases toward a target
 * value. Opening places the canvas one unit in front of the main camera and turns it toward the
 * camera. Each scene load rebinds the canvas camera and hides it. scrollLeft and scrollRight move
 * the target by a step sized from the number of children under SceneRoot, and Update clamps the
 * target to 0..1 and eases the bar toward it.
 */
using UnityEngine;
using UnityEngine.UI;


namespace OBRORIO {
    public class OBRORIO_PlayerModeUI : OBRORIO_OBRORIO {

        /// 场景VR UI显隐控制
        [SerializeField]
        Canvas SingleCanvas;
        /// 多场景控制
        [SerializeField]
        Scrollbar scrollbar;
        [SerializeField]
        GameObject SceneRoot;
        [SerializeField]
        float sceneCount;
        [SerializeField]
        float targetValue;
        [SerializeField]
        float scrollTime;

        /// <summary>
        /// UnShowSingleUI also clears this flag, so after a scene load the next Escape opens the
        /// canvas again.
        /// </summary>
        bool IsShow = false;
        #region 初始化
        void Start() {
            targetValue = scrollbar.value;
            SingleCanvas.worldCamera = L_MainCamera.GetComponent<Camera>();
            // Without SceneRoot, sceneCount keeps its inspector value.
            if (SceneRoot) {
                sceneCount = SceneRoot.transform.childCount;
            }
        }
        #endregion
        #region 生命周期
        public void OnLevelWasLoaded(int level) {
            SingleCanvas.worldCamera = L_MainCamera.GetComponent<Camera>();
            UnShowSingleUI();
        }
        void Update() {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                IsShow = !IsShow;
                if (IsShow) {
                    ShowSingleUI();
                } else {
                    UnShowSingleUI();
                }
            }
            targetValue = Mathf.Clamp(targetValue, 0, 1);
            // scrollTime is the per-frame interpolation fraction: at 0.1 the bar closes a tenth of
            // the remaining gap each frame.
            scrollbar.value = Mathf.Lerp(scrollbar.value, targetValue, scrollTime);
        }
        #endregion
        #region UI操作
        /// 打开VRUI
        public void ShowSingleUI() {
            // The point (0,0,1) is in camera space, so the canvas lands one unit along the
            // camera's view direction.
            transform.position = L_MainCamera.transform.TransformPoint(0, 0, 1f);
            Debug.Log(L_MainCamera.transform.eulerAngles);
            transform.LookAt(L_MainCamera.transform);
            SingleCanvas.gameObject.SetActive(true);
        }
        /// 关闭VRUI
        public void UnShowSingleUI() {
            IsShow = false;
            SingleCanvas.gameObject.SetActive(false);
        }

        /// 左滚动
        public void scrollLeft() {
            if (sceneCount >= 4) {
                // Step is 1/(n-3): with 7 children each press moves 0.25, so four presses cross
                // the whole bar. Below 4 children nothing moves, which also keeps n-3 from
                // reaching zero.
                targetValue += 1 / (sceneCount - 3);
            }
        }
        /// 右滚动
        public void scrollRight() {
            if (sceneCount >= 4) {
                targetValue -= 1 / (sceneCount - 3);
            }
        }
        #endregion
    }
}
