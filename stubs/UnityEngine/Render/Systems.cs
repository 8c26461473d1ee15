// Stands in for the Unity engine: Graphics, QualitySettings, AssetBundle, Android bridge, UNet, XR, Profiling, AI and Assertions;
// settings are kept, nothing is drawn, loaded or sent.
using System;

namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
    }

    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }
        public static bool realtimeReflectionProbes { get; set; } = true;
        // nothing is rendered, so no level changes anything
        public static void SetQualityLevel(int index) { }
    }

    // no bundles exist
    public sealed class AssetBundle : Object
    {
        AssetBundle() { }
    }

    // there is no Android: calls do nothing and give the default value
    public class AndroidJavaObject : IDisposable
    {
        internal AndroidJavaObject() { }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public T GetStatic<T>(string fieldName) { return default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}

namespace UnityEngine.Networking
{
    public class NetworkWriter { }
    public class NetworkReader { }

    // no network: nothing is ever sent, so these are only the overridable hooks
    public class NetworkBehaviour : MonoBehaviour
    {
        public virtual bool OnSerialize(NetworkWriter writer, bool initialState) { return false; }
        public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }
    }
}

namespace UnityEngine.XR
{
    public static class XRSettings
    {
        public static bool enabled { get; set; }
        // no devices exist to load
        public static void LoadDeviceByName(string deviceName) { }
    }
}

namespace UnityEngine.Profiling
{
    // src only imports the namespace
    public static class Profiler
    {
        public static void BeginSample(string name) { }
        public static void EndSample() { }
    }
}

namespace UnityEngine.AI
{
    // src only imports the namespace; no navigation exists
    public sealed class NavMeshAgent : Behaviour { }
}

namespace UnityEngine.Assertions
{
    public class AssertionException : Exception
    {
        public AssertionException(string message, string userMessage) : base(userMessage == null ? message : message + "\n" + userMessage) { }
    }

    // src only imports the namespace
    public static class Assert
    {
        public static void IsTrue(bool condition, string message) { if (!condition) throw new AssertionException("Value was False", message); }
    }
}
