// Stands in for the Unity engine: ParticleSystem with its modules and ParticleSystemRenderer; settings are kept, emitted particles are
// held as given (they neither move nor age), and the system only reports whether it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }
    public enum ParticleSystemEmissionType { Time = 0, Distance = 1 }
    public enum ParticleSystemRenderMode { Billboard = 0, Stretch = 1, HorizontalBillboard = 2, VerticalBillboard = 3, Mesh = 4, None = 5 }

    public sealed class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constantMin, constantMax;
            public MinMaxCurve(float constant) { mode = ParticleSystemCurveMode.Constant; constantMin = constantMax = constant; }
            public MinMaxCurve(float min, float max) { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; }
            public float constant { get { return constantMax; } set { constantMax = value; } }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float remainingLifetime { get; set; }
            public float startLifetime { get; set; }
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
            // the old single rate is the rate of the chosen emission type
            public ParticleSystemEmissionType type { get { return m_PS.m_EmissionType; } set { m_PS.m_EmissionType = value; } }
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
            public Mesh mesh { get { return m_PS.m_ShapeMesh; } set { m_PS.m_ShapeMesh = value; } }
        }

        public struct VelocityOverLifetimeModule
        {
            readonly ParticleSystem m_PS;
            internal VelocityOverLifetimeModule(ParticleSystem ps) { m_PS = ps; }
            public MinMaxCurve x { get { return m_PS.m_VelX; } set { m_PS.m_VelX = value; } }
            public MinMaxCurve y { get { return m_PS.m_VelY; } set { m_PS.m_VelY = value; } }
            public MinMaxCurve z { get { return m_PS.m_VelZ; } set { m_PS.m_VelZ = value; } }
        }

        MinMaxCurve m_StartSize = 1f, m_StartSpeed = 5f, m_RateOverTime = 10f, m_RateOverDistance = 0f, m_VelX, m_VelY, m_VelZ;
        ParticleSystemEmissionType m_EmissionType;
        bool m_EmissionEnabled = true;
        float m_ShapeRadius = 1f, m_ShapeAngle = 25f;
        Mesh m_ShapeMesh;
        bool m_Playing, m_Paused;
        readonly List<Particle> m_Particles = new List<Particle>();

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }
        public ShapeModule shape { get { return new ShapeModule(this); } }
        public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule(this); } }

        // the old per-system settings, kept alongside the modules
        public float startSize { get { return m_StartSize.constant; } set { m_StartSize = value; } }
        public float startSpeed { get { return m_StartSpeed.constant; } set { m_StartSpeed = value; } }
        public float startLifetime { get; set; } = 5f;
        public Color startColor { get; set; } = Color.white;
        public float gravityModifier { get; set; }
        public bool loop { get; set; } = true;
        public int maxParticles { get; set; } = 1000;
        public float playbackSpeed { get; set; } = 1f;
        public float time { get; set; }

        public bool isPlaying { get { return m_Playing; } }
        public bool isPaused { get { return m_Paused; } }
        public bool isStopped { get { return !m_Playing && !m_Paused; } }
        public int particleCount { get { return m_Particles.Count; } }

        List<ParticleSystem> Systems(bool withChildren)
        {
            var l = new List<ParticleSystem>();
            if (withChildren) l.AddRange(GetComponentsInChildren<ParticleSystem>(true));
            if (!l.Contains(this)) l.Insert(0, this);
            return l;
        }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (var ps in Systems(withChildren)) { ps.m_Playing = true; ps.m_Paused = false; } }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (var ps in Systems(withChildren)) { ps.m_Playing = false; ps.m_Paused = false; ps.time = 0f; } }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { foreach (var ps in Systems(withChildren)) if (ps.m_Playing) { ps.m_Playing = false; ps.m_Paused = true; } }
        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { foreach (var ps in Systems(withChildren)) ps.m_Particles.Clear(); }

        // emitted particles take the system's start values and sit at its origin
        public void Emit(int count) { Emit(new EmitParams(), count); }
        public void Emit(EmitParams emitParams, int count)
        {
            for (int i = 0; i < count && m_Particles.Count < maxParticles; i++)
                m_Particles.Add(new Particle
                {
                    startSize = startSize, startLifetime = startLifetime, remainingLifetime = startLifetime,
                    startColor = emitParams.m_ColorSet ? emitParams.startColor : (Color32)startColor
                });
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
        public ParticleSystemRenderMode renderMode { get; set; }
        public float lengthScale { get; set; } = 2f;
    }
}
