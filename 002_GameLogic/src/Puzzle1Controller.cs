/*
 * Plays the swap puzzle on top of the shared PuzzleController base, supplying its own progress,
 * grid manager and effect controller through the three Construct overrides. On each update, after
 * the base update and while Enable holds, a left click on the tile under the pointer becomes one
 * of three progress calls. The effect each call returns goes to the effect controller to be shown.
 * On a win the selection highlight is hidden.
 */
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// The swap puzzle: a click selects a tile, a click on another swaps the two, a second click on
    /// the selected tile deselects it.
    /// </summary>
    public class Puzzle1Controller : PuzzleController<Puzzle1StartSettings, Puzzle1Progress, Puzzle1GridManager, Puzzle1FxController>
    {
        public Puzzle1Controller(LevelNumber levelNumber, Puzzle1StartSettings puzzle1StartSettings,
            PuzzlePanelGui puzzlePanelGui, PuzzleTopRightPanelGui puzzleTopRightPanelGui, PuzzleTopLeftPanelGui puzzleTopLeftPanelGui,
            PuzzleHelpPanelGui puzzleHelpPanelGui, PuzzleCompletedPanelGui puzzleCompletedPanelGui, PuzzleWinPanelGui puzzleWinPanelGui,
            ZtmlPanelGui ztmlPanelGui, StateMachineData stateMachineData, IStateMachine stateMachine)
            : base(levelNumber, puzzle1StartSettings, puzzlePanelGui, puzzleTopRightPanelGui, puzzleTopLeftPanelGui, puzzleHelpPanelGui,
                puzzleCompletedPanelGui, puzzleWinPanelGui, ztmlPanelGui, stateMachineData, stateMachine)
        {
        }

        protected override Puzzle1Progress ConstructPuzzleProgress(System.Random random, Puzzle1StartSettings startSettings)
        {
            return new Puzzle1Progress(random, startSettings);
        }

        protected override Puzzle1GridManager ConstructGridManager(Puzzle1Progress progress)
        {
            return new Puzzle1GridManager(progress);
        }

        protected override Puzzle1FxController ConstructPuzzleFxController(Puzzle1GridManager gridManager)
        {
            return new Puzzle1FxController(gridManager);
        }

        public override void OnUpdate(float elapse)
        {
            // The base update always runs first, even on frames where clicks are ignored.
            base.OnUpdate(elapse);

            // Clicks are ignored while the base reports this controller as disabled.
            if (!Enable)
            {
                return;
            }

            // Only a click over a tile counts, and the tile is named to the progress by its
            // RightCoord.
            var selectedPuzzleTile = GridManager.GetSelectedPuzzleTile(Camera);
            if (selectedPuzzleTile != null && Input.GetMouseButtonDown(0))
            {
                var rightCoord = selectedPuzzleTile.RightCoord;
                // The order of checks matters. A click on the already selected tile deselects it
                // before any move is tried. A tile that can't be moved to becomes the new
                // selection instead.
                if (Progress.SelectedSame(rightCoord))
                {
                    FxController.Execute(Progress.Deselect());
                }
                else if (Progress.CanMove(rightCoord))
                {
                    FxController.Execute(Progress.Move(rightCoord));
                }
                else
                {
                    FxController.Execute(Progress.Select(rightCoord));
                }
            }
        }

        protected override void OnWin()
        {
            GridManager.HideSelection();
        }

        protected override string GetPuzzleDesription()
        {
            return StateMachineData.GetLocalizedText(LocalizedTextType.PuzzleDescriptionKey1);
        }
    }
}
