/*
 * Builds and drives the scene objects of the memory puzzle grid. The constructor creates one
 * Puzzle2TileRender per cell of the progress grid, each showing the image index that progress
 * placed there. It also adds a background scaled to the whole grid and a selection marker.
 * OnUpdate advances every tile and the marker each frame, and the Open, Close and Hide methods
 * forward to the tile at a coordinate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace GameLogic
{
    public class Puzzle2GridManager : PuzzleGridManager<Puzzle2Progress, Puzzle2StartSettings, Puzzle2TileRender>
    {
        //плитки
        private readonly Array2<RightCoord, Puzzle2TileRender> PuzzleTile;
        //Выделение плитки
        private readonly PuzzleTileSelection PuzzleTileSelection;
        //Фон
        private readonly PuzzleTileRender PuzzleTileRender;

        public Puzzle2GridManager(Puzzle2Progress puzzle2Progress) :base(puzzle2Progress)
        {
            PuzzleTile = new Array2<RightCoord, Puzzle2TileRender>(PuzzleProgress.SetInfo);
            // The background reuses PuzzleTileRender with a default coordinate; its position and
            // scale come from the grid size, not from any cell.
            PuzzleTileRender = new PuzzleTileRender(PuzzleGameObject, default(Index2<RightCoord>), puzzle2Progress.StartSettings.LevelIndex);
            PuzzleTileRender.SetCurrentPosition(PuzzleHelper.GetCenterBackgrounPositionLocal(PuzzleTile.SetInfo, 0));
            PuzzleTileRender.SetCurrentScale(PuzzleHelper.GetCenterBackgroundScaleLocal(PuzzleTile.SetInfo));
            PuzzleTileRender.SetMaterial(RenderHelper.LoadMaterial(PuzzleHelper.GetPuzzleBackgroundMaterialName(puzzle2Progress.StartSettings.LevelIndex)));
            PuzzleTileRender.SetMaterialScale(RenderHelper.FloatToScale(1), Vector2.zero);


            PuzzleTileSelection = new PuzzleTileSelection(PuzzleGameObject); 
            PuzzleTileSelection.Color = GameLogic.PuzzleTileSelection.GreedColor;

            // The tile array and the progress array share SetInfo, so every coordinate visited
            // here is valid in PuzzleProgress.Array.
            foreach (var coord in PuzzleTile.TraverseIndex())
            {
                var imageIndex = PuzzleProgress.Array.Get(coord);
                var puzzleTile = new Puzzle2TileRender(imageIndex, PuzzleGameObject, coord);
                PuzzleTile.Set(coord, puzzleTile);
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

        protected override IEnumerable<Puzzle2TileRender> TraversePuzzleTile()
        {
            return PuzzleTile;
        }


        public void ShowSelection(Puzzle2TileRender puzzleTile, float z)
        {
            // z is the depth the marker is drawn at; the controller passes LayerTileSelection.
            PuzzleTileSelection.Show(puzzleTile, z); 
        }

        public void HideSelection()
        {
            PuzzleTileSelection.Hide();
        }

        public void OpenPuzzleTile(Index2<RightCoord> index)
        {
            PuzzleTile.Get(index).Open();
        }

        public void HidePuzzleTile(Index2<RightCoord> index)
        {
            PuzzleTile.Get(index).Hide();
        }

        public void ClosePuzzleTile(Index2<RightCoord> index)
        {
            PuzzleTile.Get(index).Close();
        }

    }
}
