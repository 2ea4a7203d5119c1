/*
 * Index set sized to the nine help pages.
 */
using Utils;

namespace GameLogic
{
    public class HelpPageSet : SetInfo1<HelpPageSet>
    {
        public const int PageCount = 9;

        public HelpPageSet() : base(PageCount, 1)
        {
        }
    }
}
