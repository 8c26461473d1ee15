// Stands in for the Unity engine: ParticleSystem with its modules and ParticleSystemRenderer; settings are kept, emitted particles are
// held as given (they neither move nor age), and the system only reports whether it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemEmissionType { Time = 0, Distance = 1 }

    public sealed class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            internal float m_Min, m_Max;
            public MinMaxCurve(float constant) { m_Min = m_Max = constant; }
            public MinMaxCurve(float min, float max) { m_Min = min; m_Max = max; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float remainingLifetime { get; set; }
            public float startSize { get; set; }
            public Color32 startColor { get; set; }
            // nothing changes a particle over its life, so its current size is its start size
            public float GetCurrentSize(ParticleSystem system) { return startSize; }
        }

        public struct EmitParams
        {
            internal bool m_ColorSet;
            Color32 m_Color;
            public Color32 startColor { get { return m_Color; } set { m_Color = value; m_ColorSet = true; } }
        }

        // modules are views of their system, as in Unity: setting a property on a copy changes the system
        public struct MainModule
        {
            readonly ParticleSystem m_PS;
            internal MainModule(ParticleSystem ps) { m_PS = ps; }
            public MinMaxCurve startSize { get { return m_PS.m_StartSize; } set { m_PS.m_StartSize = value; } }
            public MinMaxCurve startSpeed { get { return m_PS.m_StartSpeed; } set { m_PS.m_StartSpeed = value; } }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem m_PS;
            internal EmissionModule(ParticleSystem ps) { m_PS = ps; }
            public bool enabled { get { return m_PS.m_EmissionEnabled; } set { m_PS.m_EmissionEnabled = value; } }
            public MinMaxCurve rateOverTime { get { return m_PS.m_RateOverTime; } set { m_PS.m_RateOverTime = value; } }
            public MinMaxCurve rateOverDistance { get { return m_PS.m_RateOverDistance; } set { m_PS.m_RateOverDistance = value; } }
            public ParticleSystemEmissionType type { get { return m_PS.m_EmissionType; } set { m_PS.m_EmissionType = value; } }
            // the old single rate is the rate of the chosen emission type
            public MinMaxCurve rate
            {
                get { return type == ParticleSystemEmissionType.Time ? rateOverTime : rateOverDistance; }
                set { if (type == ParticleSystemEmissionType.Time) rateOverTime = value; else rateOverDistance = value; }
            }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem m_PS;
            internal ShapeModule(ParticleSystem ps) { m_PS = ps; }
            public float radius { get { return m_PS.m_ShapeRadius; } set { m_PS.m_ShapeRadius = value; } }
            public float angle { get { return m_PS.m_ShapeAngle; } set { m_PS.m_ShapeAngle = value; } }
            public float length { get { return m_PS.m_ShapeLength; } set { m_PS.m_ShapeLength = value; } }
            public Mesh mesh { get { return m_PS.m_ShapeMesh; } set { m_PS.m_ShapeMesh = value; } }
        }

        public struct VelocityOverLifetimeModule
        {
            readonly ParticleSystem m_PS;
            internal VelocityOverLifetimeModule(ParticleSystem ps) { m_PS = ps; }
            public MinMaxCurve z { get { return m_PS.m_VelocityZ; } set { m_PS.m_VelocityZ = value; } }
        }

        MinMaxCurve m_StartSize = 1f, m_StartSpeed = 5f, m_RateOverTime = 10f, m_RateOverDistance = 0f, m_VelocityZ;
        ParticleSystemEmissionType m_EmissionType;
        bool m_EmissionEnabled = true;
        float m_ShapeRadius = 1f, m_ShapeAngle = 25f, m_ShapeLength = 5f;
        Mesh m_ShapeMesh;
        bool m_Playing, m_Paused;
        List<Particle> m_Particles = new List<Particle>();

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }
        public ShapeModule shape { get { return new ShapeModule(this); } }
        public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule(this); } }

        // the old per-system settings, shared with the modules
        public float startSize { get { return m_StartSize.m_Max; } set { m_StartSize = value; } }
        public float startSpeed { get { return m_StartSpeed.m_Max; } set { m_StartSpeed = value; } }
        public float startLifetime { get; set; } = 5f;
        public Color startColor { get; set; } = Color.white;
        public float gravityModifier { get; set; }
        public bool loop { get; set; } = true;
        public int maxParticles { get; set; } = 1000;
        public float playbackSpeed { get; set; } = 1f;

        public bool isPlaying { get { return m_Playing; } }
        public bool isStopped { get { return !m_Playing && !m_Paused; } }
        public int particleCount { get { return m_Particles.Count; } }
        // alive while it or a child plays or still holds a particle with lifetime left
        public bool IsAlive() { return WithChildren().Exists(ps => ps.m_Playing || ps.m_Particles.Exists(p => p.remainingLifetime > 0f)); }

        // Play, Stop, Pause and Clear act on the child systems too, as Unity's default withChildren = true does
        List<ParticleSystem> WithChildren()
        {
            var l = new List<ParticleSystem>(GetComponentsInChildren<ParticleSystem>(true));
            if (!l.Contains(this)) l.Insert(0, this);
            return l;
        }
        public void Play() { foreach (var ps in WithChildren()) { ps.m_Playing = true; ps.m_Paused = false; } }
        public void Stop() { foreach (var ps in WithChildren()) { ps.m_Playing = false; ps.m_Paused = false; } }
        public void Pause() { foreach (var ps in WithChildren()) if (ps.m_Playing) { ps.m_Playing = false; ps.m_Paused = true; } }
        public void Clear() { foreach (var ps in WithChildren()) ps.m_Particles.Clear(); }

        // emitted particles take the system's start values and sit at its origin
        public void Emit(int count) { Emit(new EmitParams(), count); }
        public void Emit(EmitParams emitParams, int count)
        {
            // Velocity stays zero and startSpeed goes unused here, while Unity launches each
            // emitted particle at the start speed through the shape; emission stops silently at
            // maxParticles, as in Unity.
            for (int i = 0; i < count && m_Particles.Count < maxParticles; i++)
                m_Particles.Add(new Particle { startSize = startSize, remainingLifetime = startLifetime, startColor = emitParams.m_ColorSet ? emitParams.startColor : (Color32)startColor });
        }

        public int GetParticles(Particle[] particles)
        {
            if (particles == null) throw new ArgumentNullException(nameof(particles));
            int n = Math.Min(particles.Length, m_Particles.Count);
            m_Particles.CopyTo(0, particles, 0, n);
            return n;
        }
        public void SetParticles(Particle[] particles) { SetParticles(particles, particles == null ? 0 : particles.Length); }
        public void SetParticles(Particle[] particles, int size)
        {
            m_Particles.Clear();
            int n = Math.Min(Math.Min(size, particles == null ? 0 : particles.Length), maxParticles);
            for (int i = 0; i < n; i++) m_Particles.Add(particles[i]);
        }
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
        public float lengthScale { get; set; } = 2f;
    }
}
