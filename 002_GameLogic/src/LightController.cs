/*
 * Builds the cross-shaped highlight that marks one grid cell: two border strips plus four cell
 * strips, two along the cell's row and two along its column, all parented to the grid object. The
 * constructor creates all six objects and deactivates only the four cell strips. Set then moves
 * and stretches all six around a cell and shows them, and Hide deactivates them again. SetColor
 * tints only the four cell strips, through SpriteRenderers cached at creation, so the border
 * strips keep their prefab color.
 */
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class LightController
    {
        private const float RowOffset = 0f;
        private const float ColumnOffset = 0f;
        private readonly GameObject ColumnLightGameObject1;
        private readonly GameObject ColumnLightGameObject2;
        private readonly GameObject RowLightGameObject1;
        private readonly GameObject RowLightGameObject2;
        private readonly GameObject BorderLightHorizontalGameObject;
        private readonly GameObject BorderLightVerticalGameObject;
        private readonly GameObject GridGameObject;
        private readonly LevelGrid LevelGrid;
        /// <summary>
        /// Cached renderers in fixed order: slots 0 and 1 are the row strips, and slots 2 and 3 are
        /// the column strips. The two border strips are not included.
        /// </summary>
        private readonly SpriteRenderer[] SpriteRenderer = new SpriteRenderer[4];

        public LightController(LevelGrid levelGrid, GameObject gridGameObject)
        {
            LevelGrid = levelGrid;
            GridGameObject = gridGameObject;

            BorderLightHorizontalGameObject = RenderHelper.CreateGameObject("Gameplay/BorderLightHorisontalPref");
            BorderLightHorizontalGameObject.transform.SetParent(gridGameObject.transform);
            BorderLightHorizontalGameObject.transform.localScale = RenderHelper.FloatToScale(1f);

            BorderLightVerticalGameObject = RenderHelper.CreateGameObject("Gameplay/BorderLightVerticalPref");
            BorderLightVerticalGameObject.transform.SetParent(gridGameObject.transform);
            BorderLightVerticalGameObject.transform.localScale = RenderHelper.FloatToScale(1f);

            RowLightGameObject1 = RenderHelper.CreateGameObject("Gameplay/CellLightHorisontalPref");
            RowLightGameObject1.transform.SetParent(gridGameObject.transform);
            SpriteRenderer[0] = RowLightGameObject1.GetComponent<SpriteRenderer>();

            RowLightGameObject2 = RenderHelper.CreateGameObject("Gameplay/CellLightHorisontalPref");
            RowLightGameObject2.transform.SetParent(gridGameObject.transform);
            SpriteRenderer[1] = RowLightGameObject2.GetComponent<SpriteRenderer>();

            ColumnLightGameObject1 = RenderHelper.CreateGameObject("Gameplay/CellLightVerticalPref");
            ColumnLightGameObject1.transform.SetParent(gridGameObject.transform);
            SpriteRenderer[2] = ColumnLightGameObject1.GetComponent<SpriteRenderer>();
            
            ColumnLightGameObject2 = RenderHelper.CreateGameObject("Gameplay/CellLightVerticalPref");
            ColumnLightGameObject2.transform.SetParent(gridGameObject.transform);
            SpriteRenderer[3] = ColumnLightGameObject2.GetComponent<SpriteRenderer>();

            // Every strip starts hidden until the first Set.
            RowLightGameObject1.SetActive(false);
            RowLightGameObject2.SetActive(false);
            ColumnLightGameObject1.SetActive(false);
            ColumnLightGameObject2.SetActive(false);
        }

        public void SetColor(Color color)
        {
            foreach (var spriteRenderer in SpriteRenderer)
            {
                spriteRenderer.color = color;
            }
        }

        /// <summary>
        /// Both border strips sit half a cell before index 0 on one axis, at the cell's column and
        /// row. The two strips in each direction split the line around the cell, and their lengths
        /// add up to one less than the line's count, which leaves the cell itself out.
        /// </summary>
        public void Set(Index2<LevelGrid> cellCoord)
        {
            BorderLightVerticalGameObject.transform.localPosition = GridHelper.ToVector3Local(-0.5f, cellCoord.Column, 0.7f);
            BorderLightHorizontalGameObject.transform.localPosition = GridHelper.ToVector3Local(cellCoord.Row, -0.5f, 0.7f);
            RowLightGameObject1.transform.localPosition = GridHelper.ToVector3Local(cellCoord.Row, -0.5f, 0.7f);
            // Stretched along x by the number of cells before the selected one: column 3 gives 3,
            // and column 0 gives a zero-width strip.
            RowLightGameObject1.transform.localScale = new Vector3(cellCoord.Column, 1, 1);
            RowLightGameObject2.transform.localPosition = GridHelper.ToVector3Local(cellCoord.Row, cellCoord.Column + 0.5f, 0.7f);
            // Covers the rest of the row after the cell. With 10 columns and column 3, it starts
            // at 3.5 and is scaled by 10 - 3 - 1 = 6, so 3 + 6 + the cell make 10. The last column
            // gives 0.
            RowLightGameObject2.transform.localScale = new Vector3(LevelGrid.ColumnCount - cellCoord.Column - 1, 1, 1);
            ColumnLightGameObject1.transform.localPosition = GridHelper.ToVector3Local(-0.5f, cellCoord.Column, 0.7f);
            // The column strips repeat the same split on y: the first is scaled by the row index,
            // and the second by RowCount - Row - 1, starting half a cell past the cell.
            ColumnLightGameObject1.transform.localScale = new Vector3(1, cellCoord.Row, 1);
            ColumnLightGameObject2.transform.localPosition = GridHelper.ToVector3Local(cellCoord.Row + 0.5f, cellCoord.Column, 0.7f);
            ColumnLightGameObject2.transform.localScale = new Vector3(1, LevelGrid.RowCount - cellCoord.Row - 1, 1);

            BorderLightVerticalGameObject.SetActive(true);
            BorderLightHorizontalGameObject.SetActive(true);
            RowLightGameObject1.SetActive(true);
            RowLightGameObject2.SetActive(true);
            ColumnLightGameObject1.SetActive(true);
            ColumnLightGameObject2.SetActive(true);
        }

        /// <summary>
        /// Deactivates all six strips, including the border strips that the constructor leaves
        /// active; the next Set shows them again.
        /// </summary>
        public void Hide()
        {
            BorderLightHorizontalGameObject.SetActive(false);
            BorderLightVerticalGameObject.SetActive(false);
            RowLightGameObject1.SetActive(false);
            RowLightGameObject2.SetActive(false);
            ColumnLightGameObject1.SetActive(false);
            ColumnLightGameObject2.SetActive(false);
        }
    }
}
