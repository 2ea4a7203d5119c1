using System;
using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// The mosaic grid's local space: one unit a cell, columns along x, rows down along -y, and z
    /// the depth (larger is further back).
    /// </summary>
    public static class GridHelper
    {
        public static Vector3 ToVector3Local(float row, float column, float z)
        {
            return new Vector3(column, -row, z);
        }

        public static Vector3 ToVector3Local(Index2<LevelGrid> cellCoord, float z)
        {
            return ToVector3Local(cellCoord.Row, cellCoord.Column, z);
        }

        /// <summary>
        /// The cell nearest to a local position.
        /// </summary>
        public static Index2<LevelGrid> ToCellCoord(Vector3 localPosition)
        {
            return new Index2<LevelGrid>((int)Math.Round(-localPosition.y), (int)Math.Round(localPosition.x));
        }

        /// <summary>
        /// A shift in cells (x rows, y columns) as a local vector.
        /// </summary>
        public static Vector3 CellCoordShiftToVector3Local(Vector2 shift)
        {
            return ToVector3Local(shift.x, shift.y, 0);
        }

        public static Vector3 AbsVector3(Vector3 vector)
        {
            return new Vector3(Math.Abs(vector.x), Math.Abs(vector.y), Math.Abs(vector.z));
        }

        /// <summary>
        /// A row's frame stands left of the row, a column's above the column.
        /// </summary>
        public static Vector3 GetLineFramePosition(LineType lineType, int index, float z)
        {
            return lineType == LineType.Row ? ToVector3Local(index, -1, z) : ToVector3Local(-1, index, z);
        }
    }
}
