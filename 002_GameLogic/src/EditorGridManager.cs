/*
 * For each cell of the edited level, makes three objects under the editor grid: an empty cell, a
 * crystal and a hidden mark, placed with the last argument 0, 1 and 0.6. It also adds a group
 * counter for each row and each column. Every object it creates goes into GameObjectList, so
 * Destroy removes all of them together. The constructor ends with RefreshCells, which can run
 * again after LevelData changes. SetUnknown shows or hides the mark of one cell.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// Draws the level being edited under the editor grid: each cell's crystal, the marks of
    /// cells the solver could not decide, and the group counters of the rows and columns.
    /// </summary>
    public class EditorGridManager
    {
        private readonly ResourceReferenceManager ResourceReferenceManager;
        private readonly LevelData LevelData;
        /// <summary>
        /// Indexed by cell, so RefreshCells and SetUnknown reach one cell's object without
        /// searching.
        /// </summary>
        private readonly Array2<LevelGrid, GameObject> CellColor;
        private readonly Array2<LevelGrid, GameObject> CellUnknown;
        /// <summary>
        /// Holds every object made here, the group counters included, so that Destroy can remove
        /// them all.
        /// </summary>
        private readonly List<GameObject> GameObjectList = new List<GameObject>();

        public readonly Array1<LevelRow, EditorGroupCounterRender> RowEditorGroupCounterRender;
        public readonly Array1<LevelColumn, EditorGroupCounterRender> ColumnEditorGroupCounterRender;

        public EditorGridManager(ResourceReferenceManager resourceReferenceManager, LevelData levelData, EditorSceneHierarchy editorSceneHierarchy)
        {
            ResourceReferenceManager = resourceReferenceManager;
            LevelData = levelData;
            var gridGameObject = editorSceneHierarchy.GridGameObject;

            CellColor = new Array2<LevelGrid, GameObject>(levelData.LevelGrid);
            CellUnknown = new Array2<LevelGrid, GameObject>(levelData.LevelGrid);
            foreach (var cellCoord in levelData.LevelGrid)
            {
                // The empty cell is not stored per cell; only Destroy reaches it, through
                // GameObjectList.
                Create("Gameplay/CellEmptyPref", gridGameObject, GridHelper.ToVector3Local(cellCoord, 0));
                CellColor[cellCoord] = Create("Gameplay/CellColorPref", gridGameObject, GridHelper.ToVector3Local(cellCoord, 1));
                CellUnknown[cellCoord] = Create("Gameplay/CellMistakePref", gridGameObject, GridHelper.ToVector3Local(cellCoord, 0.6f));
                // Marks start hidden, and SetUnknown shows them.
                CellUnknown[cellCoord].SetActive(false);
            }

            RowEditorGroupCounterRender = new Array1<LevelRow, EditorGroupCounterRender>(levelData.LevelGrid.LevelRow);
            foreach (var row in RowEditorGroupCounterRender.TraverseIndex())
            {
                RowEditorGroupCounterRender[row] = new EditorGroupCounterRender(LineType.Row, row.Value, gridGameObject);
                // The counters make their own objects instead of going through Create, so they are
                // added to the list here.
                GameObjectList.Add(RowEditorGroupCounterRender[row].GameObject);
            }
            ColumnEditorGroupCounterRender = new Array1<LevelColumn, EditorGroupCounterRender>(levelData.LevelGrid.LevelColumn);
            foreach (var column in ColumnEditorGroupCounterRender.TraverseIndex())
            {
                ColumnEditorGroupCounterRender[column] = new EditorGroupCounterRender(LineType.Column, column.Value, gridGameObject);
                GameObjectList.Add(ColumnEditorGroupCounterRender[column].GameObject);
            }

            // Sets the crystals from the level's current colours; without this call every crystal
            // would stay active with its prefab's own sprite.
            RefreshCells();
        }

        private GameObject Create(string prefab, GameObject gridGameObject, Vector3 localPosition)
        {
            var gameObject = RenderHelper.CreateGameObject(prefab);
            gameObject.transform.SetParent(gridGameObject.transform);
            gameObject.transform.localPosition = localPosition;
            GameObjectList.Add(gameObject);
            return gameObject;
        }

        /// <summary>
        /// A cell with a colour shows the crystal of its colour slot's palette colour.
        /// </summary>
        public void RefreshCells()
        {
            foreach (var cellCoord in LevelData.LevelGrid)
            {
                var colorIndex = LevelData.Get(cellCoord);
                // An empty colour index hides the crystal. Any other index shows it, with the
                // sprite of the crystal that ColorCrystalArray gives for that slot, so a change to
                // a slot's crystal needs another RefreshCells.
                CellColor[cellCoord].SetActive(GameplayHelper.NotEmptyColor(colorIndex));
                if (GameplayHelper.NotEmptyColor(colorIndex))
                {
                    CellColor[cellCoord].GetComponent<SpriteRenderer>().sprite = ResourceReferenceManager.GetCrystalSprite(LevelData.ColorCrystalArray.Get(colorIndex));
                }
            }
        }

        public void SetUnknown(Index2<LevelGrid> cellCoord, bool unknown)
        {
            CellUnknown[cellCoord].SetActive(unknown);
        }

        public void Destroy()
        {
            foreach (var gameObject in GameObjectList)
            {
                RenderHelper.DestroyGameObject(gameObject);
            }
            // Clearing the list means a second Destroy does nothing.
            GameObjectList.Clear();
        }
    }
}
