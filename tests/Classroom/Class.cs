using System;
using Xunit;

namespace Classroom
{
    /// <summary>
    /// A teacher and one student on loopback, both started from OBRORIO_StartIEM, the student
    /// logged in. The port comes from each device's settings.
    /// </summary>
    public sealed class Class : IDisposable
    {
        public const string TeacherMac = "00-00-00-00-00-09";
        public const string StudentMac = "00-00-00-00-00-01";

        public readonly Side Teacher;
        public readonly Side Student;

        public Class(Action<Side> _beforeTeacherStarts = null)
        {
            int port = Side.FreePort();
            Teacher = new Side("teacher");
            Student = new Side("student");
            Teacher.Call("Device.Settings", port, TeacherMac);
            Student.Call("Device.Settings", port, StudentMac);
            if (_beforeTeacherStarts != null)
            {
                _beforeTeacherStarts(Teacher);
            }
            Teacher.Call("Room.Start", "Server");
            Side.For(300, Teacher);
            Student.Call("Room.Start", "Client");
            Assert.True(Until(() => Teacher.Get<bool>("Look.StudentOnline", 1) && Student.Get<string>("Look.ClientName") != null));
        }

        public bool Until(Func<bool> _condition, int _milliseconds = 10000)
        {
            return Side.Until(_condition, _milliseconds, Teacher, Student);
        }

        /// <summary>
        /// The teacher opens a lesson scene; the student follows.
        /// </summary>
        public void Lesson(string _scene)
        {
            Teacher.Call("Act.LoadScene", _scene);
            Assert.True(Until(() => Teacher.Get<string>("Look.ActiveScene") == _scene
                && Student.Get<string>("Look.ActiveScene") == _scene, 20000));
        }

        public void Dispose()
        {
            Student.Dispose();
            Teacher.Dispose();
        }
    }
}
