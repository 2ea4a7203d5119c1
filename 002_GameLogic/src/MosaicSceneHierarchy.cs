using UnityEngine;

namespace GameLogic
{
    /// <summary>
    /// The mosaic scene's grid objects: the scene's "GridCenter", which sets where and how large
    /// the picture stands, and under it the grid, placed so the picture is centred.
    /// </summary>
    public class MosaicSceneHierarchy
    {
        public readonly GameObject GridCenterGameObject;
        public readonly GameObject GridGameObject;
        public readonly Vector3 GridConer;

        public MosaicSceneHierarchy(LevelData levelData)
        {
            GridCenterGameObject = RenderHelper.Find("GridCenter");
            GridGameObject = RenderHelper.CreateEmptyGameObject("Grid");
            GridGameObject.transform.SetParent(GridCenterGameObject.transform, false);
            GridConer = -GridHelper.ToVector3Local((levelData.LevelGrid.RowCount - 1) * 0.5f, (levelData.LevelGrid.ColumnCount - 1) * 0.5f, 0);
            GridGameObject.transform.localPosition = GridConer;
        }

        public Vector3 LocalPositionToWorldPosition(Vector3 localPosition)
        {
            return GridGameObject.transform.TransformPoint(localPosition);
        }
    }
}
