/*
 * Draws one sliding-puzzle tile. A hole render starts hidden at its home cell, while any other
 * tile starts visible at its current cell. Each frame it advances the fade and the position glide.
 * The colour is rewritten only when the fade value changes, and the object is switched on or off
 * when the fade's zero state changes. MoveTo glides to a cell, and Show fades the tile in at speed
 * 2, which is how holes appear at the win.
 */
using UnityEngine;
using Utils;


namespace GameLogic
{
	public class Puzzle4TileRender : PuzzleTileRender
	{
		readonly MoveableBool Visible = new MoveableBool(false);
		private VersionFloat01 VisibleVersion;
		private readonly Index2<RealCoord> RealPosition;
		private readonly bool IsHole;
		private readonly MoveableVector3 Position = new MoveableVector3();
		private readonly Material Material;

		public Puzzle4TileRender(
			Index2<RealCoord> realPosition,
			bool isHole,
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
			this.RealPosition = realPosition;
			this.IsHole = isHole;

			if (isHole)
			{
				// A hole is placed by its right coordinate, its home cell, rather than the cell it
				// holds after the shuffle.
				var position = PuzzleHelper.GetPositionLocal(rightCoord, PuzzleHelper.LayerTile);
				Position.Set(position);
				SetCurrentPosition(position);
				Visible.Set(false, true);
			}
			else
			{
				var position = PuzzleHelper.GetPositionLocal(realPosition, PuzzleHelper.LayerTile);
				Position.Set(position);
				SetCurrentPosition(position);
				Visible.Set(true, true);
			}

			Visible.SetSpeed(2);
			// Reading Renderer.material gives this renderer its own material instance, so fading
			// one tile leaves the others untouched.
			Material = GameObject.GetComponent<Renderer>().material;
		}

		public void OnUpdate(float elapse)
		{
			Visible.OnUpdate(elapse);
			Position.OnUpdate(elapse);

			SetCurrentPosition(Position.Current);
			VisibleVersion.Set(Visible.ValueFloat);
			// Skips SetColor on frames where the fade value is unchanged.
			if (VisibleVersion.Changed)
				Material.SetColor("_Color", RenderHelper.WhiteColor(Visible.ValueFloat));
			if (Visible.IsZeroVersion.Changed)
				GameObject.SetActive(Visible.NoZero());
		}

		public void MoveTo(Index2<RealCoord> realPosition)
		{
			var position = PuzzleHelper.GetPositionLocal(realPosition, PuzzleHelper.LayerTile);
			// Glides with a fixed timing argument of 3 and a slowing curve, so a short move and a
			// long move take the same time.
			Position.MoveWithConstTime(position, 3, step => step.Slow());
		}

		public void Show()
		{
			Visible.Set(true);
		}
	}
}
