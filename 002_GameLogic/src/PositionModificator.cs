using System;
using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// A passing push on the grid's cells around a centre cell, in cells, that fades out over its
    /// duration.
    /// </summary>
    public abstract class PositionModificator
    {
        protected const float Duration = 1;

        protected readonly float Amplitude;
        protected readonly Index2<LevelGrid> CenterCellCoord;
        protected float Time;

        protected PositionModificator(float amplitude, Index2<LevelGrid> centerCellCoord)
        {
            Amplitude = amplitude;
            CenterCellCoord = centerCellCoord;
        }

        /// <summary>
        /// x is rows, y is columns.
        /// </summary>
        public Vector2 GetShift(Index2<LevelGrid> cellCoord)
        {
            float row = cellCoord.Row - CenterCellCoord.Row;
            float column = cellCoord.Column - CenterCellCoord.Column;
            float distance = (float)Math.Sqrt(row * row + column * column);
            if (distance == 0)
            {
                return Vector2.zero;
            }
            return new Vector2(row, column) * (GetStrength(distance) * (1 - Time / Duration) / distance);
        }

        /// <summary>
        /// The push at a distance from the centre, in cells.
        /// </summary>
        protected abstract float GetStrength(float distance);

        public void OnUpdate(float elapse)
        {
            Time += elapse;
        }

        public bool TimeExired()
        {
            return Time >= Duration;
        }
    }
}
