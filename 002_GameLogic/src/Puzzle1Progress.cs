/*
 * Holds the state of the tile-swapping puzzle, where Array maps each grid cell to the image piece
 * it shows and a piece is in place when its value equals its own cell index. The constructor lays
 * the pieces out solved and then shuffles them with Iteration random swaps. Play goes through
 * Select, then Move to swap the selected tile with another cell, or Deselect; CanMove and
 * SelectedSame tell the caller which of these applies. Move returns the effects to play: a swap
 * followed by a one-second timeout.
 */
using System;
using System.Linq;
using Utils;

namespace GameLogic
{
///<summary>Хрень на позновательном панели, с которой можно работать.</summary>
    public class Puzzle1Progress : PuzzleProgress<Puzzle1StartSettings>
    {
		public RightCoord SetInfo;

		public Array2<RightCoord, Index2<RealCoord>> Array;

        public Maybe<Index2<RightCoord>> SelectedTileCoord;

        public Puzzle1Progress(Random random, Puzzle1StartSettings startSettings) : base(startSettings)
        {
            StartSettings = startSettings;

            SetInfo = new RightCoord(StartSettings.Row, StartSettings.Column);

            Array = new Array2<RightCoord, Index2<RealCoord>>(SetInfo);

            // No tile is selected at the start, so CanMove and SelectedSame return false until
            // Select is called.
            SelectedTileCoord.SetToNull();

            Generate(random);
        }

        private void Generate(Random random)
        {
            // The coordinate list is built once, so every swap can pick any cell, and both picks
            // may be the same cell; with Iteration 0 the puzzle stays solved.
            var list = Array.TraverseIndex().ToList();

            //Правильное распределение картинок
            foreach (var coord in Array.TraverseIndex())
            {
                Array.Set(coord, new Index2<RealCoord>(coord.Value1, coord.Value2));
            }
            //Перемешивание
            foreach (var i in StartSettings.Iteration.Traverse())
            {
                var firstCoord = list.GetRandom(random);
                var secondCoord = list.GetRandom(random);
                Array.Swap(firstCoord, secondCoord);
            }
        }

        public FxProcess Select(Index2<RightCoord> coord)
        {
            // Select replaces any earlier selection without checking it.
            SelectedTileCoord = coord.Just();

            return new SelectPuzzleFxProcess(coord);
        }

        /// <summary>Оставить поле в покое (Отменить выбор)</summary>
        public FxProcess Deselect()
        {
            SelectedTileCoord.SetToNull();

            return new DeselectPuzzleFxProcess();
        }

        /// <summary>Перемещение выбранной плиты</summary>
        /// <param name="coord">На это место</param>
        public MoveResult Move(Index2<RightCoord> coord)
        {
            // Precondition: a tile is selected, which is what CanMove checks before a move.
            Index2<RightCoord> selectedCoord = SelectedTileCoord.Value;
            Array.Swap(selectedCoord, coord);

            SelectedTileCoord.SetToNull();

            CheckComplete();

            MoveResult moveResult = new MoveResult();

            // The effect is built after the swap, so Array.Get returns the pieces already at their
            // new cells.
            SwapPuzzleFxProcess swap = moveResult.Add(new SwapPuzzleFxProcess(selectedCoord, coord, Array.Get(selectedCoord), Array.Get(coord)));
            FxProcess timeout = moveResult.Add(new TimeoutFxProcess(1f, FxProcess.GroupType.PuzzleSimple));
            timeout.StartAfter(swap);

            return moveResult;
        }

        /// <summary>Можно ли перемещать</summary>
        public bool CanMove(Index2<RightCoord> coord)
        {
            return SelectedTileCoord.IsJust && (SelectedTileCoord.Value != coord);
        }

        /// <summary>Тот ли выделен</summary>
        public bool SelectedSame(Index2<RightCoord> coord)
        {
            return SelectedTileCoord.IsJust && (SelectedTileCoord.Value == coord);
        }

        /// <summary>Собрана ли головоломка</summary>
        public override bool IsComplete()
        {
            // For example, cell (1,2) counts as correct only when it holds piece (1,2).
            return Array.TraverseWithIndex().All(pair => pair.Index.ToOtherIndex<RealCoord>() == pair.Object);
        }
    }
}
