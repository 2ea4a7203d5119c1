/*
 * Declares the StoreSlotSet set info by passing 5 and 1 to SetInfo1.
 */
using Utils;

namespace GameLogic
{
    public class StoreSlotSet : SetInfo1<StoreSlotSet>
    {
        public StoreSlotSet() : base(5, 1)
        {
        }
    }
}
