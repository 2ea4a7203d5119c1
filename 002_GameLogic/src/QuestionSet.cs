/*
 * Declares the QuestionSet set info by passing 3 and 1 to SetInfo1.
 */
using Utils;

namespace GameLogic
{
    public class QuestionSet : SetInfo1<QuestionSet>
    {
        public QuestionSet() : base(3, 1)
        {
        }
    }
}
