using System.Collections.Generic;

namespace DataBaseLib
{
    /// <summary>
    /// One level question, which LevelTable refers to by Id through QuestionTableIdList.
    /// </summary>
    public class QuestionTable : DataBaseTable
    {
        public override void DeserializeVirt(Dictionary<string, object> dict)
        {
        }
    }
}
