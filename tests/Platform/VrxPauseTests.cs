using System.Reflection;
using Baidu.VR;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Platform
{
    public class VrxPauseTests
    {
        static float BrightnessLevel(VRXPauseBase pause, out bool showing)
        {
            // brightnessCtrl is private, so it is read by reflection and the name must match the
            // field. A null controller means nothing has been dimmed yet, which reads as level 0
            // and not showing.
            var ctrl = (Brightness.Controller)typeof(VRXPauseBase)
                .GetField("brightnessCtrl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pause);
            showing = ctrl != null && ctrl.Showing;
            return ctrl == null ? 0f : ctrl.Level;
        }

        [Fact]
        public void PauseNotificationDimsStopsTimeAndAudioThenPlayRestoresThem()
        {
            TestLab.Reset();
            // The reports are cleared, so the last entry comes from this test's notifications.
            SocketClientSingleton.Reports.Clear();
            var canvas = new GameObject("PauseCanvas").AddComponent<PauseCanvas_>();
            var music = new GameObject("Music").AddComponent<AudioSource>();
            // The music is playing before the pause, so its stop and resume can both be seen.
            music.Play();
            var pause = new GameObject("VRX").AddComponent<VRXPauseBase>();
            pause.Brightness = 0.3f;
            pause.Text = "已暂停";
            // One frame lets the components start before the notification.
            PlayerLoop.Tick(0.1f);

            VRX.Notify(VRXNotify.NOTIFY_PAUSE);

            Assert.Equal(PauseStatus.Pause, pause.Status);
            Assert.Equal(0f, Time.timeScale);
            Assert.False(music.isPlaying);
            Assert.Equal(0.3f, BrightnessLevel(pause, out bool dimmed));
            Assert.True(dimmed);
            Assert.True(canvas.Showing);
            Assert.Equal("已暂停", canvas.Text);
            Assert.Contains("\"status\":4", SocketClientSingleton.Reports[SocketClientSingleton.Reports.Count - 1]);

            VRX.Notify(VRXNotify.NOTIFY_PLAY);

            Assert.Equal(PauseStatus.Playing, pause.Status);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(music.isPlaying);
            BrightnessLevel(pause, out dimmed);
            Assert.False(dimmed);
            Assert.False(canvas.Showing);
            Assert.Contains("\"status\":2", SocketClientSingleton.Reports[SocketClientSingleton.Reports.Count - 1]);
        }

        [Fact]
        public void AudioStartedDuringThePauseIsHeldAndResumedWithTheRest()
        {
            TestLab.Reset();
            var late = new GameObject("Late").AddComponent<AudioSource>();
            var pause = new GameObject("VRX").AddComponent<VRXPauseBase>();
            pause.Text = "";
            PlayerLoop.Tick(0.1f);

            VRX.Notify(VRXNotify.NOTIFY_PAUSE);
            late.Play();
            // A source started while paused is stopped by the next frame.
            PlayerLoop.Tick(0.1f);
            Assert.False(late.isPlaying);

            VRX.Notify(VRXNotify.NOTIFY_PLAY);
            Assert.True(late.isPlaying);
            // No pause canvas is built here, so the check holds whether or not one exists.
            Assert.False(Singleton2<PauseCanvas>.IsInstanceValid && Singleton2<PauseCanvas>.Instance.Showing);
        }
    }
}
