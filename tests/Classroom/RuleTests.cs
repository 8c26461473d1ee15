using Xunit;

namespace Classroom
{
    /// <summary>
    /// The rules the classroom jobs rest on, across a teacher and a student on loopback.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Blanking the screens ends monitoring on both sides, and monitoring cannot be turned on
        /// again while the screens are blank: the monitor switch is refused without failing.
        /// </summary>
        [Fact]
        public void BlankScreenEndsMonitoringAndKeepsItOff()
        {
            using Class room = new Class();
            room.Lesson("Lesson1");
            room.Monitor();

            room.Teacher.Call("Act.BlankScreen", true);
            Assert.False(room.Teacher.Get<bool>("Watch.ServerMonitor"));
            Assert.True(room.Until(() => room.Student.Get<bool>("Look.ClientBlankScreen") && !room.Student.Get<bool>("Watch.ClientMonitor")));

            room.Teacher.Call("Panel.Monitor");
            Side.For(300, room.Teacher, room.Student);
            Assert.False(room.Teacher.Get<bool>("Watch.ServerMonitor"));
            Assert.False(room.Student.Get<bool>("Watch.ClientMonitor"));
        }

        /// <summary>
        /// Outside a lesson scene (in the scene the classroom started in) the blank screen cannot
        /// be switched on, so the student is never blanked.
        /// </summary>
        [Fact]
        public void BlankScreenIsRefusedOutsideALesson()
        {
            using Class room = new Class();
            room.Teacher.Call("Act.BlankScreen", true);
            Side.For(500, room.Teacher, room.Student);
            Assert.False(room.Student.Get<bool>("Look.ClientBlankScreen"));
        }

        /// <summary>
        /// In Guidance mode the teacher leads: the teacher's tracked object drives the student's,
        /// and the student's own moves are neither applied nor sent back.
        /// </summary>
        [Fact]
        public void InGuidanceTheTeacherDrivesTheStudentsTrackedObject()
        {
            using Class room = new Class();
            room.Lesson("Lesson1");
            room.Tracked("Beaker");
            room.Teacher.Call("Act.SceneMode", "Guidance");
            Assert.True(room.Until(() => room.Student.Get<int>("Look.ClientSceneMode") == 1));

            room.Teacher.Call("Lesson.Move", "Beaker", 4f, 5f, 6f);
            Assert.True(room.Until(() => room.Student.Get<string>("Lesson.Position", "Beaker") == "4,5,6"));

            room.Student.Call("Lesson.Move", "Beaker", 7f, 8f, 9f);
            Side.For(300, room.Teacher, room.Student);
            Assert.Equal("4,5,6", room.Student.Get<string>("Lesson.Position", "Beaker"));
            Assert.Equal("4,5,6", room.Teacher.Get<string>("Lesson.Position", "Beaker"));
        }
    }
}
