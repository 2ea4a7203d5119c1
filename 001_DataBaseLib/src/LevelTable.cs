/*
 * Holds one level row and links it to other tables by id: a puzzle id, a list of question ids and
 * two localized text ids, plus three money amounts. The Get methods follow these ids through the
 * owning DataBase, so they work only after DataBase.LoadOther has filled the puzzle and question
 * tables. DataBase.GetLevel finds a row by Index, not by Id.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataBaseLib
{
    public class LevelTable : DataBaseTable
    {
        public int CaptionLocalized;
        public int DescriptionLocalization;
        public int Index;
        public int PuzzleTableId;
        public List<int> QuestionTableIdList;
        public int MoneyMain;
        public int MoneyBonus;
        public int MoneyPuzzle;

        public override void DeserializeVirt(Dictionary<string, object> dict)
        {
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref CaptionLocalized, "CaptionLocalized", MiniJSON.MiniJsonHelper.ConvertInt);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref DescriptionLocalization, "DescriptionLocalization", MiniJSON.MiniJsonHelper.ConvertInt);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref Index, "Index", MiniJSON.MiniJsonHelper.ConvertInt);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref PuzzleTableId, "PuzzleTableId", MiniJSON.MiniJsonHelper.ConvertInt);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref QuestionTableIdList, "QuestionTableIdList", MiniJSON.MiniJsonHelper.ConvertList(MiniJSON.MiniJsonHelper.ConvertInt));
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref MoneyMain, "MoneyMain", MiniJSON.MiniJsonHelper.ConvertInt);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref MoneyBonus, "MoneyBonus", MiniJSON.MiniJsonHelper.ConvertInt);
            MiniJSON.MiniJsonHelper.Deserialize(dict, ref MoneyPuzzle, "MoneyPuzzle", MiniJSON.MiniJsonHelper.ConvertInt);
        }

        public string GetCaption()
        {
            return DataBase.GetLocalizedText(CaptionLocalized);
        }

        public string GetDescription()
        {
            return DataBase.GetLocalizedText(DescriptionLocalization);
        }

        /// <summary>
        /// A PuzzleTableId that is absent from the dictionary throws KeyNotFoundException.
        /// </summary>
        public PuzzleTable GetPuzzleTable()
        {
            return DataBase.PuzzleTable[PuzzleTableId];
        }

        /// <summary>
        /// Select is deferred, so the lookups run each time the result is enumerated. They follow
        /// list order, duplicate ids are repeated, and a missing id throws only at that point.
        /// </summary>
        public IEnumerable<QuestionTable> GetQuestionTableList()
        {
            return QuestionTableIdList.Select(questionId => DataBase.QuestionTable[questionId]);
        }
    }
}
