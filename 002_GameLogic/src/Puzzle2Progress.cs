/*
 * Holds the state of the memory puzzle: which image each cell hides, which cells are solved and
 * which are face up in the current attempt. Generate fills the grid with each image repeated
 * MatchCount times in random cells. Open turns one cell up and compares it with the first open
 * cell. It returns a MoveResult whose chained effects open, close or hide tiles. The puzzle is
 * complete when every cell is solved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace GameLogic
{
///<summary>Индивидуальный прогресс головоломки. Его основные ключевые свойства.</summary>
    public class Puzzle2Progress : PuzzleProgress<Puzzle2StartSettings>
    {
        /// <summary>
        /// Holds the cells turned up in the current attempt; they all share one image, because a
        /// mismatch clears the list.
        /// </summary>
        public readonly List<Index2<RightCoord>> OpenedList = new List<Index2<RightCoord>>();

		public readonly PuzzleImageSetInfo1 PuzzleImageSetInfo1;

		public readonly RightCoord SetInfo; //хранилише информации с размером поля из констант
        public Array2<RightCoord, Index1<PuzzleImageSetInfo1>> Array; //массив (размер поля) с количетсвом одинковых плиток для головоломки
        public Array2<RightCoord, bool> Solved; //Решена ли плита или нет

        public Puzzle2Progress(Random random, Puzzle2StartSettings startSettings) : base(startSettings)
        {
            StartSettings = startSettings;

            PuzzleImageSetInfo1 = new PuzzleImageSetInfo1(startSettings.ImageCount);
            SetInfo = new RightCoord(startSettings.Row, startSettings.Column);
            Array = new Array2<RightCoord, Index1<PuzzleImageSetInfo1>>(SetInfo);
            Solved = new Array2<RightCoord, bool>(SetInfo);
            Generate(random);
        }

        //Перемешивание головоломки
        private void Generate(Random random)
        {
            // Each pass of the outer sequence yields every image index MatchCount times, and the
            // break ends the sequence once no coordinates remain. For example, three images with
            // MatchCount 2 give six values per pass, so a 3 by 4 grid takes two passes and each
            // image fills four cells. If the cell count is not a multiple, the last pass stops
            // part way.
            var list = Array.TraverseIndex().ToList();

            foreach (var imageIndex in 0.TraverseInteger().SelectMany(i => 
                PuzzleImageSetInfo1.SelectMany(imageIndex => 
                StartSettings.MatchCount.Traverse().Select(p => imageIndex))))
            {
                var coord = list.TakeRandom(random);
                Array.Set(coord, imageIndex);
                if(!list.Any())
                {
                    break;
                }
            }
        }

        public bool CanOpen(Index2<RightCoord> index)
        {
            if (Solved.Get(index))
            {
                return false;
            }
            if (OpenedList.Any(cell => cell == index))
            {
                return false;
            }
            return true;
        }

        //Переворачиваем пары (выбраны)
        public MoveResult Open(Index2<RightCoord> coord)
        {
            if (!CanOpen(coord))
            {
               throw new Exception();
            }

            var result = MoveResultType.Ok;

            // Only the first open cell is compared, which is enough because all open cells match.
            // With MatchCount 3: A opens Ok; a matching B opens Ok, since 1+1 is not 3; a matching
            // C gives OpenAll. A non-matching cell at any step gives Fail.
            if (OpenedList.Count > 0)
            {
                var firstOpenedCoord = OpenedList[0];  
                var openedImageIndex = Array[firstOpenedCoord];
                var imageIndex = Array[coord];
                if (openedImageIndex != imageIndex)
                {
                    result = MoveResultType.Fail;
                }
                else if (OpenedList.Count + 1 == StartSettings.MatchCount)
                {
                    result = MoveResultType.OpenAll;
                }
            }
            
            var moveResult = new MoveResult();

            switch (result)
            {
                case MoveResultType.Ok:
                    OpenedList.Add(coord);
                    moveResult.Add(new OpenPuzzleFxProcess(coord));
                    break;
                case MoveResultType.OpenAll:
                    // The list is copied before Clear, so the hide effect still receives every
                    // cell of the group.
                    var completeList = OpenedList.ConcatSingle(coord).ToList();
                    foreach (var index in OpenedList)
                    {
                        Solved[index] = true;
                    }
                    Solved[coord] = true;
                    OpenedList.Clear();
                    var openProcess = moveResult.Add(new OpenPuzzleFxProcess(coord));
                    var timeout1 = moveResult.Add(new TimeoutFxProcess(1f, FxProcess.GroupType.PuzzleSimple));
                    var complete = moveResult.Add(new HidePuzzleFxProcess(completeList));
                    var timeout2 = moveResult.Add(new TimeoutFxProcess(1f, FxProcess.GroupType.PuzzleSimple));
                    // The order is: open the last tile, wait one second, hide the whole group,
                    // then wait one second more.
                    timeout1.StartAfter(openProcess);
                    complete.StartAfter(timeout1);
                    timeout2.StartAfter(complete);
                    break;
                case MoveResultType.Fail:
                    // The failed cells, including the one just opened, turn face down after the
                    // open effect and a one-second wait.
                    var failList = OpenedList.ConcatSingle(coord).ToList();
                    OpenedList.Clear();
                    var open = moveResult.Add(new OpenPuzzleFxProcess(coord));
                    var timeout = moveResult.Add(new TimeoutFxProcess(1f, FxProcess.GroupType.PuzzleSimple));
                    var fail = moveResult.Add(new ClosePuzzleFxProcess(failList));
                    timeout.StartAfter(open);
                    fail.StartAfter(timeout);
                    break;
            }

            CheckComplete();

            return moveResult;
        }

        /// <summary>Собрана ли головоломка</summary>
        public override bool IsComplete()
        {
            return Solved.All(a => a);
        }

        private enum MoveResultType
        {
            Fail,
            Ok,
            OpenAll
        }
    }
}
