using Utils;

namespace GameLogic
{
    /// <summary>
    /// Projects a two-part index of T1 onto one of its parts, an index of T2.
    /// </summary>
    public interface IProjector<T1, T2> where T2 : SetInfo1<T2>
    {
        T2 SetInfo { get; }
        Index1<T2> GetProj(Index2<T1> index);
        IndexDelta1<T2> GetProj(IndexDelta2<T1> index);
        void SetProj(ref Index2<T1> index, Index1<T2> proj);
        void CopyProj(ref Index2<T1> target, Index2<T1> source);
    }
}
