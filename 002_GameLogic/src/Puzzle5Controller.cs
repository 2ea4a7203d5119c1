/*
 * Turns mouse input into shifts for the loop puzzle, and its factory methods give the base class
 * its progress, grid manager and effect controller. A press on a tile starts a drag, recording the
 * cell the tile stands at and the mouse point, and a release ends it and hides the selection.
 * While dragging, the progress runs each shift and returns effects that go to the effect
 * controller. The recorded cell and point then move one step along, so a long drag gives shifts
 * one after another.
 */
using System;
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// The loop puzzle: a tile is dragged along its row or column, and each half tile the mouse
    /// travels shifts that line one cell round. A new shift waits until the last one has played.
    /// </summary>
    public class Puzzle5Controller : PuzzleController<Puzzle5StartSettings, Puzzle5Progress, Puzzle5GridManager, Puzzle5FxController>
    {
        private bool Drag;
        private Index2<RealCoord> DragRealCoord;
        private Vector3 DragPosition;

        public Puzzle5Controller(LevelNumber levelNumber, Puzzle5StartSettings puzzle5StartSettings,
            PuzzlePanelGui puzzlePanelGui, PuzzleTopRightPanelGui puzzleTopRightPanelGui, PuzzleTopLeftPanelGui puzzleTopLeftPanelGui,
            PuzzleHelpPanelGui puzzleHelpPanelGui, PuzzleCompletedPanelGui puzzleCompletedPanelGui, PuzzleWinPanelGui puzzleWinPanelGui,
            ZtmlPanelGui ztmlPanelGui, StateMachineData stateMachineData, IStateMachine stateMachine)
            : base(levelNumber, puzzle5StartSettings, puzzlePanelGui, puzzleTopRightPanelGui, puzzleTopLeftPanelGui, puzzleHelpPanelGui,
                puzzleCompletedPanelGui, puzzleWinPanelGui, ztmlPanelGui, stateMachineData, stateMachine)
        {
        }

        protected override Puzzle5Progress ConstructPuzzleProgress(System.Random random, Puzzle5StartSettings startSettings)
        {
            return new Puzzle5Progress(random, startSettings);
        }

        protected override Puzzle5GridManager ConstructGridManager(Puzzle5Progress progress)
        {
            return new Puzzle5GridManager(progress);
        }

        protected override Puzzle5FxController ConstructPuzzleFxController(Puzzle5GridManager gridManager)
        {
            return new Puzzle5FxController(gridManager);
        }

        public override void OnUpdate(float elapse)
        {
            base.OnUpdate(elapse);

            // While Enable is false no input is read, and Drag keeps whatever value it had.
            if (!Enable)
            {
                return;
            }

            if (Input.GetMouseButtonDown(0))
            {
                var selectedPuzzleTile = GridManager.GetSelectedPuzzleTile(Camera);
                if (selectedPuzzleTile != null)
                {
                    Drag = true;
                    // The drag tracks the cell the pressed tile stands at now, found through the
                    // progress array by the tile's right coordinate.
                    DragRealCoord = Progress.Array.Get(selectedPuzzleTile.RightCoord);
                    DragPosition = GridManager.GetMousePosition(Camera, 0);
                    GridManager.ShowSelection(selectedPuzzleTile, PuzzleHelper.LayerTileSelection);
                }
            }
            else if (Drag && !Input.GetMouseButton(0))
            {
                Drag = false;
                GridManager.HideSelection();
            }
            else if (Drag && !FxController.InProcess())
            {
                // Only the change of the mouse position is used, in tile units.
                var delta = GridManager.GetMousePosition(Camera, 0) - DragPosition;
                // The horizontal offset is tested first, so a diagonal move of half a tile or more
                // on both axes shifts the row.
                if (Math.Abs(delta.x) >= 0.5f)
                {
                    int step = Math.Sign(delta.x);
                    FxController.Execute(Progress.ShiftRow(new Index1<RealRow>(DragRealCoord.Row), step));
                    // The tracked cell moves with the dragged tile and wraps through Mod, so with
                    // four columns, column 3 and step 1 become column 0.
                    DragRealCoord = Progress.SetInfoReal.Mod(new Index2<RealCoord>(DragRealCoord.Row, DragRealCoord.Column + step));
                    // The reference point advances by one tile's width, so the leftover offset
                    // carries into the next shift instead of starting from zero.
                    DragPosition.x += PuzzleHelper.GetXLocal(step);
                }
                else if (Math.Abs(delta.y) >= 0.5f)
                {
                    // A positive delta.y gives step -1, which ShiftColumn reads as up.
                    int step = -Math.Sign(delta.y);
                    FxController.Execute(Progress.ShiftColumn(new Index1<RealColumn>(DragRealCoord.Column), step));
                    DragRealCoord = Progress.SetInfoReal.Mod(new Index2<RealCoord>(DragRealCoord.Row + step, DragRealCoord.Column));
                    DragPosition.y += PuzzleHelper.GetYLocal(step);
                }
            }
        }

        protected override void OnWin()
        {
            // A win hides the selection; Drag itself is not changed here.
            GridManager.HideSelection();
        }

        protected override string GetPuzzleDesription()
        {
            return StateMachineData.GetLocalizedText(LocalizedTextType.PuzzleDescriptionKey5);
        }
    }
}
