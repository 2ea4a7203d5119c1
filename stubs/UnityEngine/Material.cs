// Stand-in for the engine: a material (its shader properties by id) and shader property ids.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Material : Object
    {
        private Dictionary<int, object> Properties = new Dictionary<int, object>();

        /// <summary>
        /// Unlike the engine's Material, which has public constructors taking a shader or another
        /// material, this one can only be made from inside the stub's own assembly.
        /// </summary>
        internal Material()
        {
        }

        public void SetColor(string name, Color value) => Properties[Shader.PropertyToID(name)] = value;

        public void SetFloat(int nameID, float value) => Properties[nameID] = value;

        public void SetTexture(string name, Texture value) => Properties[Shader.PropertyToID(name)] = value;

        public void SetTextureOffset(string name, Vector2 value) => Properties[Shader.PropertyToID(name + "_Offset")] = value;

        public void SetTextureScale(string name, Vector2 value) => Properties[Shader.PropertyToID(name + "_Scale")] = value;

        internal override Object Clone()
        {
            var copy = (Material)base.Clone();
            copy.Properties = new Dictionary<int, object>(Properties);
            return copy;
        }
    }

    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, int> Ids = new Dictionary<string, int>();

        private Shader()
        {
        }

        /// <summary>
        /// The same name always gives the same id.
        /// </summary>
        public static int PropertyToID(string name)
        {
            if (!Ids.TryGetValue(name, out int id))
            {
                id = Ids.Count + 1;
                Ids[name] = id;
            }
            return id;
        }
    }
}
