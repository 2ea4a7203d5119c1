using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// The editor scene's grid object, "EditorGrid", whose origin is the top left cell.
    /// </summary>
    public class EditorSceneHierarchy
    {
        public readonly GameObject GridGameObject;

        public EditorSceneHierarchy()
        {
            GridGameObject = RenderHelper.Find("EditorGrid");
        }

        /// <summary>
        /// The cell under a screen point, which may lie off the grid; with no camera, a cell off it.
        /// </summary>
        public Index2<LevelGrid> MousePositionToCellCoord(Vector3 mousePosition)
        {
            var camera = Camera.main;
            if (camera == null)
            {
                return new Index2<LevelGrid>(-1, -1);
            }
            var ray = camera.ScreenPointToRay(mousePosition);
            float distance = (GridGameObject.transform.position.z - ray.origin.z) / ray.direction.z;
            return GridHelper.ToCellCoord(GridGameObject.transform.InverseTransformPoint(ray.origin + ray.direction * distance));
        }
    }
}
