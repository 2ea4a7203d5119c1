// Stand-in for the engine's standard assets: mesh combining. Meshes keep no geometry in this
// stand-in, so a combined mesh is a new blank one.
using UnityEngine;

public static class MeshCombineUtility
{
    public struct MeshInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
    {
        return new Mesh();
    }
}
