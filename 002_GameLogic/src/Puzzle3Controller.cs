/*
 * Runs the rotation puzzle, where clicking a tile turns it. It supplies the rotation puzzle's
 * progress, grid manager and effect controller to the shared puzzle controller. Each frame,
 * OnUpdate highlights the tile under the mouse without filtering any tiles. A left click passes
 * that tile's coordinate to Progress.Rotate and sends the resulting effects to the effect
 * controller.
 */
using System;
using DataBaseLib;
using UnityEngine;
using Utils;

namespace GameLogic
{
///<summary>Контролер состояния головоломки, который как отдельное состояние.Здесь самое начало ключевой момент состояния.</summary>
    public class Puzzle3Controller : PuzzleController<Puzzle3StartSettings, Puzzle3Progress, Puzzle3GridManager, Puzzle3FxController>
    {
        public Puzzle3Controller(LevelNumber levelNumber, Puzzle3StartSettings puzzle3StartSettings, PuzzlePanelGui puzzlePanelGui, PuzzleTopRightPanelGui puzzleTopRightPanelGui, PuzzleTopLeftPanelGui puzzleTopLeftPanelGui, PuzzleHelpPanelGui puzzleHelpPanelGui, PuzzleCompletedPanelGui puzzleCompletedPanelGui, PuzzleWinPanelGui puzzleWinPanelGui, ZtmlPanelGui ztmlPanelGui, StateMachineData stateMachineData, IStateMachine stateMachine) : base(levelNumber, puzzle3StartSettings, puzzlePanelGui, puzzleTopRightPanelGui, puzzleTopLeftPanelGui, puzzleHelpPanelGui, puzzleCompletedPanelGui, puzzleWinPanelGui, ztmlPanelGui, stateMachineData, stateMachine)
        {
        }

        protected override Puzzle3Progress ConstructPuzzleProgress(System.Random random, Puzzle3StartSettings startSettings)
        {
            return new Puzzle3Progress(random, startSettings);
        }

        protected override Puzzle3GridManager ConstructGridManager(Puzzle3Progress progress)
        {
            return new Puzzle3GridManager(progress);
        }

        protected override Puzzle3FxController ConstructPuzzleFxController(Puzzle3GridManager gridManager)
        {
            return new Puzzle3FxController(gridManager);
        }

        //Отслеживание выбора и при клике вызов поворота.
        public override void OnUpdate(float elapse)
        {
            // The base update runs before the enable check, so it happens on every frame.
            base.OnUpdate(elapse);

            if (!Enable) //Активна ли головоломка
            {
                return;
            }

            // A null result is treated as no tile under the pointer, which hides the marker.
            var selectedRotateTile = GridManager.GetSelectedPuzzleTile(Camera);

			if (selectedRotateTile != null)
            {
                GridManager.ShowSelection(selectedRotateTile, PuzzleHelper.LayerTileSelection);
            }
            else
            {
                GridManager.HideSelection();
            }

			//Вызов поворота на клике
            if (selectedRotateTile != null && Input.GetMouseButtonDown(0))
            {
                // Every click on a hovered tile rotates it; no check like CanOpen is made first.
                var moveResult = Progress.Rotate(selectedRotateTile.RightCoord);
                FxController.Execute(moveResult);
            }
		}

        //При выиграше делаем очестку выделения 
        protected override void OnWin()
        {
            // Clears the marker left on the last hovered tile once the puzzle is won.
            GridManager.HideSelection();
        }

        protected override string GetPuzzleDesription()
        {
            // Unlike the memory puzzle, this text is used as it is, with no placeholder replaced.
            return StateMachineData.GetLocalizedText(LocalizedTextType.PuzzleDescriptionKey3);
        }



    }
}
