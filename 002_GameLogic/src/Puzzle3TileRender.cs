/*
 * Draws one rotation-puzzle tile at its grid cell and animates its turning. Direction cycles
 * through four steps that span 360 degrees. Each frame, OnUpdate advances the cycle and applies
 * its current value as a negative angle about the Z axis.
 */
using UnityEngine;
using Utils;


namespace GameLogic
{
	public class Puzzle3TileRender : PuzzleTileRender
	{
		private readonly MoveableIntCycle Direction = new MoveableIntCycle(Puzzle3Progress.DirectionCount, 360);

		public Puzzle3TileRender(
			int direction,
			GameObject puzzleGameObject,
			Index2<RightCoord> rightCoord,
			Index1<LevelSet> levelIndex
		)
			: base(
				puzzleGameObject,
				rightCoord,
				levelIndex
			)
		{
			Direction.Set(direction);
			SetCurrentPosition(PuzzleHelper.GetPositionLocal(rightCoord, PuzzleHelper.LayerTile));
		}

		public void Rotate(int change)
		{
			// Shifts the cycle by change steps, with 3 as its timing argument and a slowing step
			// curve.
			Direction.Shift(change, 3, step => step.Slow());
		}

		public void OnUpdate(float elapse)
		{
			Direction.OnUpdate(elapse);
			GameObject.transform.localRotation = Quaternion.Euler(0, 0, -Direction.CurrentFloat);
		}
	}
}
