/*
 * Receives only the start and end of a drag, nothing in between.
 */
namespace GameLogic
{
    public interface IDragListener
    {
        void OnStartDrag();
        void OnEndDrag();
    }
}
