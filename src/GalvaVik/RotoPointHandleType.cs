/*
 * Which part of a roto point is meant: the point itself or one of two Bezier handles.
 */
namespace GalvaVik
{
    public enum RotoPointHandleType
    {
        Point,
        Bezier1,
        Bezier2
    }
}
