/*
 * Builds the rotation puzzle's tiles, one Puzzle3TileRender per grid cell, each created from the
 * value progress stores for that cell, plus a selection marker. OnUpdate advances all tiles and
 * the marker each frame. Rotate passes a direction change on to the tile at a coordinate.
 */
using System.Collections.Generic;
using Utils;

namespace GameLogic
{
    public class Puzzle3GridManager : PuzzleGridManager<Puzzle3Progress,Puzzle3StartSettings, Puzzle3TileRender>
    {
		private readonly Array2<RightCoord, Puzzle3TileRender> PuzzleTile;
        private readonly PuzzleTileSelection PuzzleTileSelection;

        public Puzzle3GridManager(Puzzle3Progress puzzle3Progress) : base(puzzle3Progress)
        {
            // The array is sized from progress SetInfo, so every coordinate visited here is valid
            // for PuzzleProgress.Array.
            PuzzleTile = new Array2<RightCoord, Puzzle3TileRender>(PuzzleProgress.SetInfo);

            PuzzleTileSelection = new PuzzleTileSelection(PuzzleGameObject);
            PuzzleTileSelection.Color = GameLogic.PuzzleTileSelection.GreedColor;

            foreach (var coord in PuzzleTile.TraverseIndex())
            {
                Puzzle3TileRender puzzleTile = new Puzzle3TileRender(PuzzleProgress.Array.Get(coord), PuzzleGameObject, coord, puzzle3Progress.StartSettings.LevelIndex);
                PuzzleTile.Set(coord, puzzleTile);

                // Scale and offset are applied right after each tile is created and stored.
                SetScaleOffset(puzzleTile);
            }
        }

        public override void OnUpdate(float elapse)
        {
            foreach (var puzzleTile in PuzzleTile)
            {
                puzzleTile.OnUpdate(elapse);
            }
            PuzzleTileSelection.OnUpdate(elapse);
        }

        protected override IEnumerable<Puzzle3TileRender> TraversePuzzleTile()
        {
            return PuzzleTile;
        }

        public void ShowSelection(Puzzle3TileRender puzzleTile, float z)
        {
            PuzzleTileSelection.Show(puzzleTile, z);
        }

        public void HideSelection()
        {
            PuzzleTileSelection.Hide();
        }

        public void Rotate(Index2<RightCoord> coord, int change)
        {
            // change is passed through as it is; the tile itself interprets its sign and size.
            PuzzleTile.Get(coord).Rotate(change);
        }
    }
}
