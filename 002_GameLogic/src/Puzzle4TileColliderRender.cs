/*
 * Creates one fixed hit target per grid cell from a prefab. It parents the object under the
 * puzzle, names it after its cell, and places it on the collider layer. The object never moves, so
 * RealPosition tells the controller which cell the cursor is over, whatever tile sits there.
 */
using System;
using UnityEngine;
using Utils;
using Object = UnityEngine.Object;


namespace GameLogic
{
	public class Puzzle4TileColliderRender : IPuzzleTileRender
	{
		public readonly Index2<RealCoord> RealPosition;

		public GameObject GameObject { get; private set; }
		public Vector3 CurrentPosition { get; private set; }
		public Quaternion CurrentRotation { get; private set; }
		public Vector3 CurrentScale { get; private set; }

		public Puzzle4TileColliderRender(
			Index2<RealCoord> realPosition,
			GameObject puzzleGameObject
		)
		{
			RealPosition = realPosition;


			GameObject = RenderHelper.CreateGameObject("Puzzle/PuzzleTileColliderPref");
			GameObject.transform.SetParent(puzzleGameObject.transform);
			GameObject.transform.localScale = RenderHelper.FloatToScale(1);
			CurrentScale = RenderHelper.FloatToScale(1);
			// Example: cell (2,3) is named TileCollider_2_3.
			GameObject.name = string.Format("TileCollider_{0}_{1}", RealPosition.Value1, RealPosition.Value2);
			CurrentPosition = PuzzleHelper.GetPositionLocal(realPosition, PuzzleHelper.LayerTileCollider);
			GameObject.transform.localPosition = CurrentPosition;
			CurrentRotation = Quaternion.identity;
		}
	}
}
