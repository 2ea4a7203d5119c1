// Stand-in for the engine: a mesh (no geometry is kept) and the component that holds one.
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        public int subMeshCount { get; set; } = 1;
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        public Mesh mesh
        {
            get { return sharedMesh; }
            set { sharedMesh = value; }
        }
    }
}
