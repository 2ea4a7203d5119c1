/*
 * Draws one tile of the swap puzzle and animates its moves. CurrentCoord is the cell the tile is
 * shown in. MoveTo records the start cell, sets the target and starts a half-second animator.
 * OnUpdate, called each frame, then eases the position from start to target at the given depth,
 * and snaps the tile back to the tile layer when the animator finishes.
 */
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class Puzzle1TileRender : PuzzleTileRender
    {
        private readonly SimpleAnimator MoveAnimator = new SimpleAnimator(0.5f); //Время перемещения плиты
        public Index2<RealCoord> CurrentCoord; //Нынешние координаты
        public Index2<RealCoord> FromCoord; //Координата с которой началось перемещение
        /// <summary>
        /// Depth used at both ends of the move path while the animator runs.
        /// </summary>
        private float MoveZ;

        public Puzzle1TileRender(GameObject puzzleGameObject, Index2<RightCoord> rightCoord, Index2<RealCoord> currentCoord, Index1<LevelSet> levelIndex)
            : base(puzzleGameObject, rightCoord, levelIndex)
        {
            CurrentCoord = currentCoord;

            // Places the tile on its current cell at the tile-layer depth as soon as it is built.
            SetCurrentPosition(PuzzleHelper.GetPositionLocal(CurrentCoord, PuzzleHelper.LayerTile));
        }

        /// <summary>Переместить в другое место</summary>
        /// <param name="fromTileCoord">Предвоюидое положение (основание)</param>
        /// <param name="toTileCoord">Новое положение (вершина)</param>
        /// <param name="moveZ">расстояние за выполнение передвижения</param>
        public void MoveTo(Index2<RealCoord> fromTileCoord, Index2<RealCoord> toTileCoord, float moveZ)
        {
            MoveZ = moveZ;
            FromCoord = fromTileCoord;
            CurrentCoord = toTileCoord;

            MoveAnimator.Start();
        }

        /// <summary>Обновление состояния</summary>
        /// <param name="elapse">Время затраченое на прорисовку предыдущего кадра</param>
        public void OnUpdate(float elapse)
        {
            MoveAnimator.OnUpdate(elapse);

            if (MoveAnimator.InProgress)
            {
                var fromPosition = PuzzleHelper.GetPositionLocal(FromCoord, MoveZ);
                GameObject.transform.localPosition = fromPosition;

                var toPosition = PuzzleHelper.GetPositionLocal(CurrentCoord, MoveZ);
                GameObject.transform.localPosition = toPosition;

                // Progress is reshaped by Helper.Cos before interpolating, so the tile does not
                // move at a constant rate between the two positions.
                SetCurrentPosition(RenderHelper.Interpolate(Helper.Cos(MoveAnimator.Progress), fromPosition, toPosition));
            }

            if (MoveAnimator.Finished)
            {
                // Once finished, the tile returns to the tile-layer depth at its target cell,
                // leaving the temporary depth of the move.
                SetCurrentPosition(PuzzleHelper.GetPositionLocal(CurrentCoord, PuzzleHelper.LayerTile));
            }
        }
    }
}
