/*
 * Runs the memory puzzle, where tiles are turned face up to find groups of matching images. It
 * plugs the memory puzzle's progress, grid manager and effect controller into the shared puzzle
 * controller, and builds the description text. Each frame, OnUpdate highlights the hovered tile
 * when it may be picked. On a left click, it asks the progress to open that tile and hands the
 * returned effects to the effect controller.
 */
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
///<summary>Контролер состояния головоломки, который как отдельное состояние. Здесь самое начало ключевой момент состояния.</summary>
    public class Puzzle2Controller : PuzzleController<Puzzle2StartSettings, Puzzle2Progress, Puzzle2GridManager, Puzzle2FxController>
    {
        public Puzzle2Controller(LevelNumber levelNumber, Puzzle2StartSettings puzzle2StartSettings, 
		PuzzlePanelGui puzzlePanelGui, PuzzleTopRightPanelGui puzzleTopRightPanelGui, PuzzleTopLeftPanelGui puzzleTopLeftPanelGui, PuzzleHelpPanelGui puzzleHelpPanelGui, PuzzleCompletedPanelGui puzzleCompletedPanelGui, PuzzleWinPanelGui puzzleWinPanelGui, ZtmlPanelGui ztmlPanelGui, StateMachineData stateMachineData, IStateMachine stateMachine) : 
            base(levelNumber, puzzle2StartSettings, 
			puzzlePanelGui, puzzleTopRightPanelGui, puzzleTopLeftPanelGui, puzzleHelpPanelGui, puzzleCompletedPanelGui, puzzleWinPanelGui, ztmlPanelGui, stateMachineData, stateMachine)
        {
        }

        protected override Puzzle2Progress ConstructPuzzleProgress(System.Random random, Puzzle2StartSettings startSettings)
        {
            return new Puzzle2Progress(random, startSettings);
        }

        protected override Puzzle2GridManager ConstructGridManager(Puzzle2Progress progress)
        {
            return new Puzzle2GridManager(progress);
        }

        protected override Puzzle2FxController ConstructPuzzleFxController(Puzzle2GridManager gridManager)
        {
            return new Puzzle2FxController(gridManager);
        }

        protected override void OnWin()
        {
            
        }

        protected override string GetPuzzleDesription()
        {
            string result = StateMachineData.GetLocalizedText(LocalizedTextType.PuzzleDescriptionKey2);
            // Any {count} placeholder in the localized text becomes MatchCount; for example,
            // MatchCount 3 puts 3 in its place.
            result = result.Replace("{count}", (StartSettings.MatchCount).ToString());
            return result;
        }

        //В начале выбирается плита под указателем мыши, затем она открывается по клику
        public override void OnUpdate(float elapse)
        {
            // The base update runs first, every frame, even while the puzzle is disabled.
            base.OnUpdate(elapse);

            if (!Enable)
            {
                return;
            }

            var selectedPuzzleTile = GridManager.GetSelectedPuzzleTile(Camera);

            //Решённые или уже открытые плитки не выбираются
            if (selectedPuzzleTile != null)
            {

                // Solved is read from progress, while CanbeSelected reads the tile's own opened
                // flag, which is set only when its open effect turns it.
                if (Progress.Solved[selectedPuzzleTile.RightCoord] || !selectedPuzzleTile.CanbeSelected())
                {
                    selectedPuzzleTile = null;
                }
            }

            //Показ или скрытие выделения плитки
            if (selectedPuzzleTile != null)
            {
                GridManager.ShowSelection(selectedPuzzleTile, PuzzleHelper.LayerTileSelection);

            }
            else
            {
                GridManager.HideSelection();
            }

            //Открытие выбранной плитки
            if (selectedPuzzleTile != null && Input.GetMouseButtonDown(0) && Progress.CanOpen(selectedPuzzleTile.RightCoord))
            {
                MoveResult moveResult = Progress.Open(selectedPuzzleTile.RightCoord);
                FxController.Execute(moveResult);
            }
        }
    }
}
