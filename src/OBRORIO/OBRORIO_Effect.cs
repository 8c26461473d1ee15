using System;

using UnityEngine;

namespace OBRORIO
{
    /// <summary>
    /// 视效系统
    /// </summary>
    public class OBRORIO_Effect
    {
        #region 眨眼模块

        /// <summary>
        /// 开眼(自定义)
        /// </summary>
        /// <param name="_duration"></param>
        /// <param name="_action"></param>
        public void OpenEye(float _duration, Action _action)
        {
            // Every method in this class forwards to the static OBRORIO_Blink or OBRORIO_UIScreenshot, so
            // this class holds no state of its own.
            OBRORIO_Blink.OpenEye(_duration, _action);
        }

        /// <summary>
        /// 开眼(自定义)
        /// </summary>
        /// <param name="_action"></param>
        public void OpenEye(Action _action)
        {
            OBRORIO_Blink.OpenEye(_action);
        }

        /// <summary>
        /// 闭眼(自定义)
        /// </summary>
        /// <param name="_duration"></param>
        /// <param name="_action"></param>
        public void CloseEye(float _duration, Action _action)
        {
            OBRORIO_Blink.CloseEye(_duration, _action);
        }

        /// <summary>
        /// 闭眼(自定义)
        /// </summary>
        /// <param name="_action"></param>
        public void CloseEye(Action _action)
        {
            OBRORIO_Blink.CloseEye(_action);
        }

        /// <summary>
        /// 闭眼-开眼(自定义)
        /// </summary>
        /// <param name="_close"></param>
        /// <param name="_open"></param>
        public void CloseOpenEye(Action _close, Action _open)
        {
            // Overload that leaves the durations to OBRORIO_Blink's defaults.
            OBRORIO_Blink.CloseOpenEye(_close, _open);
        }


        /// <summary>
        /// 闭眼-开眼(自定义)
        /// </summary>
        /// <param name="_closeDuration"></param>
        /// <param name="_close"></param>
        /// <param name="_openDuration"></param>
        /// <param name="_open"></param>
        public void CloseOpenEye(float _closeDuration, Action _close, float _openDuration, Action _open)
        {
            // The close and open durations are separate. _close runs at the end of the close step
            // and _open at the end of the open step.
            OBRORIO_Blink.CloseOpenEye(_closeDuration, _close, _openDuration, _open);
        }

        /// <summary>
        /// 闭眼-开眼(自定义)
        /// </summary>
        /// <param name="_duration"></param>
        /// <param name="_close"></param>
        /// <param name="_open"></param>
        public void CloseOpenEye(float _duration, Action _close, Action _open)
        {
            OBRORIO_Blink.CloseOpenEye(_duration, _close, _open);
        }

        #endregion

        #region 截图

        /// <summary>
        /// 载入屏幕截图
        /// </summary>
        /// <param name="_texture2D"></param>
        public void SetScreenshotTexture2D(Texture2D _texture2D)
        {
            // When CanScreenshot is false the texture is silently ignored and no effect opens.
            if (OBRORIO_UIScreenshot.CanScreenshot)
            {
                OBRORIO_UIScreenshot.OpenEffect(_texture2D);
            }
        }

        #endregion
    }
}
