/*
 * Holds shared helpers for puzzle layout, coordinates and settings. Tile cells map to local space
 * with the column as x and the negated row as y, and the layer constants give depth. Extension
 * methods read and write 2D arrays by tile coordinate, build the start settings for a level from
 * its puzzle table, and name the level's background material.
 */
using UnityEngine;
using DataBaseLib;
using Utils;

namespace GameLogic
{
    public static class PuzzleHelper
    {
        /// <summary>
        /// These are depth layers; GetPositionLocal negates them, so a larger layer ends up at a
        /// more negative z.
        /// </summary>
        public const float LayerTileCollider = 0.0f;
        public const float LayerTile = 0.5f;
        public const float LayerTileSelection = 1.0f;
        public const float LayerTileMove1 = 2.0f;
        public const float LayerTileMove2 = 2.2f;

        public static Vector3 GetPositionLocal<T>(this Index2<T> coord, float z) where T : SetInfo2<T>
        {
            // Value2 is used as the column and Value1 as the row, the same as SetScaleOffset in
            // PuzzleGridManager.
            return new Vector3(GetXLocal(coord.Value2), GetYLocal(coord.Value1), -z);
        }

        public static float GetYLocal(float row)
        {
            return -row;
        }

        public static float GetXLocal(float column)
        {
            return column;
        }

        public static Index2<T> GetCoord<T>(this Vector3 position) where T : SetInfo2<T>
        {
            // This is the inverse of GetPositionLocal: cell centers are whole numbers, and the 0.5
            // shift puts cell borders halfway between centers before SmartFloor.
            int row = (0.5f - position.y).SmartFloor();
            int column = (0.5f + position.x).SmartFloor();
            return new Index2<T>(row, column);
        }

        public static Vector3 GetCenterBackgrounPositionLocal<T>(this SetInfo2<T> setInfo, float z) where T : SetInfo2<T>
        {
            // Gives the midpoint of the grid; for 5 columns and 3 rows it is (2, -1, 0).
            return new Vector3(GetXLocal((setInfo.ColumnCount - 1) / 2.0f), GetYLocal((setInfo.RowCount - 1)/ 2.0f));
        }

        public static Vector3 GetCenterBackgroundScaleLocal<T>(this SetInfo2<T> setInfo) where T : SetInfo2<T>
        {
            // Abs undoes the row negation, so the scale is (ColumnCount, RowCount, 1).
            return new Vector3(GetXLocal(setInfo.ColumnCount), Mathf.Abs(GetYLocal(setInfo.RowCount)), 1);
        }

        public static TValue Get<TCategoryObject, TValue>(this TValue[,] array, TileCoord<TCategoryObject> cellCoord)
        {
            // Arrays are indexed [row, column], matching the coordinate order used elsewhere.
            return array[cellCoord.Row, cellCoord.Column];
        }

        public static void Set<TCategoryObject, TValue>(this TValue[,] array, TileCoord<TCategoryObject> cellCoord, TValue value)
        {
            array[cellCoord.Row, cellCoord.Column] = value;
        }

        public static StartSettings GetPuzzleStartSetting(this DataBase dataBase, Index1<LevelSet> levelIndex)
        {
            return GetPuzzleStartSetting(DataBaseHelper.GetLevel(dataBase, levelIndex).GetPuzzleTable(), levelIndex);
        }

        public static StartSettings GetPuzzleStartSetting(PuzzleTable puzzleTable, Index1<LevelSet> levelIndex)
        {
            // The table's PuzzleType selects the settings subclass, which later chooses the
            // controller in PuzzleState; an unlisted type throws.
            switch (puzzleTable.PuzzleType)
            {
                case PuzzleType.Puzzle1:
                    return new Puzzle1StartSettings(100, puzzleTable.Row, puzzleTable.Column, levelIndex);
                case PuzzleType.Puzzle2:
                    return new Puzzle2StartSettings(puzzleTable.Puzzle2ImageCount, puzzleTable.Puzzle2MatchCount,
                        puzzleTable.Row, puzzleTable.Column, levelIndex);
                case PuzzleType.Puzzle3:
                    return new Puzzle3StartSettings(puzzleTable.Row, puzzleTable.Column, levelIndex);
                case PuzzleType.Puzzle4:
                    return new Puzzle4StartSettings(puzzleTable.Puzzle4HoleCount, 100, puzzleTable.Row, puzzleTable.Column, levelIndex);
                case PuzzleType.Puzzle5:
                    return new Puzzle5StartSettings(5, puzzleTable.Row, puzzleTable.Column, levelIndex);
                default:
                    throw new ImpossibleCaseException();
            }
        }

        public static string GetPuzzleBackgroundMaterialName(Index1<LevelSet> levelIndex)
        {
            // All tiles of a level load this one material: the "Puzzle/" folder followed by the
            // level value formatted with Digit2.
            return string.Format("{0}Puzzle{1}Mat", "Puzzle/", levelIndex.Value.Digit2());
        }
    }
}
