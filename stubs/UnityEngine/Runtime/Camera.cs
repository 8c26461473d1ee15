// Stands in for the Unity engine: cameras, the screen and displays. Nothing renders; the conversions between world,
// screen and rays use a plain perspective (or orthographic) projection from the camera's transform and the screen size.
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        public RenderTexture targetTexture { get; set; }
        public int targetDisplay { get; set; }
        float? m_Aspect;
        /// <summary>Width over height: the screen's until set.</summary>
        public float aspect { get => m_Aspect ?? (Height > 0f ? Width / Height : 1f); set => m_Aspect = value; }
        public void Render() { }

        /// <summary>Every enabled camera on an active GameObject, by depth.</summary>
        public static Camera[] allCameras => FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled).OrderBy(c => c.depth).ToArray();
        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main => allCameras.FirstOrDefault(c => c.CompareTag("MainCamera"));

        float Width => Screen.width;
        float Height => Screen.height;
        float TanHalfFov => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        // Half extents of the view at distance z in front of the camera (camera space).
        Vector2 HalfView(float z)
        {
            float h = orthographic ? 5f : z * TanHalfFov; // 5: Unity's default orthographic size
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfView(local.z);
            float nx = half.x != 0f ? local.x / half.x : 0f, ny = half.y != 0f ? local.y / half.y : 0f;
            return new Vector3((nx + 1f) * 0.5f * Width, (ny + 1f) * 0.5f * Height, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfView(position.z);
            float nx = Width > 0f ? position.x / Width * 2f - 1f : 0f, ny = Height > 0f ? position.y / Height * 2f - 1f : 0f;
            return transform.position + transform.rotation * new Vector3(nx * half.x, ny * half.y, position.z);
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(pos.x, pos.y, nearClipPlane));
            Vector3 dir = orthographic ? transform.forward : near - transform.position;
            return new Ray(near, dir);
        }
    }

    public static class Screen
    {
        /// <summary>The stand-in's screen is 1920x1080 until SetResolution changes it.</summary>
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static int sleepTimeout { get; set; } = -2; // SystemSetting
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>The stand-in has one display, the screen.</summary>
    public class Display
    {
        public static Display[] displays { get; } = { new Display() };
        public int renderingWidth => Screen.width;
        public int renderingHeight => Screen.height;
        public void Activate() { }
    }
}
