using Xunit;

namespace Classroom
{
    public class LoginTests
    {
        /// <summary>
        /// Job 1: the teacher starts from OBRORIO_StartIEM and listens on the settings' address; a
        /// student whose MAC is in the roster logs in and both sides show it; when it leaves the
        /// teacher shows it offline; a student with an unknown MAC then gets no login.
        /// (The teacher answers a student by IP, and on one machine every student has 127.0.0.1,
        /// so the two students are not connected at the same time.)
        /// </summary>
        [Fact]
        public void KnownStudentLogsIn_UnknownStudentIsRefused()
        {
            int port = Side.FreePort();
            using Side teacher = Class.StartTeacher(port);

            using (Side known = Class.StartStudent("known", port, Class.StudentMac))
            {
                Assert.True(Side.Until(() => known.Get<string>("Look.ClientName") == "student1"
                    && teacher.Get<bool>("Look.StudentOnline", 1), 10000, teacher, known));
                Assert.Equal(1, known.Get<int>("Look.ClientId"));
                Assert.Equal(1, teacher.Get<int>("Look.OnLineCount"));
                Assert.Equal("student1", teacher.Get<string>("Look.StudentLabel", 1));
                Assert.False(teacher.Get<bool>("Look.StudentOnline", 2));
            }
            Assert.True(Side.Until(() => teacher.Get<int>("Look.OnLineCount") == 0, 10000, teacher));

            using Side unknown = Class.StartStudent("unknown", port, "AA-BB-CC-DD-EE-FF");
            Side.For(1000, teacher, unknown);
            Assert.Null(unknown.Get<string>("Look.ClientName"));
            Assert.Equal(0, teacher.Get<int>("Look.OnLineCount"));
        }

        /// <summary>
        /// Job 1 in test mode: a waiting student connects nowhere until the teacher's UDP announce
        /// (ServerUDP) reaches its discovery (ClientUDP, port 15000); on its next frame it connects
        /// to the announced address and logs in by itself, and the discovery lets go of its port.
        /// </summary>
        [Fact]
        public void TestModeStudentFindsTheTeacherAndLogsIn()
        {
            int port = Side.FreePort();
            using Side student = Class.StartStudent("student", port, Class.StudentMac, "Room.StartInTestMode");
            for (int i = 0; i < 3; i++) student.Tick();
            Assert.Null(student.Get<string>("Look.ServerAddress"));
            using Side teacher = Class.StartTeacher(port, null, "Room.StartInTestMode");
            student.Tick();
            Assert.Equal("127.0.0.1", student.Get<string>("Look.ServerAddress"));
            Assert.True(Side.Until(() => student.Get<string>("Look.ClientName") == "student1"
                && teacher.Get<bool>("Look.StudentOnline", 1), 10000, teacher, student));
            new System.Net.Sockets.UdpClient(15000).Dispose();
        }

        /// <summary>
        /// Test mode with the teacher listening at another address (its settings' IpAddress): the
        /// announce names that address, and the student logs in there.
        /// </summary>
        [Fact]
        public void TestModeStudentFindsTheTeacherAtItsSettingsAddress()
        {
            int port = Side.FreePort();
            using Side student = Class.StartStudent("student", port, Class.StudentMac, "Room.StartInTestMode");
            using Side teacher = Class.StartTeacher(port, t => t.Call("Device.Address", "127.0.0.2"), "Room.StartInTestMode");
            Assert.True(Side.Until(() => student.Get<string>("Look.ClientName") == "student1", 10000, teacher, student));
            Assert.Equal("127.0.0.2", student.Get<string>("Look.ServerAddress"));
        }
    }
}
