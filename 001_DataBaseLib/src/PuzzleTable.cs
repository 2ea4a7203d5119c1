/*
 * Holds one puzzle configuration row: a PuzzleType, row and column counts, and three further
 * counts. DeserializeVirt fills these after the base class reads Id and Name, and
 * LevelTable.GetPuzzleTable reaches a row through its PuzzleTableId.
 */
using System.Collections.Generic;

namespace DataBaseLib
{
    public class PuzzleTable : DataBaseTable
    {
        public PuzzleType PuzzleType;
        public int Row;
        public int Column;
        public int Puzzle2ImageCount;
        public int Puzzle2MatchCount;
        public int Puzzle4HoleCount;

        public override void DeserializeVirt(Dictionary<string, object> dict)
        {
            // The lambda casts the stored number to PuzzleType, so any integer gives a value even
            // when no member matches it.
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref PuzzleType, "PuzzleType", MiniJSON.MiniJsonHelper.ConvertEnum<PuzzleType>(i => (PuzzleType)i));
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref Row, "Row", MiniJSON.MiniJsonHelper.ConvertInt);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref Column, "Column", MiniJSON.MiniJsonHelper.ConvertInt);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref Puzzle2ImageCount, "Puzzle2ImageCount", MiniJSON.MiniJsonHelper.ConvertInt);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref Puzzle2MatchCount, "Puzzle2MatchCount", MiniJSON.MiniJsonHelper.ConvertInt);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref Puzzle4HoleCount, "Puzzle4HoleCount", MiniJSON.MiniJsonHelper.ConvertInt);
        }
    }
}
