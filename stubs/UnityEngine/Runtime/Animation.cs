// Stands in for the Unity engine: Animator and legacy Animation. No clip is ever sampled; they keep the parameters and
// the state they are given, and a state reports the name and normalized time it was played with.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        int m_FullPath, m_Name;
        internal AnimatorStateInfo(int layerIndex, string stateName, float normalizedTime, float speed)
        {
            // A name given with its layer path ("Base Layer.Walk") keeps the path; a bare one is put on the base layer.
            int dot = stateName.LastIndexOf('.');
            string shortName = dot >= 0 ? stateName.Substring(dot + 1) : stateName;
            string fullPath = dot >= 0 ? stateName : (layerIndex == 0 ? "Base Layer." : "Layer" + layerIndex + ".") + stateName;
            m_FullPath = Animator.StringToHash(fullPath); m_Name = Animator.StringToHash(shortName);
            this.normalizedTime = normalizedTime; this.speed = speed;
        }
        public bool IsName(string name) { int h = Animator.StringToHash(name); return h == m_FullPath || h == m_Name; }
        public int shortNameHash => m_Name;
        public float normalizedTime { get; }
        public float length => 0f;
        public float speed { get; }
        public bool loop => false;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; }
    }

    public class AnimationClip : Object
    {
        public float frameRate { get; set; } = 60f;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();

        public float speed { get; set; } = 1f;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetInteger(string name, int value) => ints[name] = value;

        public void Play(string stateName) => Play(stateName, 0, 0f);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (layer < 0) layer = 0;
            if (float.IsNegativeInfinity(normalizedTime)) normalizedTime = 0f;
            states[layer] = new AnimatorStateInfo(layer, stateName, normalizedTime, 1f);
        }
        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName, 0, 0f);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => states.TryGetValue(layerIndex, out var s) ? s : default;
        // No controller, so no clip plays.
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) => new AnimatorClipInfo[0];
        public void Update(float deltaTime) { }

        // Unity hashes names with CRC-32.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return unchecked((int)~crc);
        }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AnimationState
    {
        public float speed { get; set; } = 1f;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        // No clips exist, so a state is made the first time its name is asked for.
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState();
                return s;
            }
        }
    }
}
