/*
 * Counterpart of Projector1 for the second component: each method reads or writes only Value2 of
 * an Index2, typed against the one-axis set in SetInfo.
 */
using Utils;

namespace GameLogic
{
    public class Projector2<T1, T2> : IProjector<T1, T2> where T2 : SetInfo1<T2>
    {
        public Projector2(T2 setInfo)
        {
            SetInfo = setInfo;
        }

        public T2 SetInfo { get; private set; }

        public Index1<T2> GetProj(Index2<T1> index)
        {
            return new Index1<T2>(index.Value2);
        }

        public IndexDelta1<T2> GetProj(IndexDelta2<T1> index)
        {
            return new IndexDelta1<T2>(index.Value2);
        }

        /// <summary>
        /// The index is passed by ref so the write reaches the caller's variable; Value1 is left as
        /// it was.
        /// </summary>
        public void SetProj(ref Index2<T1> index, Utils.Index1<T2> proj2)
        {
            index.Value2 = proj2.Value;
        }

        public void CopyProj(ref Index2<T1> target, Index2<T1> source)
        {
            target.Value2 = source.Value2;
        }
    }
}
