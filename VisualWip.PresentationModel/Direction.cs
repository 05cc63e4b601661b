/*
 * Lists eight compass directions and a MoveHandle value, nine members in all.
 */
namespace VisualWip.PresentationModel
{
    public enum Direction
    {
        North,
        NorthEast,
        East,
        SouthEast,
        South,
        SouthWest,
        West,
        NorthWest,
        MoveHandle
    }
}
