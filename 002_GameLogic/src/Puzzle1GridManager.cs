/*
 * Builds and drives the render side of the first puzzle. It makes one tile render per cell of the
 * progress grid, placed from the progress array, and a single selection marker. Each frame,
 * OnUpdate advances every tile and then the marker, and the base class reaches the tiles through
 * TraversePuzzleTile. The controller shows or hides the marker and calls Swap to animate two tiles
 * to new cells.
 */
using System.Collections.Generic;
using Utils;

namespace GameLogic
{
    public class Puzzle1GridManager : PuzzleGridManager<Puzzle1Progress, Puzzle1StartSettings, Puzzle1TileRender>
    {
        public readonly Array2<RightCoord, Puzzle1TileRender> PuzzleTile;
        private readonly PuzzleTileSelection PuzzleTileSelection;

        public Puzzle1GridManager(Puzzle1Progress puzzle1Progress) : base(puzzle1Progress)
        {
            PuzzleTile = new Array2<RightCoord, Puzzle1TileRender>(PuzzleProgress.SetInfo);
            PuzzleTileSelection = new PuzzleTileSelection(PuzzleGameObject);
            PuzzleTileSelection.Color = GameLogic.PuzzleTileSelection.GreedColor;

            // Each tile shows its own piece of the picture and stands at the cell it was shuffled to.
            foreach (var coord in PuzzleTile.TraverseIndex())
            {
                var puzzleTile = new Puzzle1TileRender(PuzzleGameObject, coord, PuzzleProgress.Array.Get(coord), puzzle1Progress.StartSettings.LevelIndex);
                PuzzleTile.Set(coord, puzzleTile);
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

        protected override IEnumerable<Puzzle1TileRender> TraversePuzzleTile()
        {
            // The tile array itself is returned, so callers enumerate the live renders rather than
            // a copy made here.
            return PuzzleTile;
        }

        public void ShowSelection(Puzzle1TileRender puzzleTile, float z)
        {
            PuzzleTileSelection.Show(puzzleTile, z);
        }

        public void HideSelection()
        {
            PuzzleTileSelection.Hide();
        }

        /// <summary>
        /// The two tiles glide at different depths, so they pass over each other cleanly.
        /// </summary>
        public void Swap(Index2<RightCoord> rightCoord1, Index2<RealCoord> realCoord1, Index2<RightCoord> rightCoord2, Index2<RealCoord> realCoord2)
        {
            var puzzleTile1 = PuzzleTile.Get(rightCoord1);
            var puzzleTile2 = PuzzleTile.Get(rightCoord2);
            // Tiles are looked up by right coordinate but sent to the real cells passed alongside:
            // realCoord1 is where the tile at rightCoord1 goes, and each glide starts from that
            // tile's own current cell.
            puzzleTile1.MoveTo(puzzleTile1.CurrentCoord, realCoord1, PuzzleHelper.LayerTileMove1);
            puzzleTile2.MoveTo(puzzleTile2.CurrentCoord, realCoord2, PuzzleHelper.LayerTileMove2);
        }
    }
}
