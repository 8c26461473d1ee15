using Xunit;

namespace Classroom
{
    public class MonitorTests
    {
        /// <summary>
        /// Job 3: the teacher monitors a student; the student learns it is monitored and its
        /// tracked object (OBRORIO_OX) mirrors on the teacher's side.
        /// </summary>
        [Fact]
        public void MonitoredStudentsTrackedObjectMirrorsOnTheTeacher()
        {
            using Class room = new Class();
            room.Lesson("Lesson1");
            room.Tracked("Beaker");
            room.Monitor();

            room.Student.Call("Lesson.Move", "Beaker", 1f, 2f, 3f);
            Assert.True(room.Until(() => room.Teacher.Get<string>("Lesson.Position", "Beaker") == "1,2,3"));

            room.Teacher.Call("Panel.StopMonitor");
            Assert.True(room.Until(() => !room.Student.Get<bool>("Watch.ClientMonitor")));
        }

        /// <summary>
        /// Job 3: while monitored, the student's monitor ticks (OBRORIO_C_Monitor) reach the
        /// teacher's monitor listeners.
        /// </summary>
        [Fact]
        public void MonitoredStudentsUpdatesReachTheTeacher()
        {
            using Class room = new Class();
            room.Lesson("Lesson1");
            room.Teacher.Call("Watch.HearMonitorUpdates");
            room.Monitor();

            Assert.True(room.Until(() => room.Teacher.Get<int>("Watch.MonitorUpdates") > 0));
        }
    }
}
