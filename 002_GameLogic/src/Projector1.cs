/*
 * Projects a two-component Index2 onto its first component, typed as an Index1 of the one-axis set
 * T2 held in SetInfo.
 */
using Utils;

namespace GameLogic
{
    public class Projector1<T1, T2> : IProjector<T1, T2> where T2 : SetInfo1<T2>
    {
        public Projector1(T2 setInfo)
        {
            SetInfo = setInfo;
        }

        public T2 SetInfo { get; private set; }

        public Index1<T2> GetProj(Index2<T1> index)
        {
            return new Index1<T2>(index.Value1);
        }

        public IndexDelta1<T2> GetProj(IndexDelta2<T1> index)
        {
            return new IndexDelta1<T2>(index.Value1); ;
        }

        /// <summary>
        /// Writes only Value1 of the caller's index and leaves Value2 untouched; CopyProj does the
        /// same from another index.
        /// </summary>
        public void SetProj(ref Index2<T1> index, Utils.Index1<T2> proj1)
        {
            index.Value1 = proj1.Value;
        }

        public void CopyProj(ref Index2<T1> target, Index2<T1> source)
        {
            target.Value1 = source.Value1;
        }
    }
}
