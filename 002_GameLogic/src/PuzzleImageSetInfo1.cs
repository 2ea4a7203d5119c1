/*
 * Describes a set of count image indices starting at startIndex, which is 1 unless given.
 */
using Utils;

namespace GameLogic
{
///<summary>Класс хранилище количывово картинок</summary>

    public class PuzzleImageSetInfo1 : SetInfo1<PuzzleImageSetInfo1>
    {
        public PuzzleImageSetInfo1(int count, int startIndex = 1) : base(count, startIndex) { }
       
    }
}
