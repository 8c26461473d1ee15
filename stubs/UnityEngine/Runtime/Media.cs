// Stands in for the Unity engine: lights and audio. Nothing is lit or heard; components keep the values they are
// given and an audio source reports it plays from Play until Stop.
namespace UnityEngine
{
    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
        public LightShadows shadows { get; set; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public float time { get; set; }
        bool m_Paused;
        public void Play() { isPlaying = true; m_Paused = false; }
        public void Stop() { isPlaying = false; m_Paused = false; time = 0f; }
        public void Pause() { if (isPlaying) { isPlaying = false; m_Paused = true; } }
        public void UnPause() { if (m_Paused) { isPlaying = true; m_Paused = false; } }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
}
