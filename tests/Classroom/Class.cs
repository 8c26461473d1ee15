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
            Teacher = StartTeacher(port, _beforeTeacherStarts);
            Student = StartStudent("student", port, StudentMac);
            Assert.True(Until(() => Teacher.Get<bool>("Look.StudentOnline", 1) && Student.Get<string>("Look.ClientName") != null));
        }

        /// <summary>The teacher's device on the given port, started (Room.Start or Room.StartInTestMode) and listening.</summary>
        public static Side StartTeacher(int _port, Action<Side> _beforeTeacherStarts = null, string _start = "Room.Start")
        {
            Side teacher = new Side("teacher");
            teacher.Call("Device.Settings", _port, TeacherMac);
            if (_beforeTeacherStarts != null)
            {
                _beforeTeacherStarts(teacher);
            }
            teacher.Call(_start, "Server");
            Side.For(300, teacher);
            return teacher;
        }

        /// <summary>A student's device with the given MAC, started and connecting to the port.</summary>
        public static Side StartStudent(string _name, int _port, string _mac, string _start = "Room.Start")
        {
            Side student = new Side(_name);
            student.Call("Device.Settings", _port, _mac);
            student.Call(_start, "Client");
            return student;
        }

        /// <summary>The same tracked object (OBRORIO_OX) in the lesson scene on both devices.</summary>
        public void Tracked(string _name)
        {
            Teacher.Call("Lesson.Tracked", _name);
            Student.Call("Lesson.Tracked", _name);
        }

        /// <summary>The teacher picks the student and monitors it; the student learns it is monitored.</summary>
        public void Monitor()
        {
            Teacher.Call("Panel.Select", 1);
            Teacher.Call("Panel.Monitor");
            Assert.True(Until(() => Student.Get<bool>("Watch.ClientMonitor")));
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
