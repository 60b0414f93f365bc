/*
 * Interaction states of the preview: plain viewing, or drawing, editing or moving a curve.
 */
namespace GalvaVik
{
    public enum PreviewUserModes
    {
        Preview,
        DrawCurve,
        EditCurve,
        MoveCurve
    }
}
