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
            int port = Side.FreePort();
            using Side teacher = new Side("teacher");
            using Side student = new Side("student");
            teacher.Call("Device.Settings", port, "00-00-00-00-00-09");
            student.Call("Device.Settings", port, "00-00-00-00-00-01");
            teacher.Call("Room.Start", "Server");
            Side.For(300, teacher);
            student.Call("Room.Start", "Client");
            Assert.True(Side.Until(() => teacher.Get<int>("Look.OnLineCount") == 1, 10000, teacher, student));

            teacher.Call("Act.LoadScene", "Lesson1");
            Assert.True(Side.Until(() => teacher.Get<string>("Look.ActiveScene") == "Lesson1"
                && student.Get<string>("Look.ActiveScene") == "Lesson1", 20000, teacher, student));

            teacher.Call("Act.SceneMode", "Guidance");
            teacher.Call("Act.BlankScreen", true);
            Assert.True(Side.Until(() => student.Get<bool>("Look.ClientBlankScreen")
                && student.Get<int>("Look.ClientSceneMode") == 1, 10000, teacher, student));

            teacher.Call("Act.BlankScreen", false);
            Assert.True(Side.Until(() => !student.Get<bool>("Look.ClientBlankScreen"), 10000, teacher, student));

            string events = student.Get<string>("Recorder.All");
            Assert.Contains("LoadScene:Lesson1", events);
            Assert.Contains("SceneMode:Guidance", events);
            Assert.True(events.IndexOf("OpenBlankScreen") < events.IndexOf("CloseBlankScreen"), events);
        }
    }
}
