/*
 * Which axis a line runs along: a grid row or a grid column.
 */
namespace GameLogic
{
    public enum LineType
    {
        Row,
        Column
    }
}
