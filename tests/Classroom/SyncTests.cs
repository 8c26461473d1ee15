using Xunit;

namespace Classroom
{
    public class SyncTests
    {
        /// <summary>
        /// Job 2: the teacher's scene, scene mode and blank-screen state reach the student, which
        /// loads the scene and blanks and unblanks.
        /// </summary>
        [Fact]
        public void TeacherSceneModeAndBlankScreenReachTheStudent()
        {
            using Class room = new Class();
            Side teacher = room.Teacher, student = room.Student;
            // This waits until the student counts as online before any state is changed.
            Assert.True(room.Until(() => teacher.Get<int>("Look.OnLineCount") == 1));

            room.Lesson("Lesson1");

            teacher.Call("Act.SceneMode", "Guidance");
            teacher.Call("Act.BlankScreen", true);
            Assert.True(room.Until(() => student.Get<bool>("Look.ClientBlankScreen")
                && student.Get<int>("Look.ClientSceneMode") == 1));

            teacher.Call("Act.BlankScreen", false);
            Assert.True(room.Until(() => !student.Get<bool>("Look.ClientBlankScreen")));

            string events = student.Get<string>("Recorder.All");
            Assert.Contains("LoadScene:Lesson1", events);
            Assert.Contains("SceneMode:Guidance", events);
            // The recorded events are passed as the failure message, so a wrong order shows the
            // full event list.
            Assert.True(events.IndexOf("OpenBlankScreen") < events.IndexOf("CloseBlankScreen"), events);
        }
    }
}
