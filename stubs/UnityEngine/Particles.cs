// Stand-in of Unity's UnityEngine particle API for this project (ParticleSystem, legacy ParticleEmitter): plain holders.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool playing;

        public bool playOnAwake { get; set; } = true;
        public bool isPlaying => playing;
        public bool isStopped => !playing;
        public bool isPaused => false;
        public bool loop { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;
        public bool enableEmission { get; set; } = true;
        public Color startColor { get; set; } = Color.white;
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public float startLifetime { get; set; } = 5f;
        public float duration { get; set; } = 5f;
        public float emissionRate { get; set; } = 10f;
        public int particleCount => 0;
        public float time { get; set; }
        public EmissionModule emission => new EmissionModule(this);

        public void Play() => Play(true);
        public void Play(bool withChildren) { playing = true; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) p.playing = true; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { playing = false; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) p.playing = false; }
        public void Pause() { }
        public void Clear() { }
        public void Emit(int count) { }
        public bool IsAlive() => playing;

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get => system.enableEmission; set => system.enableEmission = value; }
        }
    }

    public class ParticleSystemRenderer : Renderer { }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
        public bool enabled { get; set; } = true;
        public float minSize { get; set; } = 0.1f;
        public float maxSize { get; set; } = 0.1f;
        public float minEnergy { get; set; } = 3f;
        public float maxEnergy { get; set; } = 3f;
        public float minEmission { get; set; } = 50f;
        public float maxEmission { get; set; } = 50f;
        public Vector3 localVelocity { get; set; }
        public Vector3 worldVelocity { get; set; }
        public int particleCount => 0;
        public void Emit() { }
        public void Emit(int count) { }
        public void ClearParticles() { }
    }

    public class ParticleAnimator : Component
    {
        public bool autodestruct { get; set; }
    }
}
