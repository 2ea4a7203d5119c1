/*
 * Declares the ProfileSet set info by passing 5 and 0 to SetInfo1.
 */
using Utils;

namespace GameLogic
{
    public class ProfileSet : SetInfo1<ProfileSet>
    {
        public ProfileSet() : base(5, 0)
        {
        }
    }
}
