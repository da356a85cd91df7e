// Stand-in of Unity's UnityEngine rendering API for this project: plain data holders (materials keep their properties).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, even one that matches no shader; Unity returns null
        /// for a name it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader) { this.shader = shader; name = shader ? shader.name : ""; }
        public Material(Material source) { CopyPropertiesFromMaterial(source); shader = source.shader; name = source.name; }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetColor(string name, Color value) => colors[name] = value;
        public void SetTexture(string name, Texture value) => textures[name] = value;

        public void CopyPropertiesFromMaterial(Material m)
        {
            floats = new Dictionary<string, float>(m.floats);
            colors = new Dictionary<string, Color>(m.colors);
            textures = new Dictionary<string, Texture>(m.textures);
            renderQueue = m.renderQueue;
        }

        internal override Object CloneObject()
        {
            var copy = (Material)base.CloneObject();
            copy.CopyPropertiesFromMaterial(this);
            return copy;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        bool instanced;

        public bool enabled { get; set; } = true;
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;

        // Reading material gives this renderer its own copy of the shared material(s), once.
        public Material material
        {
            get { Instance(); return shared.Length > 0 ? shared[0] : null; }
        }

        void Instance()
        {
            if (instanced) return;
            if (shared.Length == 0) shared = new[] { new Material((Shader)null) };
            for (int i = 0; i < shared.Length; i++) if (shared[i] != null) shared[i] = new Material(shared[i]);
            instanced = true;
        }

        internal override void OnCloned(Component original, Dictionary<Object, Object> map) => instanced = false;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class LightmapData
    {
    }

    public static class LightmapSettings
    {
        static LightmapData[] maps = new LightmapData[0];
        public static LightmapData[] lightmaps { get => maps; set => maps = value ?? new LightmapData[0]; }
    }

    public class Light : Behaviour
    {
        public LightShadows shadows { get; set; } = LightShadows.Soft;
    }

    public enum LightShadows { None, Soft }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                return Engine.components.OfType<Camera>().FirstOrDefault(c => c.live && c.CompareTag("MainCamera"));
            }
        }

        /// <summary>
        /// The screen position is ignored, so the ray always starts at the camera and runs along
        /// its forward axis; Unity casts through the given pixel, so only the screen centre gives
        /// the same ray.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
    }
}
