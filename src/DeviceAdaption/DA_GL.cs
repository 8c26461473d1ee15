using System;
using System.Collections.Generic;

namespace DeviceAdaption
{
    /// <summary>
    /// Device-level view of the eye effect: its current state, whether a picture is shown on the
    /// blanked screen, and the predicates that say the screen should be blank.
    /// </summary>
    public static class DA_GL
    {
        private static readonly List<Func<bool>> blankscreenFuncs = new List<Func<bool>>();

        /// <summary>
        /// Show a picture instead of plain black while the screen is blanked.
        /// </summary>
        public static bool showPicWithBlankScreen;

        /// <summary>
        /// The state of the eye effect on the main eye camera; none before one exists.
        /// </summary>
        public static EyeType eyeType
        {
            get { return DA_GLEye.ins != null ? DA_GLEye.ins.GetEyeType : EyeType.none; }
        }

        public static void AddBlankscreenFunc(Func<bool> _func)
        {
            blankscreenFuncs.Add(_func);
        }
    }
}
