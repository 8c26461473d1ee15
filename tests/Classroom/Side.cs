using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;

namespace Classroom
{
    /// <summary>
    /// One device of the classroom (the teacher or a student): the program, the engine stand-in and
    /// this test assembly loaded into their own AssemblyLoadContext, so the device has its own
    /// statics (its own player loop, its own NetSDKManager, its own OBRORIO singletons), and its
    /// own Application.dataPath (a temporary folder holding its settings). The test drives it by
    /// calling static methods of this assembly's classes inside the device, by name.
    /// </summary>
    public sealed class Side : IDisposable
    {
        private static readonly string[] Own = { "Assembly-CSharp", "UnityEngine", "Plugins", "LitJson", "tests" };

        private readonly Context context;
        private readonly Assembly tests;

        public string DataPath { get; }

        public Side(string name)
        {
            DataPath = Path.Combine(Path.GetTempPath(), "classroom-tests", name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(DataPath, "Resources"));
            context = new Context(name);
            tests = context.LoadFromAssemblyPath(typeof(Side).Assembly.Location);
            Call(nameof(Device) + "." + nameof(Device.Open), DataPath);
        }

        /// <summary>
        /// Calls "Class.Method" (a static method of this assembly, in namespace Classroom) inside
        /// the device.
        /// </summary>
        public object Call(string method, params object[] args)
        {
            int dot = method.LastIndexOf('.');
            Type type = tests.GetType("Classroom." + method.Substring(0, dot), true);
            MethodInfo m = type.GetMethod(method.Substring(dot + 1), BindingFlags.Public | BindingFlags.Static);
            try
            {
                return m.Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public T Get<T>(string method, params object[] args)
        {
            return (T)Call(method, args);
        }

        /// <summary>
        /// One frame of the device's player loop.
        /// </summary>
        public void Tick()
        {
            Call(nameof(Device) + "." + nameof(Device.Tick));
        }

        public void Dispose()
        {
            try { Call(nameof(Device) + "." + nameof(Device.Close)); } catch (Exception) { }
            try { Directory.Delete(DataPath, true); } catch (Exception) { }
        }

        /// <summary>
        /// Ticks every device, with a short real pause for the sockets, until the condition holds
        /// or the time is up; returns whether it held.
        /// </summary>
        public static bool Until(Func<bool> _condition, int _milliseconds, params Side[] _sides)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(_milliseconds);
            while (DateTime.UtcNow < end)
            {
                foreach (Side side in _sides)
                {
                    side.Tick();
                }
                if (_condition())
                {
                    return true;
                }
                Thread.Sleep(5);
            }
            return false;
        }

        /// <summary>
        /// Ticks every device for the given real time.
        /// </summary>
        public static void For(int _milliseconds, params Side[] _sides)
        {
            Until(() => false, _milliseconds, _sides);
        }

        /// <summary>
        /// A free TCP port on the loopback address.
        /// </summary>
        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private sealed class Context : AssemblyLoadContext
        {
            private readonly string dir = Path.GetDirectoryName(typeof(Side).Assembly.Location);

            public Context(string name) : base(name, false)
            {
            }

            protected override Assembly Load(AssemblyName name)
            {
                if (Array.IndexOf(Own, name.Name) >= 0)
                {
                    return LoadFromAssemblyPath(Path.Combine(dir, name.Name + ".dll"));
                }
                return null;
            }
        }
    }
}
