/*
 * What the preview shows: the result, the matte, diagnostics, or nothing.
 */
namespace GalvaVik
{
    public enum PreviewModes
    {
        Result,
        Matte,
        Diagnostics,
        Empty
    }
}
