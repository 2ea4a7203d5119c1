/*
 * Lays out the puzzle grid in the scene and maps input to tiles. The constructor finds the center
 * and puzzle objects, scales the center object so the grid's columns and rows fill a 10.9 by 8.1
 * area, and offsets the puzzle object so the grid is centered. It also caches the puzzle object's
 * world-to-local matrix for mouse projection. Subclasses supply the tiles through
 * TraversePuzzleTile; hit testing raycasts from the camera and searches those tiles for the
 * collider's object.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace GameLogic
{
    public abstract class PuzzleGridManager<TPuzzleProgress, TStartSettings, TPuzzleTileRender> : IPuzzleGridManager
        where TPuzzleProgress : PuzzleProgress<TStartSettings>
        where TStartSettings : StartSettings
        where TPuzzleTileRender : class,IPuzzleTileRender
    {
        protected readonly TPuzzleProgress PuzzleProgress;

        protected readonly GameObject CenterGameObject;
        protected readonly GameObject PuzzleGameObject;
        private Matrix4x4 WorldToLocalMatrix;

        public GameObject GetCenterGameObject()
        {
            return CenterGameObject;
        }

        /// <summary>
        /// Makes each tile show only its own cell of the shared texture. The row offset is flipped
        /// because row 0 is drawn at the top while texture offset grows upward. Example: with 4
        /// columns and 3 rows, the tile at row 0, column 2 gets scale (0.25, 0.333) and offset
        /// (0.5, 0.667).
        /// </summary>
        protected void SetScaleOffset(PuzzleTileRender puzzleTile)
        {
            int column = PuzzleProgress.StartSettings.Column;
            int row = PuzzleProgress.StartSettings.Row;
            puzzleTile.SetMaterialScale(new Vector2(1.0f / column, 1.0f / row),
                new Vector2(1.0f / column * puzzleTile.RightCoord.Value2, 1.0f / row * (row - 1 - puzzleTile.RightCoord.Value1)));
        }

        protected abstract IEnumerable<TPuzzleTileRender> TraversePuzzleTile();
        public abstract void OnUpdate(float elapse);

        protected PuzzleGridManager(TPuzzleProgress puzzleProgress)
        {
            PuzzleProgress = puzzleProgress;

            CenterGameObject = RenderHelper.Find("CenterGameObject");
            CenterGameObject.transform.position = new Vector3(0, 0, -1);
            // With 4 columns and 3 rows the scale is (2.725, 2.7, 1); larger grids get smaller
            // cells in the same area.
            CenterGameObject.transform.localScale = new Vector3(10.9f / PuzzleProgress.StartSettings.Column, 8.1f / PuzzleProgress.StartSettings.Row, 1);

            PuzzleGameObject = RenderHelper.Find("PuzzleGameObject");
            // Tiles sit at whole-number x from 0 to Column-1 and y from 0 down to -(Row-1).
            // Shifting by half the span centers them on the parent's origin: with 4 columns and 3
            // rows the offset is (-1.5, 1, -1).
            PuzzleGameObject.transform.localPosition = new Vector3(-(PuzzleProgress.StartSettings.Column - 1) * 0.5f,
                (PuzzleProgress.StartSettings.Row - 1) * 0.5f, -1);
            // The matrix is captured once here, so it does not follow any later move of the puzzle
            // object.
            WorldToLocalMatrix = PuzzleGameObject.transform.worldToLocalMatrix;
        }

        public TPuzzleTileRender GetSelectedPuzzleTile(Camera camera)
        {
            // On mobile, there is no selection unless a touch or mouse button is held.
            if (PlatformHelper.IsMobile() && !Input.GetMouseButton(0)) return null;

            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(ray, out hit))
            {
                return GetPuzzleTile(hit.collider.gameObject);
            }
            return null;
        }

        public Vector3 GetMousePosition(Camera camera, float z)
        {
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            // Only the ray origin's x and y are used, with z 0 and w 1, so the result is that
            // screen point expressed in the puzzle object's local space.
            Vector4 screenPosition = new Vector4(ray.origin.x, ray.origin.y, 0, 1);
            return WorldToLocalMatrix * screenPosition;
        }

        public TPuzzleTileRender GetPuzzleTile(GameObject gameObject)
        {
            // A linear scan over every tile; it returns null when the hit collider belongs to no
            // tile.
            foreach (TPuzzleTileRender puzzleTile in TraversePuzzleTile())
            {
                if (puzzleTile.GameObject == gameObject)
                {
                    return puzzleTile;
                }
            }
            return null;
        }
    }
}
