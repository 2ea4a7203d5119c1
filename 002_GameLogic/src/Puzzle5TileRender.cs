using System;
using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// A loop puzzle tile. It glides to its new cell; when it wrapped round the board it first
    /// jumps to the far side and glides in from there.
    /// </summary>
    public class Puzzle5TileRender : PuzzleTileRender
    {
        private readonly RealCoord SetInfoReal;
        private readonly MoveableVector3 Position = new MoveableVector3();
        private Index2<RealCoord> RealCoord;

        public Puzzle5TileRender(RealCoord setInfoReal, Index2<RealCoord> realCoord, GameObject puzzleGameObject, Index2<RightCoord> rightCoord, Index1<LevelSet> levelIndex)
            : base(puzzleGameObject, rightCoord, levelIndex)
        {
            SetInfoReal = setInfoReal;
            RealCoord = realCoord;
            Position.Set(PuzzleHelper.GetPositionLocal(realCoord, PuzzleHelper.LayerTile));
            SetCurrentPosition(Position.Current);
        }

        public void Hide()
        {
            GameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the tile at once one step back from the cell, the step being positionDelta.
        /// </summary>
        public void SetPosition(Index2<RealCoord> realCoord, Vector3 positionDelta)
        {
            GameObject.SetActive(true);
            RealCoord = realCoord;
            Position.Set(PuzzleHelper.GetPositionLocal(realCoord, PuzzleHelper.LayerTile) - positionDelta);
            SetCurrentPosition(Position.Current);
        }

        public void MoveTo(Index2<RealCoord> realCoord)
        {
            var target = PuzzleHelper.GetPositionLocal(realCoord, PuzzleHelper.LayerTile);
            if (Math.Abs(realCoord.Row - RealCoord.Row) + Math.Abs(realCoord.Column - RealCoord.Column) > 1)
            {
                var current = PuzzleHelper.GetPositionLocal(RealCoord, PuzzleHelper.LayerTile);
                Position.Set(target - new Vector3(Math.Sign(current.x - target.x), Math.Sign(current.y - target.y), 0));
            }
            RealCoord = realCoord;
            Position.MoveWithConstTime(target, 3, step => step.Slow());
        }

        /// <summary>
        /// The spare tile takes the picture piece of the tile it stands in for.
        /// </summary>
        public void SetRightCoord(Index2<RightCoord> rightCoord)
        {
            RightCoord = rightCoord;
            int row = SetInfoReal.Count1;
            int column = SetInfoReal.Count2;
            SetMaterialScale(new Vector2(1.0f / column, 1.0f / row), new Vector2(1.0f / column * rightCoord.Value2, 1.0f / row * (row - 1 - rightCoord.Value1)));
        }

        public void OnUpdate(float elapse)
        {
            Position.OnUpdate(elapse);
            SetCurrentPosition(Position.Current);
        }
    }
}
