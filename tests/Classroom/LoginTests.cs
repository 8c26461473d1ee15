using Xunit;

namespace Classroom
{
    public class LoginTests
    {
        /// <summary>
        /// Job 1: the teacher starts from OBRORIO_StartIEM and listens on the settings' address; a
        /// student whose MAC is in the roster logs in and both sides show it; a student with an
        /// unknown MAC gets no login.
        /// </summary>
        [Fact]
        public void KnownStudentLogsIn_UnknownStudentIsRefused()
        {
            int port = Side.FreePort();
            using Side teacher = new Side("teacher");
            using Side known = new Side("known");
            using Side unknown = new Side("unknown");
            teacher.Call("Device.Settings", port, "00-00-00-00-00-09");
            known.Call("Device.Settings", port, "00-00-00-00-00-01");
            unknown.Call("Device.Settings", port, "AA-BB-CC-DD-EE-FF");
            teacher.Call("Room.Start", "Server");
            Side.For(300, teacher);
            known.Call("Room.Start", "Client");
            unknown.Call("Room.Start", "Client");

            Assert.True(Side.Until(() => known.Get<string>("Look.ClientName") == "student1"
                && teacher.Get<bool>("Look.StudentOnline", 1), 10000, teacher, known, unknown));
            Side.For(500, teacher, known, unknown);

            Assert.Equal(1, known.Get<int>("Look.ClientId"));
            Assert.Equal(1, teacher.Get<int>("Look.OnLineCount"));
            Assert.Equal("student1", teacher.Get<string>("Look.StudentLabel", 1));
            Assert.False(teacher.Get<bool>("Look.StudentOnline", 2));
            Assert.Null(unknown.Get<string>("Look.ClientName"));
        }
    }
}
