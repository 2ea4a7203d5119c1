// Stand-in for the engine: renderers. Nothing is drawn; they keep their materials and settings.
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Renderer : Component
    {
        private Material[] Materials = new Material[0];
        private bool MaterialIsOwn;

        public bool enabled { get; set; } = true;

        public string sortingLayerName { get; set; } = "Default";

        public Material[] sharedMaterials => (Material[])Materials.Clone();

        /// <summary>
        /// Reading gives this renderer's own copy of its first material, made on the first read
        /// (a blank one if it has none), so changing it changes no other renderer.
        /// </summary>
        public Material material
        {
            get
            {
                if (!MaterialIsOwn)
                {
                    if (Materials.Length == 0)
                    {
                        Materials = new[] { new Material { name = "Default-Material" } };
                    }
                    Material copy = (Material)Materials[0].Clone();
                    copy.name = Materials[0].name + " (Instance)";
                    Materials[0] = copy;
                    MaterialIsOwn = true;
                }
                return Materials[0];
            }
            set
            {
                Materials = new[] { value };
                MaterialIsOwn = false;
            }
        }

        internal override Component CloneComponent()
        {
            var copy = (Renderer)base.CloneComponent();
            copy.Materials = (Material[])Materials.Clone();
            copy.MaterialIsOwn = false;
            return copy;
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class TrailRenderer : Renderer
    {
    }

    public sealed class LineRenderer : Renderer
    {
        private List<Vector3> Positions = new List<Vector3>();

        public void SetPosition(int index, Vector3 position)
        {
            while (Positions.Count <= index)
            {
                Positions.Add(Vector3.zero);
            }
            Positions[index] = position;
        }

        internal override Component CloneComponent()
        {
            var copy = (LineRenderer)base.CloneComponent();
            copy.Positions = new List<Vector3>(Positions);
            return copy;
        }
    }
}
