using System.Collections.Generic;
using OBRORIO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Platform
{
    public class LabHelperTests
    {
        [Fact]
        public void ToolboxControlRegistersItsRangeAndHoldsTheToolOffTheBench()
        {
            TestLab.Reset();
            var tool = new GameObject("PenBox");
            // Inactive while configured, so the control registers with these values when it is
            // enabled.
            tool.SetActive(false);
            tool.tag = "Grab Object";
            tool.transform.localPosition = new Vector3(0.2f, 0.1f, 0f);
            var tc = tool.AddComponent<TCControler>();
            tc.tcType = 1;
            tc.isCheckMinMax = true;
            tc.tcRotate = new Vector3(90f, 0f, 0f);
            tc.min = new Vector3(-4f, 0f, 0f);
            tc.max = new Vector3(4f, 4f, 0f);
            tool.SetActive(true);
            PlayerLoop.Tick(0.02f);

            // The registered record holds its own copy of the settings; a later change to tc.max
            // shows only after Refresh.
            Lab3D.TranslateControl registered = Lab3D.FindTCByGameObject(tool);
            Assert.NotNull(registered);
            Assert.Equal(1, registered.type);
            Assert.True(registered.isCheckMinMax);
            Assert.Equal(new Vector3(4f, 4f, 0f), registered.max);
            Assert.Equal(new Vector3(-4f, 0f, 0f), registered.min);

            // Off the bench layer a stray move is undone on the next frame.
            tool.transform.localPosition = new Vector3(1f, 1f, 1f);
            PlayerLoop.Tick(0.02f);
            Assert.Equal(new Vector3(0.2f, 0.1f, 0f), tool.transform.localPosition);

            // On the bench it may move, and the new place is the one kept.
            tool.layer = LayerMask.NameToLayer("Physical Bench");
            tool.transform.localPosition = new Vector3(0.5f, 0.1f, 0f);
            PlayerLoop.Tick(0.02f);
            // Off the bench again, the place restored is the last one taken on the bench, (0.5,
            // 0.1, 0), not the starting place.
            tool.layer = 0;
            tool.transform.localPosition = new Vector3(3f, 3f, 3f);
            PlayerLoop.Tick(0.02f);
            Assert.Equal(new Vector3(0.5f, 0.1f, 0f), tool.transform.localPosition);

            tc.max = new Vector3(2f, 2f, 0f);
            tc.Refresh();
            Assert.Equal(new Vector3(2f, 2f, 0f), Lab3D.FindTCByGameObject(tool).max);
            // RemoveTC takes the record out of Lab3D, so the lookup then returns null.
            tc.RemoveTC();
            Assert.Null(Lab3D.FindTCByGameObject(tool));
        }

        [Fact]
        public void TimedActionsRunOneAfterAnotherAndTheTimerObjectEndsHidden()
        {
            TestLab.Reset();
            var timer = new GameObject("Timer").AddComponent<OBRORIO_TimerEvent>();
            var fired = new List<string>();
            var at = new List<float>();
            Assert.True(timer.StartTimer(new TimeAction(1f, () => { fired.Add("pour"); at.Add(Time.time); }),
                new TimeAction(2f, () => { fired.Add("shake"); at.Add(Time.time); })));
            // A second StartTimer while a sequence is running returns false, and its action never
            // fires.
            Assert.False(timer.StartTimer(new TimeAction(0.5f, () => fired.Add("refused"))));

            // 40 frames of 0.1 make 4 seconds, which is past the 3 seconds both actions need.
            PlayerLoop.Run(40, 0.1f);

            // Each time counts from the action before it (to within a frame).
            Assert.Equal(new[] { "pour", "shake" }, fired);
            Assert.InRange(at[0], 0.95f, 1.05f);
            // The second action fires at 1 + 2 = 3; the range allows for frame steps of 0.1.
            Assert.InRange(at[1], 2.85f, 3.05f);
            Assert.False(timer.gameObject.activeSelf);
            Assert.False(timer.IsRun);
        }

        [Fact]
        public void ATimerHiddenByItsOwnActionTakesTheNextSequence()
        {
            TestLab.Reset();
            var timer = new GameObject("Timer").AddComponent<OBRORIO_TimerEvent>();
            var fired = new List<string>();
            // The first action hides the timer, so the second never runs, yet the hidden timer
            // must still accept a new sequence.
            Assert.True(timer.StartTimer(new TimeAction(0.5f, () => timer.SetActiveObj(false)),
                new TimeAction(1f, () => fired.Add("after hiding"))));
            PlayerLoop.Run(20, 0.1f);

            Assert.True(timer.StartTimer(new TimeAction(0.5f, () => fired.Add("next"))));
            PlayerLoop.Run(20, 0.1f);
            Assert.Equal(new[] { "next" }, fired);
        }

        /// <summary>
        /// A part with one "PN" link point whose range is ±0.01 on each axis around near.
        /// </summary>
        static LabObject Tube(string name, Vector3 near)
        {
            LabObject tube = TestLab.Part(name, near);
            Lab3D.LinkToProperty foot = TestLab.LinkTo("PN", "ShiGuan", near);
            foot._rangeMin = new Vector3(-0.01f, -0.01f, -0.01f);
            foot._rangeMax = new Vector3(0.01f, 0.01f, 0.01f);
            tube.linkToPropertys.Add(foot);
            return tube;
        }

        [Fact]
        public void ClampSitsOnTheDeskCarriesItsLinkPointAndTakesOneTube()
        {
            TestLab.Reset();
            // The clamp is lifted from the desktop's lower y of 0.75: 0.75 + 0.0037 = 0.7537.
            Lab3D.labScene.desktopMin = new Vector3(-1f, 0.75f, -0.5f);
            Lab3D.labScene.desktopMax = new Vector3(1f, 2f, 0.5f);
            var clampGo = new GameObject("JiaZi_1");
            clampGo.transform.position = new Vector3(0.1f, 0.2f, 0f);
            clampGo.AddComponent<JiaZi_Linke>();
            PlayerLoop.Tick(0.02f);

            LabObject clamp = Lab3D.FindLabObjectByGameObject(clampGo);
            Assert.NotNull(clamp);
            // Below the desk it is lifted onto it, 0.0037 above the desktop.
            Assert.Equal(0.7537f, clampGo.transform.position.y, 4);

            clampGo.transform.position = new Vector3(0.5f, 0.9f, 0.2f);
            PlayerLoop.Tick(0.02f);
            Lab3D.LinkByProperty jaw = Assert.Single(clamp.linkByPropertys);
            Assert.Equal(new Vector3(0.5f, 0.9f, 0.2f), jaw.position);

            // Both tubes are within 0.01 of the jaw on each axis. Only the one linked first takes
            // it, since the clamp holds a single tube.
            LabObject first = Tube("ShiGuan_1", new Vector3(0.51f, 0.9f, 0.21f));
            LabObject second = Tube("ShiGuan_2", new Vector3(0.49f, 0.9f, 0.19f));
            Lab3D.UpdateLinkTos(first);
            Lab3D.UpdateLinkTos(second);

            Assert.Equal(clamp.guid, Assert.Single(first.linkedTos).guid);
            Assert.Empty(second.linkedTos);
            Assert.Equal(first.guid, Assert.Single(clamp.linkedBys).linkByGuid);
        }

        [Fact]
        public void CounterShowsItsNumberAsTwoDigitsAfterCounting()
        {
            TestLab.Reset();
            var counter = HudScene.Wire(new GameObject("Time").AddComponent<time_monpass>());
            // 37 is expected as "3" and "7"; 5.5 seconds are run before the texts are read.
            counter.num = 37;
            TestLab.Run(5.5f);

            Assert.Equal("3", counter.t1.text);
            Assert.Equal("7", counter.t2.text);
            TestLab.NoErrors();
        }
    }
}
