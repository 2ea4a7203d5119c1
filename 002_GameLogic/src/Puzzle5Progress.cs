using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Utils;

namespace GameLogic
{
    /// <summary>
    /// The loop puzzle: tiles on a board whose rows and columns wrap round. Shifting a row or a
    /// column moves each of its tiles one cell, and the tile pushed off one edge comes back on the
    /// other. The board is mixed by random shifts.
    /// </summary>
    public class Puzzle5Progress : PuzzleProgress<Puzzle5StartSettings>
    {
        public RightCoord SetInfoRight;
        public RealCoord SetInfoReal;
        /// <summary>
        /// The cell each tile stands at now.
        /// </summary>
        public Array2<RightCoord, Index2<RealCoord>> Array;

        public Puzzle5Progress(System.Random random, Puzzle5StartSettings startSettings) : base(startSettings)
        {
            SetInfoRight = new RightCoord(StartSettings.Row, StartSettings.Column);
            SetInfoReal = new RealCoord(StartSettings.Row, StartSettings.Column);
            Array = new Array2<RightCoord, Index2<RealCoord>>(SetInfoRight);
            foreach (var coord in Array.TraverseIndex())
            {
                Array.Set(coord, coord.ToOtherIndex<RealCoord>());
            }
            // Mixing does not check completion, so a board that passes through the solved layout
            // while it is mixed is not won.
            foreach (var i in Helper.Traverse(StartSettings.Iteration))
            {
                var delta = random.Next(2) == 0 ? -1 : 1;
                if (random.Next(2) == 0)
                {
                    Shift(SetInfoReal.Projector1, new Index1<RealRow>(random.Next(StartSettings.Row)), SetInfoReal.Projector2, delta);
                }
                else
                {
                    Shift(SetInfoReal.Projector2, new Index1<RealColumn>(random.Next(StartSettings.Column)), SetInfoReal.Projector1, delta);
                }
            }
        }

        /// <summary>
        /// delta is +1 to shift right, -1 to shift left.
        /// </summary>
        public MoveResult ShiftRow(Index1<RealRow> row, int delta)
        {
            return Move(SetInfoReal.Projector1, row, SetInfoReal.Projector2, delta, new Vector3(PuzzleHelper.GetXLocal(delta), 0, 0));
        }

        /// <summary>
        /// delta is +1 to shift down, -1 to shift up.
        /// </summary>
        public MoveResult ShiftColumn(Index1<RealColumn> column, int delta)
        {
            return Move(SetInfoReal.Projector2, column, SetInfoReal.Projector1, delta, new Vector3(0, PuzzleHelper.GetYLocal(delta), 0));
        }

        public override bool IsComplete()
        {
            return Array.TraverseWithIndex().All(pair => pair.Index.ToOtherIndex<RealCoord>() == pair.Object);
        }

        /// <summary>
        /// The shift's effect, then a short pause; the tile that wraps round is the extra one the
        /// effect moves off the board.
        /// </summary>
        private MoveResult Move<TLine, TMove>(IProjector<RealCoord, TLine> lineProjector, Index1<TLine> line,
            IProjector<RealCoord, TMove> moveProjector, int delta, Vector3 positionDelta)
            where TLine : SetInfo1<TLine>
            where TMove : SetInfo1<TMove>
        {
            Index2<RightCoord> additionalRightCoord;
            Index2<RealCoord> additionalRealCoord;
            var dictionary = Shift(lineProjector, line, moveProjector, delta, out additionalRightCoord, out additionalRealCoord);
            CheckComplete();

            var moveResult = new MoveResult();
            var shift = moveResult.Add(new ShiftFxProcess(dictionary, positionDelta, additionalRightCoord, additionalRealCoord));
            moveResult.Add(new TimeoutFxProcess(0.3f, FxProcess.GroupType.PuzzleSimple)).StartAfter(shift);
            return moveResult;
        }

        private void Shift<TLine, TMove>(IProjector<RealCoord, TLine> lineProjector, Index1<TLine> line, IProjector<RealCoord, TMove> moveProjector, int delta)
            where TLine : SetInfo1<TLine>
            where TMove : SetInfo1<TMove>
        {
            Index2<RightCoord> additionalRightCoord;
            Index2<RealCoord> additionalRealCoord;
            Shift(lineProjector, line, moveProjector, delta, out additionalRightCoord, out additionalRealCoord);
        }

        /// <summary>
        /// Moves every tile of the line; gives back their new cells, and the tile that wrapped
        /// round with the cell off the board it was pushed to.
        /// </summary>
        private Dictionary<Index2<RightCoord>, Index2<RealCoord>> Shift<TLine, TMove>(IProjector<RealCoord, TLine> lineProjector, Index1<TLine> line,
            IProjector<RealCoord, TMove> moveProjector, int delta, out Index2<RightCoord> additionalRightCoord, out Index2<RealCoord> additionalRealCoord)
            where TLine : SetInfo1<TLine>
            where TMove : SetInfo1<TMove>
        {
            additionalRightCoord = default(Index2<RightCoord>);
            additionalRealCoord = default(Index2<RealCoord>);
            var dictionary = new Dictionary<Index2<RightCoord>, Index2<RealCoord>>();
            foreach (var pair in Array.TraverseWithIndex().Where(pair => lineProjector.GetProj(pair.Object) == line).ToList())
            {
                var moved = pair.Object;
                moveProjector.SetProj(ref moved, moveProjector.GetProj(pair.Object).Plus(delta));
                var wrapped = moved;
                moveProjector.SetProj(ref wrapped, moveProjector.SetInfo.Mod(moveProjector.GetProj(moved)));
                if (wrapped != moved)
                {
                    additionalRightCoord = pair.Index;
                    additionalRealCoord = moved;
                }
                dictionary[pair.Index] = wrapped;
                Array.Set(pair.Index, wrapped);
            }
            return dictionary;
        }
    }
}
