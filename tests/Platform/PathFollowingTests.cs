using System.Collections.Generic;
using CydaLin.Paths;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.StandIn;
using Xunit;

namespace Platform
{
    public class PathFollowingTests
    {
        static Path MakePath(params Vector3[] nodes)
        {
            var path = new GameObject("Path").AddComponent<Path>();
            path.nodes.AddRange(nodes);
            return path;
        }

        static MoveAlongPathEvent MakeMover(Path path, float speed, List<string> fired, params float[] distances)
        {
            var mover = new GameObject("Mover").AddComponent<MoveAlongPathEvent>();
            mover.path = path;
            mover.speed = speed;
            // _events and eventDistance are parallel: event i fires at eventDistance[i].
            mover._events = new List<UnityEvent>();
            foreach (float d in distances)
            {
                var e = new UnityEvent();
                // A fresh local on each pass, so each listener records its own distance.
                string name = "at " + d;
                e.AddListener(() => fired.Add(name));
                mover.eventDistance.Add(d);
                mover._events.Add(e);
            }
            return mover;
        }

        static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.True(Vector3.Distance(expected, actual) < 1e-4f, "expected " + expected + ", was " + actual);
        }

        [Fact]
        public void MoverRunsAlongTheNodesAndFiresEachEventAsItPassesIt()
        {
            TestLab.Reset();
            var fired = new List<string>();
            Path path = MakePath(new Vector3(0, 0, 0), new Vector3(6, 0, 0), new Vector3(6, 0, 4));
            MoveAlongPathEvent mover = MakeMover(path, 2f, fired, 3f, 8f);

            // Speed 2 for one second covers 2 along the first leg.
            PlayerLoop.Tick(1f);
            Near(new Vector3(2, 0, 0), mover.transform.position);
            Assert.Empty(fired);

            PlayerLoop.Tick(1f);
            // At distance 4, the event at 3 has been passed once.
            Assert.Equal(new[] { "at 3" }, fired);

            PlayerLoop.Run(2, 1f);
            // 8 along: the whole first leg (6) and 2 of the second.
            Near(new Vector3(6, 0, 2), mover.transform.position);
            Assert.Equal(new[] { "at 3", "at 8" }, fired);
        }

        [Fact]
        public void PassingTheEndWrapsToTheStartAndFiresTheEventsThere()
        {
            TestLab.Reset();
            var fired = new List<string>();
            Path path = MakePath(new Vector3(0, 0, 0), new Vector3(10, 0, 0));
            MoveAlongPathEvent mover = MakeMover(path, 4f, fired, 1f);

            PlayerLoop.Run(2, 1f);
            Assert.Equal(new[] { "at 1" }, fired);
            // Two seconds at 4 give 8, which has passed the event at 1 once.
            Assert.Equal(8f, mover.distance, 3);

            // 8 -> 12 goes past the end (10): distance wraps to 2 and the event at 1 fires again.
            PlayerLoop.Tick(1f);
            Assert.Equal(2f, mover.distance, 3);
            Assert.Equal(new[] { "at 1", "at 1" }, fired);
            PlayerLoop.Tick(1f);
            // From 2, one more second adds 4, giving 6 along the only leg.
            Near(new Vector3(6, 0, 0), mover.transform.position);
        }

        [Fact]
        public void RunningBackPastTheStartWrapsToTheEndAndFiresOnlyTheEventsCrossed()
        {
            TestLab.Reset();
            var fired = new List<string>();
            Path path = MakePath(new Vector3(0, 0, 0), new Vector3(10, 0, 0));
            MoveAlongPathEvent mover = MakeMover(path, -4f, fired, 1f, 5f, 9.5f);
            mover.isFall = true;
            // Starts part way along, so the first step goes below 0.
            mover.distance = 2f;

            // 2 -> -2 goes below the start (0): distance wraps to 8, crossing 1 and 9.5 but not 5.
            PlayerLoop.Tick(1f);
            Assert.Equal(8f, mover.distance, 3);
            Assert.Equal(new[] { "at 1", "at 9.5" }, fired);
        }
    }
}
