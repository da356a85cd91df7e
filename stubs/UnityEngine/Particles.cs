// Stand-in of Unity's UnityEngine particle API for this project (ParticleSystem, legacy ParticleEmitter): plain holders.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float playbackSpeed { get; set; } = 1f;
        public bool enableEmission { get; set; } = true;
        public Color startColor { get; set; } = Color.white;

        public void Play() { }
        public void Stop() { }
    }

    public class ParticleSystemRenderer : Renderer { }

    public class ParticleEmitter : Component
    {
        public void Emit() { }
    }
}
