// Stand-in for the Unity engine: plain holders for what is drawn; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Material : Object
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Color color
        {
            get { return properties.TryGetValue("_Color", out object value) ? (Color)value : Color.white; }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetColor(string name, Color value) { properties[name] = value; }

        public void SetTexture(string name, Texture value) { properties[name] = value; }

        public Texture GetTexture(string name)
        {
            return properties.TryGetValue(name, out object value) ? (Texture)value : null;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        private Material[] ownMaterials = { new Material() };

        /// <summary>As in the engine, a copy: a script sets an entry and assigns the array back.</summary>
        public Material[] materials { get { return (Material[])ownMaterials.Clone(); } set { ownMaterials = (Material[])value.Clone(); } }

        /// <summary>
        /// Gives the stored material itself; Unity's material and materials getters make a copy of
        /// it for this renderer on first access, while materials here copies only the array.
        /// </summary>
        public Material material { get { return ownMaterials[0]; } set { ownMaterials[0] = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }

    public class Animator : Behaviour
    {
        [System.NonSerialized] private Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
    }
}

namespace UnityEngine.UI
{
    public class RawImage : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
