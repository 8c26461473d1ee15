/*
 * Keeps a double-click handler on the camera manager that takes a screenshot and hands the texture
 * to the effect manager, and re-registers that handler whenever the active scene's name changes.
 */
namespace OBRORIO
{
    using OBRORIO.NetWork;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    public class OBRORIO_C_Screenshot : OBRORIO_OBRORIO
    {
        private string sceneName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Start()
        {
            DA_CameraManager.Inl.DoubleClick += new Action(this.OnScreenshot);
            this.sceneName = SceneManager.GetActiveScene().name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Update()
        {
            // Scene changes are detected by name only, so reloading a scene with the same name
            // does not trigger re-registration.
            if (this.sceneName.Equals(SceneManager.GetActiveScene().name))
            {
                return;
            }

            this.sceneName = SceneManager.GetActiveScene().name;
            // Assigning null drops every handler on DoubleClick, including those added by other
            // components, and the next line leaves this one as its only subscriber.
            DA_CameraManager.Inl.DoubleClick = null;
            DA_CameraManager.Inl.DoubleClick += new Action(this.OnScreenshot);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnScreenshot()
        {
            // Both the client setting and the screenshot UI must allow the capture; if either
            // refuses, a double-click does nothing.
            if (!OBRORIO_Client.ClientInfo.IsScreenshot)
            {
                return;
            }

            if (!OBRORIO_UIScreenshot.CanScreenshot)
            {
                return;
            }

            Texture2D tex = DA_CameraManager.Inl.ScreenShot();
            OBRORIO_Manager.Effect.SetScreenshotTexture2D(tex);
        }
    }
}
